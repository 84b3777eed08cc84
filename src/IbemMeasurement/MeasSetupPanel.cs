/*
 * Builds the Meas Setup softpanel for the Bluetooth measurement. It holds a measurement-method
 * selector, a branch to the Limits panel, a Standard preset key and a measurement preset key. When
 * the hardware reports IF gain support, it also adds an IF Gain key on a second page. That key's
 * readback mirrors the boolean IFGain parameter; it is refreshed on activation and, between
 * ConnectEvents and DisconnectEvents, whenever IFGain or IFGainAuto changes. Opening the shared IF
 * gain panel from that key overrides the panel's help contexts.
 */
using System;
using Agilent.SA.InstConfiguration;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.Sa.System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.GpsaTypes;

namespace Agilent.SA.Measurements.IbemMeasurement
{
	/// <summary>
	/// This panel consists of all the main menu keys for configuring the bluetooth measurements.
	/// </summary>
	internal class MeasSetupPanel : SoftPanelInfo
	{
		#region Members
        protected IOneOfNMenuSoftKeyInfo m_measMethodKey;
        private IBranchSoftKeyInfo m_limitBranchKey;
        private IGreenSoftKeyInfo m_FlexCapMeasPreset;
        private IAutoOneOfNSoftKeyInfo m_IfGainButton;
        private IImmediateActionSoftKeyInfo m_standardSettingKey;
		#endregion

		#region Properties
        protected IApplication Application
        {
            get
            {
                // The lookup runs on every access, so it follows whichever application is current;
                // the as-cast yields null if that application is not an IApplication.
                IApplicationContainer applicationContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
                return applicationContainer.CurrentApplication as IApplication;
            }
        }

        protected MeasurementBase Measurement
        {
            get
            {
                // Returns null when there is no current application or when its current
                // measurement is not a MeasurementBase.
                if (Application != null)
                {
                    return Application.CurrentMeasurement as MeasurementBase;
                }
                return null;
            }
        }
		#endregion

		#region Constructors
        public MeasSetupPanel(IDataDictionary dd) : base(dd)
		{
            InitializeSoftkeys();
			Name = "MeasSetupPanel";
            Title = ResourceCatalog.SoftpanelResources.MeasSetup;
            HelpContext = 42639;
            // OnActivated, registered as ActiveContext, refreshes the IF Gain readback from the
            // IFGain parameter.
            ActiveContext = new EventHandler(OnActivated);
        }
		#endregion

		#region Functions
        private void InitializeSoftkeys()
        {
            #region Meas Method Key
            m_measMethodKey = SoftKeyInfoFactory.CreateInstance(m_measMethodKey);
            m_measMethodKey.ButtonStyle = OneOfNBranchStyle.OneOfNMenu;
            m_measMethodKey.HelpContext = 42640;
            m_measMethodKey.AutoReturn = 1;
            m_measMethodKey.LabelText1 = "Meas Method";
            m_measMethodKey.Param = _dataDictionary["MeasMethod"] as IEnumParameter;
            // The menu offers two choices, Standard and ConductedIbem, for the MeasMethod
            // parameter bound above.
            m_measMethodKey.Add(BluetoothEnums.MeasureMethod.Standard, 42642);
            m_measMethodKey.Add(BluetoothEnums.MeasureMethod.ConductedIbem, 42641);
            m_measMethodKey.UserEnabled = true;
            m_measMethodKey.Position = 0;
            Add(m_measMethodKey);
            #endregion

            #region Limits Key
            m_limitBranchKey = SoftKeyInfoFactory.CreateInstance(m_limitBranchKey);
            m_limitBranchKey.ButtonStyle = BranchStyle.BranchTo;
            m_limitBranchKey.HelpContext = 42643;
            m_limitBranchKey.LabelText1 = "Limits";
            m_limitBranchKey.Name = "m_limitBranchKey";
            m_limitBranchKey.Position = 3;
            // Pressing this key opens the panel built by LimitsPanelInfo.
            m_limitBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo));
            Add(m_limitBranchKey);
            #endregion

            #region Standard Setting key

            m_standardSettingKey = SoftKeyInfoFactory.CreateInstance(m_standardSettingKey);
            m_standardSettingKey.ButtonStyle = ImmediateActionStyle.Press;
            m_standardSettingKey.HelpContext = 42648;
            m_standardSettingKey.LabelText1 = "Preset";
            m_standardSettingKey.LabelText2 = "Standard";
            m_standardSettingKey.Name = m_standardSettingKey.ToString();
            // StandardSetting_Clicked is virtual, so a derived panel can replace what this key
            // does.
            m_standardSettingKey.Click += new EventHandler(StandardSetting_Clicked);
            m_standardSettingKey.UserEnabled = true;
            m_standardSettingKey.Position = 4;
            Add(m_standardSettingKey);
            #endregion

            #region Meas Preset Key

            m_FlexCapMeasPreset = SoftKeyInfoFactory.CreateInstance(m_FlexCapMeasPreset);
            m_FlexCapMeasPreset.ButtonStyle = GreenButtonStyle.Normal;
            m_FlexCapMeasPreset.LabelText1 = "MeasPreset";
            m_FlexCapMeasPreset.Position = 5;
            // OnPresetClicked runs a measurement-level preset through the state manager.
            m_FlexCapMeasPreset.Click += new EventHandler(OnPresetClicked);
            m_FlexCapMeasPreset.HelpContext = 42649;
            Add(m_FlexCapMeasPreset);

