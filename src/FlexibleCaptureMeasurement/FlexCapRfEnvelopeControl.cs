/*
 * Shows Flexible Capture RF envelope results as a time-domain graph with up to three traces: the
 * live envelope, max hold and min hold. The constructor reads the display parameters from the data
 * dictionary, subscribes to their change events and sets up the graph. UpdateResults copies the
 * sample count, sample interval and info bandwidth from the result manager into fields. It then
 * redraws the traces from the manager's buffers, locking each buffer while it is read. UpdateGraph
 * later shows those cached values as annotation text. Changes to reference value, scale or
 * reference position all go through YAxisChanged, which rebuilds the ten-division Y range.
 */
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using Agilent.SA.Application;
    using Agilent.SA.Data;
    using Agilent.SA.Graph;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using BaseColor = Xsa.Presentation.BaseColor;
    using Keysight.SA.Data;
    using IDataObject = Keysight.SA.Data.IDataObject;

    /// <summary>
    /// The Flexible Capture measurement graph display for RF Envelope results.
    /// </summary>
    [DesignerCategory("")]
    public class FlexCapRfEnvelopeControl : FlexCapBaseGraphControl
    {
        /// <summary>
        /// Actual IQ Pair number
        /// </summary>
        private int m_IQPairNumber = 0;

        /// <summary>
        /// Actual Sample Interval
        /// </summary>
        private double m_ActualSampleInterval = 0;

        /// <summary>
        /// Actual Info Bandwidth
        /// </summary>
        private double m_ActualInfoBandWidth = 0;

        /// <summary>
        /// FlexibleCaptureMeasurement
        /// </summary>
        private FlexibleCaptureMeasurement m_Meas;

        /// <summary>
        /// Dirty Marker
        /// </summary>
        protected IBooleanParameter m_dirtyMarker;

        /// <summary>
        /// YRefValue
        /// </summary>
        protected IAmplitudeParameter m_yRefValue;

        /// <summary>
        /// YScalePerDiv
        /// </summary>
        protected IRelativeAmplitudeParameter m_yScalePerDiv;

        /// <summary>
        /// Y Ref Position
        /// </summary>
        protected IEnumParameter m_yRefPosition;

        /// <summary>
        /// MaxHold Trace State
        /// </summary>
        protected IBooleanParameter m_MaxHoldState;

        /// <summary>
        /// MinHold Trace State
        /// </summary>
        protected IBooleanParameter m_MinHoldState;

        /// <summary>
        /// Result Manager that deals with receiving trace data.
        /// </summary>
        private FlexCapRFEnvelopeResultManager m_ResultManager;

        /// <summary>
        /// Field for the UI RFEnvelope Result Manager
        /// </summary>
        public FlexCapRFEnvelopeResultManager ResultManager
        {
            // Returns whatever was last assigned; the control never creates a manager itself.
            get
            {
                return m_ResultManager;
            }

            // Must be assigned before UpdateResults or the hold-state handlers run, since they
            // dereference the manager without a null check.
            set
            {
                m_ResultManager = value;
            }
        }

        /// <summary>
        /// Field for the RFEnvelope Graph in Flexible Capture Control
        /// </summary>
        public Agilent.SA.Graph.FlexCapRFEnvelopeGraph RFEnvelopeGraph
        { 
            // Exposes the same graph that InitializeComponent builds and the constructor makes the
            // default graph.
            get { return this.m_RfEnvelopeGraph; } 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlexCapRfEnvelopeControl"/> class.
        /// </summary>
        /// <param name="theMeas">The measurement this control will interface with.</param>
        public FlexCapRfEnvelopeControl(Agilent.SA.Application.IMeasurement theMeas) : base(theMeas.DataDictionary)
        {
            // Creates m_RfEnvelopeGraph, which every later step in the constructor uses.
            InitializeComponent();
            // Must run before InitializeEventConnectionMgr, which subscribes to the parameters
            // fetched here.
            InitializeDataObjects();                                   
            // Subscribes four handlers: dirty marker, scale per division, reference value and
            // reference position.
            InitializeEventConnectionMgr();

            // The as cast leaves m_Meas null when the measurement is of another type, with no
            // error raised.
            m_Meas = theMeas as FlexibleCaptureMeasurement;
            // Cuts the graph to three traces, down from the four set in InitializeComponent. The
            // cached fields are still zero here, so the X axis starts as 0 to 0.
            InitializeGraph();

            // Lets the graticule convert Y axis units on its own, using the dBm, 50 ohm unit
            // conversion set in InitializeComponent.
            this.m_RfEnvelopeGraph.Graticule.AutoYAxisUnitConversion = true;

            // Registers this graph as the default graph with the base control.
            this.DefaultGraph = this.m_RfEnvelopeGraph;                            
        }

        /// <summary>
        /// Get data from the data library
        /// </summary>
        private void InitializeDataObjects()
        {
            // Each parameter is looked up by its exact string key in the dictionary passed to the
            // base constructor.
            m_dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");         
            m_yRefValue = m_data.SafeGet<IAmplitudeParameter>("YRefValue");            
            m_yScalePerDiv = m_data.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            m_yRefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition");
            // The two hold states are read whenever the hold traces are drawn, but no change
            // handler is registered for them here.
            m_MaxHoldState = m_data.SafeGet<IBooleanParameter>("RF Env MaxHoldState");
            m_MinHoldState = m_data.SafeGet<IBooleanParameter>("RF Env MinHoldState");
        }

        /// <summary>
        /// Prepare the event connection manager
        /// </summary>
        private void InitializeEventConnectionMgr()
        {
            // The manager links each parameter's change event to its handler. These four handlers
            // are the only subscriptions made in the constructor.
            EventConnectionManager.Add(m_dirtyMarker, new EventHandler(OnDirtyMarkerChanged));
            EventConnectionManager.Add(m_yScalePerDiv, new EventHandler(OnScalePerDivChanged));
            EventConnectionManager.Add(m_yRefValue, new EventHandler(OnRefValueChanged));
            EventConnectionManager.Add(m_yRefPosition, new EventHandler(OnRefPositionChanged));
        }

        /// <summary>
        /// Initialize the RF Envelope Graph (with 3 traces) and update X Axis.
        /// </summary>
        public override void InitializeGraph()
        {
            // Trace index 0 is the live envelope, 1 is max hold and 2 is min hold, as the Draw
            // methods use them.
            this.m_RfEnvelopeGraph.NumOfTraces = 3;
            // Makes the X axis match the cached sample count and interval.
            this.UpdateXAxis();
        }

        /// <summary>
        /// Release the managed resources
        /// </summary>
        /// <param name="disposing">Determine if we should go ahead with disposing</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on an explicit dispose, not during
            // finalization.
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Release the resources
        /// </summary>
        public override void ReleaseResources()
        {
            // Releases only the traces' resources. The graph itself and the event subscriptions
            // are left in place.
            this.m_RfEnvelopeGraph.Traces.ReleaseResources();
        }

        /// <summary>
        /// Prepare the resources
        /// </summary>
        public void ConnectEvents() 
        {
            // ConnectEvents does no event wiring itself; it only calls PrepareResources.
            PrepareResources();        
        }

        /// <summary>
        /// Release Resources
        /// </summary>
        public void DisconnectEvents()
        {
            // Matches ConnectEvents by releasing trace resources only.
            ReleaseResources();
        }

        /// <summary>
        /// Update Results
        /// </summary>
        public override void UpdateResults()
        {
            // The result manager supplies these three values. They drive the X range, the trace
            // point counts and the info text.
            m_IQPairNumber = m_ResultManager.NumOfIQPairs;

            m_ActualInfoBandWidth  = m_ResultManager.ActualInfoBw;

            m_ActualSampleInterval = m_ResultManager.ActualSampleInterval;

            // The X axis is updated before drawing so each trace is drawn against the new time
            // span.
            this.UpdateXAxis();

            this.DrawTrace();
            // Each hold trace draws only when its state parameter is true and there is at least
            // one sample.
            this.DrawMaxHoldTrace();
            this.DrawMinHoldTrace();

            // Clears the manager's flag after all three traces have been drawn.
            m_ResultManager.ResultsUpdated = false;
        }

        /// <summary>
        /// Update the parameters Graph.
        /// </summary>
        public override void UpdateGraph()
        { 
            // Shows the values cached by the last UpdateResults; it does not read the result
            // manager itself.
            this.UpdateRFEnvelopeInfo(); 
            // Invalidate(false) repaints the graph control but not its child controls.
            this.m_RfEnvelopeGraph.Invalidate(false);   
        }

        /// <summary>
        /// Update RF Envelope Info: Info Bandwidth, Number Of Samples and Time Per Sample.
        /// </summary>
        private void UpdateRFEnvelopeInfo()
        {
            // Draw Info BW and Time Per Sample Text
            m_RfEnvelopeGraph.IFBWText = m_ActualInfoBandWidth;

            // The integer sample count is passed to a property that InitializeComponent sets with
            // a double (0D).
            m_RfEnvelopeGraph.NumOfSamplesText = m_IQPairNumber;

            // Shown as the time per sample; it is the same interval used as the X step.
            m_RfEnvelopeGraph.TimePerSampleText = m_ActualSampleInterval;                         
        }
        
        /// <summary>
        /// Draw RF Envelope Traces
        /// </summary>
        private void DrawTrace()
        {
            // With zero samples the trace is switched off instead of being updated with an empty
            // buffer.
            if (m_IQPairNumber > 0)
            {
                m_RfEnvelopeGraph.Traces[0].On = true;

                // Locking the buffer's SyncRoot stops the manager from writing to it while Update
                // reads it.
                lock (m_ResultManager.RFEnvelopeTrace.SyncRoot)
                {
                    // Arguments: start X is 0 and the X step is the sample interval. The sample
                    // count is given both as the data length and as the number of points to draw.
                    m_RfEnvelopeGraph.Traces[0].Update(0, m_ActualSampleInterval, m_ResultManager.RFEnvelopeTrace,
                                        m_IQPairNumber, m_IQPairNumber);
                }
            }
            else
            {
                m_RfEnvelopeGraph.Traces[0].On = false;
            }
        }

        /// <summary>
        /// Draw RF Envelope MaxHold Traces
        /// </summary>
        private void DrawMaxHoldTrace()
        {
            // A true hold state with no samples still turns this trace off.
            if ((m_MaxHoldState.Value == true) && (m_IQPairNumber > 0))
            {
                m_RfEnvelopeGraph.Traces[1].On = true;

                // Locks the max hold buffer's own SyncRoot, not the live envelope's lock.
                lock (m_ResultManager.MaxHoldTrace.SyncRoot)
                {
                    m_RfEnvelopeGraph.Traces[1].Update(0, m_ActualSampleInterval, m_ResultManager.MaxHoldTrace,
                                        m_IQPairNumber, m_IQPairNumber);
                }                                
            }
            else
            {
                m_RfEnvelopeGraph.Traces[1].On = false;
            }            
        }

        /// <summary>
        /// Draw RF Envelope MinHold Traces
        /// </summary>
        private void DrawMinHoldTrace()
        {
            if ((m_MinHoldState.Value == true) && (m_IQPairNumber > 0))
            {
                m_RfEnvelopeGraph.Traces[2].On = true;

                // Locks the min hold buffer's own SyncRoot, in the same way as the other two
                // traces.
                lock (m_ResultManager.MinHoldTrace.SyncRoot)
                {
                    m_RfEnvelopeGraph.Traces[2].Update(0, m_ActualSampleInterval, m_ResultManager.MinHoldTrace,
                                        m_IQPairNumber, m_IQPairNumber);
                }
            }
            else
            {
                m_RfEnvelopeGraph.Traces[2].On = false;
            }           
        }

        /// <summary>
        /// Activate the control; called when the measurement is set to the screen or when the mode is selected.
        /// </summary>
        protected override void Activate()
        {
            // Calls the handlers directly with the current values, so a newly shown control
            // matches the parameters without waiting for a change event.
            this.UpdateXAxis();
            // The handlers ignore sender and arguments, so passing EventArgs.Empty or null has the
            // same effect.
            OnDirtyMarkerChanged(this, EventArgs.Empty);
            OnScalePerDivChanged(this, null);
            OnRefValueChanged(this, null);
            OnRefPositionChanged(this, null);
        }

        /// <summary>
        /// Update X Axis.
        /// </summary>
        private void UpdateXAxis()
        {
            // The X axis always starts at zero and spans the whole capture.
            m_RfEnvelopeGraph.StartX = 0;

            // Example: an interval of 1e-6 times 1000 samples gives a span of 1e-3. If either
            // value is zero the span collapses to 0.
            double dRange = m_ActualSampleInterval * m_IQPairNumber;

            m_RfEnvelopeGraph.StopX = dRange;

            // Sets the range explicitly as well as StartX and StopX so the graph's X scale uses
            // the new span.
            m_RfEnvelopeGraph.SetUpXRange(0, dRange);
        }

        /// <summary>
        /// Change Y Axis for RFEnvelope Graph
        /// </summary>
        private void YAxisChanged()
        {
            // Update display graph.
            double uppderRange;
            // The graph has ten vertical divisions. The reference value sits at the top, center or
            // bottom edge, and the other edge is ten divisions away.
            double lowerRange;
            // Example for the cases below, with reference -10 and 10 per division: Top gives -110
            // to -10, Center gives -60 to 40, and Bottom gives -10 to 90.
            double scalePerDiv = m_yScalePerDiv.Value;

            // The enum value is cast to YRefPosition and then to int so it can be compared with
            // the int case labels.
            switch ((int)(YRefPosition)((IDataObject)m_yRefPosition).Value)
            {
                case (int)YRefPosition.Top:
                    uppderRange = this.m_yRefValue.Value;
                    lowerRange = m_yRefValue.Value - scalePerDiv * 10;
                    break;
                case (int)YRefPosition.Center:
                    uppderRange = this.m_yRefValue.Value + scalePerDiv * 5;
                    lowerRange = m_yRefValue.Value - scalePerDiv * 5;
                    break;
                case (int)YRefPosition.Bottom:
                    uppderRange = this.m_yRefValue.Value + scalePerDiv * 10;
                    lowerRange = this.m_yRefValue.Value;
                    break;
                default:
                    // Any other reference position throws a plain Exception. The range is left
                    // unchanged and no refresh happens.
                    throw new Exception("No valid YRefPositionRfEnv exists in FlexCapRfEnvelopeControl.cs");
            }

            // Lower bound first, then upper bound.
            this.m_RfEnvelopeGraph.SetUpYRange(lowerRange, uppderRange);

            // Keeps the graph's reference marker value equal to the parameter, whatever the
            // position.
            this.m_RfEnvelopeGraph.YRef.Value = m_yRefValue.Value;
            // Requests a background refresh, so the graticule redraws with the new scale.
            m_RfEnvelopeGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.BACKGROUND);
        }

        /// <summary>
        /// Update the Dirty marker property based on the sender
        /// </summary>
        /// <param name="sender">Sender for the event</param>
        /// <param name="e">the Arguments</param>
        private void OnDirtyMarkerChanged(object sender, EventArgs e)
        {
            // All graph changes in these handlers go through SafeBeginInvoke instead of running
            // inline on the thread that raised the event.
            this.SafeBeginInvoke(() =>
            {
                // Checks for null because SafeGet may have returned nothing for the dirty marker.
                // The three Y axis handlers do no such check on their parameters.
                if (m_dirtyMarker != null)
                {
                    // The graph's dirty marker is shown exactly when the parameter is true.
                    this.m_RfEnvelopeGraph.DirtyMarker.Visible = m_dirtyMarker.Value;
                    this.m_RfEnvelopeGraph.Invalidate(false);
                }
            });
        }

        /// <summary>
        /// Changes the Scale Per Division on the Graph according to the user input.
        /// </summary>
        /// <param name="sender">Sender for the event</param>
        /// <param name="e">the Arguments</param>
        private void OnScalePerDivChanged(object sender, EventArgs e)
        {
            // Scale, reference value and reference position changes all recompute both Y limits,
            // because each limit depends on all three.
            this.SafeBeginInvoke(() =>
            { 
                YAxisChanged();                                                
            });
        }

        /// <summary>
        /// Changes the amplitude of the RefValue according to the user input.
        /// </summary>
        /// <param name="sender">Sender for the event</param>
        /// <param name="e">the Arguments</param>
        private void OnRefValueChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {  
                YAxisChanged();                                               
            });
        }

        /// <summary>
        /// Changes the Reference Position on the Graph according to the user input.
        /// </summary>
        /// <param name="sender">Sender for the event</param>
        /// <param name="e">the Arguments</param>
        private void OnRefPositionChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
    {
        YAxisChanged();
    });
        }

        /// <summary>
        /// OnMaxHold State Changed
        /// </summary>
        /// <param name="sender">the Sender</param>
        /// <param name="e">the Arguments</param>
        [SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers", Justification = "This is an event callback")]
        private void OnMaxHoldStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // Takes the result manager's sync lock so that manager updates cannot run during
                // the redraw. The buffer's own SyncRoot is still locked inside DrawMaxHoldTrace.
                lock (m_ResultManager.ResultManagerSync)
                {
                    this.DrawMaxHoldTrace();
                }
            });
        }

        /// <summary>
        /// OnMinHold State Changed
        /// </summary>
        /// <param name="sender">the Sender</param>
        /// <param name="e">the Arguments</param>
        [SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers", Justification = "This is an event callback")]
        private void OnMinHoldStateChanged(object sender, EventArgs e)
        {
            this.SafeBeginInvoke(() =>
            {
                // Takes the same manager lock as the max hold handler before redrawing the min
                // hold trace.
                lock (m_ResultManager.ResultManagerSync)
                {
                    this.DrawMinHoldTrace();
                }
            });
        }

        /// <summary>
        /// The components needed for this control
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Field for the Graph Control for RF Envelope
        /// </summary>
        private Agilent.SA.Graph.FlexCapRFEnvelopeGraph m_RfEnvelopeGraph;

        /// <summary>
        /// Initialize the Graphs
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_RfEnvelopeGraph = new Agilent.SA.Graph.FlexCapRFEnvelopeGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(837, 498);
            // 
            // m_RfEnvelopeGraph
            // 
            this.m_RfEnvelopeGraph.AllowDrop = true;
            this.m_RfEnvelopeGraph.AnnIsLinesTopAuto = true;
            this.m_RfEnvelopeGraph.AnnotationOn = true;
            this.m_RfEnvelopeGraph.AnnXColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_RfEnvelopeGraph.AnnXNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.SCIENTIFIC));
            this.m_RfEnvelopeGraph.AnnXTitle = "";
            this.m_RfEnvelopeGraph.AnnXVisible = false;
            this.m_RfEnvelopeGraph.AnnXYIsForeColor = true;
            this.m_RfEnvelopeGraph.AnnYColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.White));
            this.m_RfEnvelopeGraph.AnnYNumberType = ((Xsa.Presentation.DrawEngineBase.NumberType)(Agilent.SA.Graph.DrawEngine.NumberType.SCIENTIFIC));
            this.m_RfEnvelopeGraph.AnnYTitle = "";
            this.m_RfEnvelopeGraph.AnnYVisible = false;
            this.m_RfEnvelopeGraph.BackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_RfEnvelopeGraph.BorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.NONE));
            this.m_RfEnvelopeGraph.DataAsStrings = new string[] {
        ""};
            this.m_RfEnvelopeGraph.DataCount = 18;
            this.m_RfEnvelopeGraph.DataXUnit = "";
            this.m_RfEnvelopeGraph.DataYUnit = "";
            this.m_RfEnvelopeGraph.DebugMask = 0;
            this.m_RfEnvelopeGraph.DebugName = "";
            this.m_RfEnvelopeGraph.DirtyFlag = true;
            this.m_RfEnvelopeGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RfEnvelopeGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_RfEnvelopeGraph.DrawAltColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))))));
            this.m_RfEnvelopeGraph.DrawBarType = ((Xsa.Presentation.DrawEngineBase.BarDrawType)(Agilent.SA.Graph.DrawEngine.BarDrawType.NONE));
            this.m_RfEnvelopeGraph.DrawColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))))));
            this.m_RfEnvelopeGraph.DrawGraphType = ((Xsa.Presentation.DrawEngineBase.GraphDrawType)(Agilent.SA.Graph.DrawEngine.GraphDrawType.LINE));
            this.m_RfEnvelopeGraph.DrawLimit = ((Xsa.Presentation.DrawEngineBase.DrawLimitType)(Agilent.SA.Graph.DrawEngine.DrawLimitType.NONE));
            this.m_RfEnvelopeGraph.DrawLineWidth = 0F;
            this.m_RfEnvelopeGraph.DrawPointType = ((Xsa.Presentation.DrawEngineBase.PointDrawType)(Agilent.SA.Graph.DrawEngine.PointDrawType.NONE));
            this.m_RfEnvelopeGraph.DrawShapeSize = 180;
            this.m_RfEnvelopeGraph.DrawShapeType = ((Xsa.Presentation.DrawEngineBase.ShapeDrawType)(Agilent.SA.Graph.DrawEngine.ShapeDrawType.NONE));
            this.m_RfEnvelopeGraph.DrawSymColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Lime));
            this.m_RfEnvelopeGraph.DrawSymPilotShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.NONE));
            this.m_RfEnvelopeGraph.DrawSymPilotSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymStateShape = ((Xsa.Presentation.DrawEngineBase.StateType)(Agilent.SA.Graph.DrawEngine.StateType.NONE));
            this.m_RfEnvelopeGraph.DrawSymStateSize = 15F;
            this.m_RfEnvelopeGraph.DrawSymType = ((Xsa.Presentation.DrawEngineBase.SymbolDrawType)(Agilent.SA.Graph.DrawEngine.SymbolDrawType.NONE));
            this.m_RfEnvelopeGraph.GraticuleOn = true;
            this.m_RfEnvelopeGraph.GridBackColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Black));
            this.m_RfEnvelopeGraph.GridBorderColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_RfEnvelopeGraph.GridBorderLineWidth = 2F;
            this.m_RfEnvelopeGraph.GridBorderStyle = ((Xsa.Presentation.DrawEngineBase.BorderType)(Agilent.SA.Graph.DrawEngine.BorderType.NONE));
            this.m_RfEnvelopeGraph.GridColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Gray));
            this.m_RfEnvelopeGraph.GridLineWidth = 1F;
            this.m_RfEnvelopeGraph.GridText = new string[] {
        ""};
            this.m_RfEnvelopeGraph.GridVisible = true;
            this.m_RfEnvelopeGraph.GridXLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid_line));
            this.m_RfEnvelopeGraph.GridXMaxDecades = 10;
            this.m_RfEnvelopeGraph.GridXTicks = ((short)(10));
            this.m_RfEnvelopeGraph.GridYLineType = ((Xsa.Presentation.DrawEngineBase.GridDrawType)(Agilent.SA.Graph.DrawEngine.GridDrawType.Solid_line));
            this.m_RfEnvelopeGraph.GridYTicks = ((short)(10));
            this.m_RfEnvelopeGraph.IFBWText = 0D;
            this.m_RfEnvelopeGraph.IFFilterTypeText = "Gaussian";
            this.m_RfEnvelopeGraph.IsChanged = true;
            this.m_RfEnvelopeGraph.IsCustomerMarker = false;
            this.m_RfEnvelopeGraph.IsKeyTranslateEnable = false;
            this.m_RfEnvelopeGraph.IsRefreshOnChanged = true;
            this.m_RfEnvelopeGraph.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeGraph.MkrColor = ((Xsa.Presentation.BaseColor.Color)(System.Drawing.Color.Red));
            this.m_RfEnvelopeGraph.MkrIsOnDataPoint = true;
            this.m_RfEnvelopeGraph.MkrsCount = 0;
            this.m_RfEnvelopeGraph.MkrShape = ((Xsa.Presentation.DrawEngineBase.MkrShapeType)(Agilent.SA.Graph.DrawEngine.MkrShapeType.TRIANGLE));
            this.m_RfEnvelopeGraph.MkrsIsCustom = true;
            this.m_RfEnvelopeGraph.MkrVisible = false;
            this.m_RfEnvelopeGraph.Name = "m_RfEnvelopeGraph";
            this.m_RfEnvelopeGraph.NumHDisplayLines = 2;
            this.m_RfEnvelopeGraph.NumOfSamplesText = 0D;
            this.m_RfEnvelopeGraph.NumOfTraces = 4;
            this.m_RfEnvelopeGraph.SclXCoordinate = ((Xsa.Presentation.DrawEngineBase.XCoordType)(Agilent.SA.Graph.DrawEngine.XCoordType.LINEARX));
            this.m_RfEnvelopeGraph.SclXDataMax = 10000000D;
            this.m_RfEnvelopeGraph.SclXDataMin = 1000000D;
            this.m_RfEnvelopeGraph.SclXStyle = ((Xsa.Presentation.DrawEngineBase.XAxisType)(Agilent.SA.Graph.DrawEngine.XAxisType.Top_bottom));
            this.m_RfEnvelopeGraph.SclYCoordinate = ((Xsa.Presentation.DrawEngineBase.YCoordType)(Agilent.SA.Graph.DrawEngine.YCoordType.LINEARY));
            this.m_RfEnvelopeGraph.SclYMax = 0D;
            this.m_RfEnvelopeGraph.SclYMin = -120D;
            this.m_RfEnvelopeGraph.SclYStyle = ((Xsa.Presentation.DrawEngineBase.YAxisType)(Agilent.SA.Graph.DrawEngine.YAxisType.Left_right));
            this.m_RfEnvelopeGraph.SelectedMarker = 1;
            this.m_RfEnvelopeGraph.SelectedTrace = 1;
            this.m_RfEnvelopeGraph.Size = new System.Drawing.Size(837, 498);
            this.m_RfEnvelopeGraph.StartX = 0D;
            this.m_RfEnvelopeGraph.StopX = 0D;
            this.m_RfEnvelopeGraph.TabIndex = 2;
            this.m_RfEnvelopeGraph.TimePerSampleText = 0D;
            this.m_RfEnvelopeGraph.Title = "";
            this.m_RfEnvelopeGraph.TitleFont = new System.Drawing.Font("Arial", 14F);
            this.m_RfEnvelopeGraph.ValueFont = new System.Drawing.Font("Arial", 14F);
            unitConversion1.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
            unitConversion1.InputZ = 50;
            this.m_RfEnvelopeGraph.YUnitConversion = unitConversion1;
            // 
            // FlexCapRfEnvelopeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_RfEnvelopeGraph);
            this.Name = "FlexCapRfEnvelopeControl";
            this.Size = new System.Drawing.Size(837, 498);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_RfEnvelopeGraph, 0);
            this.ResumeLayout(false);
        }
    }
}
