/*
 * Builds the top-level Meas Setup panel on two pages and binds its keys to averaging, auto-tune,
 * profile and trigger parameters. The constructor takes the measurement from args[0] and then
 * builds the keys, whose branch keys open the Advanced, MER Monitor, Decode and Demod subpanels.
 * Key state is then kept current: the profile key's Enabled follows the "Version" parameter
 * through a handler hooked in ConnectEvents and called once at construction. OnActiveContext
 * recomputes profile visibility, the sync key's Enabled and the Demod key's Enabled each time the
 * panel becomes active.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Graph.WPF;
using Agilent.SA.Utilities.Interop;
using Agilent.SA.Measurements.Utilties;
using Agilent.SA.Dsp.Linq;
using Agilent.SA.Measurements.Shared.Premod.LinqDsp;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.NativeMemory.Arrays.Linq;
using Agilent.SA.GpsaEngine.Math;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// This class defines the Meas Setup panel for T2 EVM measurement.
    /// This panel contains buttons that setup the measurement and also 
    /// has branching buttons to subpanels that allow the measurement to
    /// be setup in more detail.
    /// </summary>
    public class EVMMeasSetupPanelInfo : SoftPanelInfo
    {
        private IDataDictionary m_data;

        private readonly T2EVMMeasurement m_theMeasurement;
        protected IActiveFunctionSoftKeyInfo m_AvgHoldNum;
        protected IRotarySoftKeyInfo m_AvgMode;
        protected IRotarySoftKeyInfo m_AutoDetect;
        protected IRotarySoftKeyInfo m_profile;
        protected IImmediateActionSoftKeyInfo m_SyncFrameNow;
        protected IBranchSoftKeyInfo m_Advanced;
        /// <summary>
        /// Added after AddPageBreak together with Decode, Demod and MeasPreset, whose Positions
        /// start again at 0.
        /// </summary>
        protected IBranchSoftKeyInfo m_MERMonitor;
        
        protected IBranchSoftKeyInfo m_Decode;

        protected IGreenSoftKeyInfo m_MeasPreset;
        protected IBranchSoftKeyInfo m_Demod;

        public EVMMeasSetupPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_data = data;

            // This must run before InitializeComponent, because the Advanced and MER Monitor
            // branch contexts capture m_theMeasurement when they are built, and a later assignment
            // would not reach them.
            if (args != null && args.Length > 0 && args[0] != null)
            {
                m_theMeasurement = args[0] as T2EVMMeasurement;
            }

            InitializeComponent();

            // Sets the profile key's initial Enabled state, since the Version handler otherwise
            // fires only on later value changes.
            this.OnT2Version_ValueChanged(this, EventArgs.Empty);
        }

        private void InitializeComponent()
        {
            this.HelpContext = HelpContexts.MeasSetupPanel;
            			 
            ResourceManager resources = new ResourceManager(typeof(EVMMeasSetupPanelInfo));

            m_AvgHoldNum = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(m_AvgHoldNum);
            m_AvgMode = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_AvgMode);
            m_AutoDetect = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_AutoDetect);
            m_profile = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_profile);
            m_SyncFrameNow = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_SyncFrameNow);
            m_Advanced = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_Advanced);
            m_MERMonitor = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_MERMonitor);
            m_Decode = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_Decode);
            m_Demod = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_Demod);
            m_MeasPreset = SoftKeyInfoFactory.CreateInstance<IGreenSoftKeyInfo>(m_MeasPreset);
            this.m_AvgHoldNum.ButtonStyle = ActiveFunctionStyle.Binary;
            this.m_AvgHoldNum.LabelText1 = resources.GetString("AvgHoldNumLabelText1");
            this.m_AvgHoldNum.BinaryLeftText = resources.GetString("AvgHoldNumBinaryLeftText");
            this.m_AvgHoldNum.BinaryRightText = resources.GetString("AvgHoldNumBinaryRightText");
            this.m_AvgHoldNum.SelectedDataParameter = m_data.SafeGet<IIntParameter>("Average Number");
            this.m_AvgHoldNum.SelectedBooleanParameter = m_data.SafeGet<IBooleanParameter>("Average State");
            this.m_AvgHoldNum.Position = 0;
            this.m_AvgHoldNum.HelpContext = HelpContexts.AverageNum;
            this.m_AvgMode.ButtonStyle = RotaryStyle.Quarter;
            this.m_AvgMode.LabelText1 = resources.GetString("AvgModeLabelText1");
            this.m_AvgMode.AddElement("Exp", ExpRepeatParameter.ExpRepeat.Exp);
            this.m_AvgMode.AddElement("Repeat", ExpRepeatParameter.ExpRepeat.Repeat);
            this.m_AvgMode.SelectedEnumParameter = m_data.SafeGet<IEnumParameter>("Average Mode");
            this.m_AvgMode.Position = 1;
            this.m_AvgMode.HelpContext = HelpContexts.AverageMode;
            this.m_AutoDetect.ButtonStyle = RotaryStyle.Quarter;
            this.m_AutoDetect.LabelText1 = resources.GetString("AutoDetectStateLabelText1");
            this.m_AutoDetect.AddElement("On", true);
            this.m_AutoDetect.AddElement("Off", false);
            this.m_AutoDetect.UserEnabled = true;
            this.m_AutoDetect.Enabled = true;
            this.m_AutoDetect.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag");
            this.m_AutoDetect.Click += new EventHandler(OnAutoDetectPressed);
            this.m_AutoDetect.Position = 2;
            this.m_AutoDetect.HelpContext = HelpContexts.AutoDetect;
             this.m_profile.ButtonStyle = RotaryStyle.Quarter;
            this.m_profile.LabelText1 = resources.GetString("ProfileLabelText1");
            this.m_profile.AddElement("Base", enumProfile.Base);
            this.m_profile.AddElement("Lite", enumProfile.Lite);
            this.m_profile.UserEnabled = true;
            this.m_profile.Enabled = true;
            this.m_profile.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>(ParameterNames.T2Profile);
            this.m_profile.Position = 3;
            this.m_profile.HelpContext = HelpContexts.T2Profile;
            this.m_SyncFrameNow.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_SyncFrameNow.LabelText1 = resources.GetString("SyncTriggerLabelText1");
            this.m_SyncFrameNow.Click += new EventHandler(OnSyncTriggerClick);
            this.m_SyncFrameNow.UserEnabled = true;
            this.m_SyncFrameNow.Position = 4;
            this.m_SyncFrameNow.HelpContext = HelpContexts.SyncFrameNow;

            this.m_Advanced.ButtonStyle = BranchStyle.Normal;
            this.m_Advanced.LabelText1 = resources.GetString("AdvancedLabelText1");
            this.m_Advanced.UserEnabled = true;
            this.m_Advanced.Enabled = true;
            m_Advanced.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupAdvancedPanelInfo), new object[]{m_theMeasurement});
            this.m_Advanced.Position = 5;
            this.m_Advanced.HelpContext = HelpContexts.Advanced;

            this.m_MERMonitor.ButtonStyle = BranchStyle.Normal;
            this.m_MERMonitor.LabelText1 = resources.GetString("MERMonitorLabelText1");
            this.m_MERMonitor.UserEnabled = true;
            this.m_MERMonitor.Enabled = true;
            this.m_MERMonitor.Visible = true;
            m_MERMonitor.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupMERMonitorPanelInfo), new object[] { m_theMeasurement });
            this.m_MERMonitor.Position = 0;
            this.m_MERMonitor.HelpContext = HelpContexts.MERMonitor;
            this.m_Decode.ButtonStyle = BranchStyle.Normal;
            this.m_Decode.LabelText1 = resources.GetString("DecodeLabelText1");
            this.m_Decode.Enabled = true;
            this.m_Decode.UserEnabled = false;
            m_Decode.BranchContext = new SoftPanelActivationInfo(typeof(T2EVMMeasSetupDecodePanelInfo));
            this.m_Decode.Position = 1;
            this.m_Decode.HelpContext = HelpContexts.Decode;
            this.m_Demod.ButtonStyle = BranchStyle.Normal;
            this.m_Demod.LabelText1 = resources.GetString("DemodLabelText1");
            this.m_Demod.UserEnabled = true;
            this.m_Demod.Enabled = true;
            m_Demod.BranchContext = new SoftPanelActivationInfo(typeof(EVMMeasSetupDemodPanelInfo));
            this.m_Demod.Position = 2;
            this.m_Demod.HelpContext = HelpContexts.Demod;
            this.m_MeasPreset.ButtonStyle = GreenButtonStyle.Normal;
            this.m_MeasPreset.LabelText1 = resources.GetString("MeasPresetLabelText1");
            this.m_MeasPreset.Click += new EventHandler(OnMeasPresetPressed);
            this.m_MeasPreset.Position = 5;
            this.m_MeasPreset.HelpContext = HelpContexts.Meas_Preset;

            this.Add(m_AvgHoldNum);
            this.Add(m_AvgMode);
            this.Add(m_AutoDetect);
            this.Add(m_profile);
            this.Add(m_SyncFrameNow);

            this.Add(m_Advanced);
            this.AddPageBreak();

            this.Add(m_MERMonitor);
            this.Add(m_Decode);
            this.Add(m_Demod);
            this.Add(m_MeasPreset);

            this.Title = resources.GetString("Title");
            
            this.Name = "EVMMeasSetupPanelInfo";
            
            ActiveContext += new EventHandler(OnActiveContext);

            if (m_AvgHoldNum != null && m_data.SafeGet<IBooleanParameter>("Average State").Value)
            {
                this.ActiveFunction = m_AvgHoldNum;
            }


        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter paramT2Version = m_data.SafeGet<IEnumParameter>("Version");
            // DisconnectEvents removes this same handler, so repeated connect and disconnect
            // cycles do not stack subscriptions.
            paramT2Version.AfterValueChanged += OnT2Version_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IEnumParameter paramT2Version = m_data.SafeGet<IEnumParameter>("Version");
            paramT2Version.AfterValueChanged -= OnT2Version_ValueChanged;

        }

        private void OnMeasPresetPressed(object sender, EventArgs e)
        {
            //if not helpmode
            if (!AppHelpProvider.State)
            {
                //GUI Preset per mode
                IStateManager stateMgr = InstrumentServiceProvider.GetService<IStateManager>();
                // If no IStateManager service is registered, the press does nothing.
                if (stateMgr != null)
                {
                    stateMgr.Preset(PresetType.Meas);
                }
               
            }
            
        }
        private void OnAutoDetectPressed(object sender, EventArgs e)
        {
            if (_dataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true)
            {
                m_Demod.Enabled = true;
            }
            else
            { 
                m_Demod.Enabled = false;
            }
        }

       

        private void OnActiveContext(object sender, EventArgs e)
        {
            Hashtable hasPlatformDatabase = _dataDictionary.SafeGet<Hashtable>(ParameterNames.PlatformDatabase);
            // A missing license entry hides the profile key. A present entry must hold a boxed
            // bool, or the cast throws.
            if (hasPlatformDatabase.Contains("DVBT2LiteLicense"))
            {
                m_profile.Visible = (bool)hasPlatformDatabase["DVBT2LiteLicense"];
            }
            else
            {
                m_profile.Visible = false;
            }
            // With TriggerSource set to None, the Sync Frame Now key is disabled. Any other source
            // enables it.
            if (_dataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.None))
            {
                m_SyncFrameNow.Enabled = false;
            }
            else
            {
                m_SyncFrameNow.Enabled = true;
            }
            // When the auto-tune flag is true, the Demod branch is disabled on activation.
            if (_dataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value == true)
            {
                m_Demod.Enabled = false;
            }
            else
            {
                m_Demod.Enabled = true;
            }
        }

        /// <summary>
        /// This needs m_theMeasurement to be set from args[0], because it is called without a null
        /// check.
        /// </summary>
        protected void OnSyncTriggerClick(object sender, EventArgs e)
        {
            m_theMeasurement.SyncTrig();
        }

        private void OnT2Version_ValueChanged(object sender, EventArgs e)
        {
            // The profile key is enabled only when Version equals T2Next, and every other version
            // disables it.
            if (m_data.SafeGet<IEnumParameter>("Version").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.T2Next))
            {
                m_profile.Enabled = true;
            }
            else
            {
                m_profile.Enabled = false;
            }
        }
    }
}
