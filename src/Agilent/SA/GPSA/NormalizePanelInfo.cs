/*
 * Builds the normalize menu for the user trace group held in the parameter table. It has a
 * Normalize on/off toggle, a Store Ref key that copies trace 1 into trace 3, and a toggle that
 * shows trace 3. It also has active-function keys for the normalize reference level and position,
 * and a branch to the open/short calibration panel. That branch is visible only when an ESC, swept
 * TG or stepped TG licence is present. In that case it is enabled unless the source mode is Off,
 * and pressing it while disabled posts an advisory. ConnectEvents and DisconnectEvents pair the
 * source state and normalize-enabled subscriptions under the same conditions, and advisories go
 * through the message service when one is registered.
 */
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;
using Agilent.SA.Application;

using Agilent.SA.Application.ResourceCatalog;

using Keysight.SA.Data;

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    /// <summary>
    /// Normalize softpanel for trace displays.
    /// </summary>
    public class NormalizePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Toggle bound to the NormalizeState boolean; its Enabled state follows that parameter's
        /// Enabled flag.
        /// </summary>
        IRotarySoftKeyInfo _normState;         //  Normalize button
        IImmediateActionSoftKeyInfo _storeRef; //  Store Ref 
        IRotarySoftKeyInfo _showRefTrace;      // Show Ref button
        /// <summary>
        /// Active-function key for the normalize reference level; it is made the panel's active
        /// function.
        /// </summary>
        IActiveFunctionSoftKeyInfo _normRLvl;  // Normalize reference level
        IActiveFunctionSoftKeyInfo _refPos;    // Normalize reference position

        /// <summary>
        /// Softkey to branch from normalize softkey to open/short cals.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo _openShortCal;
        /// <summary>
        /// Same table passed to the base class and forwarded to the open/short cal branch.
        /// </summary>
        private Hashtable _paramGroup;          // parameter dictionary
        private UserTraceGroup _traceParam;     // user trace group
        private GPSAMeasurement _gpsaMeas;
        private IEnumParameter _sourceState;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="gpsameas"></param>
        /// <param name="theParamGroup"></param>
        public NormalizePanelInfo(IDataDictionary data, GPSAMeasurement gpsameas,
                                        Hashtable theParamGroup)
            : base(data, data, gpsameas, theParamGroup)
        {
            _paramGroup = theParamGroup;
            // Direct cast, so a value of another type throws; AddKeys dereferences this group, so
            // the entry must be present.
            _traceParam = (UserTraceGroup)_paramGroup["UserTraceGroup"];
            _gpsaMeas = gpsameas;
            // May be null; ConnectEvents and DisconnectEvents test it for null before touching its
            // event.
            _sourceState = _dataDictionary.SafeGetIfExists<IEnumParameter>("SourceState");

            // Keys are built before ActiveContext is assigned; that delegate refreshes the
            // Normalize key's enabled state.
            AddKeys();
            // setup the context for this panel
            ActiveContext = delegate(object sender, EventArgs e) { OnNormalizeEnabledChanged(sender, e); };
        }
        /// <summary>
        /// Connects events.
        /// </summary>
        protected override void ConnectEvents()
        {
            // This licence test must match the one in DisconnectEvents, so that each subscription
            // made here is removed there.
            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed)
            {
                if (_sourceState != null)
                    _sourceState.AfterValueChanged += SourceStateChanged;
            }
            // Keeps the Normalize key's Enabled flag in step with the NormalizeState parameter.
            if (_traceParam != null)
                _traceParam.NormalizeState.EnabledChanged += OnNormalizeEnabledChanged;
            base.ConnectEvents();
        }
        /// <summary>
        /// Disconnects events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Mirrors ConnectEvents so the same handlers are detached.
            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed)
            {
                if (_sourceState != null)
                    _sourceState.AfterValueChanged -= SourceStateChanged;
            }
            if (_traceParam != null)
                _traceParam.NormalizeState.EnabledChanged -= OnNormalizeEnabledChanged;
            base.DisconnectEvents();
        }

        // Add keys to panel
        private void AddKeys()
        {
            Title = SoftpanelResources.NormalizeTitle;

            _normState = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_normState);
            _storeRef = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(_storeRef);
            _showRefTrace = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(_showRefTrace);
            _normRLvl = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_normRLvl);
            _refPos = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(_refPos);
            _openShortCal = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(_openShortCal);
            
            // Apply the helps context information
            // Normalize panel
            HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Normalize_LTEHelp;
            _normState.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Normalize_Normalize_LTEHelp; // Normalize
            _storeRef.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Normalize_Store_Ref_StateHelp; // Store Ref State
            _showRefTrace.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Normalize_Show_Ref_StateHelp; // Show Ref Trace
            _normRLvl.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Normalize_Norm_Ref_LvlHelp; // Normal Ref Level
            _refPos.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Normalize_Norm_Ref_PosHelp; // Ref Position
            _openShortCal.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Normalize_Open_Short_CalHelp; // Open Short Cal
            
            
            // build our keys and help context id's
            // these will show up in layout order L-R T-B
            _normState.Name = "_normState";
            // Toggle without a rotary twister, showing On and Off choices.
            _normState.ButtonStyle = RotaryStyle.NoTwister; // Toggle
            _normState.SetMultilineLabels(SoftpanelResources.Normalize);
            _normState.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            // Binds the toggle directly to NormalizeState, so pressing it flips that boolean.
            _normState.SelectedBooleanParameter = _traceParam.NormalizeState;
            
            // add the disabled click event handler
            _normState.DisabledClick = delegate { PostMessage(_traceParam.NormalizeState.DisabledErrorMessage); };
            // When the key is disabled, the handler set just above posts the parameter's own
            // disabled error message instead of acting.
            Add(_normState);

            _storeRef.Name = "_storeRef";
            _storeRef.ButtonStyle = ImmediateActionStyle.Indent;
            _storeRef.SetMultilineLabels(SoftpanelResources.StoreRef);
            _storeRef.SetMultilineSupplemental(SoftpanelResources.StoreRef_1_3);
            // The reference is stored by copying trace 1 into trace 3, the trace the Show Ref key
            // displays.
            _storeRef.Click = delegate { _traceParam.DoCopyTrace(WhichTrace.Trace1, WhichTrace.Trace3); };
            Add(_storeRef);

            _showRefTrace.Name = "_showRefTrace";
            _showRefTrace.ButtonStyle = RotaryStyle.Indent; // pushButton So it looks normal
            _showRefTrace.SetMultilineLabels(SoftpanelResources.ShowRefTrace);
            _showRefTrace.SetMultilineSupplemental(SoftpanelResources.Trace3);
            _showRefTrace.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            // Index 2 is the third display entry, matching the Trace3 supplemental label.
            _showRefTrace.SelectedBooleanParameter = _traceParam.TraceDisplays[2];
            Add(_showRefTrace);

            _normRLvl.Name = "_normRLvl";
            _normRLvl.ButtonStyle = ActiveFunctionStyle.PushButton; // So it looks normal
            _normRLvl.SetMultilineLabels(SoftpanelResources.NormalRefLevel);
            _normRLvl.SelectedDataParameter = _traceParam.Normalizelvl;
            // Only the reference level key is made the panel's active function; the position key
            // is not.
            ActiveFunction = _normRLvl;
            Add(_normRLvl);

            _refPos.Name = "_refPos";
            _refPos.ButtonStyle = ActiveFunctionStyle.PushButton; // So it looks normal
            _refPos.SetMultilineLabels(SoftpanelResources.NormalRefPosition);
            _refPos.SelectedDataParameter = _traceParam.NormalizePos;
            Add(_refPos);

            _openShortCal.Name = "_openShortCal";
            _openShortCal.ButtonStyle = OneOfNBranchStyle.Normal;
            _openShortCal.SetMultilineLabels(SoftpanelResources.OpenShortCal);
            // Added in every case, so the key keeps its layout slot; only its visibility depends
            // on the licences.
            Add(_openShortCal);
            // Any one of the three licences makes the calibration branch available.
            if (EscUtils.EscLicensed || EscUtils.SweptTgLicensed ||
                                                EscUtils.SteppedTgLicensed)
            {
                _openShortCal.Visible = true;
                // The branch opens EscOpenShortCalsPanelInfo with the same parameter table and
                // measurement this panel received.
                _openShortCal.BranchContext =
                                           new SoftPanelActivationInfo(typeof(EscOpenShortCalsPanelInfo),
                                                _paramGroup, _gpsaMeas);
                // Sets the key's initial Enabled state from the current source mode; the handler
                // ignores its arguments, so null is passed.
                SourceStateChanged(this, null);

                _openShortCal.DisabledClick = delegate
                                    {
                                        // Open/short calibration is allowed only with the source
                                        // on; otherwise the key is disabled and this advisory
                                        // tells why.
                                        PostMessage(SoftpanelResources.NoCalSourceNotTracking);
                                    };
            }
            else
            {
                _openShortCal.Visible = false;
            }
        }
        /// <summary>
        /// Enables calibration for any source mode except Off, e.g. Off disables the key and
        /// another mode re-enables it.
        /// </summary>
        void SourceStateChanged(object sender, EventArgs e)
        {
            // Any source mode other than Off enables calibration.
            if ((SourceMode)_sourceState.Value != SourceMode.Off)
                _openShortCal.Enabled = true;
            else
                _openShortCal.Enabled = false;
        }
        /// <summary>
        /// Runs on the parameter's EnabledChanged event and as the panel's ActiveContext.
        /// </summary>
        private void OnNormalizeEnabledChanged(object sender, EventArgs e)
        {
            _normState.Enabled = _traceParam.NormalizeState.Enabled;
        }

        /// <summary>
        /// The message service is looked up on every call; if none is registered, the message is
        /// dropped.
        /// </summary>
        private void PostMessage(string mesg)
        {
            IMessageService _messageService = InstrumentServiceProvider.GetService<IMessageService>();
            if (_messageService != null)
                _messageService.PostAdvisoryMsg(mesg);
        }
    }
}
