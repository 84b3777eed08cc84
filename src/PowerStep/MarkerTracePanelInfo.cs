/*
 * Offers five marker trace types as a single one-of-N list. It rebinds that list to the
 * marker-trace entry of whichever marker is currently selected. The marker-trace parameter is an
 * array with one enum per marker, and the selected-marker parameter picks the element. Rebinding
 * happens when the selected marker changes and each time the panel becomes active, so the
 * highlighted key reflects the current marker's trace. AddOneOfN builds each key and makes it call
 * Previous() on click.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.PowerStep
{
	internal class MarkerTracePanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_RFEnvelopeButton;
        IOneOfNSelectionSoftKeyInfo m_SlotPowerButton;
        IOneOfNSelectionSoftKeyInfo m_ChipPhaseButton;
        IOneOfNSelectionSoftKeyInfo m_AvgChipPhaseButton;
        IOneOfNSelectionSoftKeyInfo m_PhaseDisconButton;
        /// <summary>
        /// One enum element per marker, indexed from zero.
        /// </summary>
        IEnumParameterArray m_MarkerTraceArray;
        /// <summary>
        /// Holds a one-based marker number; OnSelectedMarkerChanged shifts it down by one.
        /// </summary>
        IIntParameter m_SelectedMarker;
        public MarkerTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>(NameStringMarker.MarkerTrace);
            m_SelectedMarker = data.SafeGet<IIntParameter>(NameStringMarker.SelectedMarker);
            // The keys and their list must exist before the handler runs, because the handler
            // indexes OneOfNInfoListCollection[0].
            AddKeys();
            AddEventInfo(m_SelectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            ActiveContext = (sender, args) =>
            {
                OnSelectedMarkerChanged(sender, args);
            };
        }

        protected void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            // The selected marker is one-based, so marker 1 maps to array element 0 and marker 4
            // to element 3. Index 0 refers to the only list that AddKeys adds.
            OneOfNInfoListCollection[0].BindParameter = m_MarkerTraceArray[m_SelectedMarker.Value - 1];
        }

        private void AddKeys()
        {
            Title = ResourceCatalog.SoftpanelResources.MarkerTrace;
            Name = "_MarkerTrace";
            HelpContext = (int)MeasCommon.HelpIds.MarkerTrace;

            m_RFEnvelopeButton = AddOneOfN("m_RFEnvelopeButton", "RF Envelope");
            m_SlotPowerButton = AddOneOfN("m_SlotPowerButton", "Slot Power");
            m_ChipPhaseButton = AddOneOfN("m_ChipPhaseButton", "Chip Phase");
            // Two-word names are split across LabelText1 and LabelText2 instead of using
            // supplemental text.
            m_AvgChipPhaseButton = AddOneOfN("m_AvgChipPhaseButton", "Average", "Chip Phase");
            m_PhaseDisconButton = AddOneOfN("m_PhaseDisconButton", "Phase", "Discontinuity");

            // Each key's enum value is matched against the bound array element to decide which key
            // is highlighted.
            m_RFEnvelopeButton.ButtonData = EnumMarkerTraceType.RFEnvelope;
            m_SlotPowerButton.ButtonData = EnumMarkerTraceType.SlotPower;
            m_ChipPhaseButton.ButtonData = EnumMarkerTraceType.ChipPhase;
            m_AvgChipPhaseButton.ButtonData = EnumMarkerTraceType.AvgChipPhase;
            m_PhaseDisconButton.ButtonData = EnumMarkerTraceType.PhaseDiscon;

            OneOfNInfoList theList = new OneOfNInfoList(new[]{ m_RFEnvelopeButton,
                m_SlotPowerButton,m_ChipPhaseButton,m_AvgChipPhaseButton,m_PhaseDisconButton});

            OneOfNInfoListCollection.Add(theList);
        }

        IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label,
                                             string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo oneOfN = null;
            oneOfN = SoftKeyInfoFactory.CreateInstance(oneOfN);
            oneOfN.Name = name;
            oneOfN.LabelText1 = label;
            oneOfN.ButtonStyle = ImmediateActionStyle.Normal;
            // When a second label line is given, the style becomes NoSupplementalText, replacing
            // the Normal style set just above.
            if (label2 != null)
            {
                oneOfN.LabelText2 = label2;
                oneOfN.ButtonStyle = ImmediateActionStyle.NoSupplementalText;
            }

            oneOfN.Click = (sender, e) => Previous();

            Add(oneOfN);
            return oneOfN;
        }
    }
}
