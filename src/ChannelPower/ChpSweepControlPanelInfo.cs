/*
 * Builds the sweep control soft panel for the channel power measurement. It holds sweep time with
 * auto/manual, a branch to the sweep setup panel, pause/resume, optional IF dithering and image
 * protection keys, a gate branch, and sweep points. The constructor unpacks the measurement mode
 * and two callbacks from args, fetches parameters in BindData, and creates the keys in AddKeys,
 * which uses those parameters. It then invokes the activation handler and makes sweep time the
 * active function. Handlers registered in BindData keep the pause label, the gate readout text,
 * and sweep-time and setup availability in step with parameter changes.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.GPSA.Rules;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ChannelPower
{
    public class ChpSweepControlPanelInfo: SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_SweepTimeButton;
        private IBranchSoftKeyInfo m_SweepSetupButton;
        private IImmediateActionSoftKeyInfo m_PauseButton;
        private IBranchSoftKeyInfo m_GateButton;
        private IActiveFunctionSoftKeyInfo m_PointsButton;
        private IRotarySoftKeyInfo m_ifDitheringBtn;
        private IRotarySoftKeyInfo m_imageProtectionBtn;
        private IEnumParameter m_sweepTypeUI;
        private ITimeParameter m_sweepTime;
        private IBooleanParameter m_sweepTimeAuto;
        private IBooleanParameter m_isPausing;
        private IIntParameter m_sweepPoints;
        private IBooleanParameter m_gateState;
        private IEnumParameter m_gateMethod;

        private IBooleanParameter m_ifDitheringState;
        private IBooleanParameter m_imageProtectionState;

        // Because this soft panel can be open in two places: Single and Multi, we want to
        // pass down the MeasMode to differentiate the "Step" Gate capability.
        private MeasMode _measMode;

        /// <summary>
        /// Passed on to ChpSweepSetupPanelInfo through the setup branch context, where it arrives
        /// as that panel's args[0].
        /// </summary>
        private EventHandler _sweepSetupCallback;

        public ChpSweepControlPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            EventHandler spActivatedHandler = null;
            // A non-null args must hold at least three entries in this order: a boxed MeasMode,
            // the activation handler, then the setup callback. Both handlers may be null. Null
            // args leaves _measMode at its default and both callbacks null.
            if (args != null)
            {
                this._measMode = (MeasMode)args[0];
                spActivatedHandler = (EventHandler)args[1];
                _sweepSetupCallback = (EventHandler)args[2];
            }

            // BindData must run before AddKeys, because AddKeys hands the parameter fields that
            // BindData fills to the keys. In the reverse order the keys would receive null
            // parameters.
            BindData();

            AddKeys();

            if (spActivatedHandler != null)
                spActivatedHandler(this, EventArgs.Empty);
            // Sweep time becomes the active function once all keys exist and the handler has run.
            ActiveFunction = this.SweepTime;

        }

        private void AddKeys()
        {
            Title = SoftpanelResources.SweepControlTitle;
            Name = "_sweepCtrl";

            // The AutoSweepTime style gives this key Auto/Man binary text in AddActiveFunctionKey,
            // and m_sweepTimeAuto drives that half.
            m_SweepTimeButton = AddActiveFunctionKey("m_SweepTimeButton"
                , ActiveFunctionStyle.AutoSweepTime, SoftpanelResources.SweepTime);
            m_SweepTimeButton.SelectedDataParameter = m_sweepTime;
            m_SweepTimeButton.SelectedBooleanParameter = m_sweepTimeAuto;
            m_SweepTimeButton.UserEnabled = true;

            m_SweepSetupButton = AddBranchKey("m_SweepSetupButton",
                   BranchStyle.Normal, SoftpanelResources.SweepSetup);
            m_SweepSetupButton.UserEnabled = true;

            // activate the SweepSetup panel when branch to it
            m_SweepSetupButton.BranchContext = new SoftPanelActivationInfo(typeof(ChpSweepSetupPanelInfo),
                new object[] { _sweepSetupCallback });

            this.m_PauseButton = SoftKeyInfoFactory.CreateInstance(this.m_PauseButton);
            this.m_PauseButton.Name = "m_PauseButton";
            this.m_PauseButton.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_PauseButton.SetMultilineLabels(SoftpanelResources.Pause);
            // The click only toggles m_isPausing; the Pause/Resume label then follows through
            // OnPausingChanged.
            this.m_PauseButton.Click = delegate (object sender, EventArgs e)
            {
                this.OnPauseClick(sender, e);
            };
            this.Add(this.m_PauseButton);

            #region Pan 4

            // 4th of First panel
            if (InputOutputUtility.IsIfDitheringSupported(this._dataDictionary))
            {

                // Created only when IF dithering is supported. Otherwise a blank key is added in
                // its place and the IfDithering property returns null.
                this.m_ifDitheringBtn = SoftKeyInfoFactory.CreateInstance(this.m_ifDitheringBtn);
                this.m_ifDitheringBtn.Name = "m_ifDitheringBtn";
                this.m_ifDitheringBtn.ButtonStyle = RotaryStyle.EnumMode;
                this.m_ifDitheringBtn.SetMultilineLabels(SoftpanelResources.IfDithering);
                this.m_ifDitheringBtn.HelpContext = 0;

                // Position 3 is the fourth slot, matching the region comment.
                this.m_ifDitheringBtn.Position = 3;
                this.m_ifDitheringBtn.SelectedBooleanParameter = this.m_ifDitheringState;
                this.m_ifDitheringBtn.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On,
                                                   Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off);
                this.Add(this.m_ifDitheringBtn);
            }
            else
            {
                this.AddBlankKey();
            }

            #endregion


            #region Pan 5

            // 5th of First panel
            if (InputOutputUtility.IsImageProtectionSupported(this._dataDictionary))
            {
                // Same pattern as IF dithering: without image protection support a blank key is
                // added and ImageProtection returns null. Position 4 is the fifth slot.
                this.m_imageProtectionBtn = SoftKeyInfoFactory.CreateInstance(this.m_imageProtectionBtn);
                this.m_imageProtectionBtn.Name = "m_imageProtectionBtn";
                this.m_imageProtectionBtn.ButtonStyle = RotaryStyle.EnumMode;
                this.m_imageProtectionBtn.SetMultilineLabels(SoftpanelResources.ImageProtection);
                this.m_imageProtectionBtn.HelpContext = 0;

                this.m_imageProtectionBtn.Position = 4;
                this.m_imageProtectionBtn.SelectedBooleanParameter = this.m_imageProtectionState;
                this.m_imageProtectionBtn.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On,
                                                    Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off);
                this.Add(this.m_imageProtectionBtn);
                
            }
            else

            {
                this.AddBlankKey();
            }

            #endregion


              // The gate readout starts as [LO], and OnGateStateMethodChanged rewrites it whenever
              // the gate state or method changes.
              m_GateButton = AddBranchKey("m_GateButton",
                  BranchStyle.DataReadout, SoftpanelResources.Gate);
            m_GateButton.IndirectText = "[" + SoftpanelResources.LO + "]";
            // The third activation argument is true only in single measurement mode, which is how
            // the gate panel gets the mode described at _measMode.
            m_GateButton.BranchContext = new SoftPanelActivationInfo(typeof(GatePanelInfo),
                new object[] { _dataDictionary, true, this._measMode == MeasMode.Single, false, null,true }
                );



            // BinaryNumber has no case in AddActiveFunctionKey's switch, so the points key gets no
            // binary texts.
            m_PointsButton = AddActiveFunctionKey("m_PointsButton"
                 , ActiveFunctionStyle.BinaryNumber, SoftpanelResources.Points);
            m_PointsButton.SelectedDataParameter = m_sweepPoints;

        }

        /// <summary>
        /// Creates a branch key with the given name, style and label and adds it to the panel in
        /// call order; the caller then sets BranchContext.
        /// </summary>
        private IBranchSoftKeyInfo AddBranchKey(string name, BranchStyle branchStyle, string label)
        {
            IBranchSoftKeyInfo keyInfo = null;
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.Name = name;
            keyInfo.ButtonStyle = branchStyle;
            keyInfo.SetMultilineLabels(label);

            Add(keyInfo);

            return keyInfo;
        }

        private IActiveFunctionSoftKeyInfo AddActiveFunctionKey(string name
                                       , ActiveFunctionStyle activeFunctionStyle, string label)
        {
            IActiveFunctionSoftKeyInfo keyInfo = null;
            keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
            keyInfo.Name = name;
            keyInfo.ButtonStyle = activeFunctionStyle;
            keyInfo.SetMultilineLabels(label);

            // Only BinaryMeasurement (On/Off) and AutoSweepTime (Auto/Man) set binary texts; every
            // other style leaves them unset.
            switch (activeFunctionStyle)
            {
                case ActiveFunctionStyle.BinaryMeasurement:
                    keyInfo.BinaryLeftText = SoftpanelResources.On;
                    keyInfo.BinaryRightText = SoftpanelResources.Off;
                    break;
                case ActiveFunctionStyle.AutoSweepTime:
                    keyInfo.BinaryLeftText = SoftpanelResources.Auto;
                    keyInfo.BinaryRightText = SoftpanelResources.Man;
                    break;
            }

            Add(keyInfo);

            return keyInfo;
        }

        /// <summary>
        /// Looks up each parameter by its dictionary key and subscribes handlers for sweep type,
        /// pausing, gate state and gate method. The dithering and image protection parameters are
        /// fetched even when their keys will not be created.
        /// </summary>
        private void BindData()
        {
            this.m_sweepTypeUI = this._dataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            this.AddEventInfo(this.m_sweepTypeUI, this.OnSweepTypeChanged, "AfterValueChanged", true);

            m_sweepTime = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            m_sweepTimeAuto = _dataDictionary.SafeGet <IBooleanParameter>("Sweep Time Auto");

            this.m_isPausing = this._dataDictionary.SafeGet<IBooleanParameter>("m_isPausing");
            this.AddEventInfo(this.m_isPausing, this.OnPausingChanged, "AfterValueChanged", true);

            m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");

            m_gateState = _dataDictionary.SafeGet<IBooleanParameter>("GateState");
            // Gate state and gate method share one handler because the readout shows both.
            this.AddEventInfo(this.m_gateState, this.OnGateStateMethodChanged, "AfterValueChanged", true);


            m_gateMethod = _dataDictionary.SafeGet<IEnumParameter>("GateMethod");
            this.AddEventInfo(this.m_gateMethod, this.OnGateStateMethodChanged, "AfterValueChanged", true);

                this.m_ifDitheringState = this._dataDictionary.SafeGet<IBooleanParameter>("IF Dithering");

                this.m_imageProtectionState = this._dataDictionary.SafeGet<IBooleanParameter>("Image Protection");

        }

        private void OnPausingChanged(object sender, EventArgs e)
        {
            if (this.m_isPausing.Value)
            {
                m_PauseButton.SetMultilineLabels(SoftpanelResources.Resume);
            }
            else
            {
                m_PauseButton.SetMultilineLabels(SoftpanelResources.Pause);
            }
        }
        private void OnPauseClick(object sender, EventArgs e)
        {
            m_isPausing.Value = !m_isPausing.Value;
        }
        private void OnGateStateMethodChanged(object sender, EventArgs e)
        {
            // Builds the readout from the string form of both parameters: a state text A and a
            // method text B give [A, B].
            this.m_GateButton.IndirectText = string.Format("[{0}, {1}]", ((IParameter)this.m_gateState).ToString(), ((IParameter)this.m_gateMethod).ToString());
        }
        private void OnSweepTypeChanged(object sender, EventArgs e)
        {
            // In FFT sweep, SweepTimeRule decides whether sweep time and setup are enabled; for
            // any other sweep type both are enabled.
            if ((AcquisitionTech)this.m_sweepTypeUI.Value == AcquisitionTech.Fft)
            {
                this.m_SweepTimeButton.SetMultilineLabels(SoftpanelResources.SweepTime);
                this.m_SweepTimeButton.Enabled = Agilent.SA.GPSA.Rules.SweepTimeRule.FftManualSweepTimeEnabled();
                this.m_SweepSetupButton.Enabled = Agilent.SA.GPSA.Rules.SweepTimeRule.FftManualSweepTimeEnabled();
            }
            else
            {
                this.m_SweepTimeButton.SetMultilineLabels(SoftpanelResources.SweepTime);
                this.m_SweepTimeButton.Enabled = true;
                this.m_SweepSetupButton.Enabled = true;
            }
            // Visibility is reset to true on every call, and the check below may hide it again.
            this.m_SweepSetupButton.Visible = true;

            // Runs last so it overrides the sweep-type result. With stepped buckets mode
            // supported, sweep time and setup are disabled and setup is hidden, whatever the sweep
            // type.
            if (InputOutputUtility.IsSteppedBucketsModeSupported(this._dataDictionary))
            {
                this.m_SweepTimeButton.Enabled = false;
                this.m_SweepTimeButton.BinaryVisible = false;
                this.m_SweepSetupButton.Enabled = false;
                this.m_SweepSetupButton.Visible = false;
            }
        }

        #region Public API

        /// <summary>
        /// SweepTime SoftKey
        /// </summary>
        public IActiveFunctionSoftKeyInfo SweepTime
        {
            get
            {
                return m_SweepTimeButton;
            }
        }
        /// <summary>
        /// Points SoftKey
        /// </summary>
        public IActiveFunctionSoftKeyInfo Points
        {
            get
            {
                return m_PointsButton;
            }
        }

        /// <summary>
        /// SweepSetup SoftKey
        /// </summary>
        public IBranchSoftKeyInfo SweepSetup
        {
            get
            {
                return m_SweepSetupButton;
            }
        }

        /// <summary>
        /// Gate SoftKey
        /// </summary>
        public IBranchSoftKeyInfo Gate
        {
            get
            {
                return m_GateButton;
            }
        }

        /// <summary>
        /// Pause SoftKey
        /// </summary>
        public IImmediateActionSoftKeyInfo Pause
        {
            get
            {
                return m_PauseButton;
            }
        }

        /// <summary>
        /// IfDithering SoftKey
        /// </summary>
        public IRotarySoftKeyInfo IfDithering
        {
            get
            {
                // Null when IF dithering is not supported, since AddKeys then adds a blank key
                // instead of creating this one.
                return this.m_ifDitheringBtn;
            }
        }

        /// <summary>
        /// ImageProtection SoftKey
        /// </summary>
        public IRotarySoftKeyInfo ImageProtection
        {
            get
            {
                // Null when image protection is not supported, for the same reason as IfDithering.
                return this.m_imageProtectionBtn;
            }
        }
        #endregion
    }
}
