/*
 * Offers three mutually exclusive keys that choose which trace the currently selected marker
 * reads: measured, second measured or exceeded limit. The choice is stored in the
 * "MarkerTraceEnum" array at index SelectedMarker − 1, so marker 1 uses element 0 and marker 4
 * uses element 3. Each key writes its TraceType and returns to the previous panel. Whenever the
 * panel becomes active, OnActiveContext clears all three highlights and re-highlights the key
 * matching the stored value. The array and the marker parameter are fetched once in the
 * constructor and shared by every handler.
 */
namespace Agilent.SA.Measurements.Apd
{
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    /// <summary>
    /// This class is the soft panel class of the marker trace of apd measurement.
    /// </summary>
    public class MarkerTracePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_measured;
        private IOneOfNSelectionSoftKeyInfo m_measured2;
        private IOneOfNSelectionSoftKeyInfo m_exceed;
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTraceArray;

        /// <summary>
        /// Constructor of the class.
        /// </summary>
        /// <param name="data">iDataDictionary</param>
        public MarkerTracePanelInfo(IDataDictionary data) : base(data)
        {
            this.m_markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            this.m_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            AddKeys();
            // Runs on each activation, not once. This keeps the highlight in step with the marker
            // selected at that moment rather than the one selected at construction.
            this.ActiveContext = new EventHandler(delegate(object sender, EventArgs e)
            {
                this.OnActiveContext(sender, e);
            });
        }

        private void AddKeys()
        {
            this.Title = SoftpanelResources.MarkerTrace;
            this.HelpContext = 48029;

            this.m_measured = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Measured);
            this.m_measured.ButtonData = TraceType.Current;
            this.m_measured.Click = new EventHandler(delegate(object sender, EventArgs e)
            {
                // The index is re-read on every click. With marker 2 selected, element 1 becomes
                // TraceType.Current, and Previous() then leaves the panel.
                this.m_markerTraceArray[this.m_selectedMarker.Value - 1].Value = TraceType.Current;
                this.Previous();
            });

            this.m_measured2 = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Measured2);
            this.m_measured2.ButtonData = TraceType.Second;
            this.m_measured2.Click = new EventHandler(delegate(object sender, EventArgs e)
            {
                this.m_markerTraceArray[this.m_selectedMarker.Value - 1].Value = TraceType.Second;
                this.Previous();
            });

            this.m_exceed = base.AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.ExceededLimit);
            this.m_exceed.ButtonData = TraceType.Exceed;
            this.m_exceed.Click = new EventHandler(delegate(object sender, EventArgs e)
            {
                this.m_markerTraceArray[this.m_selectedMarker.Value - 1].Value = TraceType.Exceed;
                this.Previous();
            });


            // Grouping makes the three keys a one-of-N set. No BindParameter is set here, so the
            // highlight comes only from OnActiveContext.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                this.m_measured, this.m_measured2, this.m_exceed });
            base.OneOfNInfoListCollection.Add(oneOfNList);
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // All three keys are cleared first so a highlight left from another marker does not
            // linger. If the stored value matches none of the three types, every key stays
            // unselected.
            this.m_measured.SelectedKeyState = false;
            this.m_measured2.SelectedKeyState = false;
            this.m_exceed.SelectedKeyState = false;

            // The same array element is cast and compared against each type in turn. Only the
            // first match is highlighted.
            if ((TraceType)this.m_markerTraceArray[this.m_selectedMarker.Value - 1].Value == TraceType.Current)
            {
                this.m_measured.SelectedKeyState = true;
                this.m_measured.KeyState = SoftKeyStates.Selected;
            }
            else if ((TraceType)this.m_markerTraceArray[this.m_selectedMarker.Value - 1].Value == TraceType.Second)
            {
                this.m_measured2.SelectedKeyState = true;
                this.m_measured2.KeyState = SoftKeyStates.Selected;
            }
            else if ((TraceType)this.m_markerTraceArray[this.m_selectedMarker.Value - 1].Value == TraceType.Exceed)
            {
                this.m_exceed.SelectedKeyState = true;
                this.m_exceed.KeyState = SoftKeyStates.Selected;
            }
        }
    }
}
