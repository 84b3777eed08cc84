/*
 * Shows per-offset power results, limits and a reference power, taken from a shared data
 * dictionary, in a docked metrics display. The data constructor builds the controls, looks up
 * every parameter by name in BindData, then subscribes to changes in measurement type, radio
 * device, power-control level and dirty marker in InitializeEvent. Those change handlers queue
 * their work through SafeBeginInvoke and only touch visibility and readout fields of
 * MetricsWindow. The table is rebuilt only when a caller invokes UpdateResultsMetrics. That method
 * reads all bound arrays, pushes rows and pass flags to MetricsWindow, requests a repaint and
 * raises TraceRefreshed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using Agilent.SA.MAC;
using Keysight.SA.Data;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Application.ResourceCatalog;


namespace Agilent.SA.Measurements.Orfs
{
    [DesignerCategory("")]
    public class MultiOffsetTransView : ExpandedSingleResultView
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Source of every parameter bound below. Only the data constructor sets it, so a view made
        /// with the parameterless constructor has no bindings.
        /// </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Parameters resolved by name from m_data in BindData. The array parameters are indexed by
        /// offset: element 0 feeds the reference-power readout, and elements 1 to NumTransOffsets-1
        /// become the table rows.
        /// </summary>
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_measType;
        private IIntParameter m_numTransOffsets;
        private IIntParameter m_numOfCarriers;
        private IEnumParameter m_btsClass;
        private IIntParameter m_actualTransRefCarrier;
        private IFrequencyParameter m_actualTransRefCarrFrequency;
        private IAmplitudeParameterArray m_transCarrRefPowerArray;
        private IAmplitudeParameter m_transRefPower;
        private IBooleanParameter m_transRefPowerAuto;
        private IFrequencyParameterArray m_transOffsetFrequency;
        private IFrequencyParameterArray m_transOffsetResBw;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransLowerRelResults;
        private IAmplitudeParameterArray m_multiOffsetTransLowerAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransLowerDeltaResults;
        private IBooleanParameterArray m_multiOffsetTransLowerIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetTransLowerIsRelAppliedResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransUpperRelResults;
        private IAmplitudeParameterArray m_multiOffsetTransUpperAbsResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransUpperDeltaResults;
        private IBooleanParameterArray m_multiOffsetTransUpperIsAbsAppliedResults;
        private IBooleanParameterArray m_multiOffsetTransUpperIsRelAppliedResults;
        private IRelativeAmplitudeParameterArray m_multiOffsetTransRelLimits;
        private IAmplitudeParameterArray m_multiOffsetTransAbsLimits;
        private IIntParameter m_powerControlLevel;
        private IBooleanParameter m_powerControlLevelStateAutorange;
        private MultiOffsetMetricsControl m_multiOffsetMetricsControl;
        private IBooleanParameter m_dirtyMarkerFlag;

        /// <summary>
        /// Raised with empty EventArgs at the end of UpdateResultsMetrics, after the window is
        /// invalidated; a null value means no listener is attached.
        /// </summary>
        public EventHandler TraceRefreshed;

        /// <summary>
        /// Only builds the controls and binds nothing, so UpdateResultsMetrics and the event
        /// handlers need the data constructor.
        /// </summary>
        public MultiOffsetTransView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here. this() must run InitializeComponent first, so that
        /// m_multiOffsetMetricsControl and its MetricsWindow exist before the steps below use them.
        /// BindData must also fill the fields before InitializeEvent registers handlers on them.
        /// </summary>
        public MultiOffsetTransView(IDataDictionary data)
            : this()
        {
            this.m_data = data;
            BindData();
            InitializeEvent();
            _mainView.DefaultMetrics = MetricsWindow;
            // The label is a fixed string; no VBW or RBW parameter is read to produce it.
            MetricsWindow.VbwRbwRatioLabelText = "VBW/RBW Ratio: 3";
            MainResult = m_multiOffsetMetricsControl;

        }

        /// <summary>
        /// Each key must match the name used in the data dictionary; note that the key
        /// "TransOffsetRbw" fills m_transOffsetResBw.
        /// </summary>
        private void BindData()
        {

            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_measType = m_data.SafeGet<IEnumParameter>("MeasType");
            m_numTransOffsets = m_data.SafeGet<IIntParameter>("NumTransOffsets");
            m_numOfCarriers = m_data.SafeGet<IIntParameter>("NumOfCarriers");
            m_btsClass = m_data.SafeGet<IEnumParameter>("BtsClass");
            m_transCarrRefPowerArray = m_data.SafeGet<IAmplitudeParameterArray>("TransCarrRefPowerArray");
            m_actualTransRefCarrier = m_data.SafeGet<IIntParameter>("ActualTransRefCarrier");
            m_actualTransRefCarrFrequency = m_data.SafeGet<IFrequencyParameter>("ActualTransRefCarrFrequency");
            m_transRefPower = m_data.SafeGet<IAmplitudeParameter>("TransRefPower");
            m_transRefPowerAuto = m_data.SafeGet<IBooleanParameter>("TransRefPowerAuto");
            m_transOffsetFrequency = m_data.SafeGet<IFrequencyParameterArray>("TransOffsetFrequency");
            m_transOffsetResBw = m_data.SafeGet<IFrequencyParameterArray>("TransOffsetRbw");
            m_multiOffsetTransLowerRelResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransLowerRelResults");
            m_multiOffsetTransLowerAbsResults = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetTransLowerAbsResults");
            m_multiOffsetTransLowerDeltaResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransLowerDeltaResults");
            m_multiOffsetTransUpperRelResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransUpperRelResults");
            m_multiOffsetTransUpperAbsResults = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetTransUpperAbsResults");
            m_multiOffsetTransUpperDeltaResults = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransUpperDeltaResults");

            m_multiOffsetTransRelLimits = m_data.SafeGet<IRelativeAmplitudeParameterArray>("MultiOffsetTransRelLimits");
            m_multiOffsetTransAbsLimits = m_data.SafeGet<IAmplitudeParameterArray>("MultiOffsetTransAbsLimits");

            m_multiOffsetTransLowerIsAbsAppliedResults = m_data.SafeGet<IBooleanParameterArray>("MultiOffsetTransLowerIsAbsAppliedResults");
            m_multiOffsetTransLowerIsRelAppliedResults = m_data.SafeGet<IBooleanParameterArray>("MultiOffsetTransLowerIsRelAppliedResults");
            m_multiOffsetTransUpperIsAbsAppliedResults = m_data.SafeGet<IBooleanParameterArray>("MultiOffsetTransUpperIsAbsAppliedResults");
            m_multiOffsetTransUpperIsRelAppliedResults = m_data.SafeGet<IBooleanParameterArray>("MultiOffsetTransUpperIsRelAppliedResults");
            m_powerControlLevel = m_data.SafeGet<IIntParameter>("PwrCtrlLvl");
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then defers to the base
        /// class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: creates the metrics control, restores the dock layout from the embedded
        /// resource stream, and sets _subView hidden and _mainView visible on load. Layout is
        /// suspended and the docking setup is bracketed by BeginInit/EndInit so the settings apply
        /// together.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MultiOffsetTransView));
            this.m_multiOffsetMetricsControl = new MultiOffsetMetricsControl();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _subView
            // 
            this._dockingManager.SetEnableDocking(this._subView, true);
            this._subView.Name = "_subView";
            this._subView.Size = new System.Drawing.Size(854, 592);
            // 
            // _mainView
            // 
            this._dockingManager.SetEnableDocking(this._mainView, true);
            this._mainView.Name = "_mainView";
            this._mainView.Size = new System.Drawing.Size(854, 592);
            // 
            // _dockingManager
            // 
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
            // MultiOffsetTransView
            // 
            this.Name = "MultiOffsetTransView";
            this.Size = new System.Drawing.Size(888, 672);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Every display update in this class goes through this property, which returns the display
        /// held by m_multiOffsetMetricsControl.
        /// </summary>
        public OrfsMultiOffsetDisplay MetricsWindow
        {
            get { return m_multiOffsetMetricsControl.MetricsWindow; }
        }

        /// <summary>
        /// The level and its autorange flag call the same handler, so a change to either refreshes
        /// the number and its state text together.
        /// </summary>
        private void InitializeEvent()
        {
            EventConnectionManager.Add(m_measType, new EventHandler(MeasType_ValueChanged));
            EventConnectionManager.Add(m_radioDevice, new EventHandler(RadioDeviceParams_ValueChanged));
            EventConnectionManager.Add(m_powerControlLevel, new EventHandler(PowerControlLevel_ValueChanged));
            EventConnectionManager.Add(m_powerControlLevelStateAutorange, new EventHandler(PowerControlLevel_ValueChanged));
            EventConnectionManager.Add(m_dirtyMarkerFlag, new EventHandler(OnDirtyMarkerFlag_ValueChanged));
        }

        /// <summary>
        /// Radio device and measurement type changes both lead to the same visibility refresh,
        /// queued through SafeBeginInvoke.
        /// </summary>
        private void RadioDeviceParams_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateTransmitPowerAndPclVisible();
            });
        }

        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdateTransmitPowerAndPclVisible();
            });
        }


        /// <summary>
        /// Only MS shows the power-control-level readout; BTS and any other value share the default
        /// branch and hide it. The BTS class readout is hidden in every case.
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                default:
                case RadioDevice.BTS:
                    MetricsWindow.PowerControlLevelVisible = false;
                    break;

                case RadioDevice.MS:
                    MetricsWindow.PowerControlLevelVisible = true;
                    break;
            }
            MetricsWindow.MCBtsClassVisible = false;
        }

        private void PowerControlLevel_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                UpdatePcl();
            });
        }

        /// <summary>
        /// The level number is shown either way. The state text is the autorange resource string
        /// when autorange is on and empty otherwise.
        /// </summary>
        private void UpdatePcl()
        {
            MetricsWindow.PowerControlLevel = m_powerControlLevel.Value;
            MetricsWindow.PowerControlLevelStateText = (m_powerControlLevelStateAutorange.Value) ? SoftpanelResources.AutoRangePascalCase : "";
        }

        /// <summary>
        /// Makes the dirty marker follow the flag, then invalidates the window without its child
        /// controls so it repaints.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(delegate
            {
                MetricsWindow.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                MetricsWindow.Invalidate(false);
            });
        }

        /// <summary>
        /// Builds one row per offset from index 1 up, fills the pass and limit-applied flags, sets
        /// the reference-power readout, then hands the rows to MetricsWindow. With NumTransOffsets
        /// of 1 or less it returns at once, leaving the window, its reference power and
        /// TraceRefreshed untouched.
        /// </summary>
        public void UpdateResultsMetrics()
        {
            if (m_numTransOffsets.Value <= 1)
                return;

            // Row i holds offset i+1, so there is one fewer row than offsets: NumTransOffsets 5
            // gives 4 rows, for offsets 1 to 4.
            OrfsOffsetTableMember[] members = new OrfsOffsetTableMember[m_numTransOffsets.Value - 1];
            int i = 0;
            for (int offsetFrequencyIndex = 1; offsetFrequencyIndex < m_numTransOffsets.Value; offsetFrequencyIndex++)
            {
                i = offsetFrequencyIndex - 1;
                // Offsets of 1 MHz and up are shown in MHz with one decimal, padded to width 4:
                // 1.8e6 gives " 1.8 MHz". Smaller offsets are shown in kHz with default
                // formatting: 400e3 gives "400 kHz".
                if (m_transOffsetFrequency[offsetFrequencyIndex].Value >= 1e6)
                {
                    string newstr = String.Format("{0,4:f1}", m_transOffsetFrequency[offsetFrequencyIndex].Value / 1e6);
                    members[i].OffsetFrequency = String.Format("{0} {1}", newstr, "MHz");
                }
                else
                {
                    members[i].OffsetFrequency = String.Format("{0} {1}", (m_transOffsetFrequency[offsetFrequencyIndex].Value / 1e3).ToString(), "kHz");
                }
                // RBW is always shown in kHz, e.g. 30e3 gives "30 kHz". Results use N2, which
                // means two decimals with group separators.
                members[i].ResBw = String.Format("{0} {1}", (m_transOffsetResBw[offsetFrequencyIndex].Value / 1e3).ToString(), "kHz");
                members[i].LowerRelResults = String.Format("{0}", (m_multiOffsetTransLowerRelResults[offsetFrequencyIndex].Value).ToString("N2"));
                members[i].LowerAbsResults = String.Format("{0}", (m_multiOffsetTransLowerAbsResults[offsetFrequencyIndex].Value).ToString("N2"));
                members[i].LowerLimitDelta = String.Format("({0})", (m_multiOffsetTransLowerDeltaResults[offsetFrequencyIndex].Value).ToString("N2"));
                // A delta at or below zero passes: -2.5 passes and shows "(-2.50)", 0 passes, and
                // 0.01 fails.
                MetricsWindow.LowerResultsPassed[i] = (m_multiOffsetTransLowerDeltaResults[offsetFrequencyIndex].Value <= 0);
                MetricsWindow.IsAbsLimitAppliedForLower[i] = m_multiOffsetTransLowerIsAbsAppliedResults[offsetFrequencyIndex].Value;
                MetricsWindow.IsRelLimitAppliedForLower[i] = m_multiOffsetTransLowerIsRelAppliedResults[offsetFrequencyIndex].Value;
               
                members[i].UpperRelResults = String.Format("{0}", (m_multiOffsetTransUpperRelResults[offsetFrequencyIndex].Value).ToString("N2"));
                members[i].UpperAbsResults = String.Format("{0}", (m_multiOffsetTransUpperAbsResults[offsetFrequencyIndex].Value).ToString("N2"));
                members[i].UpperLimitDelta = String.Format("({0})", (m_multiOffsetTransUpperDeltaResults[offsetFrequencyIndex].Value).ToString("N2"));
                MetricsWindow.UpperResultsPassed[i] = (m_multiOffsetTransUpperDeltaResults[offsetFrequencyIndex].Value <= 0);
                MetricsWindow.IsAbsLimitAppliedForUpper[i] = m_multiOffsetTransUpperIsAbsAppliedResults[offsetFrequencyIndex].Value;
                MetricsWindow.IsRelLimitAppliedForUpper[i] = m_multiOffsetTransUpperIsRelAppliedResults[offsetFrequencyIndex].Value;
               // For an MS in either Mst measurement type, both relative-limit strings are
               // blanked. Otherwise the lower one repeats the upper, since one relative-limit
               // array serves both sides.
               if ((m_radioDevice.Value == RadioDevice.MS) &&
                    (((MeasType)m_measType.Value == MeasType.Mst) ||
                      ((MeasType)m_measType.Value == MeasType.MstWithModSwConfg)))
                     {
                    members[i].LowerRelLimit = "";
                    members[i].RelLimit = "";
                }

                else
                {
                  members[i].RelLimit = String.Format("{0}", (m_multiOffsetTransRelLimits[offsetFrequencyIndex].Value).ToString("N2"));
                   members[i].LowerRelLimit = members[i].RelLimit;
                }
                // The absolute limit is shown in all cases and is likewise shared by the lower and
                // upper sides.
                members[i].AbsLimit = String.Format("{0}", (m_multiOffsetTransAbsLimits[offsetFrequencyIndex].Value).ToString("N2"));
                members[i].LowerAbsLimit = members[i].AbsLimit;

            }

            // A single-carrier setup takes the reference power from the lower absolute result at
            // index 0, with the index-0 RBW converted from Hz to kHz.
            if (GsmDefs.IsSingleCarrier((GsmBtsClass)m_btsClass.Value, m_numOfCarriers.Value))
            {

                MetricsWindow.IsMcsEnabled = false;
                MetricsWindow.ReferencePower = m_multiOffsetTransLowerAbsResults[0].Value;
                MetricsWindow.ReferencePowerResBw = m_transOffsetResBw[0].Value / 1000;
            }
            else
            {
                MetricsWindow.IsMcsEnabled = true;
                // In auto mode, ActualTransRefCarrier is 1-based, so carrier 2 reads element 1 of
                // the per-carrier power array. Its frequency is divided by 1e6 to give MHz.
                if (m_transRefPowerAuto.Value)
                {

                    MetricsWindow.IsRefPowerAuto = true;
                    MetricsWindow.ReferencePowerForMcs = m_transCarrRefPowerArray[m_actualTransRefCarrier.Value - 1].Value;
                    MetricsWindow.ReferencePowerResBwForMcs = m_transOffsetResBw[0].Value / 1000;
                    MetricsWindow.RefCarrier = m_actualTransRefCarrier.Value;
                    MetricsWindow.ReferenceFreqForMcs = m_actualTransRefCarrFrequency.Value / 1e6;
                }
                else
                {

                    // In manual mode the TransRefPower value is shown and the RBW goes to the
                    // separate ReferencePowerResBwForMcs2 property. RefCarrier and the reference
                    // frequency keep their previous values.
                    MetricsWindow.IsRefPowerAuto = false;
                    MetricsWindow.ReferencePowerForMcs = m_transRefPower.Value;
                    MetricsWindow.ReferencePowerResBwForMcs2 = m_transOffsetResBw[0].Value / 1000;
                }
            }
            // Rows are passed only after the pass flags and the reference readout are set; then
            // the window repaints and listeners are told.
            MetricsWindow.AddOffsetPower(members);
            MetricsWindow.Invalidate(false);
            if (TraceRefreshed != null)
            {
                TraceRefreshed(this, EventArgs.Empty);
            }
        }

    }
}
