/*
 * Builds the Meas Setup soft-key panel. The constructor finds the parent measurement in its
 * arguments, creates and lays out the keys, binds most of them to data-dictionary parameters, then
 * hides a few. ConnectEvents subscribes to the burst analysis method, radio device and subchannel
 * bitmask parameters and runs each handler once, so the keys match current values.
 * DisconnectEvents removes those same three handlers. The Meas Preset key forwards to the parent
 * measurement's Preset.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;

using Keysight.SA.Data;
using Keysight.SA.Application.Framework;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    // This panel provides access to common measurement setups.
    internal class MeasSetupPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_avgHoldNumberButton;
        private IRotarySoftKeyInfo m_avgModeButton;
        private IActiveFunctionSoftKeyInfo m_captureIntervalButton;
        private IActiveFunctionSoftKeyInfo m_measOffsetButton;
        private IBranchSoftKeyInfo m_limitBranchButton;
        private IOneOfNBranchSoftKeyInfo m_specFaltnessMeasIntervalBranchButton;
        private IOneOfNBranchSoftKeyInfo m_zoneDataBurstBranchButton;
        private IActiveFunctionSoftKeyInfo m_zoneNumberButton;
        private IOneOfNBranchSoftKeyInfo m_burstAnalysisButton;
        private IActiveFunctionSoftKeyInfo m_ZoneOffsetButton;
        private IActiveFunctionSoftKeyInfo m_ZoneIntervalButton;
        private IBranchSoftKeyInfo m_DataBurstSelectButton;
        private IActiveFunctionSoftKeyInfo m_preambleIndexButton;
        private IImmediateActionSoftKeyInfo m_preambleIndexAutoSearchActionButton;
        private IBranchSoftKeyInfo m_SubChanGroupBitMaskButton;
        private IGreenSoftKeyInfo m_MeasPreset_Btn;
        private IBranchSoftKeyInfo m_advancedBranchButton;
		/// <summary>
		/// Set from the constructor arguments and used only by the Meas Preset click handler.
		/// </summary>
		private IMeasurement m_ParentMeas;

        public MeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
			// Every argument is checked, so if more than one is an IMeasurement the last one is
			// kept. The same args array is later handed on to the Zone/Data Burst Map branch
			// panel.
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] is IMeasurement)
				{
					m_ParentMeas = args[i] as IMeasurement;
				}
			}

            // InitializeComponent must run first: it creates the key instances that BindData and
            // the following lines set properties on.
            InitializeComponent(args);
            BindData();
            // These keys were already added to the panel in InitializeComponent, so they keep
            // their slots in the layout but are disabled and hidden.
            m_captureIntervalButton.Enabled = false;
            m_captureIntervalButton.Visible = false;
            m_measOffsetButton.Enabled = false;
            m_measOffsetButton.Visible = false;
            m_specFaltnessMeasIntervalBranchButton.Enabled = false;
            m_specFaltnessMeasIntervalBranchButton.Visible = false;
            m_preambleIndexAutoSearchActionButton.Enabled = false;
            m_preambleIndexAutoSearchActionButton.Visible = false;
        }


        // Set up UI data bindings.
        private void BindData()
        {
            m_avgHoldNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Average Number");
            m_avgHoldNumberButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average State");

            m_avgModeButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");
            // Each rotary element pairs a display label with the enum value written to the bound
            // Average Mode parameter.
            m_avgModeButton.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            m_avgModeButton.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);

            m_captureIntervalButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SetupCaptureInterval");

            m_measOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SetupMeasOffset");

            IEnumParameter SpecFltnessmeaIntervalParam = _dataDictionary.SafeGet<IEnumParameter>("SetupSpecFlatnessMeasInterval");
            m_specFaltnessMeasIntervalBranchButton.SelectedEnumParameter = SpecFltnessmeaIntervalParam;

            m_zoneNumberButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SetupZoneNumber");

            m_ZoneOffsetButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SetupZoneOffset");
            m_ZoneOffsetButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SetupZoneOffsetAuto");

            m_ZoneIntervalButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SetupZoneInterval");
            m_ZoneIntervalButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("SetupZoneIntervalAuto");

            m_zoneDataBurstBranchButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupBurstMapSelect");

            m_burstAnalysisButton.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
        }

        // Initialize UI widget properties.
        private void InitializeComponent(object[] args)
        {
            m_avgHoldNumberButton = SoftKeyInfoFactory.CreateInstance(m_avgHoldNumberButton);
            m_avgModeButton = SoftKeyInfoFactory.CreateInstance(m_avgModeButton);
            m_captureIntervalButton = SoftKeyInfoFactory.CreateInstance(m_captureIntervalButton);
            m_measOffsetButton = SoftKeyInfoFactory.CreateInstance(m_measOffsetButton);
            m_limitBranchButton = SoftKeyInfoFactory.CreateInstance(m_limitBranchButton);
            m_specFaltnessMeasIntervalBranchButton = SoftKeyInfoFactory.CreateInstance(m_specFaltnessMeasIntervalBranchButton);
            m_zoneDataBurstBranchButton = SoftKeyInfoFactory.CreateInstance(m_zoneDataBurstBranchButton);
            m_zoneNumberButton = SoftKeyInfoFactory.CreateInstance(m_zoneNumberButton);
            m_burstAnalysisButton = SoftKeyInfoFactory.CreateInstance(m_burstAnalysisButton);
            m_ZoneOffsetButton = SoftKeyInfoFactory.CreateInstance(m_ZoneOffsetButton);
            m_ZoneIntervalButton = SoftKeyInfoFactory.CreateInstance(m_ZoneIntervalButton);
            m_DataBurstSelectButton = SoftKeyInfoFactory.CreateInstance(m_DataBurstSelectButton);
            m_preambleIndexButton = SoftKeyInfoFactory.CreateInstance(m_preambleIndexButton);
            m_preambleIndexAutoSearchActionButton = SoftKeyInfoFactory.CreateInstance(m_preambleIndexAutoSearchActionButton);
            m_SubChanGroupBitMaskButton = SoftKeyInfoFactory.CreateInstance(m_SubChanGroupBitMaskButton);
            m_MeasPreset_Btn = SoftKeyInfoFactory.CreateInstance(m_MeasPreset_Btn);
            m_advancedBranchButton = SoftKeyInfoFactory.CreateInstance(m_advancedBranchButton);

            // 
            // m_avgHoldNumberButton
            // 
            this.m_avgHoldNumberButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.OnOff;
            this.m_avgHoldNumberButton.HelpContext = 20332;
            this.m_avgHoldNumberButton.LabelText1 = "Avg/Hold Num";
            this.m_avgHoldNumberButton.Name = "m_avgHoldNumberButton";
            this.m_avgHoldNumberButton.BinaryLeftText = "On";
            this.m_avgHoldNumberButton.BinaryRightText = "Off";
            // 
            // m_avgModeButton
            // 
            this.m_avgModeButton.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Simple;
            this.m_avgModeButton.HelpContext = 20333;
            this.m_avgModeButton.LabelText1 = "Avg Mode";
            this.m_avgModeButton.Name = "m_avgModeButton";
            // 
            // m_captureIntervalButton
            // 
            this.m_captureIntervalButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumberEdit;
            this.m_captureIntervalButton.HelpContext = 20257;
            this.m_captureIntervalButton.LabelText1 = "Capture Intvl";
            this.m_captureIntervalButton.Name = "m_captureIntervalButton";
            // 
            // m_measOffsetButton
            // 
            this.m_measOffsetButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumberEdit;
            this.m_measOffsetButton.HelpContext = 20258;
            this.m_measOffsetButton.LabelText1 = "Meas Offset";
            this.m_measOffsetButton.Name = "m_measOffsetButton";
            // 
            // m_limitBranchButton
            // 
            this.m_limitBranchButton.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.BranchOnly;
            this.m_limitBranchButton.HelpContext = 20376;
            this.m_limitBranchButton.LabelText1 = "Limits";
            this.m_limitBranchButton.Name = "m_limitBranchButton";
            this.m_limitBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo));
            // 
            // m_specFaltnessMeasIntervalBranchButton
            // 
            this.m_specFaltnessMeasIntervalBranchButton.ButtonStyle = OneOfNBranchStyle.DoubleLine;
            this.m_specFaltnessMeasIntervalBranchButton.HelpContext = 20288;
            this.m_specFaltnessMeasIntervalBranchButton.LabelText1 = "Spec Flatness";
            this.m_specFaltnessMeasIntervalBranchButton.LabelText2 = "Meas Interval";
            this.m_specFaltnessMeasIntervalBranchButton.Name = "m_specFaltnessMeasIntervalBranchButton";
            this.m_specFaltnessMeasIntervalBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(SpectralFlatnessMeasIntervalPanelInfo));
            // 
            // m_zoneDataBurstBranchButton
            // 
            this.m_zoneDataBurstBranchButton.ButtonStyle = OneOfNBranchStyle.DoubleLine;
            this.m_zoneDataBurstBranchButton.HelpContext = 20289;
            this.m_zoneDataBurstBranchButton.LabelText1 = "Zone/";
            this.m_zoneDataBurstBranchButton.LabelText2 = "Data Burst Map";
            this.m_zoneDataBurstBranchButton.Name = "m_zoneDataBurstBranchButton1";
            this.m_zoneDataBurstBranchButton.Readback1 = " ";
            this.m_zoneDataBurstBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(DataBurstPanelInfo), args);

            // 
            // m_zoneNumberButton
            // 
            this.m_zoneNumberButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumberEdit;
            this.m_zoneNumberButton.HelpContext = 20338;
            this.m_zoneNumberButton.LabelText1 = "Zone Num";
            this.m_zoneNumberButton.Name = "m_zoneNumberButton";
            // 
            // m_burstAnalysisButton
            // 
            this.m_burstAnalysisButton.ButtonStyle = OneOfNBranchStyle.Normal;
            this.m_burstAnalysisButton.HelpContext = 20293;
            this.m_burstAnalysisButton.LabelText1 = "Burst Analysis";
            this.m_burstAnalysisButton.Name = "m_burstAnalysisButton";
            this.m_burstAnalysisButton.BranchContext = new SoftPanelActivationInfo(typeof(BurstAnalysisPanelInfo));

            // 
            // m_ZoneOffsetButton
            // 
            this.m_ZoneOffsetButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumberEdit;
            this.m_ZoneOffsetButton.HelpContext = 20302;
            this.m_ZoneOffsetButton.LabelText1 = "Zone Offset";
            this.m_ZoneOffsetButton.Name = "m_ZoneOffsetButton";
            this.m_ZoneOffsetButton.UserEnabled = true;
            // 
            // m_ZoneIntervalButton
            // 
            this.m_ZoneIntervalButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumberEdit;
            this.m_ZoneIntervalButton.HelpContext = 20303;
            this.m_ZoneIntervalButton.LabelText1 = "Zone Interval";
            this.m_ZoneIntervalButton.Name = "m_ZoneIntervalButton";
            this.m_ZoneIntervalButton.UserEnabled = true;
            // 
            // m_DataBurstSelectButton
            // 
            this.m_DataBurstSelectButton.ButtonStyle = BranchStyle.Regular;
            this.m_DataBurstSelectButton.HelpContext = 20384;
            this.m_DataBurstSelectButton.LabelText1 = "Data Burst";
            this.m_DataBurstSelectButton.LabelText2 = "Select";
            this.m_DataBurstSelectButton.Name = "m_DataBurstSelectButton";
            this.m_DataBurstSelectButton.BranchContext = new SoftPanelActivationInfo(typeof(DataBurstSelectPanelInfo));
            // 
            // m_preambleIndexButton
            // 
            this.m_preambleIndexButton.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.NumberEdit;
            this.m_preambleIndexButton.HelpContext = 20304;
            this.m_preambleIndexButton.LabelText1 = "Preamble Index";
            this.m_preambleIndexButton.Name = "m_preambleIndexButton";

            // 
            // m_SubChanGroupBitMaskButton
            // 
            this.m_SubChanGroupBitMaskButton.ButtonStyle = BranchStyle.Advanced;
            this.m_SubChanGroupBitMaskButton.HelpContext = 20305;
            this.m_SubChanGroupBitMaskButton.IndirectText = "[111111]";
            this.m_SubChanGroupBitMaskButton.LabelText1 = "Subchannel";
            this.m_SubChanGroupBitMaskButton.LabelText2 = "Group Bitmask";
            this.m_SubChanGroupBitMaskButton.Name = "m_SubChanGroupBitMaskButton";
            this.m_SubChanGroupBitMaskButton.BranchContext = new SoftPanelActivationInfo(typeof(SubchannelGroupBitmaskPanelInfo));
            this.m_SubChanGroupBitMaskButton.UserEnabled = true;
            // 
            // m_preambleIndexAutoSearchActionButton
            // 
            this.m_preambleIndexAutoSearchActionButton.ButtonStyle = ImmediateActionStyle.DoubleLine;
            this.m_preambleIndexAutoSearchActionButton.HelpContext = 20306;
            this.m_preambleIndexAutoSearchActionButton.LabelText1 = "Preamble Index";
            this.m_preambleIndexAutoSearchActionButton.LabelText2 = "Auto Search";
            this.m_preambleIndexAutoSearchActionButton.Name = "m_preambleIndexAutoSearchActionButton";
            this.m_preambleIndexAutoSearchActionButton.UserEnabled = true;
            // 
            // m_advancedBranchButton
            // 
            this.m_advancedBranchButton.ButtonStyle = BranchStyle.BranchOnly;
            this.m_advancedBranchButton.HelpContext = 20385;
            this.m_advancedBranchButton.LabelText1 = "Advanced";
            this.m_advancedBranchButton.Name = "m_advancedBranchButton";
            this.m_advancedBranchButton.BranchContext = new SoftPanelActivationInfo(typeof(AdvancedPanelInfo));
             
            // 
            // m_MeasPreset_Btn
            // 
            this.m_MeasPreset_Btn.ButtonStyle = GreenButtonStyle.Regular;
            this.m_MeasPreset_Btn.HelpContext = 20308;
            this.m_MeasPreset_Btn.LabelText1 = "Meas Preset";
            this.m_MeasPreset_Btn.Name = "m_MeasPreset_Btn";
            this.m_MeasPreset_Btn.Click += new EventHandler(this.m_MeasPreset_Btn_Click);
            
            // 
            // MeasSetupPanel
            // 

            this.Add(m_avgHoldNumberButton);
            this.Add(m_avgModeButton);
            this.Add(m_captureIntervalButton);
            this.Add(m_measOffsetButton);
            this.Add(m_limitBranchButton);
            this.Add(m_specFaltnessMeasIntervalBranchButton);
            this.Add(m_zoneDataBurstBranchButton);
            this.Add(m_zoneNumberButton);
            this.Add(m_burstAnalysisButton);
            this.Add(m_ZoneOffsetButton);
            this.Add(m_ZoneIntervalButton);
            this.Add(m_DataBurstSelectButton);
            this.Add(m_preambleIndexButton);
            this.Add(m_SubChanGroupBitMaskButton);
            this.Add(m_preambleIndexAutoSearchActionButton);
            this.AddBlankKey();
            this.Add(m_MeasPreset_Btn); 
            this.Add(m_advancedBranchButton);
            this.HelpContext = 20375;
            this.Name = "MeasSetupPanel1";
            this.Title = "Meas Setup";
        }


        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The bitmask parameter is read through the indexer and cast with as, while the other
            // two lookups use SafeGet.
            var as1 = _dataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            as1.AfterValueChanged += burstAnalysis_ValueChanged;

            var rdio = (_dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>);
            rdio.AfterValueChanged += radioDev_ValueChanged;

            var bitmask = (_dataDictionary["SetupSubChanGroupBitMask"] as IListParameter);
            bitmask.AfterValueChanged += maskBit_ValueChanged;

            // Init values of related UI elements based on current value of the data element
            burstAnalysis_ValueChanged(this, EventArgs.Empty);
            radioDev_ValueChanged(this, EventArgs.Empty);
            maskBit_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Mirrors ConnectEvents handler for handler, so once disconnected, parameter changes no
        /// longer update this panel's keys.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            var as1 = _dataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");
            as1.AfterValueChanged -= burstAnalysis_ValueChanged;

            var rdio = (_dataDictionary["Radio Device"] as IEnumParameter<RadioDevice>);
            rdio.AfterValueChanged -= radioDev_ValueChanged;

            var bitmask = (_dataDictionary["SetupSubChanGroupBitMask"] as IListParameter);
            bitmask.AfterValueChanged -= maskBit_ValueChanged;
        }


        // Respond to changed in the "SetupBurstAnalysisMethod" param
        private void burstAnalysis_ValueChanged(object sender, EventArgs e)
        {
            var param = _dataDictionary.SafeGet<IEnumParameter>("SetupBurstAnalysisMethod");

            // When the method is Auto, both Zone Offset and Zone Interval are disabled; any other
            // method enables both.
            if (param.Value.Equals(BurstAnalysisMethod.Auto))
            {
                m_ZoneOffsetButton.Enabled = false;
                m_ZoneIntervalButton.Enabled = false;
            }
            else
            {
                m_ZoneOffsetButton.Enabled = true;
                m_ZoneIntervalButton.Enabled = true;
            }
        }


        // Respond to changed in the "Radio Device" param
        private void radioDev_ValueChanged(object sender, EventArgs e)
        {
            var param = _dataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // For BS the Preamble Index key edits SetupPreambleIndex and the bitmask key is
            // enabled. For any other device the same key is rebound to SetupPermBase, relabelled
            // UL Permbase with its own help context, and the bitmask key is disabled.
            if (param.Value.Equals(RadioDevice.BS))
            {
                // Preamble Index
                m_preambleIndexButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SetupPreambleIndex");
                m_preambleIndexButton.LabelText1 = "Preamble Index";

                m_SubChanGroupBitMaskButton.Enabled = true;
                m_preambleIndexButton.HelpContext = 20304;
            }
            else
            {
                // Perm Base Index
                m_preambleIndexButton.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("SetupPermBase");
                m_preambleIndexButton.LabelText1 = "UL Permbase";

                m_SubChanGroupBitMaskButton.Enabled = false;
                m_preambleIndexButton.HelpContext = 20307;
                
            }
        }


        // Respond to changed in the "SetupSubChanGroupBitMask" param
        private void maskBit_ValueChanged(object sender, EventArgs e)
        {
            var param = _dataDictionary.SafeGet<IListParameter>("SetupSubChanGroupBitMask");
            string bitmask = String.Empty;

            // Reads exactly six entries, indices 5 down to 0, each cast to bool. For example, if
            // only index 0 is true the string becomes 000001, and if only index 5 is true it
            // becomes 100000.
            for (var i = 0; i < 6; i++)
            {
                if ((bool)param.Value[(5-i)])   // Pick bits from list in reverse order to get correct bit order when composing string
                    bitmask += "1";
                else
                    bitmask += "0";
            }

            // Update displayed bitmask
            m_SubChanGroupBitMaskButton.IndirectText = "[" + bitmask + "]";
        }

        /// <summary>
        /// Presets the measurement found among the constructor arguments.
        /// </summary>
        private void m_MeasPreset_Btn_Click(object sender, EventArgs e)
        {
            m_ParentMeas.Preset();
        }

    } // MeasSetupPanelInfo
}  // Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
