/*
 * Shows the result table for a multi-offset modulation measurement, built from parameters read out
 * of a data dictionary. The constructor binds each parameter by key, subscribes to changes on a
 * few of them, and sets which lines the metrics window shows. Parameter changes are passed through
 * ControlsHelper.SafeBeginInvoke before they touch the window. UpdateResultsMetrics reads parallel
 * per-offset result and limit arrays, turns them into table rows and reference-power lines, hands
 * them to the metrics window and then raises TraceRefreshed. InitializeComponent must run before
 * BindData and InitializeEvent, because MetricsWindow reads the control that InitializeComponent
 * creates.
 */
using System;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using System.Resources;
using Keysight.Ccl.Api.UI.Scpi;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;
using Agilent.SA.MAC.Orfs;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// View whose main result is a MultiOffsetMetricsControl; its MetricsWindow receives every
    /// value this class formats.
    /// </summary>
    [DesignerCategory("")]
    public class MultiOffsetModView : ExpandedSingleResultView
    {
        #region fields
        /// <summary>
        /// Disposed in Dispose only when it is non-null and disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Stays null when the default constructor is used alone, and then no parameter field below
        /// is bound.
        /// </summary>
        private IDataDictionary m_data = null;
        private IEnumParameter m_measType = null;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_btsClass = null;
        /// <summary>
        /// Number of entries in the per-offset arrays, including index 0. Index 0 feeds the
        /// reference-power lines, so the table gets NumModOffsets - 1 rows.
        /// </summary>
        private IIntParameter m_numModOffsets = null;
        private IIntParameter m_numOfCarriers = null;
        /// <summary>
        /// A 1-based carrier number; it is reduced by one before it indexes the per-carrier
        /// reference power arrays.
        /// </summary>
        private IIntParameter m_actualRefCarrier = null;
        private IFrequencyParameter m_actualRefCarrFrequency = null;
        private IFrequencyParameterArray m_modOffsetFrequency = null;
        private IFrequencyParameterArray m_modOffsetResBw = null;
        private IAmplitudeParameter m_modRefPower = null;
        private IBooleanParameter m_modRefPowerAuto = null;
        private IIntParameter m_powerControlLevel = null;
        private IBooleanParameter m_powerControlLevelStateAutorange = null;
        /// <summary>
        /// The lower and upper result arrays below are parallel and share the offset index used for
        /// m_modOffsetFrequency.
        /// </summary>
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerRelResults = null;
        private IAmplitudeParameterArray m_multiOffsetModLowerAbsResults = null;
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerDeltaResults = null;
        private IBooleanParameterArray m_multiOffsetModLowerIsAbsAppliedResults = null;
        private IBooleanParameterArray m_multiOffsetModLowerIsRelAppliedResults = null;
        private IRelativeAmplitudeParameterArray m_multiOffsetModUpperRelResults = null;
        private IAmplitudeParameterArray m_multiOffsetModUpperAbsResults = null;
        private IRelativeAmplitudeParameterArray m_multiOffsetModUpperDeltaResults = null;
        private IBooleanParameterArray m_multiOffsetModUpperIsAbsAppliedResults = null;
        private IBooleanParameterArray m_multiOffsetModUpperIsRelAppliedResults = null;
        /// <summary>
        /// The limit arrays use -999.0 to mean no limit, and that value is shown as "---".
        /// </summary>
        private IRelativeAmplitudeParameterArray m_multiOffsetModRelLimits = null;
        private IAmplitudeParameterArray m_multiOffsetModAbsLimits = null;
        private IRelativeAmplitudeParameterArray m_multiOffsetModLowerRelLimits = null;
        private IAmplitudeParameterArray m_multiOffsetModLowerAbsLimits = null;
        private IEnumParameter m_multiOffsetFreqList = null;
        /// <summary>
        /// Per-offset TargetOffset value that, for the dual-standard class only, decides whether
        /// the lower side, the upper side or both are shown.
        /// </summary>
        private IEnumParameterArray m_modOffsetRbwTarget;
        private IBooleanParameter m_modCarrierRbwAuto;
        private IAmplitudeParameterArray m_modCarrRefPowerArray;
        /// <summary>
        /// This array and the next are indexed by carrier number minus one, like
        /// m_modCarrRefPowerArray.
        /// </summary>
        private IAmplitudeParameterArray m_modCarrRefPowerFor100kRbwArray;
        private IAmplitudeParameterArray m_modCarrRefPowerFor300kRbwArray;
        private MultiOffsetMetricsControl m_multiOffsetMetricsControl;
        /// <summary>
        /// Drives the visibility of the dirty marker in the metrics window.
        /// </summary>
        private IBooleanParameter m_dirtyMarkerFlag = null;

        // End of fields
        #endregion Fields...

        /// <summary>
        /// Fires when a refresh of the data in the view has finished.
        /// </summary>
        /// <remarks>
        /// This is useful for the application to know when a rerefesh has been completed since a
        /// threaded polling operation can be used to update the display, which is difficult from an
        /// application central point of view.  This emulated a refresh event, and helps in both knowing
        /// when a refresh is done as well as synchronization for screen capture.
        /// </remarks>
        /// <seealso cref="System.EventHandler"/>
        public EventHandler TraceRefreshed;

        /// <summary>
        /// Default Constructor for the <see cref="MultiOffsetModView"/> class.
        /// </summary>
        public MultiOffsetModView()
        {
            // Creates m_multiOffsetMetricsControl, which MetricsWindow depends on, so the window
            // exists before any binding or event code runs.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor which takes a <see cref="IDataDictionary"/> data object.
        /// </summary>
        /// <param name="data">The <see cref="IDataDictionary"/> data object for that would have been created by the main task processor</param>
        public MultiOffsetModView(IDataDictionary data)
            : this()
        {
            m_data = data;
            // Binding comes before InitializeEvent because the event registrations use the
            // parameter references assigned here.
            BindData();
            InitializeEvent();
            // Sets the initial line visibility so the window is right before any change event
            // arrives.
            this.UpdateTransmitPowerAndPclVisible();
            _mainView.DefaultMetrics = MetricsWindow;
            this.MetricsWindow.VbwRbwRatioLabelText = "VBW/RBW Ratio: 1";
            // Registers the metrics control as the view's main result after the window has been
            // configured.
            base.MainResult = m_multiOffsetMetricsControl;
        }

        /// <summary>
        /// Bind data to local object references.
        /// </summary>
        private void BindData()
        {
            // Each key must match the name under which the producer stored the parameter; note
            // that the radio device key contains a space.
            m_measType = m_data.SafeGet<IEnumParameter>("MeasType");
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_btsClass = m_data.SafeGet<IEnumParameter>("BtsClass");
            m_numModOffsets = m_data.SafeGet<IIntParameter>("NumModOffsets");
            m_numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
            m_modCarrierRbwAuto = m_data.SafeGet<IBooleanParameter>("ModCarrierRbwAuto");
            m_modCarrRefPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerArray");
            m_actualRefCarrier = m_data.SafeGet<IIntParameter>("ActualRefCarrier");
            m_actualRefCarrFrequency = m_data.SafeGet<IFrequencyParameter>("ActualRefCarrFrequency");
            m_modCarrRefPowerFor100kRbwArray = m_data.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerFor100kRbwArray");
            m_modCarrRefPowerFor300kRbwArray = m_data.SafeGet<IAmplitudeParameterArray>("ModCarrRefPowerFor300kRbwArray");
            m_modRefPower = m_data.SafeGet<IAmplitudeParameter>("ModRefPower");
            m_modRefPowerAuto = m_data.SafeGet<IBooleanParameter>("ModRefPowerAuto");
            m_modOffsetFrequency = m_data.SafeGet<IFrequencyParameterArray>("ModOffsetFrequency");
            m_modOffsetResBw = m_data.SafeGet<IFrequencyParameterArray>("ModOffsetRbw");
            m_multiOffsetModLowerRelResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModLowerRelResults");
            m_multiOffsetModLowerAbsResults = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetModLowerAbsResults");
            m_multiOffsetModLowerDeltaResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModLowerDeltaResults");
            m_multiOffsetModUpperRelResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModUpperRelResults");
            m_multiOffsetModUpperAbsResults = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetModUpperAbsResults");
            m_multiOffsetModUpperDeltaResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModUpperDeltaResults");
            m_multiOffsetModRelLimits = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModRelLimits");
            m_multiOffsetModAbsLimits = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetModAbsLimits");
            m_multiOffsetModLowerRelLimits = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetModLowerRelLimits");
            m_multiOffsetModLowerAbsLimits = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetModLowerAbsLimits");
            m_multiOffsetFreqList = m_data.SafeGet<IEnumParameter>("MultiOffsetFreqList");
            m_multiOffsetModLowerIsAbsAppliedResults = m_data.SafeGet<IBooleanParameterArray>("MultiOffsetModLowerIsAbsAppliedResults");
            m_multiOffsetModLowerIsRelAppliedResults = m_data.SafeGet<IBooleanParameterArray>("MultiOffsetModLowerIsRelAppliedResults");
            m_multiOffsetModUpperIsAbsAppliedResults = m_data.SafeGet<IBooleanParameterArray>("MultiOffsetModUpperIsAbsAppliedResults");
            m_multiOffsetModUpperIsRelAppliedResults = m_data.SafeGet<IBooleanParameterArray>("MultiOffsetModUpperIsRelAppliedResults");
            m_modOffsetRbwTarget = m_data.SafeGet<IEnumParameterArray>("ModOffsetRbwTarget");
            m_powerControlLevel = m_data.SafeGet<IIntParameter>("PwrCtrlLvl");
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The null check skips disposal when no component container was ever assigned.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class is always called, so its own controls are released whether or not
            // components was set.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MultiOffsetModView));
            this.m_multiOffsetMetricsControl = new MultiOffsetMetricsControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _dockingManager
            // 
            this._dockingManager.SetEnableDocking(this._subView, true);
            // 
            // _subView
            // 
            this._subView.Name = "_subView";
            this._subView.Size = new System.Drawing.Size(854, 592);
            // 
            // _mainView
            // 
            this._dockingManager.SetEnableDocking(this._mainView, true);
            this._mainView.Name = "_mainView";
            this._mainView.Size = new System.Drawing.Size(854, 592);
            this._dockingManager.DockLayoutStream = (System.IO.MemoryStream)resources.GetObject("_dockingManager.DockLayoutStream");
            this._dockingManager.SetDockLabel(this._subView, "_subView");
            this._dockingManager.SetDockIcon(this._subView, -1);
            this._dockingManager.SetFloatOnly(this._subView, false);
            this._dockingManager.SetAutoHideOnLoad(this._subView, false);
            this._dockingManager.SetHiddenOnLoad(this._subView, true);
            this._dockingManager.SetDockLabel(this._mainView, "_mainView");
            this._dockingManager.SetDockIcon(this._mainView, -1);
            this._dockingManager.SetFloatOnly(this._mainView, false);
            this._dockingManager.SetAutoHideOnLoad(this._mainView, false);
            this._dockingManager.SetHiddenOnLoad(this._mainView, false);
            // 
            // m_multiOffsetMetricsControl
            // 
            this.m_multiOffsetMetricsControl.Caption = "";
            this.m_multiOffsetMetricsControl.DefaultGraph = null;
            this.m_multiOffsetMetricsControl.DesiredSize = new System.Drawing.Size(120, 232);
            this.m_multiOffsetMetricsControl.Location = new System.Drawing.Point(0, 0);
            this.m_multiOffsetMetricsControl.Name = "m_multiOffsetMetricsControl";
            this.m_multiOffsetMetricsControl.ResultName = "MultiOffsetMetricsControl";
            this.m_multiOffsetMetricsControl.Size = new System.Drawing.Size(880, 680);
            this.m_multiOffsetMetricsControl.TabIndex = 0;
            // 
            // MultiOffsetModView
            // 
            this.Name = "MultiOffsetModView";
            this.Size = new System.Drawing.Size(888, 672);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gets the <see cref="OrfsMultiOffsetDisplay"/> window for this view.
        /// </summary>
        /// <value>A <see cref="OrfsMultiOffsetDisplay"/> control.</value>
        public OrfsMultiOffsetDisplay MetricsWindow
        {
            get
            {
                // Delegates to the control created in InitializeComponent, so this returns the
                // same window on every call.
                return m_multiOffsetMetricsControl.MetricsWindow;
            }
        }

        /// <summary>
        /// Initialize the event connections and handlers.
        /// </summary>
        private void InitializeEvent()
        {
            // BtsClass and radio device share one handler, and power control level and its
            // autorange flag share another, because each pair feeds the same window state.
            this.EventConnectionManager.Add(m_measType, new EventHandler(this.MeasType_ValueChanged));
            this.EventConnectionManager.Add(m_btsClass, new EventHandler(this.RadioDeviceParams_ValueChanged));
            this.EventConnectionManager.Add(m_radioDevice, new EventHandler(this.RadioDeviceParams_ValueChanged));
            this.EventConnectionManager.Add(m_powerControlLevel, new EventHandler(this.PowerControlLevel_ValueChanged));
            this.EventConnectionManager.Add(m_powerControlLevelStateAutorange, new EventHandler(this.PowerControlLevel_ValueChanged));
            this.EventConnectionManager.Add(m_dirtyMarkerFlag, new EventHandler(this.OnDirtyMarkerFlag_ValueChanged));
        }

        /// <summary>
        /// Method to respond to the auto handling of multiple values (like from a parameter array)
        /// </summary>
        /// <param name="sender">The object (parameter) which changed and fired this event.</param>
        /// <param name="e"></param>
        private void RadioDeviceParams_ValueChanged(object sender, EventArgs e)
        {
            // The change callback does not set window properties itself. It passes the update to
            // SafeBeginInvoke together with this control.
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.UpdateTransmitPowerAndPclVisible();
            });
        }

        /// <summary>
        /// Method to respond to the auto handling of multiple values (like from a parameter array)
        /// </summary>
        /// <param name="sender">The object (parameter) which changed and fired this event.</param>
        /// <param name="e"></param>
        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.UpdateTransmitPowerAndPclVisible();
            });
        }

        /// <summary>
        /// Radio device Bts shows the power control level and hides the BTS class line. Ms and any
        /// other value hide the power control level. For those, the class line shows only when the
        /// EDGE Evo and enhanced license check passes and the class is not Iec62209.
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                case RadioDevice.Bts:
                    {
                        MetricsWindow.PowerControlLevelVisible = true;
                        MetricsWindow.MCBtsClassVisible = false;
                        break;
                    }
                case RadioDevice.Ms:
                default:
                    {
                        MetricsWindow.PowerControlLevelVisible = false;
                        if (GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed())
                        {
                            // Equivalent to showing the class line whenever the class is anything
                            // other than Iec62209.
                            MetricsWindow.MCBtsClassVisible = ((GsmBtsClass)(m_btsClass.Value) == GsmBtsClass.Iec62209) ? false : true;
                        }
                        else
                        {
                            MetricsWindow.MCBtsClassVisible = false;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Update the PwrCtrlLvl (PCL) string
        /// </summary>
        /// <param name="sender">The object (parameter) which changed and fired this event.</param>
        /// <param name="e"></param>
        private void PowerControlLevel_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                this.UpdatePcl();
            });
        }

        /// <summary>
        /// Copies the current level into the window and shows the autorange label only while the
        /// autorange flag is true; otherwise it shows an empty string.
        /// </summary>
        private void UpdatePcl()
        {
            int pwrCtrlLevel = m_powerControlLevel.Value;
            MetricsWindow.PowerControlLevel = pwrCtrlLevel;
            MetricsWindow.PowerControlLevelStateText = m_powerControlLevelStateAutorange.Value ? SoftpanelResources.AutoRangePascalCase : "";
        }

        /// <summary>
        /// Update dirty marke visiblity in the graph
        /// </summary>
        /// <param name="sender">The object (parameter) which changed and fired this event.</param>
        /// <param name="e"></param>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, (MethodInvoker)delegate
            {
                // Invalidate(false) repaints the window without invalidating its child controls.
                MetricsWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                MetricsWindow.Invalidate(false);
            });
        }

        /// <summary>
        /// This method gets the scpi results, updates the MultiOffsetMetricsControl 
        /// and draws the table in MultiOffsetMetricsControl
        /// </summary>
        public void UpdateResultsMetrics()
        {
            // With a null count or fewer than two offsets there are no rows. The method returns
            // before it touches the window, so TraceRefreshed is not raised on this path.
            if ((m_numModOffsets == null) ||
                (m_numModOffsets.Value <= 1))
            {
                return;
            }

            // Only the dual-standard class allows one side of an offset to be blanked according to
            // m_modOffsetRbwTarget.
            bool IsEdgeEnhanced = ((GsmBtsClass)(m_btsClass.Value) == GsmBtsClass.DualStandard);
            // Offset index i fills row i - 1. For example, NumModOffsets 6 gives five rows from
            // indices 1 to 5. The window's per-row flag arrays written below must hold at least
            // that many entries.
            OrfsOffsetTableMember[] offsetPowerArray = new OrfsOffsetTableMember[m_numModOffsets.Value - 1];
            int offsetInd = 0;
            double offsetFrequency = 0;
            // for Multi-Offset, mod offset frequency descend order - mod offset index for table 5 lines and table 11 line 1, start from Offset index 1
            for (int iCntr = 1; iCntr < m_numModOffsets.Value; iCntr++)
            {
                offsetInd = iCntr - 1;
                // Values of at least 1 MHz are shown in MHz with one decimal, right-aligned in
                // four characters, so 1.8e6 becomes " 1.8 MHz". Smaller values use the default
                // double format in kHz, so 400e3 becomes "400 kHz".
                if (m_modOffsetFrequency[iCntr].Value >= 1.0e6)
                {
                    offsetFrequency = m_modOffsetFrequency[iCntr].Value;
                    string temp = string.Format("{0,4:f1}", (offsetFrequency / 1.0e6));
                    offsetPowerArray[offsetInd].OffsetFrequency = string.Format("{0} {1}", temp, "MHz");
                }
                else
                {
                    offsetFrequency = m_modOffsetFrequency[iCntr].Value / 1000.0;
                    offsetPowerArray[offsetInd].OffsetFrequency = string.Format("{0} {1}", offsetFrequency, "kHz");
                }
                // RBW is always shown in kHz with the default double format; for example, 30000 Hz
                // gives "30 kHz".
                offsetPowerArray[offsetInd].ResBw = string.Format("{0} {1}", m_modOffsetResBw[iCntr].Value / 1000.0, "kHz");
                // The lower side is blanked when the class is dual-standard and the target is
                // neither Both nor Lower. A blanked side shows "---" and has its pass and
                // limit-applied flags set to true.
                if (IsEdgeEnhanced && ((TargetOffset)m_modOffsetRbwTarget[iCntr].Value != TargetOffset.Both) && ((TargetOffset)m_modOffsetRbwTarget[iCntr].Value != TargetOffset.Lower))
                {
                    offsetPowerArray[offsetInd].LowerRelResults = "---";
                    offsetPowerArray[offsetInd].LowerAbsResults = "---";
                    offsetPowerArray[offsetInd].LowerLimitDelta = "---";
                    MetricsWindow.LowerResultsPassed[offsetInd] = true;
                    MetricsWindow.IsAbsLimitAppliedForLower[offsetInd] = true;
                    MetricsWindow.IsRelLimitAppliedForLower[offsetInd] = true;
                    offsetPowerArray[offsetInd].LowerRelLimit = "---";
                    offsetPowerArray[offsetInd].LowerAbsLimit = "---";
                }
                else
                {
                    offsetPowerArray[offsetInd].LowerRelResults = string.Format("{0}", m_multiOffsetModLowerRelResults[iCntr].Value.ToString("N2"));
                    offsetPowerArray[offsetInd].LowerAbsResults = string.Format("{0}", m_multiOffsetModLowerAbsResults[iCntr].Value.ToString("N2"));
                    // The delta is wrapped in parentheses, and a delta of zero or less marks the
                    // row as passed. For example, -2.35 gives "(-2.35)" and a pass, while 0.5
                    // gives a fail.
                    offsetPowerArray[offsetInd].LowerLimitDelta = string.Format("({0})", m_multiOffsetModLowerDeltaResults[iCntr].Value.ToString("N2"));
                    MetricsWindow.LowerResultsPassed[offsetInd] = (m_multiOffsetModLowerDeltaResults[iCntr].Value <= 0);
                    MetricsWindow.IsAbsLimitAppliedForLower[offsetInd] = m_multiOffsetModLowerIsAbsAppliedResults[iCntr].Value;
                    MetricsWindow.IsRelLimitAppliedForLower[offsetInd] = m_multiOffsetModLowerIsRelAppliedResults[iCntr].Value;
                    // A limit of -999.0 is shown as "---"; any other value is formatted with two
                    // decimals and group separators.
                    offsetPowerArray[offsetInd].LowerRelLimit = (m_multiOffsetModLowerRelLimits[iCntr].Value != -999.0) ? string.Format("{0}", m_multiOffsetModLowerRelLimits[iCntr].Value.ToString("N2")) : "---";
                    offsetPowerArray[offsetInd].LowerAbsLimit = (m_multiOffsetModLowerAbsLimits[iCntr].Value != -999.0) ? string.Format("{0}", m_multiOffsetModLowerAbsLimits[iCntr].Value.ToString("N2")) : "---";
                }
                // Mirrors the lower-side test for the upper side. Upper limits go into the
                // unprefixed RelLimit and AbsLimit fields and come from the arrays without Lower
                // in their name.
                if (IsEdgeEnhanced && ((TargetOffset)m_modOffsetRbwTarget[iCntr].Value != TargetOffset.Both) && ((TargetOffset)m_modOffsetRbwTarget[iCntr].Value != TargetOffset.Upper))
                {
                    offsetPowerArray[offsetInd].UpperRelResults = "---";
                    offsetPowerArray[offsetInd].UpperAbsResults = "---";
                    offsetPowerArray[offsetInd].UpperLimitDelta = "---";
                    MetricsWindow.UpperResultsPassed[offsetInd] = true;
                    MetricsWindow.IsAbsLimitAppliedForUpper[offsetInd] = true;
                    MetricsWindow.IsRelLimitAppliedForUpper[offsetInd] = true;
                    offsetPowerArray[offsetInd].RelLimit = "---";
                    offsetPowerArray[offsetInd].AbsLimit = "---";
                }
                else
                {
                    offsetPowerArray[offsetInd].UpperRelResults = string.Format("{0}", m_multiOffsetModUpperRelResults[iCntr].Value.ToString("N2"));
                    offsetPowerArray[offsetInd].UpperAbsResults = string.Format("{0}", m_multiOffsetModUpperAbsResults[iCntr].Value.ToString("N2"));
                    offsetPowerArray[offsetInd].UpperLimitDelta = string.Format("({0})", m_multiOffsetModUpperDeltaResults[iCntr].Value.ToString("N2"));
                    MetricsWindow.UpperResultsPassed[offsetInd] = (m_multiOffsetModUpperDeltaResults[iCntr].Value <= 0);
                    MetricsWindow.IsAbsLimitAppliedForUpper[offsetInd] = m_multiOffsetModUpperIsAbsAppliedResults[iCntr].Value;
                    MetricsWindow.IsRelLimitAppliedForUpper[offsetInd] = m_multiOffsetModUpperIsRelAppliedResults[iCntr].Value;
                    offsetPowerArray[offsetInd].RelLimit = (m_multiOffsetModRelLimits[iCntr].Value != -999.0) ? string.Format("{0}", m_multiOffsetModRelLimits[iCntr].Value.ToString("N2")) : "---";
                    offsetPowerArray[offsetInd].AbsLimit = (m_multiOffsetModAbsLimits[iCntr].Value != -999.0) ? string.Format("{0}", m_multiOffsetModAbsLimits[iCntr].Value.ToString("N2")) : "---";
                }
            }

            // For Iec62209 the MCS lines are turned off. A single reference power is taken from
            // the lower absolute result at index 0, with the index-0 RBW converted to kHz.
            if ((GsmBtsClass)(m_btsClass.Value) == GsmBtsClass.Iec62209)
            {
                MetricsWindow.IsMcsEnabled = false;
                MetricsWindow.ReferencePower = m_multiOffsetModLowerAbsResults[0].Value;
                MetricsWindow.ReferencePowerResBw = m_modOffsetResBw[0].Value / 1000;
            }
            else
            {
                MetricsWindow.IsMcsEnabled = true;
                // 'Ref Power' line
                if (m_modRefPowerAuto.Value)
                {
                    MetricsWindow.IsRefPowerAuto = true;
                    // The 1-based carrier number selects the array entry, so carrier 1 reads index
                    // 0. The carrier frequency is converted from Hz to MHz for display.
                    MetricsWindow.ReferencePowerForMcs = m_modCarrRefPowerArray[m_actualRefCarrier.Value - 1].Value;
                    MetricsWindow.ReferencePowerResBwForMcs = m_modOffsetResBw[0].Value / 1000;
                    MetricsWindow.RefCarrier = m_actualRefCarrier.Value;
                    MetricsWindow.ReferenceFreqForMcs = m_actualRefCarrFrequency.Value / 1.0e6;
                }
                else
                {
                    MetricsWindow.IsRefPowerAuto = false;
                    MetricsWindow.ReferencePowerForMcs = m_modRefPower.Value;
                    // The manual reference uses separate ForMcs2 properties for its RBW, while the
                    // carrier number and frequency properties are left unchanged.
                    MetricsWindow.ReferencePowerResBwForMcs2 = m_modOffsetResBw[0].Value / 1000;
                }

                // 'Ref Power, 100k RBW', 'Ref Power, 300k RBW' line
                if (m_modCarrierRbwAuto.Value && ((MultiOffsetFreqencyList)m_multiOffsetFreqList.Value != MultiOffsetFreqencyList.Edge900VS3G))
                {
                    MetricsWindow.IsWideband = true;
                    if (m_modRefPowerAuto.Value)
                    {
                        MetricsWindow.ReferencePower2ForMcs = m_modCarrRefPowerFor100kRbwArray[m_actualRefCarrier.Value - 1].Value;
                        MetricsWindow.ReferencePowerResBw2ForMcs = 100;
                        MetricsWindow.RefCarrier2 = m_actualRefCarrier.Value;
                        MetricsWindow.ReferenceFreq2ForMcs = m_actualRefCarrFrequency.Value / 1.0e6;
                        MetricsWindow.ReferencePower3ForMcs = m_modCarrRefPowerFor300kRbwArray[m_actualRefCarrier.Value - 1].Value;
                        MetricsWindow.ReferencePowerResBw3ForMcs = 300;
                        MetricsWindow.RefCarrier3 = m_actualRefCarrier.Value;
                        MetricsWindow.ReferenceFreq3ForMcs = m_actualRefCarrFrequency.Value / 1.0e6;
                    }
                    else
                    {
                        // In manual mode both wideband lines show the same manual reference power,
                        // and only their RBW labels differ.
                        MetricsWindow.ReferencePower2ForMcs = m_modRefPower.Value;
                        MetricsWindow.ReferencePowerResBw2ForMcs2 = 100;
                        MetricsWindow.ReferencePower3ForMcs = m_modRefPower.Value;
                        MetricsWindow.ReferencePowerResBw3ForMcs2 = 300;
                    }
                }
                else
                {
                    MetricsWindow.IsWideband = false;
                }
            }
            // The rows are handed over only after every per-row flag for this update has been
            // written, and the repaint follows them.
            MetricsWindow.AddOffsetPower(offsetPowerArray);
            MetricsWindow.Invalidate(false);
            // TraceRefreshed is a delegate field, so it is checked for null before it is invoked.
            // It runs on whatever thread called UpdateResultsMetrics, because this method is not
            // passed through SafeBeginInvoke the way the change handlers are.
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }
    }
}
