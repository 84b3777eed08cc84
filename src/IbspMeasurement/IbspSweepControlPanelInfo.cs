/*
 * Builds the sweep-control softkey panel for sweep time, acquisition time, sweep number,
 * pause/resume, a gate branch and sweep points. It keeps their enable states and labels in step
 * with data-dictionary parameters. The constructor must run AddKeys, BindData and
 * AttachEventHandlers in that order: binding needs the keys, and the event registrations need the
 * parameters. A MeasMethod change switches the usable keys between Single, where only acquisition
 * time is usable, and continuous, where all the others are. The pause key toggles a pausing flag
 * whose change event relabels it, and gate state or method changes rewrite the gate key's indirect
 * text.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
    using System;
    using Agilent.SA.Measurements.BluetoothEnums;
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;
    using Agilent.SA.Measurements;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Utils;
    using Agilent.SA.LogicalLicenseInterfaces;

    /// <summary>
    /// SweepControl Softpanel Info.
    /// </summary>
    public class IbspSweepControlPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The "Pause" key label.
        /// </summary>
        private static readonly string PauseKeyLabel = "Pause";
        /// <summary>
        /// The "Resume" key label.
        /// </summary>
        private static readonly string ResumeKeyLabel = "Resume";

        private IEnumParameter m_sweepTypeUI;
        private ITimeParameter m_sweepTime;
        private IIntParameter m_sweepNum;
        private ITimeParameter m_acqTime;
        private IBooleanParameter m_isPausing;
        private IBooleanParameter m_gateState;
        private IEnumParameter m_gateMethod;
        private IIntParameter m_sweepPoints;
        private IBooleanParameter m_sweepPointsAuto;

        private IActiveFunctionSoftKeyInfo m_SweepTimeButton;
        private IActiveFunctionSoftKeyInfo m_AcqTimeButton;
        private IActiveFunctionSoftKeyInfo m_SweepNumButton;
        private IActiveFunctionSoftKeyInfo m_PointsButton;
        private IImmediateActionSoftKeyInfo m_PauseButton;
        private IBranchSoftKeyInfo m_GateButton;

        /// <summary>
        /// Initializes a new instance of the <see cref="IbspSweepControlPanelInfo"/> class.
        /// </summary>
        /// <param name="dic">The Data Dictionary.</param>
        public IbspSweepControlPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            this.HelpContext = 42360;
            this.AddKeys();
            this.BindData();
            this.AttachEventHandlers();
        }

        void SweepControlPanel_ActiveContext(object sender, EventArgs e)
        {
            // On panel activation, sweep time becomes the active function only if its key exists,
            // is enabled and the method is continuous; otherwise the active function is left as it
            // was.
            if (m_SweepTimeButton != null && m_SweepTimeButton.Enabled && (MeasureMethod)m_sweepTypeUI.Value == MeasureMethod.Cont)
                this.ActiveFunction = m_SweepTimeButton;
        }

        /// <summary>
        /// Attach event handlers.
        /// </summary>
        private void AttachEventHandlers()
        {
            this.ActiveContext = new EventHandler((sender, e) => { SweepControlPanel_ActiveContext(sender, e); });
            // The click only flips m_isPausing; the label change comes from the AfterValueChanged
            // handler registered below.
            this.m_PauseButton.Click += new EventHandler(this.OnPauseResume_Button);

            AddEventInfo(m_sweepTypeUI, new EventHandler(OnSweepTypeValueChanged), "AfterValueChanged", true);
            AddEventInfo(m_isPausing, new EventHandler(OnIsPausingChanged), "AfterValueChanged", true);
            // Gate state and gate method share one handler because the gate key's indirect text
            // shows both values.
            AddEventInfo(m_gateState, new EventHandler(OnGateStateMethodChanged), "AfterValueChanged", true);
            AddEventInfo(m_gateMethod, new EventHandler(OnGateStateMethodChanged), "AfterValueChanged", true);

            bool enableSettings = true;
            bool auto = false;
            bool delay = false;
            bool state = false;
            bool showGateIcon = false;
            // The gate key branches to a GatePanelInfo built on the same data dictionary, passing
            // true for enableSettings and false for auto, delay, state and showGateIcon.
            this.m_GateButton.BranchContext = new SoftPanelActivationInfo(typeof(GatePanelInfo),
                _dataDictionary, enableSettings, auto, delay, null, state, showGateIcon);
        }

        /// <summary>
        /// Binds data objects to keys.
        /// </summary>
        private void BindData()
        {
            m_sweepTypeUI = this._dataDictionary.SafeGet<IEnumParameter>("MeasMethod");
            m_sweepTime = this._dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            // Each button is bound right after its parameter is fetched, so AddKeys must already
            // have created the buttons.
            m_SweepTimeButton.SelectedDataParameter = m_sweepTime;

            m_acqTime = this._dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime");
            m_AcqTimeButton.SelectedDataParameter = m_acqTime;

            m_sweepNum = this._dataDictionary.SafeGet<IIntParameter>("SweepNum");
            m_SweepNumButton.SelectedDataParameter = m_sweepNum;

            // The pausing flag is looked up under the dictionary key m_isPausing.
            m_isPausing = this._dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");
            m_gateState = this._dataDictionary.SafeGet<IBooleanParameter>("GateState");
            m_gateMethod = this._dataDictionary.SafeGet<IEnumParameter>("GateMethod");

            m_sweepPoints = this._dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            // The points key gets both the count and its auto flag, matching its
            // ValueKeyIntWithAuto style; this binding happens even when the key was not added to
            // the panel.
            m_PointsButton.SelectedDataParameter = m_sweepPoints;
            m_sweepPointsAuto = this._dataDictionary.SafeGet<IBooleanParameter>("SweepPointsAuto");
            m_PointsButton.SelectedBooleanParameter = m_sweepPointsAuto;
        }

        /// <summary>
        /// All softkeys created on the panel should be created in this method
        /// </summary>
        private void AddKeys()
        {
            this.Title = ResourceCatalog.SoftpanelResources.SweepControl;
            this.Name = "_sweepCtrl";

            this.m_SweepTimeButton = this.AddActiveFunctionKey(ActiveFunctionStyle.Parameter, ResourceCatalog.SoftpanelResources.SweepTime);
            this.m_SweepTimeButton.HelpContext = 42361;

            this.m_AcqTimeButton = this.AddActiveFunctionKey(ActiveFunctionStyle.Parameter, ResourceCatalog.SoftpanelResources.AcquisitionTime);
            this.m_AcqTimeButton.HelpContext = 42362;

            this.m_SweepNumButton = this.AddActiveFunctionKey(ActiveFunctionStyle.Parameter, ResourceCatalog.SoftpanelResources.SweepNumber);
            this.m_SweepNumButton.HelpContext = 42363;

            this.m_PauseButton = this.AddImmediateActionKey(ImmediateActionStyle.Pause, ResourceCatalog.SoftpanelResources.Pause);
            this.m_PauseButton.HelpContext = 18061;

            // The blank key fills the slot between the pause and gate keys.
            this.AddBlankKey();

            this.m_GateButton = this.AddBranchKey(BranchStyle.Full, ResourceCatalog.SoftpanelResources.Gate, null, "[LO]");
            this.m_GateButton.HelpContext = 3292;

            // Unlike the keys above, this one is created through the factory and added to the
            // panel only with the Basic Bluetooth license. It is created in every case, so
            // BindData and the MeasMethod handler can set it without a null check.
            this.m_PointsButton = SoftKeyInfoFactory.CreateInstance(m_PointsButton);
            this.m_PointsButton.Name = "m_PointsButton";
            this.m_PointsButton.ButtonStyle = ActiveFunctionStyle.ValueKeyIntWithAuto;
            this.m_PointsButton.LabelText1 = ResourceCatalog.SoftpanelResources.Points;
            this.m_PointsButton.HelpContext = 42383;
            this.m_PointsButton.Enabled = this.m_PointsButton.Visible = true;
            if (BluetoothUtilities.IsLicensed(BluetoothType.Basic))
            {
                this.Add(m_PointsButton);
            }
        }

        /// <summary>
        /// Act on Pause/Resume Button hit.
        /// </summary>
        private void OnPauseResume_Button(object sender, EventArgs e)
        {
            // Flips the flag, so true becomes false and false becomes true; OnIsPausingChanged
            // then relabels the key.
            m_isPausing.Value = !m_isPausing.Value;
        }

        /// <summary>
        /// Act on change of whether to pause.
        /// </summary>
        private void OnIsPausingChanged(object sender, EventArgs e)
        {
            // Paused shows Resume and running shows Pause; these fixed strings replace the
            // resource label the key was created with.
            if (m_isPausing.Value)
                m_PauseButton.LabelText1 = ResumeKeyLabel;
            else
                m_PauseButton.LabelText1 = PauseKeyLabel;
        }

        /// <summary>
        /// Act on change of MeasureMethod.
        /// </summary>
        private void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            // In both cases each key's UserEnabled is set opposite to its Enabled. Single enables
            // only acquisition time; Cont enables sweep time, points and gate and disables
            // acquisition time.
            MeasureMethod currMeasMethodEnum = (MeasureMethod)m_sweepTypeUI.Value;

            switch (currMeasMethodEnum)
            {
                case MeasureMethod.Single:
                    {
                        //
                        // In BTLSA, the BTModeAcqTime parameter is visible only when MeasureMethod is Single
                        // A workaround is to turn off all the keys except m_AcqTimeButton (gray but not for use)
                        // So to go around this, we need to set UserEnable to false, but Enable to true.
                        //
                        m_SweepTimeButton.UserEnabled = true;
                        m_PointsButton.UserEnabled = true;
                        m_GateButton.UserEnabled = true;
                        m_AcqTimeButton.UserEnabled = false;

                        m_SweepTimeButton.Enabled = false;
                        m_PointsButton.Enabled = false;
                        m_GateButton.Enabled = false;
                        m_AcqTimeButton.Enabled = true;

                        break;
                    }
                case MeasureMethod.Cont:
                    {
                        m_SweepTimeButton.UserEnabled = false;
                        m_PointsButton.UserEnabled = false;
                        m_GateButton.UserEnabled = false;
                        m_AcqTimeButton.UserEnabled = true;

                        m_SweepTimeButton.Enabled = true;
                        m_PointsButton.Enabled = true;
                        m_GateButton.Enabled = true;
                        m_AcqTimeButton.Enabled = false;

                        break;
                    }
                default:
                    // Any other method only raises a debug assertion and leaves all key states
                    // unchanged.
                    AssertUtil.DebugAssert("Bluetooth.Ibsp.SweepControl", false, "Invalid Measure Method selected.");
                    break;
            }
        }

        /// <summary>
        /// Act on event raised for changes on GateState/GateMethod.
        /// </summary>
        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            // Built from each parameter's ToString, giving [a, b] with a from the gate state and b
            // from the gate method.
            this.m_GateButton.IndirectText = String.Format("[{0}, {1}]", m_gateState.ToString(), m_gateMethod.ToString());
        }
    }//class IbspSweepControlPanelInfo
}//ns
