/*
 * Builds the setup soft panel for the IBSP measurement. Each key is created through
 * SoftKeyInfoFactory and bound to a data dictionary parameter. The constructor must build the keys
 * before the first MeasMethod check, because that check enables or disables the Guard Delay key.
 * Once events are connected, changes to MeasMethod keep Guard Delay's enabled state in step.
 * Changes to IFGain or IFGainAuto refresh the IF Gain readback on the UI thread, and panel
 * activation refreshes that readback too. The Limits and IF Gain keys branch to their own panels,
 * and the two preset keys call into the state manager or SenseStateFactory.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System.Windows.Forms;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.IbspMeasurement
{
    /// <summary>
    /// MeasSetupPanel definition : IBSP measurement setup panel
    /// </summary>
    internal class MeasSetupPanel : SoftPanelInfo
    {
        #region Declarations
        #region SoftKey Objects
        /// <summary>
        /// Averaging keys are protected, so derived panels can reach them; the other keys are
        /// private to this panel.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_AvgHoldNum;
        protected IRotarySoftKeyInfo m_AvgMode;
        protected IOneOfNMenuSoftKeyInfo m_measMethodKey;
        private IBranchSoftKeyInfo m_limitBranchKey;
        private IOneOfNMenuSoftKeyInfo m_detectTypeKey;
        private IActiveFunctionSoftKeyInfo m_fftOverlapKey;
        private IGreenSoftKeyInfo m_FlexCapMeasPreset;
        private IAutoOneOfNSoftKeyInfo m_IfGainButton;
        private IActiveFunctionSoftKeyInfo m_timeGuardDelayKey;
        private IActiveFunctionSoftKeyInfo m_syncStepKey;
        private IImmediateActionSoftKeyInfo m_standardSettingKey;
        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// Setup panel constructor that binds the SoftPanel to the datadictionary and initializes it's attributes
        /// </summary>
        /// <param name="dd">Pointer to the IBSP datadictionary </param>
        public MeasSetupPanel (IDataDictionary dd) : base(dd)
        {
            ////Initialize the softkeys
            InitializeSoftkeys();

            //Set common Setup Panel properties/events
            Name = "MeasSetupPanel";
            Title = SoftpanelResources.MeasSetup;
            HelpContext = 42339;
            // OnActivated refreshes the IF Gain readback each time the panel becomes active,
            // catching IFGain changes that happened while no events were connected.
            ActiveContext = new EventHandler(OnActivated);

			// Runs the MeasMethod handler once with null arguments so Guard Delay starts in the
			// right enabled state. It needs InitializeSoftkeys to have run first, since it writes
			// m_timeGuardDelayKey.
			OnMeasMethodValueChanged(this, null);
        }
        #endregion

        #region SoftkeyInitialization
        private void InitializeSoftkeys()
        {
            //AVERAGER SETUP KEY
            m_AvgHoldNum = SoftKeyInfoFactory.CreateInstance(m_AvgHoldNum) as IActiveFunctionSoftKeyInfo;
            m_AvgHoldNum.ButtonStyle = ActiveFunctionStyle.AveragerHoldOff_Standard;
            m_AvgHoldNum.LabelText1 = IbspResources.AvgHoldNumLabelText1;
            m_AvgHoldNum.BinaryLeftText = IbspResources.AvgHoldNumBinaryLeftText;
            m_AvgHoldNum.BinaryRightText = IbspResources.AvgHoldNumBinaryRightText;
            // The "as" casts give null if the dictionary entry is missing or of another type, and
            // the key then has no parameter bound.
            m_AvgHoldNum.SelectedDataParameter = _dataDictionary["Average Number"] as IIntParameter;
            m_AvgHoldNum.SelectedBooleanParameter = _dataDictionary["Average State"] as IBooleanParameter;
            m_AvgHoldNum.Position = 0;

            //AVERAGEMODE SETUP KEY
            m_AvgMode = SoftKeyInfoFactory.CreateInstance(m_AvgMode) as IRotarySoftKeyInfo;
            m_AvgMode.ButtonStyle = RotaryStyle.RotaryText;
            m_AvgMode.LabelText1 = IbspResources.AvgModeLabelText1;
            // Each label maps to an ExpRepeat value, so the rotary key writes that enum into
            // "Average Mode".
            m_AvgMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exponential);
            m_AvgMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
            m_AvgMode.SelectedEnumParameter = _dataDictionary["Average Mode"] as IEnumParameter;
            m_AvgMode.Position = 1;


            #region MeasMethodKey
            m_measMethodKey = SoftKeyInfoFactory.CreateInstance(m_measMethodKey) as IOneOfNMenuSoftKeyInfo;
            m_measMethodKey.Name = "MeasMethodKey";

            m_measMethodKey.ButtonStyle = OneOfNBranchStyle.Standard;
            m_measMethodKey.AutoReturn = 1;
            m_measMethodKey.LabelText1 = "Meas Method";
            m_measMethodKey.HelpContext = 42340;
            // The two choices added below carry their own help IDs and set the MeasMethod enum.
            // OnMeasMethodValueChanged reacts to that parameter.
            m_measMethodKey.Param = _dataDictionary["MeasMethod"] as IEnumParameter;
            m_measMethodKey.Add(BluetoothEnums.MeasureMethod.BurstSlotted, 42341);
            m_measMethodKey.Add(BluetoothEnums.MeasureMethod.Continuous, 42342);

            m_measMethodKey.Position = 0;
            // ApplyProperties is called after Param and all choices are set, so the key is built
            // from the complete list.
            m_measMethodKey.ApplyProperties();

            Add(m_measMethodKey);
            #endregion

            #region TimeGuardDelay
            // Time Guard Delay
            //======================
            m_timeGuardDelayKey = SoftKeyInfoFactory.CreateInstance(m_timeGuardDelayKey) as IActiveFunctionSoftKeyInfo;
            m_timeGuardDelayKey.Name = "m_timeGuardDelayKey";
            m_timeGuardDelayKey.ButtonStyle = ActiveFunctionStyle.Standard;

            m_timeGuardDelayKey.LabelText1 = "Guard Delay";
            m_timeGuardDelayKey.Position = 1;

            m_timeGuardDelayKey.HelpContext = 42343;
            m_timeGuardDelayKey.UserEnabled = true;
            // Enabled is set true here, but the constructor's call to OnMeasMethodValueChanged
            // overrides it from the current MeasMethod value.
            m_timeGuardDelayKey.Enabled = true;

            m_timeGuardDelayKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("TimeGuardDelay");
            Add(m_timeGuardDelayKey);
            #endregion

            #region Sync Step
            // Sync Step
            //======================
            m_syncStepKey = SoftKeyInfoFactory.CreateInstance(m_syncStepKey) as IActiveFunctionSoftKeyInfo;
            m_syncStepKey.Name = "m_syncStepKey";
            m_syncStepKey.ButtonStyle = ActiveFunctionStyle.Standard;
            m_syncStepKey.LabelText1 = "Sync Interval";
            m_syncStepKey.Position = 2;
            m_syncStepKey.HelpContext = 42375;

            m_syncStepKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("SyncStep");
            #endregion

            #region FFT Overlap Factor
            // FFT Overlap Factor
            //======================
            m_fftOverlapKey = SoftKeyInfoFactory.CreateInstance(m_fftOverlapKey) as IActiveFunctionSoftKeyInfo;
            m_fftOverlapKey.Name = "m_fftOverlapKey";
            m_fftOverlapKey.ButtonStyle = ActiveFunctionStyle.Adjust_2Text;
            m_fftOverlapKey.LabelText1 = "Fft Overlap";
            m_fftOverlapKey.LabelText2 = "Factor";
            m_fftOverlapKey.HelpContext = -1;

            m_fftOverlapKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("FftOverlapFactor");
            #endregion

            #region Limit
            m_limitBranchKey = SoftKeyInfoFactory.CreateInstance(m_limitBranchKey) as IBranchSoftKeyInfo;
            m_limitBranchKey.ButtonStyle = BranchStyle.Standard;
            m_limitBranchKey.HelpContext = 42380;
            m_limitBranchKey.LabelText1 = "Limits";
            m_limitBranchKey.Name = "m_limitBranchKey";
            m_limitBranchKey.Position = 3;
            // Pressing this key branches to LimitsPanelInfo.
            m_limitBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(IbspMeasurement.LimitsPanelInfo));
            Add(m_limitBranchKey);
            #endregion

            #region Standard Setting
            // Standard Setting Preset
            m_standardSettingKey = SoftKeyInfoFactory.CreateInstance(m_standardSettingKey) as IImmediateActionSoftKeyInfo;
            m_standardSettingKey.ButtonStyle = ImmediateActionStyle.Standard;
            m_standardSettingKey.LabelText1 = "Preset";
            m_standardSettingKey.LabelText2 = "Standard";
            m_standardSettingKey.Name = m_standardSettingKey.ToString();
            // Click goes to a virtual handler, so a derived panel can change what Preset Standard
            // does.
            m_standardSettingKey.Click = StandardSetting_Clicked; 
            m_standardSettingKey.UserEnabled = true;
            m_standardSettingKey.Position = 4;
            m_standardSettingKey.HelpContext = 42348;
            Add(m_standardSettingKey);
            #endregion

            // Flex Cap Meas Preset
            m_FlexCapMeasPreset = SoftKeyInfoFactory.CreateInstance(m_FlexCapMeasPreset) as IGreenSoftKeyInfo;
            m_FlexCapMeasPreset.ButtonStyle = GreenButtonStyle.Standard;
            m_FlexCapMeasPreset.LabelText1 = "MeasPreset";
            m_FlexCapMeasPreset.Position = 5;
            // OnPresetClicked performs a factory preset through the state manager.
            m_FlexCapMeasPreset.Click = new EventHandler(OnPresetClicked);
            m_FlexCapMeasPreset.HelpContext = 42350;
            Add(m_FlexCapMeasPreset);

            //create pagebreak
            if (Agilent.SA.Utils.IoUtils.IFGainIsAvailable)
            {
                AddPageBreak();
            }


            // IF Gain
            //==========
            m_IfGainButton = SoftKeyInfoFactory.CreateInstance(m_IfGainButton) as IAutoOneOfNSoftKeyInfo;
            (m_IfGainButton as ISoftKeyInfo).ButtonStyle = BranchStyle.BranchSingleText;
            m_IfGainButton.KeyState = SoftKeyStates.Normal;
            m_IfGainButton.Name = "m_ifGainButton";
            m_IfGainButton.LabelText1 = "IF Gain";
            // The readback starts as "Low Gain", and UpdateIfGainReadback later sets it from the
            // IFGain parameter.
            m_IfGainButton.SelectedKeyState = false;
            m_IfGainButton.Readback1 = "Low Gain";
            m_IfGainButton.UserEnabled = false;
            // The key is always created and configured so that the readback code can write to it.
            // It is shown and added to the panel only when IF gain is available.
            m_IfGainButton.Visible = Agilent.SA.Utils.IoUtils.IFGainIsAvailable;
            m_IfGainButton.HelpContext = 42351;
            m_IfGainButton.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            // The branch opens IfGainPanelInfo and passes OnIfGainKey as an argument; that handler
            // receives the branch panel as sender to set its help contexts.
            m_IfGainButton.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo), new object[] { new EventHandler(this.OnIfGainKey) });

            //hide the panel if the hardware doesn't support IFGain
            if (Agilent.SA.Utils.IoUtils.IFGainIsAvailable)
            {
                this.Add(m_IfGainButton);
            }

            #region Detect Type

            m_detectTypeKey = SoftKeyInfoFactory.CreateInstance(m_detectTypeKey) as IOneOfNMenuSoftKeyInfo;
            m_detectTypeKey.Name = "DetectTypeKey";
            m_detectTypeKey.ButtonStyle = OneOfNBranchStyle.Standard;
            m_detectTypeKey.LabelText1 = "Detect Type";
            m_detectTypeKey.AutoReturn = 1;
            m_detectTypeKey.Param = _dataDictionary.SafeGet<IEnumParameter>("DetectType");
            // Average and Peak are the two choices, and both use -1 as their help context.
            m_detectTypeKey.Add(DetectType.Average, null, null, null, -1, null);
            m_detectTypeKey.Add(DetectType.Peak, null, null, null, -1, null);
            m_detectTypeKey.ApplyProperties();
            #endregion


        }
        #endregion

        #region Properties
        protected IApplication Application
        {
            get
            {
                // The application container is looked up on each access, and CurrentApplication
                // becomes null if it is not an IApplication.
                IApplicationContainer appContainer = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<IApplicationContainer>();
                return appContainer.CurrentApplication as IApplication;
            }
        }

        protected MeasurementBase Measurement
        {
            get
            {
                // Returns null when there is no current application, and also when the current
                // measurement is not a MeasurementBase.
                if (Application != null)
                {
                    return Application.CurrentMeasurement as MeasurementBase;
                }
                return null;
            }
        }

        #endregion



        #region Protected methods

        protected override void ConnectEvents()
        {
            // The base events are hooked first. Each data dictionary hook below is skipped when
            // its parameter is missing or of another type.
            base.ConnectEvents();

            // Event watch for all datadictionary changes which need to update our measurement
            IBooleanParameter ifGainAutoparam = _dataDictionary["IFGainAuto"] as IBooleanParameter;
            if (ifGainAutoparam != null)
            {
                // IFGainAuto and IFGain share one handler, because either change may alter the
                // readback text.
                ifGainAutoparam.AfterValueChanged += new EventHandler(this.OnIfGainValueChanged);
            }

            IBooleanParameter ifGainparam = _dataDictionary["IFGain"] as IBooleanParameter;
            if (ifGainparam != null)
            {
                ifGainparam.AfterValueChanged += new EventHandler(this.OnIfGainValueChanged);
            }

			IEnumParameter measMethodparam = _dataDictionary["MeasMethod"] as IEnumParameter;
			if (measMethodparam != null)
			{
				measMethodparam.AfterValueChanged += new EventHandler(this.OnMeasMethodValueChanged);
			}
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Event watch for all datadictionary changes which need to update our measurement
            IBooleanParameter ifGainAutoparam = _dataDictionary["IFGainAuto"] as IBooleanParameter;
            if (ifGainAutoparam != null)
            {
                // Removing a newly created delegate works because delegates compare equal by
                // target and method. This unhooks the exact handlers added in ConnectEvents.
                ifGainAutoparam.AfterValueChanged -= new EventHandler(this.OnIfGainValueChanged);
            }

            IBooleanParameter ifGainparam = _dataDictionary["IFGain"] as IBooleanParameter;
            if (ifGainparam != null)
            {
                ifGainparam.AfterValueChanged -= new EventHandler(this.OnIfGainValueChanged);
            }

			IEnumParameter measMethodparam = _dataDictionary["MeasMethod"] as IEnumParameter;
			if (measMethodparam != null)
			{
				measMethodparam.AfterValueChanged -= new EventHandler(this.OnMeasMethodValueChanged);
			}
        }

        private delegate void eventDelegate();

        private void OnIfGainValueChanged(object sender, EventArgs e)
        {
            // Need to use a delegate here to wait on the message pump thread to be ready to process this control's code.
            // If this control is added but not shown during an application Form load PreLoad and PostLoad everything will
            // work fine.  If you have a dynamicly pop up menu that includes this control and the test worker thread changes
            // these values, the control will not be ready.

            ControlsHelper.SafeBeginInvoke(ParentControl, (MethodInvoker)delegate
            {
				// Update readbacks
				UpdateIfGainReadback();
            });
        }


		private void OnMeasMethodValueChanged(object sender, EventArgs e)
		{
			// MeasMethod must exist as an IEnumParameter; otherwise param is null and reading
			// Value throws.
			IEnumParameter param = _dataDictionary["MeasMethod"] as IEnumParameter;

			BluetoothEnums.MeasureMethod method = (BluetoothEnums.MeasureMethod)param.Value;

			// If BurstSlotted, disable the TimeGuardDelayKey softkey
			if (method == BluetoothEnums.MeasureMethod.BurstSlotted)
			{
				m_timeGuardDelayKey.Enabled = false;
			}


			else
			{
				m_timeGuardDelayKey.Enabled = true;
			}
		}
        protected void OnPresetClicked(object sender, EventArgs e)
        {
            // The factory preset runs only when AppHelpProvider.State is false; otherwise the
            // click does nothing.
            if (AppHelpProvider.State == false)
            {
                IStateManager stateMgr = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<IStateManager>();
                // If no IStateManager service is registered, the click does nothing.
                if (stateMgr != null)
                {
                    stateMgr.Preset(PresetType.Factory);
                }
            }
        }

        private void OnActivated(object sender, EventArgs ea)
        {
            UpdateIfGainReadback();
        }

        private void UpdateIfGainReadback()
        {
            // IFGain true shows "High Gain" and false shows "Low Gain". The parameter must exist,
            // or reading Value throws.
            IBooleanParameter param = _dataDictionary.SafeGet("IFGain") as IBooleanParameter;

            if (param.Value)
            {
                m_IfGainButton.Readback1 = "High Gain";
            }
            else
            {
                m_IfGainButton.Readback1 = "Low Gain";
            }
        }

        private void OnIfGainKey(object sender, EventArgs ea)
        {
            // Only an IfGainPanelInfo sender is changed. The panel and its auto key get their own
            // help IDs, and the high and low keys share one.
            Agilent.SA.Measurements.IfGainPanelInfo panel = sender as Agilent.SA.Measurements.IfGainPanelInfo;
            if (panel != null)
            {
                panel.HelpContext = 42351;

                panel.IfGainAuto.HelpContext = 42352;
                panel.HighGain.HelpContext = 42353;
                panel.LowGain.HelpContext = 42353;

            }
        }

        protected virtual void StandardSetting_Clicked(object sender, EventArgs e)
        {
            // Delegates the standard preset to SenseStateFactory; this panel changes no key state
            // itself.
            SenseStateFactory.StandSetting();

        }
        #endregion
    }
}
