/*
 * Builds a soft-key panel for choosing which trace the selected marker reads: the average RF
 * envelope, max hold or min hold. The constructor fetches four things from the data dictionary:
 * the selected-marker index, a per-marker trace enum array and the two hold-state flags. It then
 * creates the keys and subscribes to changes in those parameters. A change of marker rebinds the
 * key list to that marker's array element, and each hold flag enables or disables its matching
 * key. ActiveContext runs all three handlers together so the keys are brought into line with the
 * parameters whenever the panel is activated.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.BdfiGraph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph.MeasHelper;
using Agilent.SA.AppCommon;
using Agilent.SA.DeltaMarkerFeature;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapMarkerTracePanel : SoftPanelInfo
    {
        
        /// <summary>
        /// Created in AddKeys. Their ButtonData holds the trace type that is written to the bound
        /// parameter when a key is chosen.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_AverageTraceButton;
        IOneOfNSelectionSoftKeyInfo m_MaxHoldTraceButton;
        IOneOfNSelectionSoftKeyInfo m_MinHoldTraceButton;

        IBooleanParameter m_MaxHoldState;
        IBooleanParameter m_MinHoldState;

        IIntParameter _selectedMarker;
        IEnumParameterArray _markerTraceArray;
        
        public FlexCapMarkerTracePanel(IDataDictionary data)
            : base(data)
        {
            _selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            _markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_MaxHoldState = data.SafeGet<IBooleanParameter>("RF Env MaxHoldState");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("RF Env MinHoldState");

            // The keys must exist before the handlers below are registered, because every handler
            // sets properties on them.
            AddKeys();

            if (_selectedMarker != null)
                this.AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            if (m_MinHoldState != null)
                this.AddEventInfo(m_MinHoldState, OnMinHoldStateChanged, "AfterValueChanged", true);
            if (m_MaxHoldState != null)
                this.AddEventInfo(m_MaxHoldState, OnMaxHoldStateChanged, "AfterValueChanged", true);

            // Re-applies the marker binding and both enable states in one pass, so the panel
            // reflects the current parameter values on activation.
            this.ActiveContext = (sender, e) =>
            {
                OnSelectedMarkerChanged(sender, e);
                OnMinHoldStateChanged(sender, e);
                OnMaxHoldStateChanged(sender, e);
            };
        }

        protected void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // Marker numbers start at 1 while the array starts at 0, so marker 1 binds element 0
            // and marker 4 binds element 3. Index 0 of the collection is the single list added in
            // AddKeys.
            OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
        }

        protected void OnMinHoldStateChanged(object sender, EventArgs e)
        {
            // The min-hold key can be selected only while min hold is on. The max-hold handler
            // below follows the same rule.
            m_MinHoldTraceButton.Enabled = m_MinHoldState.Value;
        }

        protected void OnMaxHoldStateChanged(object sender, EventArgs e)
        {
            m_MaxHoldTraceButton.Enabled = m_MaxHoldState.Value;
        }

        #region Key implementations
        private void AddKeys()
        {
            this.Title = "Marker Trace";
            this.Name = "_markerTrace";

            m_AverageTraceButton = AddOneOfN("m_AverageTraceButton", "RF Envelope", null);
            m_MaxHoldTraceButton = AddOneOfN("m_MaxHoldTraceButton", "Max Hold", "RF Envelope");
            m_MinHoldTraceButton = AddOneOfN("m_MinHoldTraceButton", "Min Hold", "RF Envelope");

            this.HelpContext = 35252;
            m_AverageTraceButton.HelpContext = 35252;
            m_MaxHoldTraceButton.HelpContext = 35252;
            m_MinHoldTraceButton.HelpContext = 35252;

            m_AverageTraceButton.ButtonData = FLexCapMarkerTraceType.Average;
            m_MaxHoldTraceButton.ButtonData = FLexCapMarkerTraceType.Maximum;
            m_MinHoldTraceButton.ButtonData = FLexCapMarkerTraceType.Minimum;

            // Grouping the three keys makes them one exclusive choice. The initial binding uses
            // the marker that is selected at construction time.
            OneOfNInfoList markerTracelist = new OneOfNInfoList(
                m_AverageTraceButton, m_MaxHoldTraceButton, m_MinHoldTraceButton);
            markerTracelist.BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
            this.OneOfNInfoListCollection.Add(markerTracelist);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);

            key.Name = name;
            key.ButtonStyle = ImmediateActionStyle.Standard;
            key.LabelText1 = label;
            key.UserEnabled = true;

            // Giving a second label switches the key to split style, so it shows both texts, for
            // example "Max Hold" together with "RF Envelope".
            if (label2 != null)
            {
                key.LabelText2 = label2;
                key.ButtonStyle = ImmediateActionStyle.Split;
            }

            // Pressing any of these keys returns to the previous panel.
            key.Click = (sender, e) => { this.Previous(); };
            this.Add(key);
            return key;
        }
        #endregion
    }
}
