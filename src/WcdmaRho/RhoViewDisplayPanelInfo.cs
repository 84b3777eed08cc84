/*
 * Builds the View/Display panel for Rho. It adds six view-selection keys, tags each with a
 * ViewSelect value, and groups them into one selection list bound to the ViewSwitch enum
 * parameter. Choosing a key therefore selects the view through that parameter. Two of the keys
 * branch to settings panels, and the keys are laid out over two pages.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.WcdmaRho
{
    class RhoViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IOneOfNSelectionBranchSoftKeyInfo m_IQPolarButton;
        private IOneOfNSelectionSoftKeyInfo m_ErrorButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_CdpButton;
        private IOneOfNSelectionSoftKeyInfo m_ResultMetricsButton;
        private IOneOfNSelectionSoftKeyInfo m_SummaryButton;
        private IOneOfNSelectionSoftKeyInfo m_SlotCdeButton;

        private IEnumParameter _viewSwitch;

        /// <summary>
        /// Binds the first selection list held by the base panel to the same ViewSwitch parameter
        /// that InitializePanel binds.
        /// </summary>
        public RhoViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer view)
            : base(data, view)
        {
            _viewSwitch = data.SafeGet<IEnumParameter>("ViewSwitch");
            this.OneOfNInfoListCollection[0].BindParameter = _viewSwitch;
            this.HelpContext = 0x42EF;
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();

            // IQ Measured Polar Graph both selects its view and branches into
            // ViewSettingsPanelInfo.
            m_IQPolarButton = AddOneOfNBranch("m_IQPolarButton", "IQ Measured", "Polar Graph");
            m_IQPolarButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsPanelInfo));

            m_ErrorButton = AddOneOfN("m_ErrorButton", "I/Q Error");

            m_CdpButton = AddOneOfNBranch("m_CdpButton", "Code Domain", "Power");
            // The as-cast yields null when the view container is not a RhoWcdmaViewContainer.
            m_CdpButton.BranchContext = new SoftPanelActivationInfo(typeof(ViewSettingsTablePanelInfo), _dataDictionary, _measView as RhoWcdmaViewContainer);

            m_ResultMetricsButton = AddOneOfN("m_ResultMetricsButton", "Peak/Avg", "Metrics");
            // A blank key and a page break come before the Capture Time Summary and Slot CDE/EVM
            // keys.
            AddBlankKey();
            AddPageBreak();

            m_SummaryButton = AddOneOfN("m_SummaryButton", "Capture Time", "Summary");
            m_SlotCdeButton = AddOneOfN("m_SlotCdeButton", "Slot CDE/EVM");

            m_IQPolarButton.HelpContext = 0x431A;
            m_ErrorButton.HelpContext = 0x431D;
            m_CdpButton.HelpContext = 0x431F;
            m_ResultMetricsButton.HelpContext = 0x4321;
            m_SummaryButton.HelpContext = 0x4318;
            m_SlotCdeButton.HelpContext = 0x4319;

            // ButtonData is the ViewSelect value each key stands for within the bound list.
            m_IQPolarButton.ButtonData = ViewSelect.IQMapView;
            m_ErrorButton.ButtonData = ViewSelect.ErrorView;
            m_CdpButton.ButtonData = ViewSelect.CdpView;
            m_ResultMetricsButton.ButtonData = ViewSelect.ResultMetricsView;
            m_SummaryButton.ButtonData = ViewSelect.SummaryView;
            m_SlotCdeButton.ButtonData = ViewSelect.SlotCdeView;

            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
            {
                m_IQPolarButton,
                m_ErrorButton,
                m_CdpButton,
                m_ResultMetricsButton,
                m_SummaryButton,
                m_SlotCdeButton
            });
            oneOfNInfoList.BindParameter = _viewSwitch;
            OneOfNInfoListCollection.Add(oneOfNInfoList);
        }

        /// <summary>
        /// The style starts as STANDARD for a single label and switches to STANDARD2 only when
        /// label2 is given, e.g. "Code Domain"/"Power".
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo AddOneOfNBranch(string name, string label, string label2 = null)
        {
            IOneOfNSelectionBranchSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = BranchStyle.STANDARD;
            key.LabelText1 = label;

            if (label2 != null)
            {
                key.ButtonStyle = BranchStyle.STANDARD2;
                key.LabelText2 = label2;
            }
            Add(key);
            return key;
        }

        /// <summary>
        /// Same single- or two-line rule as AddOneOfNBranch, using immediate-action styles, so "I/Q
        /// Error" stays STANDARD.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.ButtonStyle = ImmediateActionStyle.STANDARD;
            key.LabelText1 = label;

            if (label2 != null)
            {
                key.ButtonStyle = ImmediateActionStyle.STANDARD2;
                key.LabelText2 = label2;
            }
            Add(key);
            return key;
        }
    }
}