            if (IoUtils.IFGainIsAvailable)
            {    
                // too many keys to fit in a single panel, so add page break and 
                // cause the IF Gain key to appear on the next page
                AddPageBreak();
            }
            #endregion

            #region IFgain
            // The key is created and configured even when IF gain is unavailable, so
            // UpdateIfGainReadback always has an instance to write to; it is added and made
            // visible only when IoUtils.IFGainIsAvailable is true.
            m_IfGainButton = SoftKeyInfoFactory.CreateInstance(m_IfGainButton);
            ((ISoftKeyInfo)this.m_IfGainButton).ButtonStyle = BranchStyle.AutoBranchTo;
            ((ISoftKeyInfo)this.m_IfGainButton).KeyState = SoftKeyStates.Normal;
            ((ISoftKeyInfo)this.m_IfGainButton).HelpContext = 42650;
            ((ISoftKeyInfo)this.m_IfGainButton).Name = "m_ifGainButton";
            this.m_IfGainButton.LabelText1 = "IF Gain";
            ((ISoftKeyInfo)this.m_IfGainButton).SelectedKeyState = false;
            // Low Gain is only the initial readback; UpdateIfGainReadback replaces it from the
            // IFGain value.
            this.m_IfGainButton.Readback1 = "Low Gain";
            ((ISoftKeyInfo)this.m_IfGainButton).UserEnabled = false;
            ((ISoftKeyInfo)this.m_IfGainButton).Visible = IoUtils.IFGainIsAvailable;
            this.m_IfGainButton.SelectedBooleanParameter = (IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            ((IBranchInfo)m_IfGainButton).BranchContext = new SoftPanelActivationInfo(typeof(Agilent.SA.Measurements.IfGainPanelInfo),new EventHandler(OnIfGainKey));
            if (IoUtils.IFGainIsAvailable)
            {
                Add(m_IfGainButton);
            }
            #endregion
        }

		#endregion

		#region IFGain
		protected override void ConnectEvents()
		{
			// Each parameter is subscribed only if the dictionary holds it as an
			// IBooleanParameter, and both feed the same handler.
			base.ConnectEvents (); 
			IBooleanParameter ifGainAuto = _dataDictionary["IFGainAuto"] as IBooleanParameter;
			if(ifGainAuto != null)
				ifGainAuto.AfterValueChanged += new EventHandler(OnIfGainValueChanged);
			IBooleanParameter ifGain = _dataDictionary["IFGain"] as IBooleanParameter;
			if(ifGain != null)
				ifGain.AfterValueChanged += new EventHandler(OnIfGainValueChanged);
        }

		protected override void DisconnectEvents()
		{
			// Removing a freshly created EventHandler works because delegates compare equal by
			// target and method, so this undoes the subscriptions made in ConnectEvents.
			base.DisconnectEvents ();
			IBooleanParameter ifGainAuto = _dataDictionary["IFGainAuto"] as IBooleanParameter;
			if(ifGainAuto != null)
				ifGainAuto.AfterValueChanged -= new EventHandler(OnIfGainValueChanged);
			IBooleanParameter ifGain = _dataDictionary["IFGain"] as IBooleanParameter;
			if(ifGain != null)
				ifGain.AfterValueChanged -= new EventHandler(OnIfGainValueChanged);
		}

		private void OnIfGainValueChanged(object sender, EventArgs e)
		{
			// The readback update is posted through ControlsHelper.SafeBeginInvoke on
			// ParentControl instead of running inline in the change event.
			ControlsHelper.SafeBeginInvoke(this.ParentControl, delegate
			                                                                         {
			                                                                                 UpdateIfGainReadback();
			                                                                         });
		}

        protected void OnPresetClicked(object sender, EventArgs e)
        {
            // The preset runs only when AppHelpProvider.State is false, and a null state manager
            // makes the press do nothing.
            if (!SA.AppCommon.AppHelpProvider.State)
            {
                IStateManager manager = InstrumentServiceProvider.GetService<IStateManager>();
                if (manager != null)
                {
                    manager.Preset(PresetType.Meas);
                }
            }
            
        }

        private void OnActivated(object sender, System.EventArgs ea)
        {
            this.UpdateIfGainReadback();
        }

        private void UpdateIfGainReadback()
        {
            // True shows High Gain and false shows Low Gain; the cast takes whatever SafeGet
            // returns for IFGain as an IBooleanParameter.
            IBooleanParameter param = (IBooleanParameter)_dataDictionary.SafeGet("IFGain");
            if (param.Value)
            {
                this.m_IfGainButton.Readback1 = "High Gain";
            }
            else
            {
                this.m_IfGainButton.Readback1 = "Low Gain";
            }
        }

		private void OnIfGainKey(object sender, EventArgs ea)
        {
            // A sender of any other type is ignored; the High Gain and Low Gain keys get the same
            // help context.
            Measurements.IfGainPanelInfo panel = sender as Measurements.IfGainPanelInfo;
            
            if (panel != null)
            {
                panel.HelpContext = 42650;
                panel.IfGainAuto.HelpContext = 42651;
                panel.HighGain.HelpContext = 42652;
                panel.LowGain.HelpContext = 42652;
            }
        }
        #endregion


        #region Preset GUI events
        protected virtual void StandardSetting_Clicked(object sender, EventArgs e)
        {
            // The standard preset is left entirely to SenseStateFactory.StandSetting.
            SenseStateFactory.StandSetting(); 
        }
        #endregion

        private delegate void eventDelegate();
	}
}
