/*
 * Runs the short step of an open/short calibration and moves to the final step when it completes.
 * Pressing Continue sets the shared EscShortCalcActive and EscCalculatingOpenShort flags and
 * restarts the measurement. While the panel's events are connected, every change to
 * EscCalculatingOpenShort runs UpdateShortCalcTrace. That handler enables Continue only when no
 * calculation is running. If the short step is active and the calculation has finished, it runs
 * the short calculation and switches to EscOpenShortCalsPanelInfo3. Cancel discards the
 * intermediate traces, clears both flags and steps back two panels. The parameter group from
 * args[0] is passed on unchanged so the next panel uses the same UserTraceGroup.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using System;
using System.Windows.Forms;
using System.Collections;

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    public class EscOpenShortCalsPanelInfo2 : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo _escContinueBtn2;
        private IImmediateActionSoftKeyInfo _escCancelBtn2;
        private Hashtable _theParamGroup;
        private GPSAMeasurement _gpsaMeas;
        private UserTraceGroup _userTraceGrp;
        private IMessageService _msgService;
        private IBooleanParameter _sourceOSViewState;
        private IBooleanParameter _escCalculatingOpenShort;
        private IBooleanParameter _escOpenCalcActive;
        private IBooleanParameter _escShortCalcActive;
        private IBooleanParameter _restart;
        /// <summary>
        /// args[0] must be the parameter group Hashtable, holding a UserTraceGroup under
        /// "UserTraceGroup", and args[1] must be the GPSAMeasurement. The flags are looked up by
        /// name, so they are shared with any other code that reads the same data dictionary
        /// entries.
        /// </summary>
        public EscOpenShortCalsPanelInfo2(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _theParamGroup = (Hashtable)args[0];
            _gpsaMeas = (GPSAMeasurement)args[1];
            _sourceOSViewState = _dataDictionary.SafeGet<IBooleanParameter>("SourceCalcViewState");
            _escCalculatingOpenShort = data.SafeGet<IBooleanParameter>("EscCalculatingOpenShort");
            _escOpenCalcActive = data.SafeGet<IBooleanParameter>("EscOpenCalcActive");
            _escShortCalcActive = data.SafeGet<IBooleanParameter>("EscShortCalcActive");
            _restart = data.SafeGet<IBooleanParameter>("Restart");
            _userTraceGrp = _theParamGroup["UserTraceGroup"] as UserTraceGroup;
            _msgService = InstrumentServiceProvider.GetService<IMessageService>();
            CreateKeys();
            // Set after the keys exist, so that once ConnectEvents runs, the next time
            // EscCalculatingOpenShort becomes false it is handled as the end of the short
            // calculation.
            _escShortCalcActive.Value = true;
        }
        void CreateKeys()
        {
            this.Name = "EscOpenShortCalsPanelInfo2";
            this.Title = SoftpanelResources.OpenShortCalTitle;
            _escContinueBtn2 = SoftKeyInfoFactory.CreateInstance(_escContinueBtn2);
            _escContinueBtn2.ButtonStyle = ImmediateActionStyle.Normal;
            _escContinueBtn2.SetMultilineLabels(SoftpanelResources.Continue);
            _escContinueBtn2.Enabled = true;
            _escContinueBtn2.KeyState = SoftKeyStates.Normal;
            _escContinueBtn2.Name = "m_escContinueBtn2";
            _escContinueBtn2.UserEnabled = false;
            _escContinueBtn2.Visible = true;
            _escContinueBtn2.Click += new EventHandler(OnEscContinueBtn2Click);
            // A click on the disabled Continue key posts a hint instead of doing nothing.
            _escContinueBtn2.DisabledClick += new EventHandler(OnEscContinueBtn2DisabledClick);
            _escContinueBtn2.Position = Position.Top1;      
            _escContinueBtn2.HelpContext = 3460;   
            _escCancelBtn2 = SoftKeyInfoFactory.CreateInstance(_escCancelBtn2);
            _escCancelBtn2.ButtonStyle = ImmediateActionStyle.Normal;
            _escCancelBtn2.SetMultilineLabels(SoftpanelResources.Cancel);
            _escCancelBtn2.Enabled = true;
            _escCancelBtn2.KeyState = SoftKeyStates.Normal;
            _escCancelBtn2.Name = "m_escCancelBtn";
            _escCancelBtn2.UserEnabled = false;
            _escCancelBtn2.Visible = true;
            _escCancelBtn2.Click += new EventHandler(OnEscCancelBtn2Click);
            _escCancelBtn2.Position = Position.Top6;      
            _escCancelBtn2.HelpContext = 3462;   
            Add(_escContinueBtn2);
            Add(_escCancelBtn2);
        }
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _escCalculatingOpenShort.AfterValueChanged += UpdateShortCalcTrace;
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _escCalculatingOpenShort.AfterValueChanged -= UpdateShortCalcTrace;
        }
        void OnEscContinueBtn2Click(object sender, EventArgs e)
        {
            // Guard against a second start: while a calculation is running, Continue only posts a
            // message and changes nothing.
            if (_escCalculatingOpenShort.Value == true)
            {
                _msgService.PostAdvisoryMsg("Still processing Short calculation");
                return;
            }
            _msgService.PostAdvisoryMsg("Running calculation for Short...");
            // Continue stays disabled until UpdateShortCalcTrace sees EscCalculatingOpenShort
            // return to false.
            _escContinueBtn2.Enabled = false;
            _escShortCalcActive.Value = true;
            // The flag and the restart are set under DataObject.SyncRoot, so any other code that
            // takes the same lock sees both changes as one step.
            lock (DataObject.SyncRoot)
            {
                // The flag is set before AbortAndRestart. UpdateShortCalcTrace therefore sees true
                // and keeps Continue disabled while the restarted measurement runs.
                _escCalculatingOpenShort.Value = true;
                _gpsaMeas.AbortAndRestart(true);
            }
        }
        void OnEscContinueBtn2DisabledClick(object sender, EventArgs e)
        {   
            _msgService.PostAdvisoryMsg("Cancel or wait for Short calculation to complete");
        }
        /// <summary>
        /// The order matters here. EscShortCalcActive is cleared before EscCalculatingOpenShort is
        /// set to false. If the order were reversed and the change raised AfterValueChanged, the
        /// handler would see the short step active with no calculation running, and would run
        /// DoShortCalc and open the next panel.
        /// </summary>
        void OnEscCancelBtn2Click(object sender, EventArgs e)
        {
            _userTraceGrp.ClearIntermTraces();   
            _msgService.ClearMsgLine();
            _escShortCalcActive.Value = false;
            _escCalculatingOpenShort.Value = false;
            ReturnToTrace3Panel();
        }
        /// <summary>
        /// Example: Continue sets short=true and calc=true, so this handler disables Continue and
        /// does nothing else. When calc later becomes false, it enables Continue, runs DoShortCalc,
        /// clears the short flag and queues the switch to panel 3.
        /// </summary>
        private void UpdateShortCalcTrace(object sender, EventArgs e)
        {
            if (_escCalculatingOpenShort.Value == true)
            {
                _escContinueBtn2.Enabled = false;
            }
            else
            {
                _escContinueBtn2.Enabled = true;
            }
            if (_escShortCalcActive.Value == true && _escCalculatingOpenShort.Value == false)
            {
                _userTraceGrp.DoShortCalc();
                // Clearing the flag makes the short calculation run only once for each Continue
                // press. Later flag changes then only update the enabled state of the key.
                _escShortCalcActive.Value = false;
                _msgService.PostAdvisoryMsg("Calculation for Short complete. Press Done Cal to exit.");
                MethodInvoker mi = delegate
                {
                    SoftPanelContainer containerInfo = this.ParentControl as SoftPanelContainer;
                    if (containerInfo != null)
                    {
                        containerInfo.SetContext(new SoftPanelActivationInfo(typeof(EscOpenShortCalsPanelInfo3), new object[] {_theParamGroup }));
                    }
                };
                // The panel switch goes through SafeBeginInvoke on the parent control rather than
                // running inside this value-changed handler.
                this.ParentControl.SafeBeginInvoke(mi);
            }
        }
        /// <summary>
        /// Steps back two panels in the container. EscOpenShortCalsPanelInfo3 steps back three for
        /// the same exit.
        /// </summary>
        private void ReturnToTrace3Panel()
        {   
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            AssertUtil.DebugAssert("SoftPanelContainer cannot be null", (container != null));
            if (container != null)
            {
                container.Previous();
                container.Previous();
            }
        }
    }
}
