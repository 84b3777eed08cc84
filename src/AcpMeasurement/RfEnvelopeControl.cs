/*
 * Hosts a graph control that plots the RF envelope trace held in a shared data dictionary against
 * time and keeps its axes and annotation text in step with dictionary parameters. The constructor
 * stores the dictionary, builds the graph, looks up the parameters by name, subscribes a handler
 * to each one, and then pushes the current values into the graph once. Each handler routes its
 * work through SafeBeginInvoke, where it recomputes the Y range, the X range or a label from the
 * current parameter values. UpdateResults hands the trace to the graph while holding
 * DataObject.SyncRoot and then requests a repaint.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Graph;
using Agilent.SA.Types;
using System.Drawing;
using Xsa.Utilities;
using Agilent.CommonUtilities.Logging;
using CCL = Keysight.Ccl.Api;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.QuickMeasurements.Base;

namespace Agilent.SA.Measurements.AcpMeasurement
{   
    
    // **********************************************************************
    // ****************    CLASS RfEnvelopeControl    *************************
    // **********************************************************************
    /// <summary>
    /// Class that builds the RfEnvelopeControl.
    /// </summary>
    [DesignerCategory("")]
    public class RfEnvelopeControl : BaseGraphControl {
    #region PrivateVariables
        /// <summary>
        /// These fields are filled from the dictionary by name in InitializeDataObjects, and every
        /// handler reads them again rather than trusting the event arguments.
        /// </summary>
        private IBooleanParameter m_isDirty;
        private IFrequencyParameter m_Rbw;
        private IFrequencyParameter m_Ifbw;
        private ITimeParameter m_AcquisitionTime;
        private IDoubleParameter m_sampleInterval;
        private IAmplitudeParameter m_RefValue;
        private IRelativeAmplitudeParameter m_ScalePerDiv;
        private IEnumParameter m_RefPosition;
        private ITimeParameter m_XRefValue;
        private ITimeParameter m_XScalePerDiv;
        private IEnumParameter m_XRefPositionRfEnv;
        /// <summary>
        /// Unlike its neighbours, this parameter is created locally and kept out of customer view;
        /// XAxisChanged writes the right edge of the current X range into it.
        /// </summary>
        private ITimeParameter m_XMax;
        private SAListParameter<float> m_RfEnvelopeTrace;
        private IDataDictionary m_data;
        private IEnumParameter m_MeasMethod;
        /// <summary>
        /// Created in InitializeComponent, so no other initialisation step may run before that
        /// method.
        /// </summary>
        private IQWaveformOrgGraph m_RfEnvelopeGraph;
        
        #endregion
        private System.ComponentModel.IContainer components;

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        ///<param name="dd">parameter of type DataDictionary</param>
        public RfEnvelopeControl(IDataDictionary dd) {
            // The order matters: the dictionary is needed by InitializeDataObjects, and
            // InitializeGraph uses both the graph and the looked-up parameters.
            m_data =dd;
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }
        /// <summary>
        /// This will hold the real graph of this class 
        /// </summary>
        public IQWaveformOrgGraph Graph { get { return m_RfEnvelopeGraph;} }
        #endregion

        #region InitializeDataObjects
        private void InitializeDataObjects() {
            // The string keys must match the names under which the measurement registered its
            // parameters.
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            m_Rbw = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_Ifbw = m_data.SafeGet<IFrequencyParameter>("InfoBw");
            m_AcquisitionTime = m_data.SafeGet<ITimeParameter>("DisplayTime");
            m_sampleInterval = m_data.SafeGet<IDoubleParameter>("SampleInterval");
            m_RefValue = m_data.SafeGet<IAmplitudeParameter>("ReferenceLevel_RF");
            m_ScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("ScalePerDivision_RF");
            m_RefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition_RF");
            m_XRefValue = m_data.SafeGet<ITimeParameter>("XReferenceValue");
            m_XScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivision");
            m_XRefPositionRfEnv = m_data.SafeGet<IEnumParameter>("XRefPosition_RfEnv");
            m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>("RfEnvelopeTrace");
            // Starts with zero length; ReleaseResources shrinks it back to zero.
            m_arrayCopy = new Agilent.Common.MemoryManager.SpannedArray<float>(0);
            m_MeasMethod = m_data.SafeGet<IEnumParameter>("MeasMethod");

            // Seeded with the acquisition time as both default and value, so before any X change
            // it equals the full time span; with the format string, a value of 0.0012 displays as
            // "0.0012s".
            m_XMax = new TimeParameter();
            ((IScpiFactoryObject)m_XMax).CustomerVisible = false;
            ((IParameter<double>)m_XMax).DefaultValue = ((IParameter<double>)m_AcquisitionTime).Value;
            ((IDataObject)m_XMax).FormatString = "{0:F4}s";
            ((IParameter<double>)m_XMax).Value = ((IParameter<double>)m_AcquisitionTime).Value;
        }
        #endregion

        #region InitializeEventConnectionMgr
        private void InitializeEventConnectionMgr()
        {
            // Subscriptions last for the life of the control, not just between ConnectEvents and
            // DisconnectEvents, which only prepare and release resources.
            EventConnectionManager.Add( m_isDirty      , this.DirtyMarkerChanged );
            EventConnectionManager.Add(m_Rbw, this.RBWChanged);
            EventConnectionManager.Add( m_AcquisitionTime   , this.AcquisitionTimeChanged);
            EventConnectionManager.Add(m_sampleInterval, this.SampleIntervalChanged);
            EventConnectionManager.Add(m_RefValue, this.RefValueChanged);
            EventConnectionManager.Add(m_ScalePerDiv, this.ScalePerDivChanged);
            EventConnectionManager.Add(m_RefPosition, this.RefPositionChanged);
            EventConnectionManager.Add(m_XRefValue, this.XRefValueChanged);
            EventConnectionManager.Add(m_XScalePerDiv, this.XScalePerDivChanged);
            EventConnectionManager.Add(m_XRefPositionRfEnv, this.XRefPositionChanged);
            EventConnectionManager.Add(m_MeasMethod, this.MeasMethodChanged);
            // The IFBW parameter shares MeasMethodChanged because the annotation shows the IFBW
            // whenever the method is not RawIQ; the handler ignores its sender.
            EventConnectionManager.Add(m_Ifbw, this.MeasMethodChanged);            
        }

        #endregion

        #region InitializeGraph
        /// <summary>
        /// This method initializes the rfEnvelopeGraph
        /// </summary>
        public override void InitializeGraph()
        {
            // Sets the Y range first, and the X range below starts at zero and spans the full
            // acquisition time.
            YAxisChanged();
            m_RfEnvelopeGraph.StartX = 0;
            double timeval = ((IParameter<double>)m_AcquisitionTime).Value;
            m_RfEnvelopeGraph.StopX = timeval;
            m_RfEnvelopeGraph.SetUpXRange(0, timeval);
            m_RfEnvelopeGraph.IFBWName = "Res BW";
            // These direct calls pass EventArgs.Empty, and because each handler routes its work
            // through SafeBeginInvoke, the graph may only change after this method returns.
            this.AcquisitionTimeChanged(m_AcquisitionTime, EventArgs.Empty);
            this.SampleIntervalChanged(m_sampleInterval, EventArgs.Empty);
            this.RBWChanged(m_Rbw, EventArgs.Empty);
            // RBWChanged writes the Rbw into IFBWText only for RawIQ, and this call sets it to
            // the Ifbw when the method is not RawIQ. Keep this call after RBWChanged.
            this.MeasMethodChanged(m_MeasMethod, EventArgs.Empty);
            // Repeats the previous update, since MeasMethodChanged reads both parameters itself
            // whatever the sender.
            this.MeasMethodChanged(m_Ifbw, EventArgs.Empty);
            this.DirtyMarkerChanged(m_isDirty, EventArgs.Empty);
        }
        #endregion

        #region ConnectEvents
        /// <summary>
        /// This method connects input events.
        /// </summary>
        public void ConnectEvents() {
            // Event wiring happens in the constructor; this only calls PrepareResources.
            PrepareResources();
        }
        #endregion

        #region DisconnectEvents
        /// <summary>
        /// This method disconnects all input events.
        /// </summary>  
        public void DisconnectEvents() {
            // Handlers stay subscribed after this call; only resources are released.
            ReleaseResources();
        }
        #endregion

        #region UpdateResults()
        /// <summary>
        /// Update the RfEnvelopeGraphControl with our data.
        /// </summary>
        public override void UpdateResults()
        {
            //Drawing happens a lot because of how sweep time works; 
            // need a lock to make sure datalist does not change while reading it 
            // and drawing the graph
            lock( DataObject.SyncRoot ) {
                // The trace is read and passed to the graph inside the lock, so a writer holding
                // the same SyncRoot cannot replace it halfway.
                UpdateGraph();
            }
            // Invalidate runs after the lock is released, so the lock is not held while the
            // repaint request is made.
            m_RfEnvelopeGraph.Invalidate(false);

        }

        #endregion

        #region Update graph
        /// <summary>
        /// Update the graph
        /// </summary>
        private void UpdateGraph()
        {
            // Both count arguments get the full array length, so the whole trace is passed in one
            // call, and an empty trace passes length 0.
            int traceLength = m_RfEnvelopeTrace.Value.Length;
            //calculate the time axis
            double interval = ((IParameter<double>)m_sampleInterval).Value;

            m_RfEnvelopeGraph.Traces[0].Update(0, interval, m_RfEnvelopeTrace.Value, traceLength, traceLength);
        }
        #endregion

        #region YAxisChanged
        /// <summary>
        /// Ten divisions span the screen, and the reference value lands at the top, the middle or
        /// the bottom. For example, with a reference of -10 and 10 per division: Top gives -110 to
        /// -10, Center gives -60 to 40, and Bottom gives -10 to 90. Unknown positions fall back to
        /// Top.
        /// </summary>
        private void YAxisChanged()
        {
            double maxY, minY, tempMax;
            double scalePerDivision = ((IParameter<double>)m_ScalePerDiv).Value;
            YRefPosition refPos = (YRefPosition)(object)((IDataObject)m_RefPosition).Value;
            switch (refPos)
            {
                case YRefPosition.Top:
                    tempMax = ((IParameter<double>)m_RefValue).Value;
                    break;
                case YRefPosition.Center:
                    tempMax = ((IParameter<double>)m_RefValue).Value + (scalePerDivision * 5);
                    break;
                case YRefPosition.Bottom:
                    tempMax = ((IParameter<double>)m_RefValue).Value + (scalePerDivision * 10);
                    break;
                default:
                    tempMax = ((IParameter<double>)m_RefValue).Value;
                    break;
            }
            maxY = tempMax;
            minY = tempMax - (scalePerDivision * 10);
            m_RfEnvelopeGraph.SetUpYRange(minY, maxY);
            // Both markers get the raw reference value whatever the reference position.
            m_RfEnvelopeGraph.YRef.Value = ((IParameter<double>)m_RefValue).Value;
            m_RfEnvelopeGraph.YCenter.Value = ((IParameter<double>)m_RefValue).Value; 
        }
        #endregion

        #region X Axis Changed
        /// <summary>
        /// Method used when the xAxis is changed.
        /// </summary>
        private void XAxisChanged()
        {
            // Position codes 0, 1 and 2 put the X reference at the left edge, the centre or the
            // right edge of ten divisions, and any other code throws. For example, a reference of
            // 1 ms with 0.1 ms per division at centre gives 0.5 ms to 1.5 ms.
            double minX, maxX, tempMax;
            double scalePerDivision = ((IParameter<double>)m_XScalePerDiv).Value;

            tempMax = ((IParameter<double>)m_XRefValue).Value;
            switch ((int)(object)((IDataObject)m_XRefPositionRfEnv).Value)
            {
                    case 0: // left
                    minX = tempMax;
                    maxX = tempMax + (scalePerDivision * 10);
                    break;
                    case 1: // center
                    minX = tempMax - (scalePerDivision * 5);
                    maxX = tempMax + (scalePerDivision * 5);
                    break;
                    case 2: // right
                    minX = tempMax - (scalePerDivision * 10);
                    maxX = tempMax;
                    break;
                    default:
                    throw new Exception("No valid XRefPositionRfEnv exists in CWlanRfEnvelopeGraphControl.cs");
            }
            ((IParameter<double>)m_XMax).Value = maxX;
            // The range, StartX and StopX must all be set together; otherwise the drawn axis and
            // the marker search limits disagree.
            m_RfEnvelopeGraph.SetUpXRange(minX,maxX);
            // this are used by the marker search
            m_RfEnvelopeGraph.StartX = minX;
            m_RfEnvelopeGraph.StopX = maxX;
        }
        #endregion

        #region ParamChanged Events

        /// <summary>
        /// The X scale is reset to a tenth of the acquisition time; for example, 2 ms gives 0.2 ms
        /// per division, so ten divisions cover it exactly. Writing XScalePerDiv can fire
        /// XScalePerDivChanged, whose XAxisChanged would replace the 0-to-time range set here with
        /// one built from the X reference value and position.
        /// </summary>
        private void AcquisitionTimeChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                ((IParameter<double>)m_XScalePerDiv).Value = ((IParameter<double>)m_AcquisitionTime).Value / 10.0;
                this.m_RfEnvelopeGraph.StartX = 0;
                this.m_RfEnvelopeGraph.StopX = ((IParameter<double>)this.m_AcquisitionTime).Value;
                this.m_RfEnvelopeGraph.SetUpXRange(0, ((IParameter<double>)m_AcquisitionTime).Value);
            });

        }

        private void SampleIntervalChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Shows the raw sample interval value in the annotation and does not change the
                // plotted trace.
                m_RfEnvelopeGraph.SampleIntervalText = ((IParameter<double>)m_sampleInterval).Value;
            });
        }

        private void RBWChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // For methods other than RawIQ, the RBW is ignored here and MeasMethodChanged
                // shows the IFBW instead.
                if ((BluetoothEnums.MeasureMethod)(object)((IDataObject)m_MeasMethod).Value == BluetoothEnums.MeasureMethod.RawIQ)
                    m_RfEnvelopeGraph.IFBWText = ((IParameter<double>)m_Rbw).Value;
            });
        }

        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Marker visibility simply mirrors the boolean.
                m_RfEnvelopeGraph.DirtyMarker.Visible = ((IParameter<bool>)m_isDirty).Value;
            });
        }

        private void ScalePerDivChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // Each of the three Y handlers recomputes the whole range from scale, reference
                // value and position, so their order does not matter.
                YAxisChanged();
            });
        }

        private void RefValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                YAxisChanged();
            });
        }

        private void RefPositionChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                YAxisChanged();
            });
        }

        private void XScalePerDivChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // An unknown X reference position makes XAxisChanged throw inside this deferred
                // delegate rather than in the caller.
                XAxisChanged();
            });
        }

        private void XRefValueChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                XAxisChanged();
            });
        }

        private void XRefPositionChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                XAxisChanged();
            });
        }
        private void MeasMethodChanged(object sender, EventArgs e)
        {
            Agilent.SA.Utils.ControlsHelper.SafeBeginInvoke(this, delegate()
            {
                // The label and the value switch together, so the annotation never pairs the RBW
                // name with the IFBW value.
                if ((BluetoothEnums.MeasureMethod)(object)((IDataObject)m_MeasMethod).Value == BluetoothEnums.MeasureMethod.RawIQ)
                {
                    m_RfEnvelopeGraph.IFBWName = "Res BW";
                    m_RfEnvelopeGraph.IFBWText = ((IParameter<double>)m_Rbw).Value;
                }
                else
                {
                    m_RfEnvelopeGraph.IFBWName = "Digital IFBW";
                    m_RfEnvelopeGraph.IFBWText = ((IParameter<double>)m_Ifbw).Value;
                }
            });
        }

        #endregion ParamChanged Events

        #region ReleaseResources()
        /// <summary>
        /// This function releases resources like memory, ports, and Meas READ
        /// data access.
        /// </summary>
        public override void ReleaseResources()
        {
            // Drops the buffer to zero length and lets the graph traces free theirs.
            m_arrayCopy.Resize(0);
            m_RfEnvelopeGraph.Traces.ReleaseResources();
            
            //Don't call the base class or the acquisition will get aborted.
        }
        #endregion

        #region Cleanup resources
        /// <summary>
        /// This method cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// True if managed resources should be disposed. False otherwise.
        /// </param>
        protected override void Dispose(bool disposing) {
            // The base dispose runs in every case, including when disposing is false.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Cleanup resources

        #region Initialize component
        /// <summary>
        /// Designer generated method. It sets up the graph and adds it
        /// to the control.
        /// </summary>
        private void InitializeComponent() 
        {
            UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_RfEnvelopeGraph = new Agilent.SA.Graph.IQWaveformOrgGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(837, 396);
            // 
            // m_RfEnvelopeGraph
            // 
            this.m_RfEnvelopeGraph.AllowDrop = true;
            this.m_RfEnvelopeGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeGraph.AnnotationOn = true;
            this.m_RfEnvelopeGraph.AnnXColor = System.Drawing.Color.White;
            this.m_RfEnvelopeGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Linear;
            this.m_RfEnvelopeGraph.AnnXTitle = "";
            this.m_RfEnvelopeGraph.AnnXVisible = false;
            this.m_RfEnvelopeGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeGraph.AnnYColor = System.Drawing.Color.White;
            this.m_RfEnvelopeGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Linear;
            this.m_RfEnvelopeGraph.AnnYTitle = "";
            this.m_RfEnvelopeGraph.AnnYVisible = false;
            this.m_RfEnvelopeGraph.BackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Outset;
            this.m_RfEnvelopeGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeGraph.DataCount = 18;
            this.m_RfEnvelopeGraph.DataXUnit = "";
            this.m_RfEnvelopeGraph.DataYUnit = "";
            this.m_RfEnvelopeGraph.DebugMask = 0;
            this.m_RfEnvelopeGraph.DebugName = "";
            this.m_RfEnvelopeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeGraph.DrawAltColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.SingleBar;
            this.m_RfEnvelopeGraph.DrawColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.m_RfEnvelopeGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Lines;
            this.m_RfEnvelopeGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.SingleLine;
            this.m_RfEnvelopeGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Dot;
            this.m_RfEnvelopeGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.DrawShapeCircle;
            this.m_RfEnvelopeGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_RfEnvelopeGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Point;
            this.m_RfEnvelopeGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Point;
            this.m_RfEnvelopeGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Point;
            this.m_RfEnvelopeGraph.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RfEnvelopeGraph.ForeColor = System.Drawing.Color.White;
            this.m_RfEnvelopeGraph.GraticuleOn = true;
            this.m_RfEnvelopeGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_RfEnvelopeGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Outset;
            this.m_RfEnvelopeGraph.GridColor = System.Drawing.Color.Gray;
            this.m_RfEnvelopeGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeGraph.GridVisible = true;
            this.m_RfEnvelopeGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DrawFull;
            this.m_RfEnvelopeGraph.GridXMaxDecades = 10;
            this.m_RfEnvelopeGraph.GridXTicks = 10;
            this.m_RfEnvelopeGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.DrawFull;
            this.m_RfEnvelopeGraph.GridYTicks = 10;
            this.m_RfEnvelopeGraph.IFBWText = 0;
            this.m_RfEnvelopeGraph.IFFilterTypeText = "";
            this.m_RfEnvelopeGraph.IsChanged = false;
            this.m_RfEnvelopeGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeGraph.MkrColor = System.Drawing.Color.Red;
            this.m_RfEnvelopeGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeGraph.MkrsCount = 0;
            this.m_RfEnvelopeGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.TriangleDown;
            this.m_RfEnvelopeGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeGraph.MkrVisible = false;
            this.m_RfEnvelopeGraph.Name = "m_RfEnvelopeGraph";
            this.m_RfEnvelopeGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeGraph.NumOfSamplesText = "";
            this.m_RfEnvelopeGraph.NumOfTraces = 18;
            this.m_RfEnvelopeGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_RfEnvelopeGraph.SclXDataMax = 10000000;
            this.m_RfEnvelopeGraph.SclXDataMin = 1000000;
            this.m_RfEnvelopeGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.NormalXAxis;
            this.m_RfEnvelopeGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_RfEnvelopeGraph.SclYMax = 0D;
            this.m_RfEnvelopeGraph.SclYMin = -120D;
            this.m_RfEnvelopeGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.NormalYAxis;
            this.m_RfEnvelopeGraph.SelectedMarker = ((short)(1));
            this.m_RfEnvelopeGraph.SelectedTrace = ((short)(1));
            this.m_RfEnvelopeGraph.Size = new System.Drawing.Size(837, 396);
            this.m_RfEnvelopeGraph.StartX = 0D;
            this.m_RfEnvelopeGraph.StopX = 0D;
            this.m_RfEnvelopeGraph.TabIndex = 1;
            this.m_RfEnvelopeGraph.SampleIntervalText = 0;
            this.m_RfEnvelopeGraph.Title = "RF Envelope";
            this.m_RfEnvelopeGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_RfEnvelopeGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dB;
            this.m_RfEnvelopeGraph.YUnitConversion = unitConversion1;
            // 
            // RfEnvelopeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_RfEnvelopeGraph);
            this.Name = "RfEnvelopeControl";
            this.Size = new System.Drawing.Size(837, 396);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_RfEnvelopeGraph, 0);
            this.ResumeLayout(false);

        } // InitializeComponent
        #endregion Initialize component
    }
    
}
