/*
 * Builds the sweep control softkey panel for the ACP measurement and keeps it in step with data
 * dictionary parameters. The constructor runs three steps in a fixed order: AddKeys creates the
 * softkeys, BindData looks up the parameters and attaches them to those keys, and
 * AttachEventHandlers subscribes to parameter changes, so each step relies on fields set by the
 * one before it. After construction, a change of measurement method switches which keys are
 * enabled. The pausing flag drives the Pause/Resume label, and a change of gate state or gate
 * method rewrites the Gate key's bracketed text.
 */
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    /// <summary>
    /// Acp Sweep Control Panel
    /// </summary>
    public class AcpSweepControlPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Labels that OnIsPausingChanged swaps onto the pause key: Pause while the pausing flag is
        /// false, Resume while it is true.
        /// </summary>
        private static readonly string PauseKeyLabel = "Pause";
        private static readonly string ResumeKeyLabel = "Resume";
        /// <summary>
        /// Measurement method parameter; its value, cast to BluetoothEnums.MeasureMethod, decides
        /// which sweep keys are enabled.
        /// </summary>
        private IEnumParameter m_sweepTypeUI;
        private ITimeParameter m_sweepTime;
        private IIntParameter m_sweepNum;
        private ITimeParameter m_acqTime;
        /// <summary>
        /// Pause flag read from the dictionary key "m_isPausing"; the Pause key toggles it, and its
        /// change event updates the key label.
        /// </summary>
        private IBooleanParameter m_isPausing;
        private IBooleanParameter m_gateState;
        private IEnumParameter m_gateMethod;
        private IIntParameter m_sweepPoints;
        private IBooleanParameter m_sweepPointsAuto;

        private IActiveFunctionSoftKeyInfo m_SweepTimeButton;
        private IActiveFunctionSoftKeyInfo m_AcqTimeButton;
        private IActiveFunctionSoftKeyInfo m_SweepNumButton;
        private IImmediateActionSoftKeyInfo m_PauseButton;
        private IBranchSoftKeyInfo m_GateButton;
        private IActiveFunctionSoftKeyInfo m_PointsButton;

        /// <summary>
        /// Constructor
        /// </summary>
        public AcpSweepControlPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            HelpContext = 42156;
            // Keys must exist before BindData assigns parameters to them, and parameters must be
            // fetched before AttachEventHandlers subscribes to them, so these three calls must
            // keep this order.
            AddKeys();
            BindData();
            AttachEventHandlers();
        }

        #region AttachEventHandlers
        /// <summary>
        /// Runs when the panel becomes the active context. The sweep time key becomes the active
        /// function only if it is enabled, so in Parallel mode, where OnSweepTypeValueChanged
        /// disables it, no active function is set here.
        /// </summary>
        private void SweepControlPanel_ActiveContext(object sender, EventArgs e)
        {
            if (m_SweepTimeButton != null && this.m_SweepTimeButton.Enabled)
            {
                base.ActiveFunction = m_SweepTimeButton;
            }
        }

        private void AttachEventHandlers()
        {
            this.ActiveContext = new EventHandler(this.SweepControlPanel_ActiveContext);
            // The key flips the pausing parameter rather than its own label. The label follows
            // through OnIsPausingChanged, so it tracks every change to the parameter, not only
            // presses of this key.
            m_PauseButton.Click += new EventHandler(OnPauseResume_Button);
            AddEventInfo(m_sweepTypeUI, new EventHandler(OnSweepTypeValueChanged), "AfterValueChanged", true);
            AddEventInfo(m_isPausing, new EventHandler(OnIsPausingChanged), "AfterValueChanged", true);
            // Both gate parameters share one handler because the Gate key text shows state and
            // method together.
            AddEventInfo(m_gateState, new EventHandler(OnGateStateMethodChanged), "AfterValueChanged", true);
            AddEventInfo(m_gateMethod, new EventHandler(OnGateStateMethodChanged), "AfterValueChanged", true);

            bool[] activationFlags = new bool[] { true, false, false, false, false, false, false }; // 0: Separate Enabled state for each path; 1: enabled for Sequential; 2: enabled for Parallel; 3: data dependency, 4: special enabled state, 5: enableElaborate, 6: Is3088MsmtApp (internal use only)
            // Pressing the Gate key branches to a GatePanelInfo panel that works on this panel's
            // data dictionary.
            m_GateButton.BranchContext = new SoftPanelActivationInfo(
                typeof(Agilent.SA.Measurements.GatePanelInfo),
                _dataDictionary,
                activationFlags[0],
                activationFlags[1],
                activationFlags[2],
                null,
                activationFlags[5],
                activationFlags[6]);
        }
        #endregion AttachEventHandlers

        #region BindData
        private void BindData()
        {
            // MeasMethod has no key on this panel; it only feeds OnSweepTypeValueChanged.
            m_sweepTypeUI = _dataDictionary.SafeGet<IEnumParameter>("MeasMethod");

            m_sweepTime = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            m_SweepTimeButton.SelectedDataParameter = m_sweepTime;

            m_acqTime = _dataDictionary.SafeGet<ITimeParameter>("BTModeAcqTime");
            m_AcqTimeButton.SelectedDataParameter = m_acqTime;

            m_sweepNum = _dataDictionary.SafeGet<IIntParameter>("SweepNum");
            m_SweepNumButton.SelectedDataParameter = m_sweepNum;

            m_isPausing = _dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");

            m_gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            m_gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");

            //sweep points
            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            m_PointsButton.SelectedDataParameter = m_sweepPoints;
            // This lookup uses the indexer with as, so a missing or wrongly typed entry gives
            // null; the debug assert reports that case before the null is bound to the Points key.
            m_sweepPointsAuto = _dataDictionary["SweepPointsAuto"] as IBooleanParameter;
            AssertUtil.DebugAssert("AcpSweepControlPanelInfo", m_sweepPointsAuto != null, "Couldn't get Sweep Points Auto");
            m_PointsButton.SelectedBooleanParameter = m_sweepPointsAuto;
        }
        #endregion BindData

        #region AddKeys
        private void AddKeys()
        {
            this.Title = SoftpanelResources.SweepControl;
            this.Name = "_sweepCtrl";

            m_SweepTimeButton = AddActiveFunctionKey(ActiveFunctionStyle.NumericTextEntry, SoftpanelResources.SweepTime);
            m_SweepTimeButton.HelpContext = 42157;

            m_AcqTimeButton = AddActiveFunctionKey(ActiveFunctionStyle.NumericTextEntry, SoftpanelResources.AcquisitionTime);
            m_AcqTimeButton.HelpContext = 42158;

            m_SweepNumButton = AddActiveFunctionKey(ActiveFunctionStyle.NumericTextEntry, SoftpanelResources.SweepNumber);
            m_SweepNumButton.HelpContext = 42159;

            m_PauseButton = AddImmediateActionKey(ImmediateActionStyle.Half, SoftpanelResources.Pause);
            m_PauseButton.HelpContext = 18061;

            AddBlankKey();
            // The indirect text starts as "[LO]" and is replaced by OnGateStateMethodChanged once
            // the gate state or method changes.
            m_GateButton = AddBranchKey(BranchStyle.BranchIndirectText, SoftpanelResources.Gate, null, "[LO]");
            m_GateButton.HelpContext = 3292;

            // The Points key is built and configured in every case, so BindData and
            // OnSweepTypeValueChanged can use it. It is added to the panel only when the Bluetooth
            // ACP license check passes.
            m_PointsButton = SoftKeyInfoFactory.CreateInstance(m_PointsButton);
            m_PointsButton.Name = "m_PointsButton";
            m_PointsButton.ButtonStyle = ActiveFunctionStyle.IntegralTextEntry;
            m_PointsButton.LabelText1 = SoftpanelResources.Points;
            m_PointsButton.HelpContext = 42179;
            m_PointsButton.Enabled = m_PointsButton.Visible = true;
            if (BluetoothUtilities.IsLicensed(Agilent.SA.LogicalLicenseInterfaces.BluetoothType.Acp))
            {
                Add(m_PointsButton);
            }
        }
        #endregion AddKeys

        #region EventHandlers
        private void OnPauseResume_Button(object sender, EventArgs e)
        {
            m_isPausing.Value = !m_isPausing.Value;
        }

        private void OnIsPausingChanged(object sender, EventArgs e)
        {
            if (m_isPausing.Value)
            {
                m_PauseButton.LabelText1 = ResumeKeyLabel;
            }
            else
            {
                m_PauseButton.LabelText1 = PauseKeyLabel;
            }
        }

        private void OnSweepTypeValueChanged(object sender, EventArgs e)
        {
            // Parallel disables sweep time, points and gate, and enables acquisition time; any
            // other method reverses all four. Each key's UserEnabled is set to the opposite of its
            // Enabled value.
            if ((BluetoothEnums.MeasureMethod)m_sweepTypeUI.Value == BluetoothEnums.MeasureMethod.Parallel)
            {
                m_SweepTimeButton.UserEnabled = true;
                m_PointsButton.UserEnabled = true;
                m_GateButton.UserEnabled = true;
                m_AcqTimeButton.UserEnabled = false;

                m_SweepTimeButton.Enabled = false;
                m_PointsButton.Enabled = false;
                m_GateButton.Enabled = false;
                m_AcqTimeButton.Enabled = true;
            }
            else
            {
                m_SweepTimeButton.UserEnabled = false;
                m_PointsButton.UserEnabled = false;
                m_GateButton.UserEnabled = false;
                m_AcqTimeButton.UserEnabled = true;

                m_SweepTimeButton.Enabled = true;
                m_PointsButton.Enabled = true;
                m_GateButton.Enabled = true;
                m_AcqTimeButton.Enabled = false;
            }
        }

        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            // Shows both parameters as "[<state>, <method>]", using each parameter's ToString.
            m_GateButton.IndirectText = string.Format("[{0}, {1}]", m_gateState.ToString(), m_gateMethod.ToString());
        }
        #endregion EventHandlers
    }
}
