/*
 * Builds the two-page Meas Setup soft-key panel for an LTE power-versus-time measurement and keeps
 * some of its key texts in step with the data dictionary. The constructor reads the duplex mode
 * and fills the first page with averaging, ramp time, IF gain and either predefined parameters or
 * the component-carrier keys. It then adds a page break and fills the second page with limits,
 * threshold, noise correction and preset. When the measurement is an LteAdvPvTMeasurement, extra
 * keys are created and ReplaceKeys moves several keys to fixed slots. ConnectEvents and
 * DisconnectEvents attach and detach parameter-change handlers, which marshal text updates onto
 * the UI thread, and activating the panel resyncs the average-type and IF gain readbacks directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Analysis.LTEFDD;
using Agilent.SA.Analysis.PolarGraphs;
using Agilent.SA.Analysis.PolarGraphs.PanelControls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Physics;
using Agilent.TM.FrameworkInternal;
using Agilent.SA.Platform;
using Agilent.SA.Presentation.ResourceCatalog;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.FrameworkCore;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.FrameworkPresentation.SoftpanelInfos;
using Agilent.SA.FrameworkPresentation.SoftpanelInfos.Results;
using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.MeasPresentation.Common.LteAdvHWIndicator;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Measurements.PresentationUtils;
using Agilent.SA.MeasPresentation.Common.LteAdvCommon;
using Agilent.SA.Vsa.LTE.UI.Common;
using Agilent.SA.Vsa.LTE.UI.Common.PropertyEditorControl;

namespace Agilent.SA.Measurements.LtePvT
{
	/// <summary>
	/// Each key is held in a field so that later handlers can change its text, binding or enabled
	/// state after it has been added to the panel.
	/// </summary>
	public class MeasSetupPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Measurement taken from the first constructor argument. Every LTE-Advanced branch in this
		/// class tests its runtime type against LteAdvPvTMeasurement, and the preset key calls its
		/// Preset method.
		/// </summary>
		private MeasurementBase _theMeas;
		private IActiveFunctionSoftKeyInfo _avgBurst;
		private IRotarySoftKeyInfo _avgMode;
		private IBranchSoftKeyInfo _avgType;
		private IActiveFunctionSoftKeyInfo _rampTimeLength;
		private IAutoOneOfNSoftKeyInfo _ifGain;
		private IBranchSoftKeyInfo _predefinedParas;
		private IBranchSoftKeyInfo _limits;
		private IBranchSoftKeyInfo _threshold;
		private IGreenSoftKeyInfo _measPreset;
		private IBranchSoftKeyInfo _advanced;
		private IRotarySoftKeyInfo _noiseCorrection;
		/// <summary>
		/// Read once in the constructor, before InitializePanel1 uses it. It is assigned nowhere
		/// else, so later changes to the duplex parameter do not reach this field.
		/// </summary>
		private LteDuplexDivisionMode _duplexmode;
		/// <summary>
		/// Created only in LTE-Advanced mode, as are the auto timing adjust and off-power rules
		/// keys below; in other modes these three fields stay null.
		/// </summary>
		private IOneOfNMenuSoftKeyInfo _currentCC;
		private PvTViewContainer _pvtViewContainer;
		private IRotarySoftKeyInfo _autoTimingAdjustKey;
		private IRotarySoftKeyInfo _offPowerMeasRuleskey;

		public MeasSetupPanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
		{
			// The argument array must hold the measurement at index 0 and the view container at
			// index 1; a value of another type throws InvalidCastException here.
			_theMeas = (MeasurementBase)constructorArgs[0];
			_pvtViewContainer = (PvTViewContainer)constructorArgs[1];
			// Needed before InitializePanel1, which offers Predefined Parameters only for the Ftdd
			// duplex mode.
			_duplexmode = (LteDuplexDivisionMode)(_dataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode").Value);
			
			// Page one keys are added first, then the page break, then page two, so the order of
			// the Add calls sets each key's slot.
			InitializePanel1();
            AddPageBreak();
            InitializePanel2();

            //For LTE Advanced mode
            LteAdvPvTMeasurement lteAdvPvT = _theMeas as LteAdvPvTMeasurement;
            if (lteAdvPvT != null)
            {
                IEnumParameter linktypeParam = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
                // Registers LinkType_ValueChanged with the base panel for the link-type
                // parameter's AfterValueChanged event.
                this.AddEventInfo(linktypeParam, new EventHandler(LinkType_ValueChanged), "AfterValueChanged", true);

                // Runs last because it moves keys created in both InitializePanel1 and
                // InitializePanel2.
                ReplaceKeys();
            }
		}

		/// <summary>
		/// Virtual and called from the constructor, so an override runs before a derived class's
		/// constructor body.
		/// </summary>
		protected virtual void InitializePanel1()
		{
			_avgBurst = SoftKeyInfoFactory.CreateInstance(_avgBurst);
			_avgMode = SoftKeyInfoFactory.CreateInstance(_avgMode);
			_avgType = SoftKeyInfoFactory.CreateInstance(_avgType);
			_rampTimeLength = SoftKeyInfoFactory.CreateInstance(_rampTimeLength);
			_ifGain = SoftKeyInfoFactory.CreateInstance(_ifGain);
			_predefinedParas = SoftKeyInfoFactory.CreateInstance(_predefinedParas);
			
			//Average Burst
			_avgBurst.ButtonStyle	= ActiveFunctionStyle.Purple4LinesToggle;
			_avgBurst.Enabled		= true;
			_avgBurst.HelpContext	= 40669;
			_avgBurst.KeyState		= SoftKeyStates.Up;
			_avgBurst.Name			= "_avgBurst";
			_avgBurst.LabelText1	= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgBurst);
			_avgBurst.UserEnabled	= false;
			_avgBurst.Visible		= true;
            // Bound to two parameters: the numeric average count and the boolean average state,
            // whose On and Off texts are set below.
            _avgBurst.SelectedDataParameter = _dataDictionary.SafeGet<INumericParameter>("Average Number");
			_avgBurst.SelectedBooleanParameter		= _dataDictionary.SafeGet<IBooleanParameter>("Average State");
			_avgBurst.BinaryLeftText	= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On);
			_avgBurst.BinaryRightText	= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off);
			_avgBurst.BinaryVisible		= true;
			_avgBurst.BinaryToggle		= true;

			//Average Mode
			_avgMode.ButtonStyle	= RotaryStyle.Orange;
			_avgMode.Enabled		= true;
			_avgMode.HelpContext	= 40670;
			_avgMode.KeyState		= SoftKeyStates.Up;
			_avgMode.Name			= "_avgMode";
			_avgMode.LabelText1		= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgMode);
			_avgMode.UserEnabled	= false;
			_avgMode.Visible		= true;
			// Each element pairs a display label with an ExpRepeat value: the Exp label maps to
			// RepeatAverage and the Repeat label maps to Repeated. The key itself is bound to the
			// Average Mode enum.
			_avgMode.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Exp),
				ExpRepeatParameter.ExpRepeat.RepeatAverage);
			_avgMode.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Repeat),
				ExpRepeatParameter.ExpRepeat.Repeated);
			_avgMode.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Average Mode");

			//Average Type
			_avgType.ButtonStyle			= BranchStyle.Orange4LinesBranch;
			_avgType.HelpContext			= 40671;
			_avgType.Enabled				= true;
			_avgType.KeyState				= SoftKeyStates.Up;
			_avgType.LabelText1				= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgType);
			// Initial readback showing power average with RMS. ChangeAvgType rewrites both lines
			// whenever the average type changes or the panel is activated.
			_avgType.SupplementalText		= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
			_avgType.SupplementalText2		= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
			_avgType.Name					= "_avgType";
			_avgType.UserEnabled			= false;
			_avgType.Visible				= true;
			// Opens AvgTypePanelInfo as a sub-panel. This panel stays up meanwhile, which is why
			// SyncPanelToDataObjects refreshes the readback.
			_avgType.BranchContext		= new SoftPanelActivationInfo(typeof(AvgTypePanelInfo));
			
			//Ramp Time Length
			_rampTimeLength.ButtonStyle				= ActiveFunctionStyle.LightBlue2Lines;
			_rampTimeLength.Enabled					= true;
			_rampTimeLength.HelpContext				= 40724;
			_rampTimeLength.KeyState				= SoftKeyStates.Up;
			_rampTimeLength.Name					= "_RampTimeLength";
			// These labels are literal strings rather than resource lookups.
			_rampTimeLength.LabelText1				= "Ramp Time";
			_rampTimeLength.LabelText2				= "Length";
			_rampTimeLength.UserEnabled				= false;
			_rampTimeLength.Visible					= true;
			_rampTimeLength.SelectedDataParameter	= _dataDictionary.SafeGet<INumericParameter>("PvT_RampTimeLength");

			//IF Gain
			_ifGain = SoftKeyInfoFactory.CreateInstance(_ifGain);
			// Starting readback only; ChangeIfGain replaces it with IfGainPanelInfo.GetReadback
			// once the IF gain parameters change or the panel is activated.
			_ifGain.Readback1	= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LowGain);

			_ifGain.Enabled		= true;
			_ifGain.HelpContext	= 40672;
			_ifGain.LabelText1	= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.IfGain);
			_ifGain.KeyState	= SoftKeyStates.Up;
			_ifGain.Name		= "_ifGain";
			_ifGain.UserEnabled	= false;
			// Hidden when IoUtils reports no IF gain, but the key is still added to the panel
			// below.
			_ifGain.Visible		= IoUtils.IFGainIsAvailable;
			_ifGain.SelectedBooleanParameter		= _dataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
			// The IF gain sub-panel receives InitializeIfGainPanel as a constructor argument, so
			// it can set help contexts on its own keys.
			_ifGain.BranchContext	= new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(InitializeIfGainPanel) });

			Add(_avgBurst);
			Add(_avgMode);
            Add(_avgType);
			Add(_rampTimeLength);
			Add(_ifGain);

            //LTE-Adv mode (primary cell or all cc)
            LteAdvPvTMeasurement lteAdvPvT = _theMeas as LteAdvPvTMeasurement;
            // Outside LTE-Advanced, the predefined-parameters key is configured and added only for
            // Ftdd. For other duplex modes the created instance is left unconfigured and never
            // added.
            if (lteAdvPvT == null)
            {
                // PREDEFINED PARAMETERS
			    if (_duplexmode == LteDuplexDivisionMode.Ftdd)
			    {
				    _predefinedParas.ButtonStyle	= BranchStyle.OrangeBranch;
				    _predefinedParas.Enabled	= true;
				    _predefinedParas.HelpContext	= 40726;
				    _predefinedParas.KeyState	= SoftKeyStates.Up;
				    _predefinedParas.Name		= "_predefinedParas";
				    _predefinedParas.LabelText1		= "Predefined";
				    _predefinedParas.LabelText2		= "Parameters";
				    _predefinedParas.UserEnabled	= false;
				    _predefinedParas.Visible		= true;
				    _predefinedParas.BranchContext	= new SoftPanelActivationInfo(typeof(PredefinedParameterPanelInfo));
				    Add(_predefinedParas);
			    }
            }
            else
            {
                //LTE Adv mode (current carrier)
                IEnumParameter paramCurrentCC = _dataDictionary.SafeGet<IEnumParameter>("Current Component Carrier"); 
                // The returned key is kept so LinkType_ValueChanged can enable or disable it
                // later.
                _currentCC = LteSoftPanelInfoExtend.AddEnumMenuKey(this, OneOfNBranchStyle.Orange4Lines, "Component\nCarrier", paramCurrentCC, "Comp Carrier");
                       
				_currentCC.HelpContext = 40731;
				_currentCC.Position = 5;

                // Created only here, in LTE-Advanced mode. ReplaceKeys later removes it and
                // reinserts it at index 5.
                _autoTimingAdjustKey = AddRotaryKey(RotaryStyle.Emerald4LinesToggle, LteAdvResources.AutoTimingAdjust);
				_autoTimingAdjustKey.RotaryTexts = new List<string> { SoftpanelResources.On, SoftpanelResources.Off };
				// Bound to the PvT_AutoTimingAdjust boolean, whose Enabled flag
				// LinkType_ValueChanged toggles with the link type.
				_autoTimingAdjustKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("PvT_AutoTimingAdjust");
				_autoTimingAdjustKey.HelpContext = 40736;
            }
			
			Title		= ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasSetup);
			Name		= "MeasSetupPanel";		
			// Activation handler: each time the panel becomes active, OnActiveContext resyncs the
			// average-type and IF gain readbacks.
			ActiveContext	= new EventHandler(OnActiveContext);
			HelpContext	= 40668;
		}

        private void InitializePanel2()
        {
            // Platform capability table. Only the NoiseCorrectionSupported entry is read, to set
            // the noise correction key's visibility.
            Hashtable hashtable = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            _limits = SoftKeyInfoFactory.CreateInstance(_limits);
            _advanced = SoftKeyInfoFactory.CreateInstance(_advanced);
            _measPreset = SoftKeyInfoFactory.CreateInstance(_measPreset);
            _noiseCorrection = SoftKeyInfoFactory.CreateInstance(_noiseCorrection);
            _threshold = SoftKeyInfoFactory.CreateInstance(_threshold);

            // LIMITS
            _limits.ButtonStyle = BranchStyle.Normal;
            _limits.Enabled = true;
            _limits.HelpContext = 40706;
            _limits.KeyState = SoftKeyStates.Up;
            _limits.Name = "_limits";
            _limits.LabelText1 = "Limits";
            _limits.UserEnabled = false;
            _limits.Visible = true;
            // The Limits and Threshold sub-panels each receive the measurement as their single
            // constructor argument.
            _limits.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo),
                new object[] { _theMeas });

			// TRIGGER
            _threshold.ButtonStyle = BranchStyle.Normal;
            _threshold.Enabled = true;
            _threshold.HelpContext = 40711;
            _threshold.KeyState = SoftKeyStates.Up;
            _threshold.Name = "_threshold";
            _threshold.LabelText1 = "Threshold";
            _threshold.UserEnabled = false;
            _threshold.Visible = true;
            _threshold.BranchContext = new SoftPanelActivationInfo(typeof(ThresholdPanelInfo),
                new object[] { _theMeas });

			// NOISE CORRECTION
			_noiseCorrection.AddElement("On", "Off");

			_noiseCorrection.ButtonStyle	= RotaryStyle.Orange;
			_noiseCorrection.Enabled			= true;
			_noiseCorrection.HelpContext	= 40716;
			_noiseCorrection.KeyState		= SoftKeyStates.Up;
			_noiseCorrection.LabelText1		= "Noise Correction";
			_noiseCorrection.Name			= "_noiseCorrection";
			// Unlike the other keys on this panel, UserEnabled is set to true here.
			_noiseCorrection.UserEnabled	= true;
			_noiseCorrection.Visible		= hashtable.SafeGet<bool>("NoiseCorrectionSupported");
            
            
            //LTE-Adv mode
            LteAdvPvTMeasurement lteAdvPvT = _theMeas as LteAdvPvTMeasurement;
            if (lteAdvPvT != null)
            {
                 // LTE-Advanced only: the off-power measurement rules key, bound to the
                 // PvT_Fast70usRMSPowerState enum with Speed and Accuracy texts in that order.
                 _offPowerMeasRuleskey = this.AddRotaryKey(RotaryStyle.Emerald4LinesToggle, LteAdvResources.OffPowerMeasRules);
				 _offPowerMeasRuleskey.RotaryTexts = new List<string> { LteAdvResources.Speed, SoftpanelResources.Accuracy };
                _offPowerMeasRuleskey.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("PvT_Fast70usRMSPowerState");
				 _offPowerMeasRuleskey.HelpContext = 40740;
            }

            // MEAS PRESET
			_measPreset.ButtonStyle = GreenButtonStyle.Normal;
			_measPreset.HelpContext = 40677;
			_measPreset.Visible=true;
			_measPreset.Enabled=true;
			_measPreset.KeyState=SoftKeyStates.Up;
			_measPreset.Name="_measPreset";
			_measPreset.LabelText1=ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasPreset);
			_measPreset.UserEnabled=false;
			_measPreset.Visible=true;
			// Pressing the key resets the measurement through OnMeasPresetClick.
			_measPreset.Click=new EventHandler(OnMeasPresetClick);

			Add (_limits);
            Add (_threshold);
            Add (_noiseCorrection);
            // The blank key is added only when the off-power rules key does not exist, that is,
            // outside LTE-Advanced mode.
            if(lteAdvPvT == null)
            {
                AddBlankKey();
            }
            Add (_measPreset);
        }

        // Callback when the IFGain Soft Panel is activated
        void InitializeIfGainPanel(object sender, EventArgs e)
        {
            // The sender is the IF gain panel being activated; any other sender is ignored. The
            // high and low gain keys share one help context.
            IfGainPanelInfo panel = sender as IfGainPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 40672;
                panel.IfGainAuto.HelpContext = 40673;
                panel.HighGain.HelpContext = 40674;
                panel.LowGain.HelpContext = 40674;
            }
        }

        //For LTE-Adv mode
        private void ReplaceKeys()
        {
            //Remove
            this.Remove(_autoTimingAdjustKey);
            // All four keys are removed before any insert, so the target indices below refer to
            // the list without them.
            this.Remove(_ifGain);
            this.Remove(_offPowerMeasRuleskey);
            this.Remove(_measPreset);

            //Add
            this.Insert(5, _autoTimingAdjustKey);
            // Inserts run in ascending index order, so no insert shifts a key already placed.
            // _autoTimingAdjustKey lands at 5 and stays there when _ifGain goes in at 7. Likewise,
            // 11 then 12 leaves the preset key directly after the off-power rules key.
            this.Insert(7, _ifGain);
            this.Insert(11, _offPowerMeasRuleskey);
            this.Insert(12, _measPreset);
        }

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			
			// The noise correction parameter is optional: if the dictionary holds no boolean under
			// that name, the key stays without a bound parameter.
			IBooleanParameter noiseCorrection = _dataDictionary.SafeGet("PVTNoiseCorrection") as IBooleanParameter;
			if (noiseCorrection != null)
			{
				_noiseCorrection.SelectedBooleanParameter = noiseCorrection;
			}

            if (_dataDictionary != null)
            {
                // Each SafeBind result is null-checked, so a missing parameter simply skips its
                // subscription.
                IEnumParameter avgType = (IEnumParameter)_dataDictionary.SafeBind("Average Type PvT", typeof(IEnumParameter));
                if (avgType != null)
                    avgType.AfterValueChanged += this.OnAvgTypeChanged;

                // Both IF gain parameters feed the same handler, because the readback depends on
                // the auto flag and the gain setting together.
                IBooleanParameter ifGainAuto = (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
                if (ifGainAuto != null)
                    ifGainAuto.AfterValueChanged += this.OnIfGainChanged;

                IBooleanParameter ifGain = (IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter));
                if (ifGain != null)
                    ifGain.AfterValueChanged += this.OnIfGainChanged;
            }

            //For LTE-Adv mode
            LteAdvPvTMeasurement lteAdvPvT = _theMeas as LteAdvPvTMeasurement;
            if (lteAdvPvT != null)
            {

                IEnumParameter linktypeParam = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
                // Unlike the lookups above, this one has no null check, so the link-type parameter
                // must exist whenever the measurement is LTE-Advanced.
                linktypeParam.AfterValueChanged += LinkType_ValueChanged; 
            }
		}
		
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			
			// Clearing the binding detaches the key from the parameter that ConnectEvents set.
			_noiseCorrection.SelectedBooleanParameter = null;

            if (_dataDictionary != null)
            {
                // Repeats the lookups from ConnectEvents, so each handler is removed from the same
                // parameters it was attached to.
                IEnumParameter avgType = (IEnumParameter)_dataDictionary.SafeBind("Average Type PvT", typeof(IEnumParameter));
                if (avgType != null)
                    avgType.AfterValueChanged -= this.OnAvgTypeChanged;

                IBooleanParameter ifGainAuto = (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
                if (ifGainAuto != null)
                    ifGainAuto.AfterValueChanged -= this.OnIfGainChanged;

                IBooleanParameter ifGain = (IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter));
                if (ifGain != null)
                    ifGain.AfterValueChanged -= this.OnIfGainChanged;
            }
            //For LTE-Adv mode
            LteAdvPvTMeasurement lteAdvPvT = _theMeas as LteAdvPvTMeasurement;
            if (lteAdvPvT != null)
            {
                IEnumParameter linktypeParam = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
                linktypeParam.AfterValueChanged -= LinkType_ValueChanged; 
            }
		}

        protected void OnMeasPresetClick(object sender, EventArgs e)
        {
            if (_theMeas != null)
            {
                // Preset runs only when a measurement was supplied; otherwise the click does
                // nothing.
                _theMeas.Preset();
            }
        }

        //For LTE Adv parameters
        private void LinkType_ValueChanged(object sender, EventArgs e)
        {
            LteAdvPvTMeasurement lteAdvPvT = _theMeas as LteAdvPvTMeasurement;
            if (lteAdvPvT != null)
            {
                IEnumParameter linkType = _dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType");
                IEnumParameter fast70usRMSPowerSate = _dataDictionary.SafeGet<IEnumParameter>("PvT_Fast70usRMSPowerState");
                IBooleanParameter autoTimingAdjustState = _dataDictionary.SafeGet<IBooleanParameter>("PvT_AutoTimingAdjust");

                // With the LTE-Advanced link type, the component carrier key is disabled and the
                // off-power rules and auto timing parameters are enabled. For any other link type
                // this is reversed. UserEnabled stays true in both cases.
                if ((LteLinkType)linkType.Value == LteLinkType.LteAdv)
                {
                    _currentCC.UserEnabled = true;
                    _currentCC.Enabled = false;

                    // These lines set Enabled on the parameters themselves, not on the keys bound
                    // to them.
                    fast70usRMSPowerSate.Enabled = true;
                    autoTimingAdjustState.Enabled = true;
                }
                else
                {
                    _currentCC.UserEnabled = true;
                    _currentCC.Enabled = true;

                    fast70usRMSPowerSate.Enabled = false;
                    autoTimingAdjustState.Enabled = false;
                }
            }
            
        }

		private void OnAvgTypeChanged(object sender, EventArgs e)
		{
			IEnumParameter prmAvgTypePvT = (IEnumParameter)_dataDictionary.SafeBind("Average Type PvT", typeof(IEnumParameter));
			// The value is read here, on the thread raising the event, and captured by the
			// delegate. ChangeAvgType then runs asynchronously on ParentControl's UI thread.
			AverageTypePvT averageType = (AverageTypePvT)prmAvgTypePvT.Value;
			ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(delegate() { ChangeAvgType(averageType); }));
		}


		private void ChangeAvgType(AverageTypePvT averageType)
		{
			switch(averageType)
			{
				// Logarithmic shows the log-power average text with Video on the second line, and
				// Power shows power average with RMS. Any other value shows None and clears the
				// second line.
				case AverageTypePvT.Logarithmic:
					_avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.LogPwrAvg);
					_avgType.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Video);
					break;
				case AverageTypePvT.Power:
					_avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.PwrAvg);
					_avgType.SupplementalText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Rms);
					break;
				default:
					_avgType.SupplementalText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.None);
					_avgType.SupplementalText2 = "";
					break;
			}
		}

		private void OnIfGainChanged(object sender, EventArgs e)
		{
			IBooleanParameter isAutoParameter = (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
			IBooleanParameter isHighGainParameter = (IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter));

			// Both values are read on the event thread before the invoke, and ChangeIfGain runs
			// later on the UI thread.
			bool isAuto = isAutoParameter.Value;
			bool isHighGain = isHighGainParameter.Value;

			ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(delegate() { ChangeIfGain(isAuto, isHighGain); }));
		}


		private delegate void ifGainDelegate(bool isAuto, bool isHighGain);
		private void ChangeIfGain(bool isAuto, bool isHighGain)
		{
			// The readback comes from IfGainPanelInfo.GetReadback over the data dictionary, so it
			// reflects the parameters' values at the moment this runs.
			_ifGain.Readback1 = IfGainPanelInfo.GetReadback(_dataDictionary);
		}


		private void SyncPanelToDataObjects()
		{
			// We need to inject the actual AvgTypeValue into the panel	since that isn't 
			// handled by the normal "new panel comes up" sequence (MeasSetup is already
			// displayed when AvgType is changed since MeasSetup stays up when AvgTypePanel 
			// opens
			if (_dataDictionary != null)
			{
				// Called synchronously from OnActiveContext, so unlike the change handlers it
				// updates the keys without BeginInvoke.
				IEnumParameter param = (IEnumParameter)_dataDictionary.SafeBind("Average Type PvT", typeof(IEnumParameter));
				if (null != param)
				{
					AverageTypePvT avgValue = (AverageTypePvT)param.Value;
	
					ChangeAvgType(avgValue);

				}
				IBooleanParameter isAutoParam = (IBooleanParameter)_dataDictionary.SafeBind("IFGainAuto", typeof(IBooleanParameter));
				IBooleanParameter isHighGainParam = (IBooleanParameter)_dataDictionary.SafeBind("IFGain", typeof(IBooleanParameter));

				// The IF gain readback is refreshed only when both parameters bind; if either is
				// missing, the previous readback stays.
				if ( (null != isAutoParam) && (null != isHighGainParam) )
				{
					bool isAuto = (bool)isAutoParam.Value;
					bool isHighGain = (bool)isHighGainParam.Value;

					ChangeIfGain(isAuto, isHighGain);
				}
			
			
			}
			
		}


		// callback when a new panel is activated... syncs up soft panel is needed
		private void OnActiveContext(object sender, EventArgs e)
		{
			// Rebuilds both readbacks from the current parameter values on each activation.
			SyncPanelToDataObjects();
		}
	}
}
