/*
 * Builds the Meas Type soft panel for the ORFS measurement. Four keys form a one-of-N group bound
 * to the MeasType parameter: two apply a type and return, and two branch to the Modulation and
 * Switching sub-panels, passing along the current MeasMode. The constructor reads the mode from
 * args, creates and binds the keys, and sets help ids. ConnectEvents and DisconnectEvents attach
 * and detach handlers on MeasMethod, FastAverage and FastPeakDet. Activation and MeasMethod
 * changes drive the enabled state of the Mod & Switch and Full Frame Mod keys, and the two branch
 * keys show the fast-average and fast-peak-detect states as indirect text.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data.BlockMemory;
using Agilent.TMFramework;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Meas Type panel info.
    /// </summary>
    public class PanelInfoMeasType : SoftPanelInfo
    {
        #region fields

        /// <summary>
        /// Taken from the dictionary's MeasMethod entry in the constructor. SwitchSoftKeyState
        /// casts its value to MAC.Orfs.MeasMethod, and ConnectEvents and DisconnectEvents subscribe
        /// to it directly.
        /// </summary>
        private IEnumParameter m_measMethod;
        /// <summary>
        /// Falls back to Lte when args carries no mode. It chooses the help ids and is forwarded to
        /// both sub-panels.
        /// </summary>
        private MeasMode m_measMode;

        /// <summary>
        /// These four keys make up the one-of-N group, and each carries a MAC.Orfs.MeasType value
        /// as its ButtonData.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_modAndSwitchButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_modulationButton;
        private IOneOfNSelectionBranchSoftKeyInfo m_switchingButton;
        private IOneOfNSelectionSoftKeyInfo m_fullFrameModButton;

        #endregion fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PanelInfoMeasType(IDataDictionary dic, Object[] args)
            : base(dic, args)
        {
            if (args != null && args[0] != null)
            {
                // The mode is read before InitializeMeasTypePanel runs, because the two branch
                // keys capture m_measMode in their activation info at creation.
                m_measMode = (MeasMode)args[0];
            }
            else
            {
                m_measMode = MeasMode.Lte;
            }

            // Creates the four keys. It has to run before the list below is built, otherwise that
            // list would hold null entries.
            InitializeMeasTypePanel();

            OneOfNInfoList oneOfN = new OneOfNInfoList(new IOneOfNSelectionInfo[] {
                m_modAndSwitchButton,
                m_modulationButton,
                m_switchingButton,
                m_fullFrameModButton
            });

            // Binds the group to the MeasType parameter. The ButtonData values assigned next are
            // the MeasType values each key stands for.
            oneOfN.BindParameter = dic["MeasType"] as IParameter;

            OneOfNInfoListCollection.Add(oneOfN);

            m_modAndSwitchButton.ButtonData = MAC.Orfs.MeasType.ModAndSwitch;
            m_modulationButton.ButtonData = MAC.Orfs.MeasType.Modulation;
            m_switchingButton.ButtonData = MAC.Orfs.MeasType.Switching;
            m_fullFrameModButton.ButtonData = MAC.Orfs.MeasType.FullFrameMod;

            m_measMethod = dic["MeasMethod"] as IEnumParameter;
            // OnActiveContext refreshes the enabled states and both indirect texts from the
            // current parameter values.
            this.ActiveContext = new EventHandler(OnActiveContext);
 
            //initialize help context ids for the softkeys
            int helpId;
            // BasicOrfs uses help id 14023. Every other mode, including the Lte default, uses
            // 11023, and the panel and all four keys share the same id.
            if (m_measMode == MeasMode.BasicOrfs)
                helpId = 14023;
            else
                helpId = 11023;
            this.HelpContext = helpId;
            m_modAndSwitchButton.HelpContext = helpId;
            m_modulationButton.HelpContext = helpId;
            m_switchingButton.HelpContext = helpId;
            m_fullFrameModButton.HelpContext = helpId;
        }

        #endregion Constructors

        #region Methods

        #region Connect/Disconnect Events

        /// <summary>
        /// MeasMethod is subscribed unconditionally. FastAverage and FastPeakDet are looked up with
        /// SafeGet and hooked only when present, so a dictionary without them is tolerated.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_measMethod.AfterValueChanged += new EventHandler(this.OnMeasMethodValueChanged);
            var fastAveragingParameter = _dataDictionary.SafeGet<IBooleanParameter>("FastAverage");
            if (fastAveragingParameter!=null)
            {
                fastAveragingParameter.AfterValueChanged += OnFastAverageValueChanged;
            }
            var fastPeakDetectionParameter = _dataDictionary.SafeGet<IBooleanParameter>("FastPeakDet");
            if (fastPeakDetectionParameter!=null)
            {
                fastPeakDetectionParameter.AfterValueChanged += OnFastPeakDetValueChanged;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a newly built delegate still detaches the handler added in ConnectEvents,
            // because delegates compare equal by target and method.
            m_measMethod.AfterValueChanged -= new EventHandler(this.OnMeasMethodValueChanged);
            // Looked up again rather than cached, mirroring ConnectEvents. A parameter missing
            // here is skipped, just as it was when subscribing.
            var fastAveragingParameter = _dataDictionary.SafeGet<IBooleanParameter>("FastAverage");
            if (fastAveragingParameter != null)
            {
                fastAveragingParameter.AfterValueChanged -= OnFastAverageValueChanged;
            }
            var fastPeakDetectionParameter = _dataDictionary.SafeGet<IBooleanParameter>("FastPeakDet");
            if (fastPeakDetectionParameter != null)
            {
                fastPeakDetectionParameter.AfterValueChanged -= OnFastPeakDetValueChanged;
            }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Add controls to the Meas Type soft panel.
        /// </summary>
        private void InitializeMeasTypePanel()
        {
            //
            // m_modAndSwitchButton
            //
            this.m_modAndSwitchButton = SoftKeyInfoFactory.CreateInstance(this.m_modAndSwitchButton);
            // Each still-unset field is passed to the factory, and the created key info is stored
            // back into the same field.
            this.m_modulationButton = SoftKeyInfoFactory.CreateInstance(this.m_modulationButton);
            this.m_switchingButton = SoftKeyInfoFactory.CreateInstance(this.m_switchingButton);
            this.m_fullFrameModButton = SoftKeyInfoFactory.CreateInstance(this.m_fullFrameModButton);

            this.m_modAndSwitchButton.ButtonStyle = ImmediateActionStyle.Text;
            this.m_modAndSwitchButton.KeyState = SoftKeyStates.Normal;
            this.m_modAndSwitchButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.ModAndSwitch);
            this.m_modAndSwitchButton.Name = this.m_modAndSwitchButton.ToString();
            this.m_modAndSwitchButton.UserEnabled = false;
            // An immediate-action key: choosing it selects Mod & Switch and returns to the
            // previous panel instead of opening a sub-panel.
            this.m_modAndSwitchButton.BranchContext = SoftPanelInfo.ReturnToPrevious;

            //
            // m_modulationButton
            //
            this.m_modulationButton.ButtonStyle = BranchStyle.TextNoSideTabs;
            this.m_modulationButton.KeyState = SoftKeyStates.Normal;
            this.m_modulationButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
            this.m_modulationButton.Name = this.m_modulationButton.ToString();
            this.m_modulationButton.UserEnabled = false;
            // Branches to the Modulation sub-panel and passes the current MeasMode as its args[0],
            // so that panel picks matching help ids.
            this.m_modulationButton.BranchContext = new SoftPanelActivationInfo(typeof(PanelInfoMeasTypeModulation), 
                new object[] { m_measMode });

            //
            // m_switchingButton
            //
            this.m_switchingButton.ButtonStyle = BranchStyle.TextNoSideTabs;
            this.m_switchingButton.KeyState = SoftKeyStates.Normal;
            this.m_switchingButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Switching);
            this.m_switchingButton.Name = this.m_switchingButton.ToString();
            this.m_switchingButton.UserEnabled = false;
            // Branches to the Switching sub-panel with the same MeasMode argument.
            this.m_switchingButton.BranchContext = new SoftPanelActivationInfo(typeof(PanelInfoMeasTypeSwitching), 
                new object[] { m_measMode });

            //
            // m_fullFrameModButton
            //
            this.m_fullFrameModButton.ButtonStyle = ImmediateActionStyle.TextTwoLine;
            this.m_fullFrameModButton.KeyState = SoftKeyStates.Normal;
            this.m_fullFrameModButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FullFrameMod);
            // A second label line under Full Frame Mod, which suits the two-line text style set
            // above.
            this.m_fullFrameModButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Fast);
            this.m_fullFrameModButton.Name = this.m_fullFrameModButton.ToString();
            this.m_fullFrameModButton.UserEnabled = false;
            this.m_fullFrameModButton.BranchContext = SoftPanelInfo.ReturnToPrevious;

            //Add the controls to the MultiSoftKeyContainer
            Add(this.m_modAndSwitchButton);
            // Keys are added in the same order as they are listed in the one-of-N group.
            Add(this.m_modulationButton);
            Add(this.m_switchingButton);
            Add(this.m_fullFrameModButton);

            // Set the title
            Name = "MeasTypePanel";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.MeasType);
        }
        #endregion

        #region Events

        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // Sets the enabled states first, then both indirect texts, each read from the current
            // parameter values.
            SwitchSoftKeyState();
            //update also other keys' text if we have to switch on panels
            UpdateModulationKeyText();
            UpdateSwitchingKeyText();
        }

        private void OnMeasMethodValueChanged(object sender, System.EventArgs e)
        {
            SwitchSoftKeyState();
        }

        private void SwitchSoftKeyState()
        {
            // Only the Mod & Switch and Full Frame Mod keys change here. For example, FastMod
            // keeps Mod & Switch usable but disables Full Frame Mod, while FastSwitch disables
            // both. A method value matching no case leaves the keys as they were.
            switch ((MAC.Orfs.MeasMethod)m_measMethod.Value)
            {
                case MAC.Orfs.MeasMethod.Sllr:
                    m_modAndSwitchButton.Enabled = true;
                    m_fullFrameModButton.Enabled = true;
                    break;

                case MAC.Orfs.MeasMethod.FastMod:
                    m_modAndSwitchButton.Enabled = true;
                    m_fullFrameModButton.Enabled = false;
                    break;

                case MAC.Orfs.MeasMethod.FastSwitch:
                    m_modAndSwitchButton.Enabled = false;
                    m_fullFrameModButton.Enabled = false;
                    break;
            }
        }

        private void OnFastAverageValueChanged(object sender, EventArgs e)
        {
            // The key text is updated through SafeBeginInvoke on SoftPanel rather than directly
            // inside the change notification.
            MethodInvoker updateMethod = () => UpdateSwitchingKeyText();
            ControlsHelper.SafeBeginInvoke(SoftPanel, updateMethod);
        }

        private void UpdateSwitchingKeyText()
        {
            // Writes the FastAverage state onto the Modulation key, whose sub-panel holds the
            // fast-average toggle. Without a FastAverage parameter the text is left unchanged.
            var fastAvgBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FastAverage");

            if (fastAvgBooleanParameter != null)
            {
                if (fastAvgBooleanParameter.Value)
                {
                    m_modulationButton.IndirectText = SoftpanelResources.FastAvgOn;
                }
                else
                {
                    m_modulationButton.IndirectText = SoftpanelResources.FastAvgOff;
                }
            }
        }

        private void OnFastPeakDetValueChanged(object sender, EventArgs e)
        {
            // The same deferred update through SoftPanel, this time for the fast peak-detect text.
            MethodInvoker updateMethod = () => UpdateModulationKeyText();
            ControlsHelper.SafeBeginInvoke(SoftPanel, updateMethod);
        }

        private void UpdateModulationKeyText()
        {
            // Writes the FastPeakDet state onto the Switching key, whose sub-panel holds the fast
            // peak-detect toggle. A missing parameter leaves the text as it is.
            var fastPeakDetParameter = _dataDictionary.SafeGet<IBooleanParameter>("FastPeakDet");
            if (fastPeakDetParameter != null)
            {
                if (fastPeakDetParameter.Value)
                {
                    m_switchingButton.IndirectText = SoftpanelResources.FastPkDetOn;
                }
                else
                {
                    m_switchingButton.IndirectText = SoftpanelResources.FastPkDetOff;
                }
            }
        }
        #endregion

        #endregion

    }
}
