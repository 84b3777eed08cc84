 /*
  * Hosts the LTE-Advanced EVM result display: a trace view plus two parameter editors, one for
  * resource-block allocation and one for downlink control channels. Hardkeys, arrow keys and knob
  * turns are routed by whichever view is active. ShowEditor pauses continuous sweeping and
  * averaging, loads a DemodLTE description from the selected component carrier's parameters and
  * subscribes to editor events. CloseEditor undoes these steps and writes edits back only on OK
  * with a nonzero change count. While an editor is open, each focus change picks a soft panel, and
  * unrelated panel activity closes the editor. View-preset and carrier-for-all-traces parameters
  * rewrite per-trace data names through SetResults.
  */
 using System;
using System.Collections;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Agilent.SA.Measurements.Lte;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Measurements.VSA.Display.Views;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Utils;
using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LteAdvCommon;
using Agilent.SA.Types;
using Agilent.SA.LteAdv;
using Agilent.Vsa.LTE;
using LteLinkType = Agilent.SA.Types.LteLinkType;
using LteDuplexMode = Agilent.SA.Measurements.Lte.LteDuplexMode;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Summary description for LteAdvEvmViewContainer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public partial class LteAdvEvmViewContainer : VSA.Display.VsaMeasViewContainerEx
    {
        #region Fields
        /// <summary>
        /// Container disposed in Dispose when it is not null; no other member of this class reads
        /// it.
        /// </summary>
        private System.ComponentModel.Container components;
        /// <summary>
        /// Set once in the constructor by casting the parent measurement, so the cast throws
        /// InvalidCastException if the parent is any other type. It supplies the duplex mode,
        /// continuous mode, trace list, user mappings and trace-update switch used throughout the
        /// class.
        /// </summary>
        private LteAdvEvmMeasurement _meas;
        /// <summary>
        /// Cast from the measurement's SAM manager in the constructor, so that manager must be an
        /// LteAdvSAMManager.
        /// </summary>
        private LteAdvSAMManager _samManager;

        /// <summary>
        /// Captured in ShowEditor just before the editor becomes active and handed back to
        /// ActiveView by CloseEditor. The display therefore returns to whatever view was showing
        /// before editing, which is not necessarily the trace view.
        /// </summary>
        private IResultsView _previousView;                     // view to display when switching from editor to default view
        /// <summary>
        /// True only while CloseEditor runs past its null-editor check. OnPanelInfoCreated returns
        /// at once while it is set, so the ScrubStack and Previous calls made during closing cannot
        /// start a second close. CloseRbEditor and CloseDlEditor also skip queuing while it is set.
        /// It is reset to false when the user cancels the discard prompt.
        /// </summary>
        private bool _isClosing;                                // used to determine whether editor is closing either with Ok or Close
        /// <summary>
        /// True only for the duration of SetInitialFocus in ShowEditor. OnFocusChanged uses it to
        /// show a side panel even when a ChanProfileSetupPanel is current; at other times such
        /// focus changes are only recorded.
        /// </summary>
        private bool _isOpening;                                // used to detect whether the editor is in the process of opening 

        /// <summary>
        /// Key strings use SendKeys syntax, in which the plus sign holds Shift down for the
        /// following key; SendTab chooses between them by knob direction.
        /// </summary>
        private const string TabKey = "{TAB}";                  // key to send when cursor is in editor mode and user turns RPG
        private const string ShiftTabKeys = "+{TAB}";            // shift key plus tab key
        /// <summary>
        /// Knob clicks needed per focus step in cursor mode. Example: turns of +6, +6 and +6
        /// accumulate to 18, which sends one Shift+Tab and carries 3 clicks over.
        /// </summary>
        private const int RpgSensitiveness = 15;                 // number of rpg clicks to move cursor by one tab step
        /// <summary>
        /// Signed running total of knob clicks that have not yet produced a step. DoRpg restarts it
        /// when the turn direction reverses and keeps only the remainder modulo RpgSensitiveness
        /// after stepping. The IsCursorMode setter zeroes it on every mode change.
        /// </summary>
        private int _cumulativeRpgCount;                        // total rpg turns
        /// <summary>
        /// Editor object that last received focus, paired with _focusedProperty.
        /// ShowEditorSidePanel stores both after choosing a panel, and OnFocusChanged compares
        /// against them to drop repeated notifications. The parameterless ShowEditorSidePanel
        /// replays them, and ShowEditor and CloseEditor reset the object to null.
        /// </summary>
        private object _focusedContext;

        /// <summary>
        /// View-table keys. CreateViews assigns them as ViewName, and RbEdit and DlEdit look the
        /// editors up by them, so all these places must use the same strings.
        /// </summary>
        private const string RB_EDITOR_KEY = "RbEditor";
        private const string DL_EDITOR_KEY = "DlEditor";

        /// <summary>
        /// Moves resource-block allocation data between the parameter dictionary and the RB
        /// editor's description: PopulateRbAllocData on open, ApplyRbAllocData on OK with changes.
        /// </summary>
        private UIHelper _uiHelper;
        /// <summary>
        /// Snapshots taken in ShowEditor before both settings are forced off. They are written back
        /// at the end of every completed CloseEditor, whether the editor closed with OK or Cancel.
        /// </summary>
        private bool _isContinuous;
        private bool _isAverageEnabled;

        /// <summary>
        /// Read through from the measurement on each access. ShowEditorSidePanel uses it to pick
        /// the PDCCH and MBSFN page thresholds, and CopyCtlFromDictionary copies the TDD-only
        /// fields only when it is Tdd.
        /// </summary>
        public LteDuplexMode DuplexMode
        {
            get
            {
                return _meas.DuplexMode;
            }
        }

        // Use cursor mode to prevent tabbing through the selectable fields
        private bool _isCursorMode = true;
        /// <summary>
        /// Starts empty rather than null because ShowEditorSidePanel calls StartsWith on it, and
        /// ProcessEnterKey compares it with OK and Cancel, before any focus has arrived.
        /// </summary>
        private string _focusedProperty = string.Empty;
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public LteAdvEvmViewContainer(IMeasurement parentMeas, IApplicationView parentView, SoftPanelActivationInfo frequencyPanel)
            : base(parentMeas, parentView)
        {

            Name = GetType().ToString();

            _meas = (LteAdvEvmMeasurement)parentMeas;
            this._samManager = (LteAdvSAMManager)this._meas.SAMManager;
            _uiHelper = new UIHelper();

            // The measurement bar is both added as a child control and registered as
            // MeasurementBar. DrawResults later casts MeasurementBar back to LteAdvEvmMeasBar to
            // redraw its counts, so it must stay that type.
            LteAdvEvmMeasBar measBar = new LteAdvEvmMeasBar(parentMeas);
            Controls.Add(measBar);
            MeasurementBar = measBar;

            UpdateAssociations();

            measBar.InitializeValueChangedEvents(EventConnectionManager);

            IsDynamic = false;

            // Stored so ProcessFrequencyKey can show the frequency soft panel again. It must
            // remain a SoftPanelActivationInfo because that handler casts it back.
            DefaultPanel = frequencyPanel;

            // The preset parameter must exist and be an IEnumParameter; otherwise the as-cast
            // yields null and the next statement throws NullReferenceException. Both DataTouched
            // and AfterValueChanged route to OnViewPresetChanged, so a preset is applied when the
            // parameter is touched as well as when its value changes. Dispose removes both
            // handlers.
            IEnumParameter viewPresetPara = _dataDictionary["DemodLTEPresetView"] as IEnumParameter;
            viewPresetPara.SaveRecallType = 22;
            viewPresetPara.DataTouched += OnViewPresetChanged;
            viewPresetPara.AfterValueChanged += OnViewPresetChanged;

            // Same two-event wiring for the carrier applied to every trace.
            // OnCcForAllTracesChanged rewrites each trace's data name, and Dispose unsubscribes
            // both events.
            IEnumParameter ccForTraceSetting = _dataDictionary["CcForAllTraces"] as IEnumParameter;
            ccForTraceSetting.DataTouched += OnCcForAllTracesChanged;
            ccForTraceSetting.AfterValueChanged += OnCcForAllTracesChanged;
        }


        #region MeasView overrides

        /// <summary>
        /// Registers three views: the trace view, plus the RB and downlink-control editors under
        /// their view-table keys. Only the trace view is made active here; the editors become
        /// active only through ShowEditor.
        /// </summary>
        protected override void CreateViews()
        {

            // Create cached data views for result screens. 
            m_measView = new VsaTraceView(DataDictionary);
            m_measView.ViewName = "VsaTraceView";
            AddView(m_measView);

            RbEditor rbEditor = new RbEditor();
            rbEditor.ViewName = RB_EDITOR_KEY; 
            AddView(rbEditor);

            DlCtlEditor dlCtlEditor = new DlCtlEditor();
            dlCtlEditor.ViewName = DL_EDITOR_KEY;
            AddView(dlCtlEditor);

            ActiveView(m_measView);
        }

        /// <summary>
        /// Panel events are attached alongside the base events, so switching soft panels or
        /// stacking a new context while an editor is shown can close it. DisconnectEvents removes
        /// exactly the same two handlers.
        /// </summary>
        protected override void ConnectEvents()
        {
            // connect base events
            base.ConnectEvents();

            // connect panel base events
            PanelBase.PanelInfoCreated += OnPanelInfoCreated;
            PanelBase.ContextAdded += OnPanelContextAdded;
        }

        protected override void DisconnectEvents()
        {
            // disconnect base events
            base.DisconnectEvents();

            // disconnect panel base events
            PanelBase.PanelInfoCreated -= OnPanelInfoCreated;
            PanelBase.ContextAdded -= OnPanelContextAdded;
        }

        #endregion

        #region Parameter Editor
        /// <summary>
        /// Returns the DemodLTE description of the active editor, or null when a non-editor view is
        /// active. ProcessEscKey passes this value to the OK/Cancel panel.
        /// </summary>
        public _DemodLTE Description
        {
            get
            {
                ILteEditor editor = _activeView as ILteEditor;
                if (editor != null)
                {
                    return editor.Description;
                }
                return null;
            }
            
        }

        /// <summary>
        /// Looks the editor up by RB_EDITOR_KEY; the as-cast returns null if the entry is missing
        /// or of another type. ShowRbEditor passes the result straight to ShowEditor.
        /// </summary>
        public RbEditor RbEdit
        {
            get
            {
                return _viewTable[RB_EDITOR_KEY] as Lte.RbEditor;
            }
        }

        public DlCtlEditor DlEdit
        {
            get
            {
                return _viewTable[DL_EDITOR_KEY] as Lte.DlCtlEditor;
            }
        }

        public void ShowRbEditor()
        {
            ShowEditor(RbEdit);
        }

        public void ShowDlEditor()
        {
            ShowEditor(DlEdit);
        }

        /// <summary>
        /// Opens an editor in a fixed order. It saves and disables continuous mode and averaging,
        /// builds a fresh DemodLTE from the selected carrier and loads it into the editor. It then
        /// switches views, subscribes to editor events, sets initial focus and finally hooks
        /// active-function changes. CloseEditor undoes each of these parts, so any step added here
        /// needs a counterpart there.
        /// </summary>
        private void ShowEditor(ILteEditor editor)
        {
            // Continuous average is not allowed during editing.
            _isContinuous = _meas.ContinuousMode.Value;
            // The prior state is saved first so CloseEditor can restore it. Continuous mode then
            // stays off for the whole time the editor is open.
            _meas.ContinuousMode.Value = false;

            // Averaging is turned off, and the measurement aborted and restarted, only when
            // averaging was on; when it was already off nothing restarts. CloseEditor writes the
            // saved value back without a restart.
            IBooleanParameter emvAveragePara = _dataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
            _isAverageEnabled = emvAveragePara.Value;
            if (_isAverageEnabled)
            {
                emvAveragePara.Value = false;
                _meas.AbortAndRestart();
            }
            
            // A new description is built on each open and disposed in CloseEditor. The LTE-A
            // carrier flag is cleared when the application name is LTEADVFDD or LTEADVTDD and the
            // matching enhanced-license check passes. In every other case, including any other
            // application name, it is set.
            DemodLTE demod = new DemodLTE();

            // Turn on LTE-A flag.  This allows Pusch hopping, etc
            if ((this.ParentView.Application.Name == "LTEADVFDD") && LteAdvUtils.CheckEnhancedLicense(Agilent.SA.LogicalLicenseInterfaces.FddLteAdvType.Lte10))
                demod.IsLTEAdvancedCarrier = false;
            else if ((this.ParentView.Application.Name == "LTEADVTDD") && LteAdvUtils.CheckEnhancedLicense(Agilent.SA.LogicalLicenseInterfaces.TddLteAdvType.Lte10))
                demod.IsLTEAdvancedCarrier = false;
            else
                demod.IsLTEAdvancedCarrier = true;

            // The selected carrier's enum value is used as a plain index into LteAdvParamSet, to
            // find that carrier's parameter dictionary, and into LteUserMappings, for its user
            // mapping. A value of 1 selects the second entry of each, so both lists need an entry
            // for every selectable carrier.
            IEnumParameter selectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            IDataDictionary _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)selectedCC.Value]);
            LteCevmUserMapping lteCevmUserMapping = _meas.FormatParameterSetSerializer.LteUserMappings[(int)selectedCC.Value];

            demod.IsHigherOrderModulationEnabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEHOMEnabled").Value;

            // The RB editor gets its colors from the first trace and its allocation data from the
            // dictionary and user mapping. Any other editor gets the control-channel settings
            // copied by CopyCtlFromDictionary.
            if (editor is RbEditor)
            {
                ITraceView traceView = _meas.Traces[0];
                int[] colorTable = traceView.AllBurstColorsArgb;
                demod.InitializeColors(ref colorTable, traceView.ModTypeColorArgb(4));
                _uiHelper.PopulateRbAllocData(demod, (int)selectedCC.Value, _dataDictionary, lteCevmUserMapping);
            }
            else
            {
                CopyCtlFromDictionary(demod, _dataDictionaryCC);
            }

            // ChangeCount is cleared after loading so the values just copied in are not counted as
            // edits. CloseEditor relies on a count above zero both to prompt before discarding and
            // to decide whether anything is written back.
            demod.ChangeCount = 0;
            editor.Description = demod;

            // The current view is remembered before switching, so CloseEditor can return to it.
            _previousView = _activeView;
            ActiveView((IResultsView)editor);

            // These subscriptions are removed in CloseEditor. Each open must be matched by a
            // close, or a later open would attach the same handlers a second time.
            editor.FocusChanged += OnFocusChanged;
            editor.OkCancel += OnOkCancel;

            // cursor mode should be false so that the editor keys get processed, this is for
            // the first time only, after the user can switch between editor key processing and
            // measurement view key processing by pressing ENTER
            _isCursorMode = false;

            // Clearing the cache makes sure the first focus notification is not mistaken for a
            // repeat by the duplicate check in OnFocusChanged.
            _focusedContext = null;
            _focusedProperty = string.Empty;

            // for some reason, calling setFocus in the OnEditorOpened event doesn't work, no error 
            // message or exception, it appears that the editor object, even though properties were
            // initialized, is not available until the event exits; therefore set the focus after
            // the event is completed
            _isOpening = true;
            // With _isOpening true, the focus event raised here is shown even if a
            // ChanProfileSetupPanel is current. Once the flag is false again, such events are only
            // recorded.
            editor.SetInitialFocus();
            _isOpening = false;

            // connect to the changed event so that if the element is numeric, it can be
            // switched to accept numeric key input
            ActiveFunction.SelectedObjectChanged += OnActiveFunction_SelectedObjectChanged;

            // Publish a useful message for the user
            IMessageService message = InstrumentServiceProvider.GetService<IMessageService>();
            // The advisory is posted only when the message service is available; without the
            // service the editor still opens, just without the message.
            if (message != null)
            {
                message.PostAdvisoryMsg(LteResources.UseTabKey);
            }
        }

        /// <summary>
        /// The editor designated an object to receive the UI focus, event fires because
        /// this class must then offer a soft panel dependent on what type of object is in focus
        /// </summary>
        /// <param name="context"></param>
        /// <param name="property"></param>
        private void OnFocusChanged(object context, string property)
        {
            // Null contexts are ignored, and a repeat of the cached object and property is
            // dropped, so the same focus reported twice does not rebuild the panel.
            if (context == null) { return; }
            if ((context == _focusedContext) && (property == _focusedProperty)) { return; }

            // While a ChanProfileSetupPanel is on screen, focus changes after opening are only
            // recorded, not shown. The parameterless ShowEditorSidePanel can display the recorded
            // pair later.
            if ((PanelBase.CurrentContextInfo is ChanProfileSetupPanel) && (!_isOpening))
            {
                _focusedContext = context;
                _focusedProperty = property;
                return;
            }
            // No panel is shown while the event connection manager is disconnected, and in that
            // case the focus cache is not updated either.
            if (!EventConnectionManager.IsConnected) { return; }
            ShowEditorSidePanel(context, property);
        }

        /// <summary>
        /// Re-shows the panel for the last recorded focus. With nothing recorded the context is
        /// null, no type branch matches and no new panel is set.
        /// </summary>
        internal void ShowEditorSidePanel()
        {
            ShowEditorSidePanel(_focusedContext, _focusedProperty);
        }

        /// <summary>
        /// Chooses a soft panel by the focused object's type, then by property name, and passes a
        /// page number where a panel has several pages. The type checks are ordered, and within
        /// each type the first matching property test wins. After the choice the focus cache is
        /// updated and, outside cursor mode, the new panel's active function is bound to the
        /// property.
        /// </summary>
        private void ShowEditorSidePanel(object context, string property)
        {
            // The carrier dictionary is looked up on every call but is read only by the PMCH
            // scale-factor branch.
            IEnumParameter selectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            IDataDictionary _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)selectedCC.Value]);

            if (context is _DemodLTE)
            {
                // different softpanel for RB Auto Detection
                if ((property == "RbAutoDetect") || (property == "RbAutoDetectMode") || (property == "AutoDetectPowerLevels") ||
                    (property == "AutoDetectULPowerLevels") || (property == "TwoFrameAnalysis") || (property == "ShowFrameIndex") ||
                    (property == "UsePerAntennaEPRE"))
                {
                    // These RB auto-detection, power-level, frame and EPRE settings share one
                    // panel, which receives the description object.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(RbPanel), this, context));
                }
                // show the OK/Cancel softpanel
                else if ((property == "OK") || (property == "Cancel"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LteOkCancelPanel), this, context));
                }
                // PDCCH scale factors and allocation
                else if ((property.StartsWith("PDCCH")) || (property == "AutoDetectPDCCHAlloc"))
                {
                    {
                        // The page is picked from the index in brackets, measured against a
                        // threshold of 2 for FDD and 3 for TDD. Example under FDD: for a property
                        // like PDCCHAlloc[1] the page stays 1, [5] gives page 2, and [8] reaches
                        // 2+6 and gives page 3. Under TDD, [8] gives page 2 and [9] page 3. A
                        // property without brackets stays on page 1, and non-numeric text inside
                        // brackets makes int.Parse throw FormatException.
                        int subPanel = 1;   // default PDCCH allocation
                        if (property.Contains("["))
                        {
                            string[] strings = property.Split(new char[] { '[', ']' });
                            int symIndex = int.Parse(strings[1]);   // extract array index
                            int serv;
                            if (DuplexMode == LteDuplexMode.Fdd)
                            {
                                serv = 2;
                            }
                            else
                            {
                                serv = 3;
                            }
                            if (symIndex >= serv + 6)
                            {
                                subPanel = 3;       // full PDCCH allocation
                            }
                            else if (symIndex >= serv)
                            {
                                subPanel = 2;       // reduced PDCCH allocation
                            }
                        }
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PdcchPanel), new object[] { this, context, property }, subPanel));
                    }
                }
                else if ((property.StartsWith("IsCCSchedulingEnabled")) ||
                         (property.StartsWith("IsCIFPresent")) ||
                         (property.StartsWith("SchedulingCellId")) ||
                         (property.StartsWith("PDSCHStartOFDMSymbol")))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CrossCarrierSchedulingPanel), this, context, property));
                }
                else if (property.StartsWith("PHICH"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PhichPanel), this, context, property));
                }
                else if (property.StartsWith("PRS"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PrsPanel), this, context, property));
                }
                else if ((property.StartsWith("MBSFN")) || (property.StartsWith("NonMBSFN")))
                {
                    {
                        // Page 2 starts at index 3 under FDD and at index 7 under TDD. Example:
                        // MBSFNSubframeConfig[4] opens page 2 under FDD but page 1 under TDD, and
                        // a name without brackets opens page 1. Unlike the PDCCH branch, the
                        // property itself is not passed to the panel.
                        int subPanel = 1;   // default MBSFN/Non-MBSFN subframe
                        if (property.Contains("["))
                        {
                            string[] strings = property.Split(new char[] { '[', ']' });
                            int symIndex = int.Parse(strings[1]);   // extract array index
                            int firstReduced;
                            if (DuplexMode == LteDuplexMode.Fdd)
                            {
                                firstReduced = 3;
                            }
                            else
                            {
                                firstReduced = 7;
                            }
                            if (symIndex >= firstReduced)
                            {
                                subPanel = 2;   // reduced Non-MBSFN subframe
                            }
                        }
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MbsfnPanel), new object[] { this, context }, subPanel));
                    }
                }
                else if (property.StartsWith("PMCHPresent"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PmchActivePanel), this, context));
                }
                else if (property.StartsWith("PMCHScaleFactorV"))
                {
                    // Reads the carrier's RB auto-detection flag at the moment focus arrives to
                    // choose between the two PMCH scale-factor panels.
                    IBooleanParameter rbAutoParam = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");
                    if ((bool)rbAutoParam.Value)
                    {
                        // PMCH scale factors cannot be set if RB auto detection is enabled
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PmchAutoPanel), this, context));
                    }
                    else
                    {
                        // PMCH scale factors can be set if RB auto detection is disabled
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PmchScaleFactorPanel), this, context));
                    }
                }
                else if (property.StartsWith("PMCHModType"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PmchModTypePanel), this, context, property));
                }
                else if (property.StartsWith("ReleaseTabIndex"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ReleaseTabPanel), this, context, property));
                }
                else if (property.StartsWith("CSIRS"))
                {
                    // The three non-zero-power prefixes are tested before the general case; every
                    // other CSIRS property opens the general CSI-RS panel.
                    if ((property.StartsWith("CSIRSNonZeroConfigIndex")) ||
                        (property.StartsWith("CSIRSNonZeroSubframeConfig")) ||
                        (property.StartsWith("CSIRSScaleFactor")))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(NonZeroPowerCsiRsPanel), this, context, property));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CsiRsPanel), this, context, property));
                    }
                }
                // override of base scale factor panel
                else if ((!(_focusedProperty.StartsWith("PRS"))) &&
                         (!(_focusedProperty.StartsWith("PMCHModType"))) &&
                         (!(_focusedProperty.StartsWith("PHICH"))))
                {
                    // This fallback tests the previously focused property, because the cache is
                    // written only after the dispatch. If the earlier focus started with PRS,
                    // PMCHModType or PHICH, no panel is set and the current one stays.
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ScaleFactorsPanel), this, context, property));
                }
            }
            else if (context is _LteDownlinkUsers)
            {
                // The downlink user list passes the selected user, or null when SelectedIndex is
                // negative. The uplink list below does the same but opens page 1 of its panel.
                _LteDownlinkUsers users = (_LteDownlinkUsers)(context);
                _LteDownlinkUser user = null;
                if (users.SelectedIndex >= 0)
                {
                    user = users.Item(users.SelectedIndex);
                }

                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AddDelUserPanelDownlink), this, user));
            }
            else if (context is _LteUplinkUsers)
            {
                _LteUplinkUsers users = (_LteUplinkUsers)(context);
                _LteUplinkUser user = null;
                if (users.SelectedIndex >= 0)
                {
                    user = users.Item(users.SelectedIndex);
                }

                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AddDelUserPanelUplink), new object[] { this, user }, 1));
            }
            else if (context is _LteDownlinkUser)
            {
                // A property name with or without the Couple suffix opens the same panel, so plain
                // and coupled fields are edited together.
                if ((property == "ModType") || (property == "ModTypeCouple"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ModTypeCouplePanel), this, context));
                }
                else if ((property == "FrameIndex") || (property == "FrameIndexCouple"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(FrameIndexCouplePanel), this, context));
                }
                else if ((property == "PowerBoost") || (property == "PowerBoostCouple") ||
                         (property == "CW1PowerBoost") || (property == "CW1PowerBoostCouple"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerBoostCouplePanel), this, context, property));
                }
                else if ((property == "CW0Enable") || (property == "CW1Enable"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(CodewordEnablePanel), this, context));
                }
                else if ((property == "RNTI") || (property == "UERSActive") || (property == "UERSInclude") ||
                         (property == "UERSPowerBoost") || (property == "UERSTxPortNo") || (property == "UERSNScId"))
                {
                    // All six RNTI and UE-RS properties go to the downlink user panel: the last
                    // three open its page 2 and the others its default page.
                    _LteDownlinkUser user = (_LteDownlinkUser)context;
                    if ((property == "UERSPowerBoost") || (property == "UERSTxPortNo") || (property == "UERSNScId"))
                    {
                        // UERSNScId is part of the downlink user panel because of limited room in the soft panel
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AddDelUserPanelDownlink), new object[] { this, user }, 2));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AddDelUserPanelDownlink), this, user));
                    }
                }
                else if ((property == "PerAntennaEPRE") || (property == "PerAntennaEPRECouple"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EpreCouplePanel), this, context, property));
                }
                else
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PrecodingPanel), this, context));
                }
            }
            else if (context is _LteAllocations)
            {
                // The allocation list has no single allocation to edit, so the uplink panels open
                // on page 3 with a null object and an empty property. The downlink panel also
                // opens page 3 but receives the property.
                _LteAllocations allocations = (_LteAllocations)context; 
                if (allocations.IsPUSCH)
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPuschSlotsPanel), new object[] { this, null, string.Empty }, 3));
                }
                else if (allocations.IsPUCCH)
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPucchSubframePanel), new object[] { this, null, string.Empty }, 3));
                }
                else
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DlAllocParamPanel), new object[] { this, null, property }, 3));
                }
            }
            else if (context is _LteAllocation)
            {
                // For an uplink allocation, an empty property opens page 3 of the slot or subframe
                // panel, and listed properties open page 1 or 2 with the allocation. An uplink
                // property outside these lists sets no panel, though the focus cache below is
                // still updated.
                _LteAllocation allocation = (_LteAllocation)context;
                if (allocation.IsPUSCH)
                {
                    if (property == string.Empty)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPuschSlotsPanel), new object[] { this, null, string.Empty }, 3));
                    }
                    else if ((property == "RBStart") || (property == "RBEnd") || (property ==  "ModType") || (property == "PowerBoost"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPuschSlotsPanel), new object[] { this, context, property }, 1));
                    }
                    else if ((property == "DmrsGroup") || (property == "DmrsSeq") || (property == "DmrsCyclicShift") ||
                             (property == "DmrsPowerBoost") || (property == "Mirroring"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPuschSlotsPanel), new object[] { this, context, property }, 2));
                    }
                }
                else if (allocation.IsPUCCH)
                {
                    if (property == string.Empty)
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPucchSubframePanel), new object[] { this, null, string.Empty }, 3));
                    }
                    else if ((property == "RBStart") || (property == "Format") || (property == "CyclicShift") ||
                             (property == "OS") || (property == "PowerBoost"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPucchSubframePanel), new object[] { this, context, property }, 1));
                    }
                    else if ((property == "DmrsGroup") || (property == "DmrsPowerBoost") || (property == "N1") || (property == "N3"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPucchSubframePanel), new object[] { this, context, property }, 2));
                    }
                }
                else
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DlAllocParamPanel), this, context, property));
                }
            }
            else if (context is _LteUplinkUser)
            {
                // An empty property opens the uplink tab panel; any named property opens page 1 of
                // the uplink user panel.
                if (property == string.Empty)
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlTabPanel), this, context, property));
                }
                else
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(AddDelUserPanelUplink), new object[] { this, context, property }, 1));
                }
            }
            else if ((context is _LtePUSCH) || (context is _LtePUCCH))
            {
                // Properties common to PUSCH and PUCCH are matched first; only when none of them
                // matches does the type-specific part run.
                if ((property == "RBStart") || (property == "RBStartCouple"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlRbStartCouplePanel), this, context, property));
                }
                else if ((property == "PowerBoost") || (property == "PowerBoostCouple"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(PowerBoostCouplePanel), this, context, property));
                }
                else if ((property == "DmrsGroup") || (property == "DmrsGroupCouple"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlDmrsGroupCouplePanel), this, context, property));
                }                
                else if ((property == "DmrsPowerBoost") || (property == "DmrsPowerBoostCouple"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlDmrsPowerBoostCouplePanel), this, context, property));
                }
                else if (context is _LtePUSCH)
                {
                    // Hopping and sync properties open page 3, and the DCI and layer properties
                    // page 2. Couple properties open their own panels, and every remaining PUSCH
                    // property opens page 1 of the channel panel.
                    if ((property == "FreqHoppingPattern") || (property == "FreqHoppingMode") || (property == "FreqHoppingOffset") ||
                        (property == "n_sb") || (property == "SyncSlot") || (property == "AutoSync"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPuschChannelPanel), new object[] { this, context, property }, 3));
                    }
                    else if ((property == "RBEnd") || (property == "RBEndCouple"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlRbEndCouplePanel), this, context, property));
                    }
                    else if ((property == "ModType") || (property == "ModTypeCouple"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ModTypeCouplePanel), this, context, property));
                    }
                    else if ((property == "DmrsSeq") || (property == "DmrsSeqCouple"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlDmrsSeqCouplePanel), this, context, property));
                    }
                    else if ((property == "DmrsCyclicShift") || (property == "DmrsCyclicShiftCouple"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlDmrsCyclicShiftCouplePanel), this, context, property));
                    }
                    else if ((property == "Mirroring") || (property == "MirroringCouple"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPuschMirroringPanel), this, context, property));
                    }
                    else if ((property == "UseCSFromDCI") || (property == "CSFieldFromDCI") || (property == "LayerIdx") || (property == "n_dmrs2") || (property == "OCC"))
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPuschChannelPanel), new object[] { this, context, property }, 2));
                    }
                    else
                    {
                        PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPuschChannelPanel), new object[] { this, context, property }, 1));
                    }
                }
                else if (context is _LtePUCCH)
                {
                    // The page defaults to 1; only the sync and auto-detect group and FormatCouple
                    // use page 2. Format and FormatCouple open the same panel on different pages,
                    // and unlisted properties fall back to page 1 of the channel panel.
                    Type panelType;
                    int subPanel = 1;

                    switch (property)
                    {
                        case "SyncSlot":
                        case "AutoSync":
                        case "AutoDetectPUCCHParams":
                            panelType = typeof(UlPucchChannelPanel);
                            subPanel = 2;
                            break;
                        case "CyclicShift":
                        case "CyclicShiftCouple":
                            panelType = typeof(UlCyclicShiftCouplePanel);
                            break;
                        case "OS":
                        case "OSCouple":
                            panelType = typeof(UlOSCouplePanel);
                            break;
                        case "Format":
                            panelType = typeof(UlFormatCouplePanel);
                            break;
                        case "FormatCouple":
                            panelType = typeof(UlFormatCouplePanel);
                            subPanel = 2;
                            break;
                            
                        case "N1":
                        case "N1Couple":
                            panelType = typeof(UlN1CouplePanel);
                            break;
                        case "N3":
                        case "N3Couple":
                            panelType = typeof(UlN3CouplePanel);
                            break;
                        default:
                            panelType = typeof(UlPucchChannelPanel);
                            break;
                    }
                    PanelBase.SetContext(new SoftPanelActivationInfo(panelType, new object[] { this, context, property }, subPanel));
                }
            }
            else if (context is _LtePRACH)
            {
                // The preamble, power-boost and sync-resource properties open page 2; every other
                // PRACH property opens page 1.
                if (property == "PreambleID" || property == "PowerBoost" || property == "SyncResource")
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPrachChannelPanel), new object[] { this, context, property }, 2));
                }
                else
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlPrachChannelPanel), new object[] { this, context, property }, 1));
                }
            }
            else if (context is _LteSRS)
            {
                // SRS properties map to page 2, 3 or 1 of the same channel panel, depending on
                // which list the name is in.
                if ((property == "HoppingBW") || (property == "NRrc") || (property == "PowerBoost") ||
                    (property == "ConfigIndex") || (property == "MaxUpPTS") || (property == "SyncSlot") ||
                    (property == "AutoSync"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlSrsChannelPanel), new object[] { this, context, property }, 2));
                    // 2 is arbitrary (was 3 because of autosync), but eliminates reference to documentation page 3 
                }
                else if ((property == "NraS1") || (property == "NraS6"))
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlSrsChannelPanel), new object[] { this, context, property }, 3));
                }
                else
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(UlSrsChannelPanel), new object[] { this, context, property }, 1));
                }
            }
            // pass the property, in case the mapping editor pages are changed, we can determine automatically which
            // page to select - this doesn't work correctly right after creating the page, as the page has to be shown
            // first because Syncfusion re-parents the controls based on focus - otherwise we get an invlid operation
            // because the user control doesn't have a parent when SelectPage is called.  Therefore,
            // we need to call SelectPage after the user control is shown.
            _focusedContext = context;
            _focusedProperty = property;
            // Outside cursor mode the new panel's active function is bound to the focused
            // property, so the knob and numeric keys edit it. In cursor mode nothing is bound, and
            // knob turns move focus instead.
            if (!_isCursorMode)
            {
                EditMappingBase emb = PanelBase.CurrentContextInfo as EditMappingBase;
                if (emb != null)
                {
                    emb.SetActiveFunction(_focusedProperty);
                }
            }
        }

        /// <summary>
        /// The Lte view container has detected the user has either changed the softpanel or has cancelled
        /// out of the softpanel, close the editor in either case
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void OnPanelInfoCreated(object sender, PanelInfoCreatedEventArgs ea)
        {
            // Ignored while CloseEditor is running, since closing changes panels itself.
            if (_isClosing) { return; }

            if (_activeView is ILteEditor)
            {
                // The condition short-circuits in order: mapping-editor panels, RB allocation
                // menus and terminal panels keep the editor open without calling CloseEditor. For
                // any other panel, CloseEditor is tried as a cancel that prompts if there are
                // edits. If the user keeps the editor and the new panel is not a
                // ChanProfileSetupPanel subclass, Previous returns to the editor's panel.
                Type panelType = ea.SoftPanelInfo.GetType();


                // allow the EditMappingUserControl types of soft panel to be displayed, but close the user
                // soft panel for those type of editors as soon as the user opens some other soft panel, also allow
                // the RS usage editor.
                if (!panelType.IsSubclassOf(typeof(EditMappingBase))
                    && !typeof(RbOneOfNMenuPanelInfo).IsAssignableFrom(panelType)  // RB Allocation is in apply dialog
                    && (panelType != typeof(TermPanelInfo)) // don't close editor due to SCPI overwrite
                    && (!CloseEditor(true, true))
                    && (!panelType.IsSubclassOf(typeof(ChanProfileSetupPanel))))
                {
                    PanelBase.Previous();
                }
            }
        }

        /// <summary>
        /// A context remains on top of the editor in which case the mapping editor should be closed because
        /// the user is probably going working in some separate context
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPanelContextAdded(object sender, EventArgs e)
        {
            // Any context stacked while an editor is active, except a terminal panel, tries the
            // same prompted cancel. If the user keeps editing, that context is popped off again.
            if ((_activeView is ILteEditor) && (!(PanelBase.CurrentContextInfo is TermPanelInfo)) && (!CloseEditor(true, true)))
            {
                PanelBase.Previous();
            }
        }

        /// <summary>
        /// Handles the click event on the Ok or Cancel buttons that appear in the editor.  Close the
        /// editor and change the measurement view to the active view previous to displaying the editor.
        /// </summary>
        /// <param name="sender">sender view</param>
        /// <param name="cancel">whether or not the user clicked on the cancel button</param>
        public void OnOkCancel(object sender, bool cancel)
        {
            // The close is handed to ControlsHelper.SafeBeginInvoke instead of running inside the
            // editor's event. A cancel passes showMessage true, so edits trigger the discard
            // prompt; OK applies edits without a prompt.
            ControlsHelper.SafeBeginInvoke(this, () => CloseEditor(cancel, true));
        }

        /// <summary>
        /// Closes the RB editor without prompting and discards its edits, but only when its
        /// description's direction equals the given link type, compared as integers across the two
        /// enum types. The view and description are checked again inside the queued action because
        /// the editor may have closed or changed before it runs.
        /// </summary>
        internal void CloseRbEditor(LteLinkType linkType)
        {
            if ((_activeView is Lte.RbEditor) && (!_isClosing))
            {
                ControlsHelper.SafeBeginInvoke(this, () =>
                {
                    ILteEditor editor = _activeView as ILteEditor;
                    if ((editor is Lte.RbEditor) && (editor.Description != null) &&
                        ((int)linkType == (int)editor.Description.Direction))
                    {
                        CloseEditor(true, false);
                    }
                });
            }
        }

        /// <summary>
        /// Discards downlink-control edits and closes without prompting when that editor is active
        /// and not already closing.
        /// </summary>
        internal void CloseDlEditor()
        {
            if ((_activeView is Lte.DlCtlEditor) && (!_isClosing))
            {
                ControlsHelper.SafeBeginInvoke(this, () => CloseEditor(true, false));
            }
        }

        /// <summary>
        /// Returns false only when the user chooses Cancel in the discard prompt, which leaves the
        /// editor open. Otherwise it returns true after closing, or at once when no editor is
        /// active. Edits are written back before the view switch and before the description is
        /// disposed, and that order must hold.
        /// </summary>
        private bool CloseEditor(bool cancel, bool showMessage)
        {
            // The carrier dictionary and user mapping are resolved from the currently selected
            // carrier before anything else; OK writes the edits there.
            IEnumParameter selectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            IDataDictionary _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)selectedCC.Value]);
            LteCevmUserMapping lteCevmUserMapping = _meas.FormatParameterSetSerializer.LteUserMappings[(int)selectedCC.Value];
            ILteEditor editor = _activeView as ILteEditor;
            // Without an active editor, the only thing left to close is an OK/Cancel panel that
            // may still be on top.
            if (editor == null)
            {
                // must have switched to LTE Advanced context menu, close the editor
                if (PanelBase.CurrentContextInfo is LteOkCancelPanel)
                {
                    PanelBase.Previous();
                }
                return true;
            }

            // Set before the prompt, so panel events raised meanwhile are ignored. It is cleared
            // again both on the cancel path and at the final exit.
            _isClosing = true;
            if (cancel && showMessage && (editor.Description.ChangeCount > 0))
            {
                if (ShowUnsavedChangesDialog() == DialogResult.Cancel)
                {
                    _isClosing = false;
                    return false;
                }
            }

            // Handlers are removed, and all mapping-editor and terminal panels are scrubbed from
            // the panel stack, before anything is applied.
            editor.FocusChanged -= OnFocusChanged;
            editor.OkCancel -= OnOkCancel;
            PanelBase.ScrubStack(typeof(EditMappingBase));
            PanelBase.ScrubStack(typeof(TermPanelInfo));

            // Edits are applied only on OK with a positive change count; an OK with no changes
            // writes nothing. RB editor data goes through UIHelper and any other editor's through
            // CopyCtlToDictionary, both into the carrier resolved at the top.
            if ((!cancel) && (editor.Description.ChangeCount > 0))
            {
                // apply the RB Allocation parameters
                if (editor is Lte.RbEditor)
                {
                    _uiHelper.ApplyRbAllocData(editor.Description, (int)selectedCC.Value, _dataDictionary, lteCevmUserMapping);
                }
                else
                {
                    CopyCtlToDictionary(editor.Description, _dataDictionaryCC);
                }
            }

            // The active function is cleared and its change handler detached, undoing the hook
            // made at the end of ShowEditor.
            ActiveFunction.SelectedObject = null;
            ActiveFunction.SelectedObjectChanged -= OnActiveFunction_SelectedObjectChanged;

            // The previous view is reactivated before the description is disposed and detached, so
            // the editor keeps no description after closing.
            ActiveView(_previousView);
            editor.Description.Dispose();
            editor.Description = null;

            _focusedContext = null;

            // take the context back off the top
            if (PanelBase.CurrentContextInfo is EditMappingBase)
            {
                PanelBase.Previous();
            }
            _isClosing = false;
            // Continuous mode and averaging are restored from the snapshots taken in ShowEditor,
            // after _isClosing has been cleared.
            _meas.ContinuousMode.Value = _isContinuous;
            IBooleanParameter emvAveragePara = _dataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
            emvAveragePara.Value = _isAverageEnabled;
            return true;
        }

        /// <summary>
        /// Returns the button pressed: OK means discard the edits and close, Cancel means stay in
        /// the editor.
        /// </summary>
        private DialogResult ShowUnsavedChangesDialog()
        {
            string message = "All changes made since opening this dialog will be lost.\n\nPress OK to discard the changes or press Cancel to return to the dialog.";
            return MessageBox.Show(message, "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Fills the description's control-channel fields from the parameters. Link type and duplex
        /// mode come from the shared dictionary and all other fields from the selected carrier's
        /// dictionary. Enum values are converted by cast, which maps by underlying number, so each
        /// source enum must number its members as the target enum does.
        /// </summary>
        private void CopyCtlFromDictionary(DemodLTE demod, IDataDictionary _dataDictionaryCC)
        {
            demod.Direction = (Agilent.Vsa.LTE.LteLinkType)_dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
            demod.Bandwidth = (LteBandwidthType)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEBW").Value;
            demod.DuplexMode = (Agilent.Vsa.LTE.LteDuplexMode)_dataDictionary.SafeGet<IEnumParameter>("DemodLTEDuplexMode").Value;
            demod.CpLengthMode = (LteCpLengthMode)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECpLengthMode").Value;

            // The UL/DL allocation, special-subframe configuration and PHICH Mi definition are
            // copied only for TDD; under FDD these fields keep the values of the freshly built
            // DemodLTE.
            if (DuplexMode == LteDuplexMode.Tdd)
            {
                demod.UlDlAllocation = (LteUlDlAllocationType)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation").Value;
                demod.DwGPUpConfig = (LteDwGPUpConfigType)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEDwGPUpLengthConfig").Value;
                demod.PHICHMiDefinition = (LtePhichMiDefinition)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPhichMiDefinition").Value;
            }

            demod.AutoDetectCtlChPowerBoost = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEAutoDetectCtlChPowerLevels").Value;
            demod.PSCHScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPSCHScaleFactor").Value;
            demod.SSCHScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTESSCHScaleFactor").Value;
            demod.PBCHScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPBCHScaleFactor").Value;
            demod.PCFICHScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPCFICHScaleFactor").Value;
            demod.RSScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEDLRSScaleFactor").Value;
            demod.PDCCHScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPDCCHScaleFactor").Value;
            demod.PDCCHScaleFactorIncr = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPDCCHScaleFactorIncr").Value;
            demod.PDCCHAllocConst = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPdcchAllocConst").Value;
            demod.AutoDetectPDCCHAlloc = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPDCCHAllocAutoDetect").Value;
            demod.PHICHScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPHICHScaleFactor").Value;
            demod.PHICHScaleFactorIncr = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPHICHScaleFactorIncr").Value;
            demod.PHICHAlloc = (LtePhichAllocType)(_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPhichAlloc").Value);
            demod.PHICHDuration = (LtePhichDurationType)(_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPhichDurationMode").Value);
            demod.PHICHDespread = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPHICHDespread").Value;

            IIntParameterArray PDCCHAllocV = _dataDictionaryCC.SafeGet<IIntParameterArray>("DemodLTEPDCCHAllocV");
            IBooleanParameterArray MBSFNSubframeConfigV = _dataDictionaryCC.SafeGet<IBooleanParameterArray>("DemodLTEMBSFNSubframeConfigV");
            IDoubleParameterArray PMCHScaleFactorV = _dataDictionaryCC.SafeGet<IDoubleParameterArray>("DemodLTEPMCHScaleFactorV");
            IBooleanParameterArray PMCHPresentV = _dataDictionaryCC.SafeGet<IBooleanParameterArray>("DemodLTEPMCHPresentV");
            IEnumParameterArray PMCHModTypeV = _dataDictionaryCC.SafeGet<IEnumParameterArray>("DemodLTEPMCHModTypeV");

            // The list-valued fields are cleared and then appended to, while PDCCHAlloc is written
            // by index, so it must already have ten slots. The loop reads indices 0 through 9, so
            // every source parameter array needs at least ten entries.
            demod.MBSFNSubframeConfig.Clear();
            demod.PMCHScaleFactorV.Clear();
            demod.PMCHPresent.Clear();
            demod.PMCHModType.Clear();

            for (int ii = 0; ii < 10; ii++)
            {
                demod.PDCCHAlloc[ii] = PDCCHAllocV[ii].Value;
                demod.MBSFNSubframeConfig.Add(MBSFNSubframeConfigV[ii].Value);
                demod.PMCHScaleFactorV.Add(PMCHScaleFactorV[ii].Value);

                demod.PMCHPresent.Add(PMCHPresentV[ii].Value);
                demod.PMCHModType.Add((LteModFormatType)(PMCHModTypeV[ii].Value));
            }

            demod.RbAutoDetect = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value;
            demod.RbAutoDetectMode = (LteRbAutoDetectMode)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode").Value;
            demod.PdcchBitVectorSelect = (LtePdcchBitVectorSelect)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPDCCHBitVectorSelect").Value;

            demod.PRSActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEPRSActive").Value;
            demod.PRSBandwidth = (LteBandwidthType)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPRSBandwidth").Value;
            demod.PRSScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEPRSScaleFactor").Value;
            demod.PRSConfigIndex = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPRSConfigIndex").Value;
            demod.PRSNumSF = (LtePRSNumSF)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTEPRSNumSubframes").Value;

            demod.MBSFNActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTEMBSFNActive").Value;
            demod.MBSFNAreaId = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEMBSFNAreaId").Value;
            demod.NonMBSFNRegionLength = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTENonMBSFNRegionLength").Value;
            demod.MBSFNRSScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTEMBSFNRSScaleFactor").Value;

            demod.CSIRSActive = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTECSIRSActive").Value;
            demod.CSIRSNonZeroConfigIndex = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroConfigIndex").Value;
            demod.CSIRSNonZeroSubframeConfig = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroSubframeConfigIndex").Value;
            demod.CSIRSScaleFactor = _dataDictionaryCC.SafeGet<IDoubleParameter>("DemodLTECsiRscaleFactor").Value;
            demod.CSIRSNumPorts = (LteCSIRSNumPorts)_dataDictionaryCC.SafeGet<IEnumParameter>("DemodLTECSIRSNumPorts").Value;

            demod.IsCCSchedulingEnabled = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTECrossCarrierSchedulingEnabled").Value;
            demod.IsCIFPresent = _dataDictionaryCC.SafeGet<IBooleanParameter>("DemodLTECarrierIndicatorFieldPresent").Value;
            demod.SchedulingCellId = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTESchedulingCellID").Value;
            demod.PDSCHStartOFDMSymbol = _dataDictionaryCC.SafeGet<IIntParameter>("DemodLTEPdschStartOfdmSym").Value;

        }
        /// <summary>
        /// Positions focus on the requested item.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="path"></param>
        public void SetFocus(object context, string path)
        {
            // Forwards the focus request to the active editor; when a non-editor view is active it
            // does nothing.
            ILteEditor editor = _activeView as ILteEditor;
            if (editor != null)
            {
                editor.SetFocus(context, path);
            }
        }

        /// <summary>
        /// Leaves cursor mode once an active function is selected.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveFunction_SelectedObjectChanged(object sender, EventArgs e)
        {
            // if there is already an active function, leave cursor mode but
            // another call will occur if the cursor is off
            if ((ActiveFunction.SelectedObject != null) && (_isCursorMode))
            {
                // Only ever leaves cursor mode, never enters it. The field is set directly, so
                // unlike the IsCursorMode setter this does not bind the panel's active function or
                // reset the knob accumulator.
                _isCursorMode = false;
            }
        }

        public SubframeType SubframeDirection(int iSubframeNum)
        {
            // Reports Downlink for every subframe number; the argument is not read.
            return SubframeType.Downlink;
        }

        #endregion

        /// <summary>
        /// Get the current measurement results and display them. Derived from IView.
        /// </summary>
        protected override void DrawResults()
        {
            base.DrawResults();

            // The progress flag is cleared before the counts are redrawn, so each progress change
            // causes a single redraw.
            if (_meas.ProgressChanged == true)
            {
                _meas.ProgressChanged = false;
                LteAdvEvmMeasBar measbar = (LteAdvEvmMeasBar)MeasurementBar;
                measbar.DrawCounts();
            }
        }

        #region get key handlers override

        /// <summary>
        /// Process Frequency Key 
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Shows the panel stored in the constructor again; the cast fails if DefaultPanel has
            // been replaced by another type.
            PanelBase.SetContext((SoftPanelActivationInfo)DefaultPanel);
        }

        /// <summary>
        /// Process ViewDisplay key 
        /// </summary>
        protected override void ProcessViewDisplayKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvmViewDisplayPanelInfo), new object[] { this, null, -1 }, 1));
        }

        /// <summary>
        /// Process Trace key 
        /// </summary>
        protected override void ProcessTraceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LteAdvTraceDetectorPanel)));
        }

        /// <summary>
        /// Process Trigger key 
        /// </summary>
        protected override void ProcessTriggerKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TriggerPanelInfoEx), _parentMeas.DataDictionary, false, false, true));
        }

        /// <summary>
        /// Process Amplitude Key 
        /// </summary>
        protected override void ProcessAmplitudeKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(EvmAmplitudeYScalePanelInfo), this));
        }

        /// <summary>
        /// Process BW Key
        /// </summary>
        protected override void ProcessBWKey()
        {
            // ShowBWPanel decides between the real bandwidth panel and a blank panel; both receive
            // the same title and number.
            bool sRateAvailable = _dataDictionary.SafeGetValue<bool>("ShowBWPanel");
            if (sRateAvailable)
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LteAdvEvmBWPanelInfo), SoftpanelResources.BandWidth, 945301));
            else
                PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.BandWidth, 945301));
        }

        /// <summary>
        /// Process Sweep Key
        /// </summary>
        protected override void ProcessSweepKey()
        {
            // The Sweep key, like the Source key below, opens a blank panel carrying only a title
            // and a number.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), SoftpanelResources.SweepControl, 925856));
        }

        /// <summary>
        /// Process Source Key
        /// </summary>
        protected override void ProcessSourceKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(BlankPanelInfo), "Source", 30228));
        }

        /// <summary>
        /// Process Span Key
        /// </summary>
        protected override void ProcessSpanKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(SpanPanel)));
        }

        /// <summary>
        /// Process Next Marker key 
        /// </summary>
        protected override void ProcessNextMarkerKey()
        {
            // The Next Marker key opens the marker-to panel with CarrierRefFreq as its argument.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MarkerToPanel), this, "CarrierRefFreq"));
        }

        #endregion get key handlers override

        /// <summary>
        /// In an editor, Enter on the OK or Cancel button closes it through OnOkCancel and skips
        /// the base handler; Enter on Cancel with edits shows the discard prompt. Elsewhere in the
        /// editor, Enter toggles cursor mode unless numeric entry is in progress, then passes to
        /// the base.
        /// </summary>
        protected override void ProcessEnterKey()
        {
            if (_activeView is ILteEditor)
            {
                bool isOk = _focusedProperty == "OK";
                bool isCancel = _focusedProperty == "Cancel";

                if (isOk || isCancel)
                {
                    OnOkCancel(this, isCancel);
                    return;
                }
                else if (!ActiveFunction.InputInProgress())
                {
                    IsCursorMode = !IsCursorMode;
                }
            }
            base.ProcessEnterKey();
        }

        /// <summary>
        /// With an editor active and no active function, the first Esc opens the OK/Cancel panel.
        /// An Esc while that panel is shown cancels the editor, prompting if there are edits. With
        /// an active function selected, or outside the editor, the base handles Esc.
        /// </summary>
        protected override void ProcessEscKey()
        {
            if ((_activeView is ILteEditor) && (ActiveFunction.SelectedObject == null))
            {
                // if on the OK/Cancel Page
                if (PanelBase.CurrentContextInfo is LteOkCancelPanel)
                {
                    OnOkCancel(_activeView, true); // cancel
                }
                else
                {
                    PanelBase.SetContext(new SoftPanelActivationInfo(typeof(LteOkCancelPanel), this, Description));
                }
            }
            else
            {
                base.ProcessEscKey();
            }

        }

        protected override void ProcessNumericKeys(Keys keyData)
        {
            // A digit leaves cursor mode first, which binds the panel's active function to the
            // focused property, so the base handler's numeric entry goes to that field.
            IsCursorMode = false;
            base.ProcessNumericKeys(keyData);
        }

        /// <summary>
        /// The setter acts only on an actual change. Entering cursor mode clears the active
        /// function so knob turns move focus, and leaving it binds the current panel's active
        /// function to the focused property. Either way the knob accumulator restarts from zero.
        /// </summary>
        private bool IsCursorMode
        {
            get
            {
                return _isCursorMode;
            }
            set
            {
                if (_isCursorMode != value)
                {
                    _isCursorMode = value;
                    if (_isCursorMode)
                    {
                        ActiveFunction.SelectedObject = null;
                    }
                    else
                    {
                        EditMappingBase emb = PanelBase.CurrentContextInfo as EditMappingBase;
                        if (emb != null)
                        {
                            emb.SetActiveFunction(_focusedProperty);
                        }
                    }
                    _cumulativeRpgCount = 0;
                }
            }

        }

        /// <summary>
        /// This and the other three arrow handlers scroll the result table 50 pixels only when no
        /// active function is selected; the base handler runs in every case.
        /// </summary>
        protected override void ProcessUpKey()
        {
            // if the active function isn't selected (cursor is mode) move the selection table
            if (ActiveFunction.SelectedObject == null)
            {
                ScrollTableVertically(-50);
            }

            base.ProcessUpKey();
        }

        protected override void ProcessDownKey()
        {
            // if the active function isn't selected (cursor is mode) move the selection table
            if (ActiveFunction.SelectedObject == null)
            {
                ScrollTableVertically(50);
            }
            
            base.ProcessDownKey();
        }

        protected override void ProcessLeftKey()
        {
            // if the active function isn't selected (cursor is mode) move the selection table
            if (ActiveFunction.SelectedObject == null)
            {
                ScrollTableHorizontally(-50);
            }
            
            base.ProcessLeftKey();
        }

        protected override void ProcessRightKey()
        {
            // if the active function isn't selected (cursor is mode) move the selection table
            if (ActiveFunction.SelectedObject == null)
            {
                ScrollTableHorizontally(50);
            }
            
            base.ProcessRightKey();
        }

        /// <summary>
        /// WinForms reports AutoScrollPosition as negative offsets but expects positive ones when
        /// it is set, hence Math.Abs. The new offset is clamped between 0 and the overflow width.
        /// Example: display 800 and client 500 give a maximum of 300, so from 280 a step of 50
        /// stops at 300, and from 30 a step of -50 stops at 0. The vertical offset is kept, and
        /// nothing is written when the clamped value equals the old one.
        /// </summary>
        private void ScrollTableHorizontally(int delta)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                VsaTraceResult result = _activeView.CurrentWindow as VsaTraceResult;
                if ((result != null) && (result._vectorTrace.AutoScroll))
                {
                    int prevPosition = Math.Abs(result._vectorTrace.AutoScrollPosition.X);
                    int currPosition = prevPosition + delta;
                    if (currPosition < 0) { currPosition = 0; }
                    int maxValue = result._vectorTrace.DisplayRectangle.Width - result._vectorTrace.ClientRectangle.Width;
                    if (currPosition > maxValue) { currPosition = maxValue; }
                    if (currPosition != prevPosition)
                    {
                        int verticalPosition = Math.Abs(result._vectorTrace.AutoScrollPosition.Y);
                        result._vectorTrace.AutoScrollPosition = new Point(currPosition, verticalPosition);
                    }
                }
            });
        }

        /// <summary>
        /// Uses the same clamping on the height axis. DoRpg also calls it with the raw knob count
        /// as the step, so one click scrolls one pixel.
        /// </summary>
        private void ScrollTableVertically(int delta)
        {
            ControlsHelper.SafeBeginInvoke(this, () =>
            {
                VsaTraceResult result = _activeView.CurrentWindow as VsaTraceResult;
                if ((result != null) && (result._vectorTrace.AutoScroll))
                {
                    int prevPosition = Math.Abs(result._vectorTrace.AutoScrollPosition.Y);
                    int currPosition = prevPosition + delta;

                    if (currPosition < 0) { currPosition = 0; }
                    int maxValue = result._vectorTrace.DisplayRectangle.Height - result._vectorTrace.ClientRectangle.Height;
                    if (currPosition > maxValue) { currPosition = maxValue; }

                    if (currPosition != prevPosition)
                    {
                        int horizontalPosition = Math.Abs(result._vectorTrace.AutoScrollPosition.X);
                        result._vectorTrace.AutoScrollPosition = new Point(horizontalPosition, currPosition);
                    }
                }
            });
        }


        /// <summary>
        /// This routine processes the key pressed in the measurement view. 
        /// We define and handle our measurement-specific hardkeys here.
        /// </summary>
        /// <param name="e">Value of the key pressed.</param>
        public override void ProcessKeys(Keys e)
        {
            // When the RB editor is active, arrow keys and Ctrl+Shift+Up/Down are left to its grid
            // and not passed to the base. F12 posts the focused control, F11 is swallowed, and all
            // other keys go to the base.
            switch (e)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Control | Keys.Shift | Keys.Up:
                case Keys.Control | Keys.Shift | Keys.Down:
                    if (_activeView is RbEditor)
                    {
                        // these keys are managed by the grid
                    }
                    else
                    {
                        base.ProcessKeys(e);
                    }
                    break;
                case Keys.F12:  // debug - print focused control
                    Form containerForm = (Form)InstrumentServiceProvider.GetService<IContainerForm>();
                    PrintFocus(containerForm.ActiveControl);
                    break;
                case Keys.F11:
                    break;
                default:
                    base.ProcessKeys(e);
                    break;
            }
        }

        /// <summary>
        /// Walks down the ActiveControl chain of nested container controls to the innermost focused
        /// control. The active editor's DebugFocus text is preferred, and the control itself is
        /// described only when that text is empty. Every path ends by returning true.
        /// </summary>
        private bool PrintFocus(Control parent)
        {
            // recursive hunt for focused control
            ContainerControl child = parent as ContainerControl;
            if ((child != null) && (child.ActiveControl != null))
            {
                return PrintFocus(child.ActiveControl);
            }
            string debugInfo = string.Empty;
            ILteEditor editor = _activeView as ILteEditor;
            if (editor != null)
            {
                debugInfo = editor.DebugFocus;
            }
            if (debugInfo.Length == 0)
            {
                debugInfo = string.Format("ActiveControl is {0}", parent);
            }

            _meas.MessageService.PostAdvisoryMsg(debugInfo);
            Console.WriteLine(debugInfo);
            return true;
        }

        /// <summary>
        /// Process knob turns.
        /// </summary>
        /// <param name="rpgCount">Number of increments to move.</param>
        public override void DoRpg(int rpgCount)
        {
            // In an editor, knob turns go to the base only when a visible numeric parameter bound
            // to the focused property is selected. Otherwise clicks are accumulated, and each full
            // RpgSensitiveness moves focus in cursor mode, or flips a boolean or steps an enum
            // outside it. Outside editors, an unselected table scrolls vertically before the base
            // handles the turn.
            if (_activeView is ILteEditor)
            {
                // try to increment value if object selected for editing is numeric
                if ((!_isCursorMode) &&
                    (ActiveFunction.SelectedObject is INumericParameter) &&
                    (((ISetting)(ActiveFunction.SelectedObject)).Key == _focusedProperty) &&
                    (ActiveFunction.ParameterVisible))
                {
                    base.DoRpg(rpgCount);
                }
                else
                {
                    // add the rpg count to the previous knob turns
                    if (_cumulativeRpgCount > 0 == rpgCount > 0)
                    {
                        // The test above compares signs: a turn in the same direction as the
                        // stored total adds to it, and a reversal starts a new total. A zero total
                        // counts as non-positive, so a first positive turn replaces it and a first
                        // negative turn adds to it, with the same result either way.
                        _cumulativeRpgCount += rpgCount;
                    }
                    else
                    {
                        _cumulativeRpgCount = rpgCount;
                    }

                    // every RpgSensitiveness turns is one tab key instance, a change in sign resets
                    // the _cumulativeRpgCount
                    if (Math.Abs(_cumulativeRpgCount) >= RpgSensitiveness)
                    {
                        // try to send tab or shift+tab keys to switch the selection with RPG turns
                        if (_isCursorMode)
                        {
                            // Each full RpgSensitiveness produces one key: a positive total sends
                            // Shift+Tab and a negative total sends plain Tab. Example: a total of
                            // -31 sends two Tab keys.
                            int tabCount = Math.Abs(_cumulativeRpgCount / RpgSensitiveness);
                            bool shiftKeyState = _cumulativeRpgCount > 0;
                            ControlsHelper.SafeBeginInvoke(this, () => SendTab(shiftKeyState, tabCount));
                        }
                        // even though numeric editing doesn't usually occur in cursor mode, need to handle the
                        // event where the mode isn't in cursor mode first meaning the user clicked on a numeric
                        // field without arrow keys and then may have chosen to move the cursor
                        else
                        {
                            // assume either a enum param or a bool param
                            IParameter param = ActiveFunction.SelectedObject;

                            // Outside cursor mode, a boolean flips once and an enum moves one
                            // member, however many multiples of RpgSensitiveness were reached. A
                            // numeric parameter that failed the checks above is left unchanged.
                            if (!(param is INumericParameter))
                            {
                                IBooleanParameter boolPara = param as IBooleanParameter;
                                if (boolPara != null)
                                {
                                    boolPara.Value = !(boolPara.Value);
                                }
                                else
                                {
                                    IEnumParameter enumPara = param as IEnumParameter;
                                    if (enumPara != null)
                                    {
                                        // find the adjacent value in the turn direction, wrapping around at the ends
                                        int index = (int)(enumPara.Value);
                                        // The enum's numeric value is compared with the members'
                                        // Order values, and the member whose Order is one step
                                        // away wins. If none exists, the lowest Order (turning up)
                                        // or highest Order (turning down) is taken, wrapping
                                        // around. Example: Orders 0, 1 and 2 with value 2, turning
                                        // up, find no Order 3 and wrap to Order 0. An enum without
                                        // members is left unchanged.
                                        Enum newValue = null;
                                        bool isIncrement = rpgCount > 0;
                                        int limitOrder;
                                        int step;
                                        if (isIncrement)
                                        {
                                            limitOrder = int.MaxValue;
                                            step = 1;
                                        }
                                        else
                                        {
                                            limitOrder = int.MinValue;
                                            step = -1;
                                        }

                                        foreach (object obj in enumPara.Members)
                                        {
                                            DictionaryEntry entry = (DictionaryEntry)(obj);
                                            EnumMemberInfo info = (EnumMemberInfo)(entry.Value);
                                            int currOrder = info.Order;
                                            if (currOrder == index + step)
                                            {
                                                newValue = info.EnumValue;
                                                break;
                                            }

                                            // remember the lowest (increment) or highest (decrement) member for wrapping
                                            if (isIncrement == (currOrder < limitOrder))
                                            {
                                                newValue = info.EnumValue;
                                                limitOrder = currOrder;
                                            }
                                        }

                                        if (newValue != null)
                                        {
                                            enumPara.Value = newValue;
                                        }
                                    }
                                }
                            }
                        }

                        // Only the remainder beyond whole steps is kept, so partial turns carry
                        // over. Example: 18 leaves 3, and -31 leaves -1, because C# remainders
                        // take the sign of the dividend.
                        _cumulativeRpgCount %= RpgSensitiveness;
                    }
                }
            }
            else
            {
                // scroll the table if no active function is selected
                if (ActiveFunction.SelectedObject == null) 
                {
                    // Outside editors the knob scrolls an unselected table vertically by one pixel
                    // per click, before the base processes the same turn.
                    ScrollTableVertically(rpgCount);
                }

                base.DoRpg(rpgCount);
            }
       }

        /// <summary>
        /// Sends the chosen key string count times through SendKeys.Send, which delivers the keys
        /// to the active application as if typed.
        /// </summary>
        private void SendTab(bool shiftKeyState, int count)
        {
            string key = (shiftKeyState) ? ShiftTabKeys : TabKey;

            for (int ii = 0; ii < count; ii++)
            {
                SendKeys.Send(key);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Removes the four parameter handlers attached in the constructor; panel events are
            // removed separately in DisconnectEvents.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                IEnumParameter viewPresetPara = _dataDictionary["DemodLTEPresetView"] as IEnumParameter;
                viewPresetPara.DataTouched -= OnViewPresetChanged;
                viewPresetPara.AfterValueChanged -= OnViewPresetChanged;

                IEnumParameter ccForTraceSetting = _dataDictionary["CcForAllTraces"] as IEnumParameter;
                ccForTraceSetting.DataTouched -= OnCcForAllTracesChanged;
                ccForTraceSetting.AfterValueChanged -= OnCcForAllTracesChanged;
            }
            base.Dispose(disposing);
        }

        #region View Preset
        /// <summary>
        /// Event handler to handle view preset changed event.
        /// </summary>
        /// <param name="sender">The data object that sends the event.</param>
        /// <param name="e">Event argument.</param>
        private void OnViewPresetChanged(object sender, EventArgs e)
        {
            // Preset changes during a recall are ignored unless the measurement is itself
            // presetting. With continuous mode or averaging on, the view is preset directly.
            // Otherwise it is preset under the dictionary's SyncRoot lock with trace control,
            // which holds trace updates until all names are written and then fires one update.
            IBooleanParameter isCCSummaryAvgEnabled = DataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
            if (_meas.IsRecalling == true && _meas._inPreset == false)
                return;

            if ((_meas.ContinuousMode.Value == true) || (isCCSummaryAvgEnabled.Value == true))
            {
                PresetView((ViewPresets)((IEnumParameter)sender).Value);
            }
            else
            {
                lock (DataDictionary.SyncRoot)
                {
                    PresetView((ViewPresets)((IEnumParameter)sender).Value, true);
                }
            }
        }

        /// <summary>
        /// Event handler to handle the CC for all traces changed event.
        /// </summary>
        /// <param name="sender">The data object that sends the event.</param>
        /// <param name="e">Event argument.</param>
        private void OnCcForAllTracesChanged(object sender, EventArgs e)
        {
            // Same structure as OnViewPresetChanged, except that any recall, including one during
            // a preset, skips the change.
            IBooleanParameter isCCSummaryAvgEnabled = DataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAvgEnable");
            if (_meas.IsRecalling == true)
                return;

            if ((_meas.ContinuousMode.Value == true) || (isCCSummaryAvgEnabled.Value == true))
            {
                ChangeCcForAllTraces((LteAdvComponentCarrier)((IEnumParameter)sender).Value);
            }
            else
            {
                lock (DataDictionary.SyncRoot)
                {
                    ChangeCcForAllTraces((LteAdvComponentCarrier)((IEnumParameter)sender).Value, true);
                }
            }
        }

        /// <summary>
        /// Builds result names for the selected carrier, then writes the preset's set of names and
        /// display formats. Downlink uses the Layer result names, and any other link type the Demod
        /// ones. Each format pairs by position with a name; some presets pass fewer formats than
        /// names, and TablesView and CrossCCSummary pass none.
        /// </summary>
        private void PresetView(ViewPresets viewPreset, bool traceControl = false)
        {
            string iqMeasView;
            string iqMeasTimeView;
            string errVectTimeView;
            string errVectSpecView;
            string magErrSpecView;
            string magErrView;
            string powerSpecView;
            string powerView;

            if ((LteLinkType)_dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.Dl)
            {
                iqMeasView = GetRightName("Layer IQ Meas1");
                iqMeasTimeView = GetRightName("Layer IQ Meas Time1");
                errVectTimeView = GetRightName("Layer Error Vector Time1");
                errVectSpecView = GetRightName("Layer Error Vector Spectrum1");
                magErrSpecView = GetRightName("Layer RB Error Mag Spectrum1");
                magErrView = GetRightName("Layer RB Error Mag Time1");
                powerSpecView = GetRightName("Layer RB Power Spectrum1");
                powerView = GetRightName("Layer RB Power Time1");
            }
            else
            {
                iqMeasView = GetRightName("Demod IQ Meas1");
                iqMeasTimeView = GetRightName("Demod IQ Meas Time1");
                errVectTimeView = GetRightName("Demod Error Vector Time1");
                errVectSpecView = GetRightName("Demod Error Vector Spectrum1");
                magErrSpecView = GetRightName("Demod RB Error Mag Spectrum1");
                magErrView = GetRightName("Demod RB Error Mag Time1");
                powerSpecView = GetRightName("Demod RB Power Spectrum1");
                powerView = GetRightName("Demod RB Power Time1");
            }

            string derotIqMeasView = GetRightName("Demod Derotated IQ Meas1");
            string derotIqMeasTimeView = GetRightName("Demod Derotated IQ Meas Time1");
            string derotIqRefView = GetRightName("Demod Derotated IQ Ref1");
            string derotIqRefTimeView = GetRightName("Demod Derotated IQ Ref Time1");
            string mimoEqChanFreqView = GetRightName("MIMO Eq Chan Freq Resp1");
            string mimoEqChanDiffView = GetRightName("MIMO Eq Chan Freq Resp Diff1");
            string mimoEqChanImpView = GetRightName("MIMO Eq Impulse Response1");
            string mimoCommonErr = GetRightName("MIMO Common Tracking Error1");

            // Trace updates are suspended only when trace control is requested and this is the
            // current measurement. The matching block after the switch re-enables them and fires
            // one update from the new names, even for a preset with no case.
            if (traceControl == true && _meas.IsCurrentMeas)
              _meas.EnableUpdateTrace = false;

            switch (viewPreset)
            {
                case ViewPresets.Spectrogram:
                    SetResults(new string[] { iqMeasView, GetRightName("Spectrum1"), errVectSpecView, GetRightName("Demod Error Summary1") },
                       new YCoordinateType[] { YCoordinateType.Constellation, YCoordinateType.LogMagnitude, YCoordinateType.Table });
                    break;
                case ViewPresets.TablesView:
                    SetResults(new string[] { GetRightName("Demod Error Summary1"), GetRightName("Demod Frame Summary1") });
                    break;
                case ViewPresets.ErrorView:
                    SetResults(new string[] { powerSpecView, powerView, magErrSpecView, magErrView },
                        new YCoordinateType[] { YCoordinateType.LogMagnitude, YCoordinateType.LogMagnitude, YCoordinateType.Table, YCoordinateType.Table });
                    break;
                case ViewPresets.ConstellationView:
                    SetResults(new string[] { errVectSpecView, errVectTimeView, iqMeasView, iqMeasTimeView },
                        new YCoordinateType[] { YCoordinateType.Table, YCoordinateType.Table, YCoordinateType.LogMagnitude, YCoordinateType.LogMagnitude });
                    break;
                case ViewPresets.PreEq:
                    SetResults(new string[] { GetRightName("MIMO Eq Chan Freq Resp1"), GetRightName("MIMO Info Table1") },
                        new YCoordinateType[] { YCoordinateType.LogMagnitude });
                    break;
                case ViewPresets.CrossCCSummary:
                    // The summary view lists one cross-carrier table followed by one error summary
                    // per carrier. Example: with 2 carriers the names are the cross-carrier
                    // summary and the error summaries for carrier indices 0 and 1, three names in
                    // all. The cross-carrier name is used as is and is not passed through
                    // GetRightName.
                    int ccNum = _dataDictionary.SafeGetValue<int>("NumComponentCarriers");
                    string[] traceStrings = new string[ccNum + 1];
                    traceStrings[0] = "Cross-CC Summary1";
                    for (int ii = 0; ii < ccNum; ii++)
                        traceStrings[ii + 1] = DisplayNames.GetRightName("Demod Error Summary1", ii);
                    SetResults(traceStrings);
                    
                    break;
                case ViewPresets.DerotConstellationView:
                    SetResults(new string[] { derotIqMeasView, derotIqMeasTimeView, derotIqRefView, derotIqRefTimeView },
                        new YCoordinateType[] { YCoordinateType.Constellation, YCoordinateType.LogMagnitude, YCoordinateType.Constellation, YCoordinateType.LogMagnitude });
                    break;
                case ViewPresets.TxMimoMeasView:
                    SetResults(new string[] { mimoEqChanFreqView, mimoEqChanDiffView, mimoEqChanImpView, mimoCommonErr },
                        new YCoordinateType[] { YCoordinateType.LogMagnitude, YCoordinateType.LogMagnitude, YCoordinateType.LogMagnitude, YCoordinateType.Freq });
                    break;
            }
            if (traceControl == true && _meas.IsCurrentMeas)
            {
                _meas.EnableUpdateTrace = true;
                _meas.FireUpdateTraceFromName();
            }

        }

        /// <summary>
        /// For every trace, this points the trace's carrier selection at the target, rewrites the
        /// carrier number in its data name and keeps its Y coordinate. Names are written with
        /// chooseLayout false so the layout stays unchanged, and the saved formats are then
        /// reapplied. SelectCCForTrace and the Y-coordinate array need an entry for each trace.
        /// </summary>
        private void ChangeCcForAllTraces(LteAdvComponentCarrier targetCC, bool traceControl = false)
        {
            int numTrace = (int)DataDictionary[NameStringTrace.NumTraces];
            string[] originalTraceName = new string[numTrace];
            string[] TraceName = new string[numTrace];
            YCoordinateType[] yCoordinate = new YCoordinateType[numTrace];
            IEnumParameterArray yCoordinateArray = _dataDictionary.SafeGet<IEnumParameterArray>(NameStringTrace.YCoordinate);
            if (traceControl == true && _meas.IsCurrentMeas)
                _meas.EnableUpdateTrace = false;

            for (int i = 0; i < numTrace; ++i)
            {
                _dataDictionary.SafeGet<IEnumParameter>(NameStringDisp.SelectCCForTrace[i]).Value = targetCC;
                originalTraceName[i] = _dataDictionary.SafeGetValue<string>(TraceStateFactory.KeyTrc(NameStringTrace.DataName, i + 1));
                TraceName[i] = ChangeCCForOneTrace(originalTraceName[i], targetCC);
                yCoordinate[i] = (YCoordinateType)yCoordinateArray[i].Value;
            }
            SetResults(TraceName, false);
            SetFormats(yCoordinate);

            if (traceControl == true && _meas.IsCurrentMeas)
            {
                _meas.EnableUpdateTrace = true;
                _meas.FireUpdateTraceFromName();
            }
        }

        /// <summary>
        /// Cross-carrier names are returned unchanged. Otherwise the first CC followed by digits is
        /// found and its number parsed, and every occurrence of that CC tag is replaced with the
        /// target carrier's numeric value. Example: a name containing CC1 with a target whose value
        /// is 2 comes back with CC2. A name without a CC tag is returned unchanged.
        /// </summary>
        private string ChangeCCForOneTrace(string origianlTraceName, LteAdvComponentCarrier targetCC)
        {
            if (origianlTraceName.StartsWith("Cross-CC"))
                return origianlTraceName;

            Regex regx = new System.Text.RegularExpressions.Regex(@"CC\d+");
            Match ccMatch = regx.Match(origianlTraceName);
            if (ccMatch.Value.Length > 0)
            {
                string ccNumString = ccMatch.Value.ToString().Remove(0, 2);
                int ccNum = 0;
                if (Int32.TryParse(ccNumString, out ccNum))
                    return origianlTraceName.Replace(string.Format("CC{0}", ccNum), string.Format("CC{0}", (int)targetCC));
            }
            return origianlTraceName;
        }
        #endregion

        #region override TraceView to suit LteAdv Evm
        /// <summary>
        /// With chooseLayout, one to four names select a single, twin, tri or quad layout, and any
        /// other count selects DisplayLayoutType.Unkonwn. Traces beyond the supplied names are set
        /// to No Data, written only when they differ ignoring case. The names then go to traces 1
        /// onward, and trace 1 is made active. Example: four traces and two names clear traces 3
        /// and 4, fill traces 1 and 2 and select the twin layout.
        /// </summary>
        protected override void SetResults(string[] results, bool chooseLayout)
        {
            if (chooseLayout)
            {
                IEnumParameter layout = DataDictionary[NameStringMeas.DisplayLayout] as IEnumParameter;
                switch (results.Length)
                {
                    case 1:
                        layout.Value = DisplayLayoutType.Single;
                        break;
                    case 2:
                        layout.Value = DisplayLayoutType.Twinview;
                        break;
                    case 3:
                        layout.Value = DisplayLayoutType.Triview;
                        break;
                    case 4:
                        layout.Value = DisplayLayoutType.Quadview;
                        break;
                    default:
                        layout.Value = DisplayLayoutType.Unkonwn;
                        break;
                }
            }
            string dataName;
            IStringParameter dataSource;

            int numTrace = (int)DataDictionary[NameStringTrace.NumTraces];
            for (int i = results.Length; i < numTrace; i++)
            {
                dataName = TraceStateFactory.KeyTrc(NameStringTrace.DataName, i + 1);
                dataSource = DataDictionary[dataName] as IStringParameter;
                if (string.Compare(dataSource.Value, "No Data", true) != 0)
                {
                    dataSource.Value = "No Data";
                }
            }

            // here we assume that there is always only one view
            for (int i = 0; i < results.Length; i++)
            {
                dataName = TraceStateFactory.KeyTrc(NameStringTrace.DataName, i + 1);
                dataSource = DataDictionary[dataName] as IStringParameter;
                dataSource.Value = results[i];
            }

            IIntParameter currentTrace = DataDictionary[NameStringTraces.ActiveTrace] as IIntParameter;
            currentTrace.Value = 1;
        }

        /// <summary>
        /// Writes the same four names as the Spectrogram preset, but with four formats, the last of
        /// them LogMagnitude.
        /// </summary>
        protected override void PresetDefaultView()	// change the display to default - trigger can make views crash without this
        {
            string iqMeasView;
            string errVectSpecView;
            
            if ((LteLinkType)_dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.Dl)
            {
                iqMeasView = GetRightName("Layer IQ Meas1");
                errVectSpecView = GetRightName("Layer Error Vector Spectrum1");
            }
            else
            {
                iqMeasView = GetRightName("Demod IQ Meas1");
                errVectSpecView = GetRightName("Demod Error Vector Spectrum1");
            }
            SetResults(new string[] { iqMeasView, GetRightName("Spectrum1"), errVectSpecView, GetRightName("Demod Error Summary1") },
                new YCoordinateType[] { YCoordinateType.Constellation, YCoordinateType.LogMagnitude, YCoordinateType.Table, YCoordinateType.LogMagnitude });
        }

        #endregion

        /// <summary>
        /// Reads the selected carrier on every call and lets DisplayNames.GetRightName adapt the
        /// base name to that carrier index.
        /// </summary>
        private string GetRightName(string oldName)
        {
            int selectedCCIndex = (int)_dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier").Value;
            return DisplayNames.GetRightName(oldName, selectedCCIndex);
        }
    }
}
