/*
 * Builds a "Marker Trace" soft-key panel with eight one-of-N keys, each carrying a MarkerTrace
 * value. All eight keys form one list bound to the MarkerTraceEnum array element of the currently
 * selected marker. The constructor reads both parameters from the data dictionary before calling
 * AddKeys, because AddKeys uses them to make the first binding. When SelectedMarker changes, the
 * handler rebinds that same list, so one panel serves every marker.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WcdmaRho
{
	internal class MarkerTracePanelInfo : SoftPanelInfo
	{
		public MarkerTracePanelInfo(IDataDictionary data) : base(data)
		{
            _selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            _markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            AddKeys();
            if (_selectedMarker != null)
            {
                AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            }
		}

        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // SelectedMarker is one-based and the array is zero-based, so marker 3 binds element
            // 2. Index 0 is the only list, the one that AddKeys adds.
            OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
        }

        private void AddKeys()
        {
            Title = "Marker Trace";
            this.Name = "_markerTrace";

            // The order of the AddOneOfN calls sets the order in which the keys are added to the
            // panel. The list built below uses the same order.
            m_EvmButton = AddOneOfN("m_EvmButton", "EVM");
            m_PhaseErrorButton = AddOneOfN("m_PhaseErrorButton", "Phase Error");
            m_MagErrorButton = AddOneOfN("m_MagErrorButton", "Mag Error");
            m_FreqErrorButton = AddOneOfN("m_FreqErrorButton", "Frequency Error");
            m_CdpButton = AddOneOfN("m_CdpButton", "Code Domain", "Power");
            m_SlotEvmButton = AddOneOfN("m_SlotEvmButton", "Slot EVM");
            m_PeakCdeButton = AddOneOfN("m_PeakCdeButton", "Peak CDE");
            m_PolarButton = AddOneOfN("m_PolarButton", "I/Q Measured", "Polar");

            // Associate buttons with data enums
            m_EvmButton.ButtonData = MarkerTrace.Evm;
            m_MagErrorButton.ButtonData = MarkerTrace.MagError;
            m_PhaseErrorButton.ButtonData = MarkerTrace.PhaseError;
            m_FreqErrorButton.ButtonData = MarkerTrace.FreqError;
            m_CdpButton.ButtonData = MarkerTrace.Cdp;
            m_SlotEvmButton.ButtonData = MarkerTrace.SlotEvm;
            m_PeakCdeButton.ButtonData = MarkerTrace.PeakCde;
            m_PolarButton.ButtonData = MarkerTrace.PolarError;

            // Each key's ButtonData must be set before grouping, so the bound enum value can be
            // matched to a key.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_EvmButton, m_PhaseErrorButton, 
              m_MagErrorButton, m_FreqErrorButton, m_CdpButton, m_SlotEvmButton, m_PeakCdeButton, m_PolarButton });

            oneOfNList.BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNList);

            // The panel and each key share one help context.
            HelpContext = 17111;
            m_EvmButton.HelpContext = 17111;
            m_MagErrorButton.HelpContext = 17111;
            m_PhaseErrorButton.HelpContext = 17111;
            m_FreqErrorButton.HelpContext = 17111;
            m_CdpButton.HelpContext = 17111;
            m_SlotEvmButton.HelpContext = 17111;
            m_PeakCdeButton.HelpContext = 17111;
            m_PolarButton.HelpContext = 17111;
        }

        /// <summary>
        /// A key defaults to Command style. Passing label2 switches the key to Toggle and fills its
        /// second label line. Clicking any key calls Previous(), so choosing a trace leaves this
        /// panel.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            // key is still null here. It only supplies the static type that the factory call
            // resolves against.
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.ButtonStyle = ImmediateActionStyle.Command;
            key.Name = name;
            key.LabelText1 = label;

            if (label2 != null)
            {
                key.ButtonStyle = ImmediateActionStyle.Toggle;
                key.LabelText2 = label2;
            }

            key.Click = (sender, e) => { Previous(); };
            Add(key);
            return key;
        }

        IOneOfNSelectionSoftKeyInfo m_EvmButton;
        IOneOfNSelectionSoftKeyInfo m_MagErrorButton;
        IOneOfNSelectionSoftKeyInfo m_PhaseErrorButton;
        IOneOfNSelectionSoftKeyInfo m_FreqErrorButton;
        IOneOfNSelectionSoftKeyInfo m_CdpButton;
        IOneOfNSelectionSoftKeyInfo m_SlotEvmButton;
        IOneOfNSelectionSoftKeyInfo m_PeakCdeButton;
        IOneOfNSelectionSoftKeyInfo m_PolarButton;

        /// <summary>
        /// Holds the one-based number of the marker whose trace the list edits.
        /// </summary>
        private IIntParameter _selectedMarker;
        private IEnumParameterArray _markerTraceArray;
    }
}
