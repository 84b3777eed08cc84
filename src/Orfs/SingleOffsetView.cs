/*
 * Shows a single-offset result view in two panes: a graph of RF envelope traces on top and a panel
 * of offset metrics below, both fed from one shared parameter dictionary. The data constructor
 * builds the controls, looks up every parameter it needs by key, applies the current axis
 * settings, then subscribes to parameter changes so later edits to scale, reference, marker or
 * radio settings are pushed into the graph or panel. The owner pushes new measurement data through
 * UpdateRfEnvelopeWindow, UpdateMetricsWindow and UpdatePassFail, which read trace and result
 * arrays from the dictionary and pick what to draw from the current measurement type.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Summary description for SingleOffsetView.
    /// </summary>
    [DesignerCategory("")]
    public class SingleOffsetView : DualHorzResultView
    {
        /// <summary>
        /// Designer container; it is disposed in Dispose only when it has been created.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private RfEnvelopeGraphControl m_rfEnvelopeGraphControl;
        private SingleOffsetMetricsControl m_singleOffsetMetricsControl;

        private IDataDictionary m_data;

        /// <summary>
        /// Holds the envelope traces: element 0 is drawn as the Modulation trace and element 1 as
        /// the Switching trace.
        /// </summary>
        private SAListParameterArray<double> m_traceArray;
        private ITimeParameterArray m_modulationSection;
        private ITimeParameter m_xRef;
        private ITimeParameter m_xScalePerDiv;
        private IEnumParameter m_xRefPos;
        private IBooleanParameter m_xAutoScaling;
        private IAmplitudeParameter m_yRef;
        private IRelativeAmplitudeParameter m_yScalePerDiv;
        private IEnumParameter m_yRefPos;
        private IBooleanParameter m_dirtyMarkerFlag;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IIntParameter m_powerControlLevel;
        private IBooleanParameter m_powerControlLevelStateAutorange;
        private IEnumParameter m_measType;
        private IEnumParameter m_btsClass;

        /// <summary>
        /// Reusable copies of the two envelope traces, shared across all measurement-type branches
        /// of UpdateRfEnvelopeWindow, so a buffer filled in one mode is reused in another when the
        /// lengths match.
        /// </summary>
        double[] m_modEnvelope;
        double[] m_transEnvelope;

        #region Constructor

#pragma warning disable 1591

        /// <summary>
        /// Builds only the child controls; it binds no data and subscribes to nothing, so m_data
        /// and the parameter fields stay null.
        /// </summary>
        public SingleOffsetView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: controls must exist before they are assigned as panes. BindData must
        /// fill the parameter fields before InitializeGraph reads them and before they are passed
        /// to EventConnectionManager.
        /// </summary>
        public SingleOffsetView(IDataDictionary data)
        {
            ViewName = "SingleOffsetView";
            m_data = data;

            InitializeComponent();

            // Puts the envelope graph in the top pane and the metrics panel in the bottom one, and
            // makes the graph the current window.
            TopResult = m_rfEnvelopeGraphControl;
            BottomResult = m_singleOffsetMetricsControl;
            CurrentWindow = m_rfEnvelopeGraphControl;

            BindData();
            InitializeGraph();

            // For sweep details
            EventConnectionManager.Add(m_xRef, OnXScaleParams_ValueChanged);
            // The three X settings share one handler, which recomputes the whole X range from all
            // of them together; the Y settings do the same below.
            EventConnectionManager.Add(m_xScalePerDiv, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_xRefPos, OnXScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yRef, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yScalePerDiv, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_yRefPos, OnYScaleParams_ValueChanged);
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);
            EventConnectionManager.Add(m_measType, MeasType_ValueChanged); //To deal with power control level configuration and Transmit Power
            EventConnectionManager.Add(m_btsClass, RadioDeviceParams_ValueChanged); //To deal with power control level configuration and Transmit Power
            // Radio device and BTS class share one handler because both feed the visibility of the
            // power-control-level and BTS-class fields.
            EventConnectionManager.Add(m_radioDevice, RadioDeviceParams_ValueChanged);
            EventConnectionManager.Add(m_powerControlLevel, PowerControlLevel_ValueChanged); //To deal with power control level configuration 
            EventConnectionManager.Add(m_powerControlLevelStateAutorange, PowerControlLevel_ValueChanged); //To deal with power control level configuration
        }

#pragma warning restore 1591

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose; the base class is called in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SingleOffsetView));
            this.m_rfEnvelopeGraphControl = new Agilent.SA.Measurements.Orfs.RfEnvelopeGraphControl();
            this.m_singleOffsetMetricsControl = new Agilent.SA.Measurements.Orfs.SingleOffsetMetricsControl();
            this._topView.SuspendLayout();
            this._bottomView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).BeginInit();
            // 
            // _topView
            // 
            this._topView.Controls.Add(this.m_rfEnvelopeGraphControl);
            this._dockingManager.SetEnableDocking(this._topView, true);
            this._topView.Name = "_topView";
            this._topView.Size = new System.Drawing.Size(880, 388);
            // 
            // _bottomView
            // 
            this._bottomView.Controls.Add(this.m_singleOffsetMetricsControl);
            this._dockingManager.SetEnableDocking(this._bottomView, true);
            this._bottomView.Name = "_bottomView";
            this._bottomView.Size = new System.Drawing.Size(880, 148);
            // 
            // _dockingManager
            // 
            this._dockingManager.DockLayoutStream = ((System.IO.MemoryStream)(resources.GetObject("_dockingManager.DockLayoutStream")));
            this._dockingManager.SetDockLabel(this._topView, "_topView");
            this._dockingManager.SetDockIcon(this._topView, -1);
            this._dockingManager.SetFloatOnly(this._topView, false);
            this._dockingManager.SetAutoHideOnLoad(this._topView, false);
            this._dockingManager.SetHiddenOnLoad(this._topView, false);
            this._dockingManager.SetDockLabel(this._bottomView, "_bottomView");
            this._dockingManager.SetDockIcon(this._bottomView, -1);
            this._dockingManager.SetFloatOnly(this._bottomView, false);
            this._dockingManager.SetAutoHideOnLoad(this._bottomView, false);
            this._dockingManager.SetHiddenOnLoad(this._bottomView, false);
            // 
            // m_rfEnvelopeGraphControl
            // 
            this.m_rfEnvelopeGraphControl.Caption = "";
            this.m_rfEnvelopeGraphControl.DefaultMetrics = null;
            this.m_rfEnvelopeGraphControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_rfEnvelopeGraphControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_rfEnvelopeGraphControl.Location = new System.Drawing.Point(0, 0);
            this.m_rfEnvelopeGraphControl.Name = "m_rfEnvelopeGraphControl";
            this.m_rfEnvelopeGraphControl.NextWindowOrder = 1;
            this.m_rfEnvelopeGraphControl.ResultName = "OrfsSpectrumGraphControl";
            this.m_rfEnvelopeGraphControl.Size = new System.Drawing.Size(880, 388);
            this.m_rfEnvelopeGraphControl.TabIndex = 0;
            // 
            // m_singleOffsetMetricsControl
            // 
            this.m_singleOffsetMetricsControl.Caption = "";
            this.m_singleOffsetMetricsControl.DefaultGraph = null;
            this.m_singleOffsetMetricsControl.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_singleOffsetMetricsControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_singleOffsetMetricsControl.Location = new System.Drawing.Point(0, 0);
            this.m_singleOffsetMetricsControl.Name = "m_singleOffsetMetricsControl";
            this.m_singleOffsetMetricsControl.NextWindowOrder = 2;
            this.m_singleOffsetMetricsControl.ResultName = "SingleOffsetMetricsControl";
            this.m_singleOffsetMetricsControl.Size = new System.Drawing.Size(880, 148);
            this.m_singleOffsetMetricsControl.TabIndex = 1;
            // 
            // SingleOffsetView
            // 
            this.BottomResult = this.m_singleOffsetMetricsControl;
            this.CurrentWindow = this.m_rfEnvelopeGraphControl;
            this.Name = "SingleOffsetView";
            this.Size = new System.Drawing.Size(882, 584);
            this.TopResult = this.m_rfEnvelopeGraphControl;
            this._topView.ResumeLayout(false);
            this._bottomView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dockingManager)).EndInit();
        }


        #endregion

        #region Private methods

        /// <summary>
        /// Each parameter is fetched once by its string key and cached in a field; the keys must
        /// match the names under which the dictionary holds the parameters.
        /// </summary>
        private void BindData()
        {
            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray");
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_radioDevice = m_data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            //Tx Power Data
            m_powerControlLevel = m_data.SafeGet<IIntParameter>("PwrCtrlLvl");
            m_powerControlLevelStateAutorange = m_data.SafeGet<IBooleanParameter>("PwrCtrlLvlStateAutorange");
            m_measType = m_data.SafeGet<IEnumParameter>("MeasType");
            m_btsClass = m_data.SafeGet<IEnumParameter>("BtsClass");

            // For sweep time
            m_modulationSection = m_data.SafeGet<ITimeParameterArray>("ModulationSection");

            ////For sweep details
            m_xRef = m_data.SafeGet<ITimeParameter>("XRefValueRfEnv");
            m_xScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivRfEnv");
            m_xRefPos = m_data.SafeGet<IEnumParameter>("XRefPosRfEnv");
            m_xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScaleRfEnv");
            m_yRef = m_data.SafeGet<IAmplitudeParameter>("YRefValueRfEnv");
            m_yScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDivRfEnv");
            m_yRefPos = m_data.SafeGet<IEnumParameter>("YRefPosRfEnv");
        }

        /// <summary>
        /// Applies the current axis scaling and field visibility once at construction, since the
        /// change handlers only react to later edits; the power control level values are set only
        /// by their change handler.
        /// </summary>
        private void InitializeGraph()
        {
            SetXRange();
            SetYRange();
            UpdateTransmitPowerAndPclVisible();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Method to release the resources used by RfEnvelopeGraphWindow.
        /// </summary>
        public void ReleaseResources()
        {

        }

        /// <summary>
        /// Method to update RF Envelope Window
        /// </summary>
        public void UpdateRfEnvelopeWindow()
        {
            int size;
            double xScalePerDiv;
            double xRefValue;
            double sweepTime;
            // The graph control's window is cast to OrfsRfEnvelopeGraph to reach the section lines
            // and the two traces.
            OrfsRfEnvelopeGraph rfEnvelopeGraphWindow = (OrfsRfEnvelopeGraph) m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow;
            // Sweep time and measurement type are read from the dictionary on every call rather
            // than cached.
            sweepTime = m_data.SafeGet<ITimeParameter>("ActualSweepTime").Value;
            switch ((MeasType) m_data.SafeGet<IEnumParameter>("MeasType").Value)
            {
                case MeasType.Mod:
                    // A new array is copied only when the buffer is missing or the trace length
                    // changed; otherwise values are copied element by element into the existing
                    // array.
                    if ((m_modEnvelope == null) || (m_modEnvelope.Length != m_traceArray[0].Value.Length)) 
                    {
                        m_modEnvelope = (double[])m_traceArray[0].Value.ToArray();
                    }
                    else
                    {
                        for (int i = 0; i < m_modEnvelope.Length; i++)
                        {
                            m_modEnvelope[i] = (double)(m_traceArray[0].Value)[i];
                        }
                    }
                    size = m_modEnvelope.Length;
                    // Divides the sweep time across the gaps between points, giving the x step per
                    // point; for example a sweep time of 5 over 1001 points gives 5 / 1000 =
                    // 0.005.
                    xScalePerDiv = sweepTime/(size - 1);
                    xRefValue = 0.0;
                    // Modulation mode shows only the latter section, from element 1 to element 1
                    // plus element 2; for example 0.2 and 0.4 put the stop line at 0.6.
                    rfEnvelopeGraphWindow.FormerSectionStartLine.Visible = false;
                    rfEnvelopeGraphWindow.FormerSectionStopLine.Visible = false;
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Visible = true;
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Value = m_modulationSection[1].Value;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Visible = true;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Value = m_modulationSection[1].Value + m_modulationSection[2].Value;

                    // The trace is drawn only when it has more than 1000 points; with 1000 or
                    // fewer it is switched off and keeps no new data.
                    if (size > 1000)
                    {
                        rfEnvelopeGraphWindow.Traces[0].On = true;
                        rfEnvelopeGraphWindow.Traces[0].Label.Name = SoftpanelResources.Modulation;
                        rfEnvelopeGraphWindow.Traces[0].Label.Visible = true;
                        rfEnvelopeGraphWindow.Traces[0].Update(xRefValue, xScalePerDiv, m_modEnvelope, size, size);
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.Traces[0].On = false;
                    }

                    // The switching trace is copied from element 1 of the trace array into its own
                    // buffer with the same reuse rule.
                    if ((m_transEnvelope == null) || (m_transEnvelope.Length != m_traceArray[1].Value.Length))
                    {
                        m_transEnvelope = (double[])m_traceArray[1].Value.ToArray();
                    }
                    else
                    {
                        for (int i = 0; i < m_transEnvelope.Length; i++)
                        {
                            m_transEnvelope[i] = (double)(m_traceArray[1].Value)[i];
                        }
                    }
                    // The switching trace has the same rule: it is shown only above 1000 points.
                    if (m_transEnvelope.Length > 1000)
                    {
                        rfEnvelopeGraphWindow.Traces[1].On = true;
                        rfEnvelopeGraphWindow.Traces[1].Label.Name = SoftpanelResources.Switching;
                        rfEnvelopeGraphWindow.Traces[1].Label.Visible = true;
                        // The switching trace is drawn with the x step and size of its own envelope.
                        rfEnvelopeGraphWindow.Traces[1].Update(xRefValue, sweepTime/(m_transEnvelope.Length - 1), m_transEnvelope, m_transEnvelope.Length, m_transEnvelope.Length);
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.Traces[1].On = false;
                    }
                    
                    // A synchronous refresh redraws the graph before the method returns.
                    rfEnvelopeGraphWindow.Refresh(RefreshType.Synchronous);
                    break;
                case MeasType.BurstPow:
                    // Burst power mode fills only the modulation buffer; the switching buffer
                    // keeps whatever it last held.
                    if ((m_modEnvelope == null) || (m_modEnvelope.Length != m_traceArray[0].Value.Length))
                    {
                        m_modEnvelope = (double[]) m_traceArray[0].Value.ToArray();
                    }
                    else
                    {
                        for (int i = 0; i < m_modEnvelope.Length; i++)
                        {
                            m_modEnvelope[i] = (double) (m_traceArray[0].Value)[i];
                        }
                    }
                    size = m_modEnvelope.Length;
                    xScalePerDiv = sweepTime/(size - 1);
                    xRefValue = 0.0;
                    // With fast averaging on, the former section lines are also shown, running
                    // from element 0 to element 0 plus element 2 of the modulation section.
                    if (m_data.SafeGet<IBooleanParameter>("FastAverage").Value)
                    {
                        rfEnvelopeGraphWindow.FormerSectionStartLine.Visible = true;
                        rfEnvelopeGraphWindow.FormerSectionStartLine.Value = m_modulationSection[0].Value;
                        rfEnvelopeGraphWindow.FormerSectionStopLine.Visible = true;
                        rfEnvelopeGraphWindow.FormerSectionStopLine.Value = m_modulationSection[0].Value +
                                                                            m_modulationSection[2].Value;
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.FormerSectionStartLine.Visible = false;
                        rfEnvelopeGraphWindow.FormerSectionStopLine.Visible = false;
                    }
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Visible = true;
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Value = m_modulationSection[1].Value;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Visible = true;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Value = m_modulationSection[1].Value + m_modulationSection[2].Value;

                    // In this mode the threshold is 800 points instead of 1000; for example a
                    // 900-point trace is drawn here but would be hidden in modulation mode.
                    if (size > 800)
                    {
                        rfEnvelopeGraphWindow.Traces[0].On = true;
                        rfEnvelopeGraphWindow.Traces[0].Label.Name = SoftpanelResources.Modulation;
                        rfEnvelopeGraphWindow.Traces[0].Label.Visible = true;
                        rfEnvelopeGraphWindow.Traces[0].Update(xRefValue, xScalePerDiv, m_modEnvelope, size, size);
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.Traces[0].On = false;
                    }
                   
                    // The switching trace is always switched off in burst power mode.
                    rfEnvelopeGraphWindow.Traces[1].On = false;
                       
                    rfEnvelopeGraphWindow.Refresh(RefreshType.Synchronous);
                    break;
                case MeasType.TimeMask:
                    // Time mask mode uses only the switching trace, so its x step comes from the
                    // switching buffer length.
                    if ((m_transEnvelope == null) || (m_transEnvelope.Length != m_traceArray[1].Value.Length))
                    {
                        m_transEnvelope = (double[]) m_traceArray[1].Value.ToArray();
                    }
                    else
                    {
                        for (int i = 0; i < m_transEnvelope.Length; i++)
                        {
                            m_transEnvelope[i] = (double) (m_traceArray[1].Value)[i];
                        }
                    }
                    size = m_transEnvelope.Length;
                    xScalePerDiv = sweepTime/(size - 1);
                    xRefValue = 0.0;

                    // No section lines are shown in time mask mode, and the modulation trace is
                    // switched off.
                    rfEnvelopeGraphWindow.FormerSectionStartLine.Visible = false;
                    rfEnvelopeGraphWindow.FormerSectionStopLine.Visible = false;
                    rfEnvelopeGraphWindow.LatterSectionStartLine.Visible = false;
                    rfEnvelopeGraphWindow.LatterSectionStopLine.Visible = false;
                    rfEnvelopeGraphWindow.Traces[0].On = false;

                    // The switching trace is shown only above 1000 points, as in modulation mode.
                    if (size > 1000)
                    {
                        rfEnvelopeGraphWindow.Traces[1].On = true;
                        rfEnvelopeGraphWindow.Traces[1].Label.Name = SoftpanelResources.Switching;
                        rfEnvelopeGraphWindow.Traces[1].Label.Visible = true;
                        rfEnvelopeGraphWindow.Traces[1].Update(xRefValue, xScalePerDiv, m_transEnvelope, size, size);
                    }
                    else
                    {
                        rfEnvelopeGraphWindow.Traces[1].On = false;
                    }

                    rfEnvelopeGraphWindow.Refresh(RefreshType.Synchronous);
                    break;
            }
        }

        /// <summary>
        /// Method to update MetricsWindow
        /// </summary>
        public void UpdateMetricsWindow()
        {
            // The metrics display comes from the control's DefaultMetrics cast to
            // OrfsSingleOffsetDisplay.
            OrfsSingleOffsetDisplay metrics = m_singleOffsetMetricsControl.DefaultMetrics as OrfsSingleOffsetDisplay;
            MeasType measType = (MeasType) m_measType.Value;
            IDoubleParameterArray singleOffsetResults = m_data.SafeGet<IDoubleParameterArray>("SingleOffsetResults");
            IFrequencyParameter singleOffsetFreq = m_data.SafeGet<IFrequencyParameter>("SingleOffsetFreq");
            // Converts the offset frequency to kHz by dividing by 1000; for example 400000 becomes
            // 400.
            metrics.OffsetFrequencyKhz = ((IParameter<double>) singleOffsetFreq).Value/1000.0;
            // Modulation results appear in modulation and burst power modes. They use element 1 of
            // the modulation RBW array and result elements 0 (relative) and 1 (absolute).
            if ((measType == MeasType.Mod) || (measType == MeasType.BurstPow))
            {
                metrics.ShowModulationResults = true;
                IFrequencyParameterArray modOffsetRBW = m_data.SafeGet<IFrequencyParameterArray>("ModOffsetRbw");
                metrics.ModulationResBwKhz = ((IParameter<double>) modOffsetRBW[1]).Value/1000.0;
                metrics.ModulationRelResultDb = ((IParameter<double>) singleOffsetResults[0]).Value;
                metrics.ModulationAbsResultDbm = ((IParameter<double>) singleOffsetResults[1]).Value;
            }
            else
            {
                metrics.ShowModulationResults = false;
            }
            // Switching results appear in modulation and time mask modes. They use element 1 of
            // the switching RBW array and result elements 2 (relative) and 3 (absolute).
            // Modulation mode therefore shows both groups.
            if ((measType == MeasType.Mod) || (measType == MeasType.TimeMask))
            {
                metrics.ShowSwitchingResults = true;
                IFrequencyParameterArray transOffsetRBW = m_data.SafeGet<IFrequencyParameterArray>("TransOffsetRbw");
                metrics.SwitchingResBwKhz = ((IParameter<double>) transOffsetRBW[1]).Value/1000.0;
                metrics.SwitchingRelResultDb = ((IParameter<double>) singleOffsetResults[2]).Value;
                metrics.SwitchingAbsResultDbm = ((IParameter<double>) singleOffsetResults[3]).Value;
            }
            else
            {
                metrics.ShowSwitchingResults = false;
            }
            m_singleOffsetMetricsControl.Refresh();
        }

        /// <summary>
        /// Method to update pass/fail
        /// </summary>
        public void UpdatePassFail()
        {
            // Each failed flag is the inverse of element 0 of its status array: a status of true
            // clears the failed flag, and false sets it.
            OrfsSingleOffsetDisplay metrics = m_singleOffsetMetricsControl.DefaultMetrics as OrfsSingleOffsetDisplay;
            metrics.ModulationResultsFailed = !((IParameter<bool>) m_data.SafeGet<IBooleanParameterArray>("PassFailStatusMode")[0]).Value;
            metrics.SwitchingResultsFailed = !((IParameter<bool>) m_data.SafeGet<IBooleanParameterArray>("PassFailStatusTrans")[0]).Value;
            m_singleOffsetMetricsControl.Refresh();
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// Handles both radio device and BTS class changes; the update is handed to
        /// ControlsHelper.SafeBeginInvoke with this control rather than run inside the event.
        /// </summary>
        private void RadioDeviceParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateTransmitPowerAndPclVisible();
            });
        }

        /// <summary>
        /// The measurement type affects whether the BTS class field is shown, so it reruns the same
        /// visibility update.
        /// </summary>
        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdateTransmitPowerAndPclVisible();
            });
        }

        /// <summary>
        /// A mobile station shows the power control level and hides the BTS class. Any other device
        /// hides the power control level and shows the BTS class only when the license check
        /// passes, the class is not MicroCoordinated and the measurement type is not TimeMask.
        /// </summary>
        private void UpdateTransmitPowerAndPclVisible()
        {
            switch (m_radioDevice.Value)
            {
                case RadioDevice.Ms:
                    MetricsWindow.PowerControlLevelVisible = true;
                    MetricsWindow.MCBtsClassVisible = false;
                    return;
                case RadioDevice.Bts:
                default:
                    MetricsWindow.PowerControlLevelVisible = false;
                    if (GsmCommonUtilities.IsEdgeEvoAndEnhancedCLicensed())
                    {
                        if ((GsmBtsClass) m_btsClass.Value == GsmBtsClass.MicroCoordinated ||
                            (MeasType) m_measType.Value == MeasType.TimeMask)
                        {
                            MetricsWindow.MCBtsClassVisible = false;
                        }
                        else
                        {
                            MetricsWindow.MCBtsClassVisible = true;
                        }
                    }
                    else
                    {
                        MetricsWindow.MCBtsClassVisible = false;
                    }
                    return;
            }
        }
        
        /// <summary>
        /// Fires for both the level and its autorange state, since the displayed text depends on
        /// both.
        /// </summary>
        private void PowerControlLevel_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                UpdatePcl();
            });
        }

        private void UpdatePcl()
        {
            MetricsWindow.PowerControlLevel = m_powerControlLevel.Value;
            // The state text is the autorange label when autorange is on and an empty string
            // otherwise.
            MetricsWindow.PowerControlLevelStateText = m_powerControlLevelStateAutorange.Value ? SoftpanelResources.AutoRangePascalCase : "";
        }

        /// <summary>
        /// Mirrors the dirty-marker flag onto both the graph and the metrics display, then
        /// invalidates each so it repaints.
        /// </summary>
        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.DirtyMarker.Visible = ((IParameter<bool>) m_dirtyMarkerFlag).Value;
                m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.Invalidate(false);
                OrfsSingleOffsetDisplay metricsDisplay = m_singleOffsetMetricsControl.DefaultMetrics as OrfsSingleOffsetDisplay;
                metricsDisplay.DirtyMarker.Visible = ((IParameter<bool>) m_dirtyMarkerFlag).Value;
                metricsDisplay.Invalidate(false);
            });
        }

        /// <summary>
        /// Every X setting change recomputes the full X range, so the handler does not depend on
        /// which setting changed.
        /// </summary>
        private void OnXScaleParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetXRange();
            });
        }

        private void OnYScaleParams_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                SetYRange();
            });
        }

        /// <summary>
        /// The visible span is ten divisions, and the reference position picks where the reference
        /// value sits in it. For example, a scale of 1 per division with reference 2 and Center
        /// gives a span of 10 and xMin = 2 - 5 = -3; Left gives xMin 2, and Right gives -8.
        /// </summary>
        private void SetXRange()
        {
            double xMin, xRange;

            double domainSize = m_xScalePerDiv.Value * 10.0;

            switch ((XRefPositionIQ) m_xRefPos.Value)
            {
                // Any unrecognized position is treated as Left.
                default:
                case XRefPositionIQ.Left:
                    xMin = m_xRef.Value;
                    xRange = domainSize;
                    break;
                case XRefPositionIQ.Center:
                    xMin = m_xRef.Value - domainSize / 2;
                    xRange = domainSize;
                    break;
                case XRefPositionIQ.Right:
                    xMin = m_xRef.Value - domainSize;
                    xRange = domainSize;
                    break;
            }

            // Both the axis minimum and span and the start and stop values are set from the same
            // two numbers, so they always agree.
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.XMin = xMin;
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.XRange = xRange;
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.StartX = xMin;
            // StopX is given the end point, which is the start plus the span.
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.StopX = xMin + xRange;
        }

        /// <summary>
        /// The reference position fixes where the reference value falls among ten divisions, and
        /// the top of the range is worked out from it. For example, reference 0 with 10 per
        /// division gives a top of 50 and a bottom of -50 at Center, 100 and 0 at Bottom, and 0 and
        /// -100 at Top.
        /// </summary>
        private void SetYRange()
        {
            const double divisions = 10.0;

            double rangeTop = m_yRef.Value;

            switch ((YRefPosition) m_yRefPos.Value)
            {
                case YRefPosition.Center:
                    rangeTop = m_yRef.Value + m_yScalePerDiv.Value * divisions / 2.0;
                    break;
                case YRefPosition.Bottom:
                    rangeTop = m_yRef.Value + m_yScalePerDiv.Value * divisions;
                    break;
                // Top, and any unrecognized value, keeps the reference as the top of the range.
                default: // YRefPosition.Top
                    break;
            }

            // The bottom is always ten divisions below the computed top, whatever the reference
            // position.
            double rangeBottom = rangeTop - m_yScalePerDiv.Value * divisions;

            // The graph's own reference value is set as well as its range, so the reference stays
            // in step with the axis.
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.YRef.Value = m_yRef.Value;
            m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow.SetUpYRange(rangeBottom, rangeTop);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read-only propertry to return the RF Envelope window.
        /// </summary>
        public OrfsRfEnvelopeGraph RfEnvelopeWindow
        {
            get
            {
                // Exposes the same graph window that the update methods and range setters draw
                // into.
                return m_rfEnvelopeGraphControl.m_rfEnvelopeGraphWindow;
            }
        }

        /// <summary>
        /// Read-only propertry to return the Metrics Window.
        /// </summary>
        public OrfsSingleOffsetDisplay MetricsWindow
        {
            // Returns the control's MetricsWindow property; the update methods instead use
            // DefaultMetrics cast to OrfsSingleOffsetDisplay.
            get { return m_singleOffsetMetricsControl.MetricsWindow; }
        }

        #endregion
    }
}
