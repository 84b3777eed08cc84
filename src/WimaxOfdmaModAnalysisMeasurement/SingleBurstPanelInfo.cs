/*
 * Builds the Single Burst soft-key panel and points its six keys at either the BS or the MS set of
 * single-burst setup parameters, chosen by the current Radio Device value. The constructor creates
 * and labels the keys, then binds them once. While the panel is connected, a change to Radio
 * Device or to either burst-shape parameter goes through OnBindDataChanged to BindData, which
 * rebinds all six keys. Binding also decides whether the subchannel-interval key is enabled.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{

    internal class SingleBurstPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_subchanOffsetButton;
        private IActiveFunctionSoftKeyInfo m_subchanIntvlButton;
        private IActiveFunctionSoftKeyInfo m_symbolOffsetButton;
        private IActiveFunctionSoftKeyInfo m_symbolIntvlButton;
        private IRotarySoftKeyInfo m_burstShapeButton;
        private IOneOfNBranchSoftKeyInfo m_DataModTypeButton;

        #region Constructors

        // constructor
        public SingleBurstPanelInfo(InstInterfaces.IDataDictionary data)
            :
            base(data)
        {
            // InitializeComponent must run first because BindData assigns parameters to the key
            // objects it creates; before it the key fields are null.
            InitializeComponent();
            // Binding here gives the keys parameters before ConnectEvents has run.
            BindData();
        }

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Both shape parameters are watched whatever the device is, so a switch between BS and MS
        /// needs no change of subscription; the closing BindData picks up values that changed while
        /// disconnected.
        /// </summary>
        protected override void ConnectEvents()
        {
            var dataModeParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device");
            dataModeParam.AfterValueChanged += OnBindDataChanged;

            var spParam1 = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSingleBurstShapeBs");
            spParam1.AfterValueChanged += OnBindDataChanged;

            var spParam2 = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSingleBurstShapeMs");
            spParam2.AfterValueChanged += OnBindDataChanged;

            BindData();
        }

        /// <summary>
        /// Removes exactly the three handlers ConnectEvents added, looked up by the same parameter
        /// names.
        /// </summary>
        protected override void DisconnectEvents()
        {
            var dataModeParam = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device");
            dataModeParam.AfterValueChanged -= OnBindDataChanged;

            var spParam1 = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSingleBurstShapeBs");
            spParam1.AfterValueChanged -= OnBindDataChanged;

            var spParam2 = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSingleBurstShapeMs");
            spParam2.AfterValueChanged -= OnBindDataChanged;
        }

        #endregion Overrides

        #region private methods

        private void BindData()
        {
            var radio = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter<Agilent.SA.Types.RadioDevice>>("Radio Device");

            // Any value other than BS takes the MS branch.
            var isBs = radio.Value == Agilent.SA.Types.RadioDevice.BS;
            if (isBs)
            {
                m_subchanOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupSingleBurstSubChanOffsetBs");
                m_subchanIntvlButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupSingleBurstSubChanIntervalBs");
                m_symbolOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupSingleBurstSymbolOffsetBs");
                m_symbolIntvlButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupSingleBurstSymbolIntervalBs");
                m_burstShapeButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSingleBurstShapeBs");
                m_DataModTypeButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSingleBurstModTypeBs");
            }
            else
            {
                m_subchanOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupSingleBurstSubChanOffsetMs");
                m_subchanIntvlButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupSingleBurstSubChanIntervalMs");
                m_symbolOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupSingleBurstSymbolOffsetMs");
                m_symbolIntvlButton.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SetupSingleBurstSymbolIntervalMs");
                m_burstShapeButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSingleBurstShapeMs");
                m_DataModTypeButton.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("SetupSingleBurstModTypeMs");
            }
            // For BS the subchannel-interval key is always enabled; for MS it is enabled only when
            // the MS burst shape is SingleSymbol. This must follow the branch because it reads the
            // burst-shape parameter just bound.
            m_subchanIntvlButton.Enabled = isBs || m_burstShapeButton.SelectedEnumParameter.Value.Equals(SingleBurstShape.SingleSymbol);
        }

        /// <summary>
        /// Creates the six keys through the factory, sets help context, label and name on each, and
        /// adds them in this order; the Data Mod Type key branches to DataModTypePanelInfo with the
        /// argument true.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_subchanOffsetButton = SoftKeyInfoFactory.CreateInstance(this.m_subchanOffsetButton);
            this.m_subchanIntvlButton = SoftKeyInfoFactory.CreateInstance(this.m_subchanIntvlButton);
            this.m_symbolOffsetButton = SoftKeyInfoFactory.CreateInstance(this.m_symbolOffsetButton);
            this.m_symbolIntvlButton = SoftKeyInfoFactory.CreateInstance(this.m_symbolIntvlButton);
            this.m_burstShapeButton = SoftKeyInfoFactory.CreateInstance(this.m_burstShapeButton);
            this.m_DataModTypeButton = SoftKeyInfoFactory.CreateInstance(this.m_DataModTypeButton);

            this.m_subchanOffsetButton.HelpContext = 20296;
            this.m_subchanOffsetButton.LabelText1 = "Subchan Offset";
            this.m_subchanOffsetButton.Name = "m_subchanOffsetButton";

            this.m_subchanIntvlButton.HelpContext = 20297;
            this.m_subchanIntvlButton.LabelText1 = "Subchan Intvl";
            this.m_subchanIntvlButton.Name = "m_subchanIntvlButton";

            this.m_symbolOffsetButton.HelpContext = 20298;
            this.m_symbolOffsetButton.LabelText1 = "Symbol Offset";
            this.m_symbolOffsetButton.Name = "m_symbolOffsetButton";

            this.m_symbolIntvlButton.HelpContext = 20299;
            this.m_symbolIntvlButton.LabelText1 = "Symbol Intvl";
            this.m_symbolIntvlButton.Name = "m_symbolIntvlButton";

            this.m_burstShapeButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Standard;
            this.m_burstShapeButton.HelpContext = 20300;
            this.m_burstShapeButton.LabelText1 = "Burst Shape";
            this.m_burstShapeButton.Name = "m_burstShapeButton";

            this.m_DataModTypeButton.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Standard;
            this.m_DataModTypeButton.HelpContext = 20301;
            this.m_DataModTypeButton.LabelText1 = "Data Mod Type";
            this.m_DataModTypeButton.Name = "_dataDictionaryModTypeButton";
            this.m_DataModTypeButton.Readback1 = "[readback]";
            this.m_DataModTypeButton.BranchContext = new SoftPanelActivationInfo(typeof(DataModTypePanelInfo), new object[] { true });

            this.Add(m_subchanOffsetButton);
            this.Add(m_subchanIntvlButton);
            this.Add(m_symbolOffsetButton);
            this.Add(m_symbolIntvlButton);
            this.Add(m_burstShapeButton);
            this.Add(m_DataModTypeButton);

            this.HelpContext = 20382;
            this.Name = "SingleBurstPanel";
            this.Title = "Single Burst";

        }
        /// <summary>
        /// Shared by all three subscriptions; sender and arguments are ignored and every change
        /// rebinds everything.
        /// </summary>
        void OnBindDataChanged(object sender, EventArgs e)
        {
            this.BindData();
        }
        #endregion private methods
    }
}
