namespace Agilent.SA.Measurements.TdEvm
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Agilent.SA.ActiveRef.R17.Infrastructure.Interfaces.UIControl;
    using Agilent.SA.Application;
    using Agilent.SA.Application.Configuration;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph;
    using Agilent.SA.Graph.DrawEngine;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.TdEvm.Properties;
    using Agilent.SA.Utils;
    using Agilent.SA.Vsa.EvmXHelper;
    using Keysight.SA.Data;

    /// <summary>
    /// Captured data trace results
    /// </summary>
    [DesignerCategory("")]
    public class CapDataTraceResultControl : ResultControl
    {
        // Constants
        private static readonly double[] SlotStartTime =
            { 0, .675, .825, .950, 1.625, 2.300, 2.975, 3.650, 4.325 };
        /// <summary>
        /// Stop times pair index by index with SlotStartTime, and both tables must keep the same
        /// length of nine entries because one timeslot index reads both. Entry 1 stops at .750
        /// while entry 2 starts at .825, so consecutive slots are not always contiguous.
        /// </summary>
        private static readonly double[] SlotStopTime =
            { .675, .750, .950, 1.625, 2.300, 2.975, 3.650, 4.325, 5 };

        // Delegate for updating each trace
        private delegate void TraceUpdateDel(object sender, EventArgs e);

        // Delegate for updating scalar values
        private delegate void UpdateScalarIntDel(int val);
        private delegate void UpdateScalarDoubleDel(double val);
        private delegate void UpdateScalarDouble2Int1Del(double val, double val2, int val3);
        private delegate void UpdateScalerBoolDel(bool val);

        // Parent View
        CapTimeSumView m_parentView;
        private EvmWaveformGraph m_iqWaveformOrgGraph;
    

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private IEvmMeasurement m_parentMeas;
        private IDataDictionary m_data;
        private IEvmViewContainer m_parentDisplay;
        private EventConnectionManager m_eventConnectionMgr;
        private SAListParameter<double> m_rfEnvelopeTrace;
        private IIntParameter m_usedCaptureTime;
        private IDoubleParameter m_ifBw;
        private IDoubleParameter m_sampleInterval;
        private IBooleanParameter m_isDirty;
        private ITimeParameter m_xRefLevelRfEnv;
        private ITimeParameter m_xScalePerDivRfEnv;
        private IEnumParameter m_xRefPositionRfEnv;
        private IDoubleParameter m_yRefLevelRfEnv;
        private IRelativeAmplitudeParameter m_yScalePerDivRfEnv;
        private IEnumParameter m_yRefPositionRfEnv;
        private IEnumParameter m_analysisTimeslot;
        private IIntParameter m_analysisSubframe;
        private Agilent.Common.MemoryManager.SpannedArray<float> m_rfEnvTraceDouble;
        private IBooleanParameter m_screenAnnoOn;
        private IBooleanParameter m_traceAnnoOn;
        private IBooleanParameter m_graticuleOn;

        /// <summary>
        /// Captured data trace results constructor
        /// </summary>
        public CapDataTraceResultControl(CapTimeSumView view)
        {
            this.m_parentView = view;
            InitializeComponent();
            // The graph created in InitializeComponent becomes the default graph, so the component
            // must be built first.
            this.DefaultGraph = m_iqWaveformOrgGraph;
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">True if disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Every subscription made in InitializeEventConnectionMgr is removed here with the
                // same handler. Without this, parameter changes would keep reaching a disposed
                // control. This assumes Initialize has run, since the event manager is set only
                // there.
                this.m_parentView.TraceUpdateEvent -= this.OnResultsUpdated;
                this.m_eventConnectionMgr.Remove(this.m_ifBw, this.OnIfBwValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_sampleInterval, this.OnSampleIntervalValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_isDirty, this.DirtyMarkerValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_xRefLevelRfEnv, this.OnXScaleValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_xScalePerDivRfEnv, this.OnXScaleValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_xRefPositionRfEnv, this.OnXScaleValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_yRefLevelRfEnv, this.OnYScaleValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_yScalePerDivRfEnv, this.OnYScaleValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_yRefPositionRfEnv, this.OnYScaleValueChanged, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_screenAnnoOn, this.OnScreenAnnoUpdated, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_traceAnnoOn, this.OnTraceAnnoUpdated, "ValueChanged");
                this.m_eventConnectionMgr.Remove(this.m_graticuleOn, this.OnGraticuleUpdated, "ValueChanged");

                if (this.m_iqWaveformOrgGraph != null)
                {
                    this.m_iqWaveformOrgGraph.Dispose();
                }
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Main initialization method for the object
        /// </summary>
        /// <param name="parent">EVM Measurement</param>
        /// <param name="display">Display control for this view</param>
        public void Initialize(IEvmMeasurement parent, IEvmViewContainer display)
        {
            this.m_parentMeas = parent;
            this.m_data = this.m_parentMeas.DataDictionary;
            this.m_parentDisplay = display;
            this.m_eventConnectionMgr = ((IMeasurementViewContainer)this.m_parentDisplay).EventConnectionManager;

            // The order matters. Parameters are fetched before the graph reads them, and events
            // are attached last so that no handler fires against unset fields.
            this.InitializeParameters();
            this.InitializeGraph();
            this.InitializeEventConnectionMgr();
        }

        /// <summary>
        /// Creates and places the graphs for the view.
        /// </summary>
        private void InitializeGraph()
        {
            //IQ Waveform graph setup
            this.m_iqWaveformOrgGraph.Title = "";
            this.m_iqWaveformOrgGraph.Traces[0].Label.Name = "Capture Time Trace";
            // This must run after InitializeParameters, because it reads the scale and bandwidth
            // parameters directly.
            this.UpdateXScale(this.m_xRefLevelRfEnv.Value, this.m_xScalePerDivRfEnv.Value, (int)this.m_xRefPositionRfEnv.Value);
            this.UpdateIfBw(this.m_ifBw.Value);
            this.m_iqWaveformOrgGraph.IFFilterTypeText = string.Empty;

            // Configure the left armed area for vertical axis annotation
            this.m_iqWaveformOrgGraph.Graticule.XMarginLeft = 40;
            // One side annotation is formatted per Y division, so this depends on the graticule
            // having been built with its division count.
            for (int i = 0; i < this.m_iqWaveformOrgGraph.Graticule.YDivision; i++)
            {
                this.m_iqWaveformOrgGraph.Graticule.YSideAnnotation[i].FormatType = "F1";
            }

            // Set it up using the current settings
            this.OnXScaleValueChanged(null, new EventArgs());
            this.OnYScaleValueChanged(null, new EventArgs());
        }
        /// <summary>
        /// Limit measurement data (dictionary entries) access to this class
        /// so that the rest of the implementation doesn't have to use 
        /// the interface
        /// </summary>
        private void InitializeParameters()
        {
            // These dictionary keys must match the measurement's entry names exactly, including
            // their spelling.
            this.m_rfEnvelopeTrace = this.m_data.SafeGet<SAListParameter<double>>("Captured RF");
            this.m_usedCaptureTime = this.m_data.SafeGet<IIntParameter>("Result Length");
            this.m_ifBw = this.m_data.SafeGet<IDoubleParameter>("Actural IFBW");
            this.m_sampleInterval = this.m_data.SafeGet<IDoubleParameter>("Actural Sample Interval");
            this.m_xRefLevelRfEnv = this.m_data.SafeGet<ITimeParameter>("XScaleRefCapTimeDataTrace");
            this.m_xScalePerDivRfEnv = this.m_data.SafeGet<ITimeParameter>("XScaleDivCapTimeDataTrace");
            this.m_xRefPositionRfEnv = this.m_data.SafeGet<IEnumParameter>("XScaleRefPosCapTimeDataTrace");
            this.m_yRefLevelRfEnv = this.m_data.SafeGet<IDoubleParameter>("YScaleRefCapTimeDataTrace");
            this.m_yScalePerDivRfEnv = this.m_data.SafeGet<IRelativeAmplitudeParameter>("YScaleDivCapTimeDataTrace");
            this.m_yRefPositionRfEnv = this.m_data.SafeGet<IEnumParameter>("YScaleRefPosCapTimeDataTrace");
            this.m_analysisTimeslot = this.m_data.SafeGet<IEnumParameter>("Analysis TimeSlot");
            this.m_analysisSubframe = this.m_data.SafeGet<IIntParameter>("Analysis Subframe");

            this.m_screenAnnoOn = this.m_data.SafeGet<IBooleanParameter>("Cdp Screen Annotation On");
            this.m_traceAnnoOn = this.m_data.SafeGet<IBooleanParameter>("Cdp Trace Annotation On");
            this.m_graticuleOn = this.m_data.SafeGet<IBooleanParameter>("Cdp Graticule On");

            this.m_isDirty = this.m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            
        }

        /// <summary>
        /// Establish event connections.
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            this.m_parentView.TraceUpdateEvent += this.OnResultsUpdated;
            this.m_eventConnectionMgr.Add(this.m_ifBw, this.OnIfBwValueChanged);
            this.m_eventConnectionMgr.Add(this.m_sampleInterval, this.OnSampleIntervalValueChanged);
            this.m_eventConnectionMgr.Add(this.m_isDirty, this.DirtyMarkerValueChanged);
            this.m_eventConnectionMgr.Add(this.m_xRefLevelRfEnv, this.OnXScaleValueChanged);
            this.m_eventConnectionMgr.Add(this.m_xScalePerDivRfEnv, this.OnXScaleValueChanged);
            this.m_eventConnectionMgr.Add(this.m_xRefPositionRfEnv, this.OnXScaleValueChanged);
            this.m_eventConnectionMgr.Add(this.m_yRefLevelRfEnv, this.OnYScaleValueChanged);
            this.m_eventConnectionMgr.Add(this.m_yScalePerDivRfEnv, this.OnYScaleValueChanged);
            this.m_eventConnectionMgr.Add(this.m_yRefPositionRfEnv, this.OnYScaleValueChanged);
            this.m_eventConnectionMgr.Add(this.m_screenAnnoOn, this.OnScreenAnnoUpdated);
            this.m_eventConnectionMgr.Add(this.m_traceAnnoOn, this.OnTraceAnnoUpdated);
            this.m_eventConnectionMgr.Add(this.m_graticuleOn, this.OnGraticuleUpdated);
        }

        /// <summary>
        /// Creates the elements of the control.
        /// </summary>
        private void InitializeComponent()
        {
           
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_iqWaveformOrgGraph = new EvmWaveformGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(856, 376);
            // 
            // m_iqWaveformOrgGraph
            // 
            this.m_iqWaveformOrgGraph.AllowDrop = true;
            this.m_iqWaveformOrgGraph.AnnIsLinesTopAuto = true;
            this.m_iqWaveformOrgGraph.AnnotationOn = true;
            this.m_iqWaveformOrgGraph.AnnXColor = System.Drawing.Color.White;
            this.m_iqWaveformOrgGraph.AnnXNumberType = NumberType.Auto;
            this.m_iqWaveformOrgGraph.AnnXTitle = "";
            this.m_iqWaveformOrgGraph.AnnXVisible = false;
            this.m_iqWaveformOrgGraph.AnnXYIsForeColor = true;
            this.m_iqWaveformOrgGraph.AnnYColor = System.Drawing.Color.White;
            this.m_iqWaveformOrgGraph.AnnYNumberType = NumberType.Auto;
            this.m_iqWaveformOrgGraph.AnnYTitle = "";
            this.m_iqWaveformOrgGraph.AnnYVisible = false;
            this.m_iqWaveformOrgGraph.BackColor = System.Drawing.Color.Black;
            this.m_iqWaveformOrgGraph.BorderStyle = BorderType.Shadow;
            this.m_iqWaveformOrgGraph.DataAsStrings = new string[] {
                ""};
            this.m_iqWaveformOrgGraph.DataCount = 18;
            this.m_iqWaveformOrgGraph.DataXUnit = "";
            this.m_iqWaveformOrgGraph.DataYUnit = "";
            this.m_iqWaveformOrgGraph.DebugMask = 0;
            this.m_iqWaveformOrgGraph.DebugName = "";
            this.m_iqWaveformOrgGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_iqWaveformOrgGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqWaveformOrgGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_iqWaveformOrgGraph.DrawBarType = BarDrawType.Auto;
            this.m_iqWaveformOrgGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_iqWaveformOrgGraph.DrawGraphType = GraphDrawType.Line;
            this.m_iqWaveformOrgGraph.DrawLimit = DrawLimitType.Auto;
            this.m_iqWaveformOrgGraph.DrawLineWidth = 0F;
            this.m_iqWaveformOrgGraph.DrawPointType = PointDrawType.Auto;
            this.m_iqWaveformOrgGraph.DrawShapeSize = 180;
            this.m_iqWaveformOrgGraph.DrawShapeType = ShapeDrawType.Auto;
            this.m_iqWaveformOrgGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_iqWaveformOrgGraph.DrawSymPilotShape = StateType.A;
            this.m_iqWaveformOrgGraph.DrawSymPilotSize = 15F;
            this.m_iqWaveformOrgGraph.DrawSymStateShape = StateType.A;
            this.m_iqWaveformOrgGraph.DrawSymStateSize = 15F;
            this.m_iqWaveformOrgGraph.DrawSymType = SymbolDrawType.Auto;
            this.m_iqWaveformOrgGraph.GraticuleOn = true;
            this.m_iqWaveformOrgGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_iqWaveformOrgGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_iqWaveformOrgGraph.GridBorderLineWidth = 2F;
            this.m_iqWaveformOrgGraph.GridBorderStyle = BorderType.Shadow;
            this.m_iqWaveformOrgGraph.GridColor = System.Drawing.Color.Gray;
            this.m_iqWaveformOrgGraph.GridLineWidth = 1F;
            this.m_iqWaveformOrgGraph.GridText = new string[] {
                ""};
            this.m_iqWaveformOrgGraph.GridVisible = true;
            this.m_iqWaveformOrgGraph.GridXLineType = GridDrawType.Marker;
            this.m_iqWaveformOrgGraph.GridXMaxDecades = 10;
            this.m_iqWaveformOrgGraph.GridXTicks = ((short)(10));
            this.m_iqWaveformOrgGraph.GridYLineType = GridDrawType.Marker;
            this.m_iqWaveformOrgGraph.GridYTicks = ((short)(10));
            this.m_iqWaveformOrgGraph.IFBWText = 0;
            this.m_iqWaveformOrgGraph.IFFilterTypeText = "Gaussian";
            this.m_iqWaveformOrgGraph.IsChanged = false;
            this.m_iqWaveformOrgGraph.IsCustomerMarker = false;
            this.m_iqWaveformOrgGraph.IsKeyTranslateEnable = false;
            this.m_iqWaveformOrgGraph.IsRefreshOnChanged = true;
            this.m_iqWaveformOrgGraph.Location = new System.Drawing.Point(0, 0);
            this.m_iqWaveformOrgGraph.MkrColor = System.Drawing.Color.Red;
            this.m_iqWaveformOrgGraph.MkrIsOnDataPoint = true;
            this.m_iqWaveformOrgGraph.MkrsCount = 0;
            this.m_iqWaveformOrgGraph.MkrShape = MkrShapeType.Auto;
            this.m_iqWaveformOrgGraph.MkrsIsAnnotVisible = true;
            this.m_iqWaveformOrgGraph.MkrsIsCustom = true;
            this.m_iqWaveformOrgGraph.MkrsIsKeyEnable = true;
            this.m_iqWaveformOrgGraph.MkrsIsMouseEnable = true;
            this.m_iqWaveformOrgGraph.MkrsLineWidth = 0F;
            this.m_iqWaveformOrgGraph.MkrVisible = false;
            this.m_iqWaveformOrgGraph.Name = "m_iqWaveformOrgGraph";
            this.m_iqWaveformOrgGraph.NumHDisplayLines = 2;
            this.m_iqWaveformOrgGraph.NumOfSamplesText = "";
            this.m_iqWaveformOrgGraph.NumOfTraces = 18;
            this.m_iqWaveformOrgGraph.SclXCoordinate = XCoordType.Linear;
            this.m_iqWaveformOrgGraph.SclXDataMax = 10000000;
            this.m_iqWaveformOrgGraph.SclXDataMin = 1000000;
            this.m_iqWaveformOrgGraph.SclXStyle = XAxisType.LinearAutoRange;
            this.m_iqWaveformOrgGraph.SclYCoordinate = YCoordType.Linear;
            this.m_iqWaveformOrgGraph.SclYMax = 0;
            this.m_iqWaveformOrgGraph.SclYMin = -120;
            this.m_iqWaveformOrgGraph.SclYStyle = YAxisType.LinearAutoRange;
            this.m_iqWaveformOrgGraph.SelectedMarker = 1;
            this.m_iqWaveformOrgGraph.SelectedTrace = 1;
            this.m_iqWaveformOrgGraph.Size = new System.Drawing.Size(856, 376);
            this.m_iqWaveformOrgGraph.StartX = 0;
            this.m_iqWaveformOrgGraph.StopX = 0;
            this.m_iqWaveformOrgGraph.TabIndex = 1;
            this.m_iqWaveformOrgGraph.Text = "";
            this.m_iqWaveformOrgGraph.SampleIntervalText = 0;
            this.m_iqWaveformOrgGraph.Title = "";
            this.m_iqWaveformOrgGraph.TitleFont = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.m_iqWaveformOrgGraph.ValueFont = new System.Drawing.Font("Arial", 10F);
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.V;
            this.m_iqWaveformOrgGraph.YUnitConversion = unitConversion1;
            // 
            // CapDataTraceResultControl
            // 
            this.Controls.Add(this.m_iqWaveformOrgGraph);
            this.Name = "CapDataTraceResultControl";
            this.Size = new System.Drawing.Size(856, 376);

            // 
            // Controls layering order
            // 
            this.Controls.SetChildIndex(this.m_iqWaveformOrgGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
     
            this.ResumeLayout(false);
        }
        #region Event handler(s)
        /// <summary>
        /// This event is triggered when the IFBW changes value.
        /// </summary>
        /// <param name="sender">IFBW parameter object.</param>
        /// <param name="e">No event arguments.</param>
        private void OnIfBwValueChanged(object sender, EventArgs e)
        {
            // Parameter events may arrive off the UI thread, so each graph update is marshalled to
            // the control's thread. The value is read when the queued delegate runs, not when the
            // event was raised.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                this.UpdateIfBw(this.m_ifBw.Value);
            }));
        }

        private void OnSampleIntervalValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                this.UpdateSampleInterval(this.m_sampleInterval.Value);
            }));
        }

        /// <summary>
        /// This event is triggered when the dirty marker changes value.
        /// </summary>
        /// <param name="sender">Dirty marker parameter object.</param>
        /// <param name="e">No event arguments.</param>
        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                this.SetDirtyFlag(this.m_isDirty.Value);
            }));
        }
        /// <summary>
        /// This event is triggered when the X Scale Value changes value.
        /// </summary>
        /// <param name="sender">XScale parameter object.</param>
        /// <param name="e">No event arguments.</param>
        private void OnXScaleValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                this.UpdateXScale(this.m_xRefLevelRfEnv.Value, this.m_xScalePerDivRfEnv.Value, (int)this.m_xRefPositionRfEnv.Value);
            }));
        }

        /// <summary>
        /// This event is triggered when the Y Scale Value changes value.
        /// </summary>
        /// <param name="sender">YScale parameter object.</param>
        /// <param name="e">No event arguments.</param>
        private void OnYScaleValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                this.UpdateYScale(this.m_yRefLevelRfEnv.Value, this.m_yScalePerDivRfEnv.Value, (int)this.m_yRefPositionRfEnv.Value);
            }));
        }

        /// <summary>
        /// This event is triggered when the outputs to the parent display are updated.  It
        /// triggers an update to the view's graphs and other display elements.
        /// </summary>
        /// <param name="sender">View that changed the output dictionary.</param>
        /// <param name="e">No event arguments.</param>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // This calls the private parameterless overload that does the actual redraw on the
                // UI thread.
                this.OnResultsUpdated();
            }));
        }

        /// <summary>
        /// This event is triggered when the result control screen annotation is changed
        /// </summary>
        public void OnScreenAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                this.m_iqWaveformOrgGraph.AnnotationOn = this.m_screenAnnoOn.Value;
            }));    
        }

        /// <summary>
        /// This event is triggered when the result control trace annotation is changed
        /// </summary>
        /// <param name="sender">object that changed the value</param>
        /// <param name="e">no event arguements</param>
        public void OnTraceAnnoUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // Label visibility follows the setting for every trace, not only trace 0.
                for (int i = 0; i < this.m_iqWaveformOrgGraph.Traces.Count; i++)
                {
                    this.m_iqWaveformOrgGraph.Traces[i].Label.Visible = this.m_traceAnnoOn.Value;
                }
            }));  
        }


        /// <summary>
        /// This event is triggered when the graticule is toggled in the control
        /// </summary>
        /// <param name="sender">object that changed the value</param>
        /// <param name="e">no event arguements</param>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                this.m_iqWaveformOrgGraph.GraticuleOn = this.m_graticuleOn.Value;
            })); 
        }
        #endregion

        #region Update handler(s)
        /// <summary>
        /// Update all things that are relevant to the bandwidth.
        /// </summary>
        /// <param name="val">New value for the IFBW parameter.</param>
        private void UpdateIfBw(double val)
        {
            this.m_iqWaveformOrgGraph.IFBWText = val;
        }

        /// <summary>
        /// Update all things that are relevant to the number of samples.
        /// </summary>
        /// <param name="val">New value for the NumOfSamples parameter.</param>
        private void UpdateNumOfSamples(int val)
        {
            this.m_iqWaveformOrgGraph.NumOfSamplesText = val.ToString();
        }

        /// <summary>
        /// Update all things that are relevant to the SampleInterval.
        /// </summary>
        /// <param name="val">New value for SampleInterval</param>
        private void UpdateSampleInterval(double val)
        {
            this.m_iqWaveformOrgGraph.SampleIntervalText = val;
        }

        /// <summary>
        /// This method is responsible for checking the dirty marker bool and
        /// displaying it if it is set or not displaying it if it is not set
        /// </summary>
        /// <param name="isDirty">bool value, true if the dirty marker is set, otherwise false</param>
        private void SetDirtyFlag(bool isDirty)
        {
            if (isDirty == true)
            {
                this.m_iqWaveformOrgGraph.DirtyMarker.Visible = true;
            }
            else
            {
                this.m_iqWaveformOrgGraph.DirtyMarker.Visible = false;
            }
        }

        /// <summary>
        /// Update all things that are relevant to the X axis.
        /// </summary>
        /// <param name="refLevel">Reference level value for x axis.</param>
        /// <param name="scalePerDiv">Horizontal scale per grid value for x axis.</param>
        /// <param name="xRefPos">Reference position value for x axis.</param>
        private void UpdateXScale(double refLevel, double scalePerDiv, int xRefPos)
        {
            this.CalculateXRange(refLevel, scalePerDiv, xRefPos);
        }

        /// <summary>
        /// Update all things that are relevant to the Y axis.
        /// </summary>
        /// <param name="refLevel">Reference level value for y axis.</param>
        /// <param name="scalePerDiv">Vertical scale per grid value for y axis.</param>
        /// <param name="yRefPos">Reference position value for y axis.</param>
        private void UpdateYScale(double refLevel, double scalePerDiv, int yRefPos)
        {
            // The centre is set to the raw reference level whatever the reference position is,
            // before the range is computed.
            this.m_iqWaveformOrgGraph.YCenter.Value = refLevel;
            this.CalculateYRange(refLevel, scalePerDiv, yRefPos);
        }

        /// <summary>
        /// Converts settings parameters values into x-axis ranges.
        /// </summary>
        /// <param name="refLevel">Reference level value for x axis.</param>
        /// <param name="scalePerDiv">Horizontal scale per grid value for x axis.</param>
        /// <param name="xRefPos">Reference position value for x axis.</param>
        private void CalculateXRange(double refLevel, double scalePerDiv, int xRefPos)
        {
            double startV, stopV;

            // The reference position is 0, 5 or 10 divisions, and the span is always ten
            // divisions. For example, a reference of 1 ms at position 5 with 0.5 ms per division
            // gives a range of -1.5 ms to 3.5 ms. Any other position throws.
            switch (xRefPos)
            {
                case 0:
                    startV = refLevel;
                    stopV = refLevel + (10 * scalePerDiv);
                    break;
                case 5:
                    startV = refLevel - (5 * scalePerDiv);
                    stopV = refLevel + (5 * scalePerDiv);
                    break;
                case 10:
                    startV = refLevel - (10 * scalePerDiv);
                    stopV = refLevel;
                    break;
                default:
                    throw new Exception("No valid XRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
            }

            // The range is applied to the graph and also stored in StartX/StopX so that both hold
            // the same window.
            this.m_iqWaveformOrgGraph.SetUpXRange(startV, stopV);
            this.m_iqWaveformOrgGraph.StartX = startV;
            this.m_iqWaveformOrgGraph.StopX = stopV;
        }

        /// <summary>
        /// Converts settings parameters values into y-axis ranges.
        /// </summary>
        /// <param name="refLevel">Reference level value for y axis.</param>
        /// <param name="scalePerDiv">Vertical scale per grid value for y axis.</param>
        /// <param name="yRefPos">Reference position value for y axis.</param>
        private void CalculateYRange(double refLevel, double scalePerDiv, int yRefPos)
        {
            double bottom, top;

            // This mirrors the X layout, but the reference marks the top at 0 and the bottom at
            // 10. For example, a reference of 0 at position 0 with 10 per division gives a range
            // of -100 to 0. Any other position throws.
            switch (yRefPos)
            {
                case 0: // Top
                    top = refLevel;
                    bottom = refLevel - (10 * scalePerDiv);
                    break;
                case 5: // Center
                    top = refLevel + (5 * scalePerDiv);
                    bottom = refLevel - (5 * scalePerDiv);
                    break;
                case 10: // Bottom
                    top = refLevel + (10 * scalePerDiv);
                    bottom = refLevel;
                    break;
                default:
                    throw new Exception("No valid YRefPositionRfEnv exists in Waveform RfEnvelopeTraceResults.cs");
            }

            this.m_iqWaveformOrgGraph.SetUpYRange(bottom, top);
        }

        /// <summary>
        /// This is responsible for updating the captured data graph when the result outputs
        /// are updated.
        /// </summary>
        private void OnResultsUpdated()
        {
            // Get the actual length.  The other legnth is just the capacity of the array.
            int length = this.m_rfEnvelopeTrace.Value.Length;
            double startTimeInPts, endTimeInPts;

            try
            {
                // With fewer than two points the trace and slot lines are hidden but the sample
                // count is still shown, so an empty or single-point capture leaves the graph blank
                // rather than stale. The early return also skips the slot-time calculation.
                if (length < 2)
                {
                    this.m_iqWaveformOrgGraph.Traces[0].On = false;
                    this.m_iqWaveformOrgGraph.LineVisible = false;
                    this.UpdateNumOfSamples(length);
                    this.m_iqWaveformOrgGraph.Refresh(RefreshType.All);
                    return;
                }

                // If we have a null trace, instantiate it and update with an empty buffer.
                if (this.m_rfEnvTraceDouble == null || this.m_rfEnvTraceDouble.Length != length)
                {
                    this.m_rfEnvTraceDouble = new Agilent.Common.MemoryManager.SpannedArray<float>(length);
                }

                // Fill the trace with current values.
                for (int idx = 0; idx < length; idx++)
                {
                    this.m_rfEnvTraceDouble[idx] = (float)this.m_rfEnvelopeTrace.Value[idx];
                }
            }
            catch
            {
                // Any failure while reading or converting the capture drops the buffer so the next
                // update reallocates it. The graph is left showing whatever it last drew, and no
                // refresh happens.
                this.m_rfEnvTraceDouble = null;
                return;
            }

            // Slot bounds are table values scaled by 0.001 and offset by the subframe index times
            // 0.005. For example, subframe 2 with timeslot 3 gives a start of 0.010 + 0.000950 =
            // 0.010950 and a stop of 0.010 + 0.001625 = 0.011625. The timeslot enum value is used
            // directly as an index into both tables, so it must stay in 0..8 or the lookup throws
            // outside the try block.
            startTimeInPts = (this.m_analysisSubframe.Value * 0.005) + (SlotStartTime[(int)this.m_analysisTimeslot.Value] * 0.001);
            endTimeInPts = (this.m_analysisSubframe.Value * 0.005) + (SlotStopTime[(int)this.m_analysisTimeslot.Value] * 0.001);

            // Handle the line position controll
            this.m_iqWaveformOrgGraph.LineVisible = true;
            this.m_iqWaveformOrgGraph.SlotStartTime = startTimeInPts;
            this.m_iqWaveformOrgGraph.SlotStopTime = endTimeInPts;

            // Update the trace, make it visible to draw it
            this.m_iqWaveformOrgGraph.Traces[0].On = true;
            // The same length is passed twice because the buffer was sized exactly to the capture.
            // Time per point comes from the current sample interval, starting at zero.
            this.m_iqWaveformOrgGraph.Traces[0].Update(0, this.m_sampleInterval.Value, this.m_rfEnvTraceDouble, length, length);
            this.UpdateNumOfSamples(length);

            this.m_iqWaveformOrgGraph.Refresh(RefreshType.All);
        }

        #endregion

        #region IGatedResource members

        /// <summary>
        /// Prepare for draw
        /// </summary>
        public void PrepareResources()
        {

        }

        /// <summary>
        /// Release resource, buffers allocated for reading views
        /// </summary>
        public void ReleaseResources()
        {
            // Dropping the buffer forces OnResultsUpdated to allocate a new one on the next
            // update.
            this.m_rfEnvTraceDouble = null;
            this.m_iqWaveformOrgGraph.Traces.ReleaseResources();
        }

        #endregion
    }
}
