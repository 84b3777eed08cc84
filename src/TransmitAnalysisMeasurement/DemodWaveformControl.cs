/*
 * Shows a demodulated waveform as a frequency-versus-time trace on an IQWaveformOrgGraph, driven
 * by parameters looked up by name in a data dictionary. The constructor builds the graph, fetches
 * the parameters and registers change handlers. It then calls InitializeGraph, which replays those
 * handlers so the display matches the current values. Each Y-axis or X-axis handler rebuilds its
 * whole axis from the reference value, scale per division and reference position, and a demod-time
 * change resets the X axis to span the capture. UpdateResults copies the trace under
 * DataObject.SyncRoot and repaints, and ConnectEvents and DisconnectEvents are meant to be called
 * in pairs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Instrument.Shared.View.GraphSupport;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    using ScaleType = Agilent.SA.Graph.ScaleType;
    /// <summary>
    /// This class displays the demodulated waveform graph.
    /// </summary>
    // Removing the "designer is broken..." IDE error message for InitializeComponent()
    [System.ComponentModel.DesignerCategory("")]
    public class DemodWaveformControl : BaseGraphControl
    {
        #region Private Fields

        /// <summary>
        /// Mirrors the dictionary's DirtyMarker flag; its value alone decides whether the graph's
        /// dirty marker is visible.
        /// </summary>
        private IBooleanParameter m_isDirty;
        
        /// <summary>
        /// Shown on the graph as the IF bandwidth text; RBWChanged copies its value there.
        /// </summary>
        private IFrequencyParameter m_infoBw;

        /// <summary>
        /// Length of the demodulation capture in seconds; a change of more than 1 µs resets the X
        /// axis to cover it.
        /// </summary>
        private ITimeParameter m_DemodTime;

        private ITimeParameter m_DemodSampleInterval;

        /// <summary>
        /// The Y axis is in hertz, so the reference value and scale per division are frequency
        /// parameters; with the position enum they fully define the visible Y range.
        /// </summary>
        private IFrequencyParameter m_YRefValue;
        private IFrequencyParameter m_YScalePerDiv;
        private IEnumParameter m_YRefPosition;

        /// <summary>
        /// The X axis is in seconds; with the position enum these define the visible X range.
        /// </summary>
        private ITimeParameter m_XRefValue;
        private ITimeParameter m_XScalePerDiv;
        private IEnumParameter m_XRefPosition;

        /// <summary>
        /// Set to true whenever a demod-time change resets the X axis.
        /// </summary>
        private IBooleanParameter m_XAutoScalee_Demod;

        private ITimeParameter m_XMax;

        /// <summary>
        /// Float samples plotted as trace 0; they are read while DataObject.SyncRoot is held.
        /// </summary>
        private SAListParameter<float> m_DemodWaveformTrace;

        // Data dictionary for this view
        IDataDictionary m_data;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The only child graph; it is created in InitializeComponent and exposed through Graph.
        /// </summary>
        private Agilent.SA.Graph.IQWaveformOrgGraph m_DemodWaveformGraph;

        #endregion Private Fields

        /// <summary>
        /// Exposes the graph through its TimeDomainGraph base type.
        /// </summary>
        public Agilent.SA.Graph.TimeDomainGraph Graph { get { return m_DemodWaveformGraph; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="DemodWaveformControl"/> class.
        /// </summary>
        /// <param name="dd">The DataDictionary to use</param>
        public DemodWaveformControl(IDataDictionary dd)
        {
            // Must be stored before InitializeDataObjects runs, because every parameter is read
            // from it.
            m_data = dd;
            // The order matters: the graph must exist before the parameters are wired to handlers
            // that touch it, and before InitializeGraph configures it.
            InitializeComponent();
            InitializeDataObjects();
            InitializeEventConnectionMgr();
            InitializeGraph();
        }

        private void InitializeDataObjects()
        {
            // Each parameter is found by its dictionary key, so renaming a key here or in the
            // dictionary breaks the link.
            m_isDirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");

           m_infoBw = m_data.SafeGet<IFrequencyParameter>("InfoBw");

           m_DemodTime = m_data.SafeGet<ITimeParameter>("DemodTime");

            m_DemodSampleInterval = m_data.SafeGet<ITimeParameter>("DemodSampleInterval");

            m_YRefValue = m_data.SafeGet<IFrequencyParameter>("ReferenceLevel_Demod");
            m_YScalePerDiv = m_data.SafeGet<IFrequencyParameter>("ScalePerDivision_Demod");
            m_YRefPosition = m_data.SafeGet<IEnumParameter>("YRefPosition_Demod");

            m_XRefValue = m_data.SafeGet<ITimeParameter>("XReferenceValue_Demod");
            m_XScalePerDiv = m_data.SafeGet<ITimeParameter>("XScalePerDivision_Demod");
            m_XRefPosition = m_data.SafeGet<IEnumParameter>("XRefPosition_Demod");

            m_XAutoScalee_Demod = m_data.SafeGet<IBooleanParameter>("XAutoScale_Demod");

            m_DemodWaveformTrace = m_data.SafeGet<SAListParameter<float>>("DemodWaveform");
            // Starts at zero length; ReleaseResources resizes it back to zero.
            m_arrayCopy = new SpannedArray<float>(0);

            // Built here rather than taken from the dictionary, and hidden from the customer.
            m_XMax = new TimeParameter { CustomerVisible = false, DefaultValue = 0.0007, FormatString = "{0:F6}s", Value = 0.0007 };
        }

        private void InitializeEventConnectionMgr()
        {
            // DirtyMarker and InfoBw are registered only with EventConnectionManager. The axis,
            // sample-interval and demod-time handlers are also subscribed directly in
            // ConnectEvents.
            EventConnectionManager.Add(m_isDirty, new EventHandler(DirtyMarkerChanged));
            EventConnectionManager.Add(m_infoBw, new EventHandler(RBWChanged));
            EventConnectionManager.Add(m_DemodTime, new EventHandler(DemodTimeChanged));

            EventConnectionManager.Add(m_YRefValue, new EventHandler(YRefValueChanged));
            EventConnectionManager.Add(m_YScalePerDiv, new EventHandler(YScalePerDivChanged));
            EventConnectionManager.Add(m_YRefPosition, new EventHandler(YRefPositionChanged));
            EventConnectionManager.Add(m_XRefValue, new EventHandler(XRefValueChanged));
            EventConnectionManager.Add(m_XScalePerDiv, new EventHandler(XScalePerDivChanged));
            EventConnectionManager.Add(m_XRefPosition, new EventHandler(XRefPositionChanged));

            EventConnectionManager.Add(m_DemodSampleInterval, new EventHandler(DemodSampleIntervalChanged));
        }
        #region BaseControl methods and properties
        
        public override void InitializeGraph()
        {
            // The Y centre and reference markers are hidden. Side annotations use an external
            // format so that YAxisChanged can write its own frequency label for each division.
            this.m_DemodWaveformGraph.YCenter.Visible = false;

            this.m_DemodWaveformGraph.YRef.Visible = false;
            for (int i = 0; i < this.m_DemodWaveformGraph.Graticule.YDivision; i++)
            {
                this.m_DemodWaveformGraph.Graticule.YSideAnnotation[i].UseExternalFormat = true;
             }
            this.m_DemodWaveformGraph.YRef.UseExternalFormat = true;
            // With the linear Y scale, the graticule shows the per-division value built in
            // YAxisChanged, in hertz.
            this.m_DemodWaveformGraph.Graticule.ShowScalePDivWhenLin = true;
            this.m_DemodWaveformGraph.Graticule.CustomPDivUnit = " Hz";

            this.m_DemodWaveformGraph.YRef.UnitType = YUnitType.Frequency;
            this.m_DemodWaveformGraph.Coordinate.YScale = ScaleType.LIN;
            this.m_DemodWaveformGraph.XLeftText.FormatedString = "{0:F4}s";
            this.m_DemodWaveformGraph.XRightText.FormatedString = "{0:F4}s";

            m_DemodWaveformGraph.IFBWText = m_infoBw.Value;

            // Replays the handlers with the current values, since they otherwise react only to
            // later changes. DemodTimeChanged changes nothing here unless the value differs from
            // its previous value by more than 1 µs.
            DemodTimeChanged(m_DemodTime, EventArgs.Empty);

            RBWChanged(m_infoBw, EventArgs.Empty);
            DemodSampleIntervalChanged(m_DemodSampleInterval, EventArgs.Empty);

            // The axes are built by calling the axis methods directly rather than through the
            // handlers.
            YAxisChanged();
            XAxisChanged();
            DirtyMarkerChanged(m_isDirty, EventArgs.Empty);         
        }

        public void ConnectEvents()
        {
            // Every handler added here is removed in DisconnectEvents. Calling ConnectEvents twice
            // without a disconnect in between adds each handler twice.
            m_YRefValue.AfterValueChanged += this.YRefValueChanged;
            m_YScalePerDiv.AfterValueChanged += this.YScalePerDivChanged;
            m_YRefPosition.AfterValueChanged += this.YRefPositionChanged;
            m_XRefValue.AfterValueChanged += this.XRefValueChanged;
            m_XScalePerDiv.AfterValueChanged += this.XScalePerDivChanged;
            m_XRefPosition.AfterValueChanged += this.XRefPositionChanged;

            m_DemodSampleInterval.AfterValueChanged += this.DemodSampleIntervalChanged;
            m_DemodTime.AfterValueChanged += this.DemodTimeChanged;

            // Resources are prepared once the handlers are live; DisconnectEvents unsubscribes
            // first and then releases them.
            PrepareResources();
        }

        public void DisconnectEvents()
        {
            m_YRefValue.AfterValueChanged -= this.YRefValueChanged;
            m_YScalePerDiv.AfterValueChanged -= this.YScalePerDivChanged;
            m_YRefPosition.AfterValueChanged -= this.YRefPositionChanged;
            m_XRefValue.AfterValueChanged -= this.XRefValueChanged;
            m_XScalePerDiv.AfterValueChanged -= this.XScalePerDivChanged;
            m_XRefPosition.AfterValueChanged -= this.XRefPositionChanged;

            m_DemodSampleInterval.AfterValueChanged -= this.DemodSampleIntervalChanged;
            m_DemodTime.AfterValueChanged -= this.DemodTimeChanged;

            ReleaseResources();
        }

        public override void UpdateResults()
        {
            // DataObject.SyncRoot is held while the trace values and sample interval are read, so
            // a writer taking the same lock cannot change them partway through the update.
            lock(DataObject.SyncRoot)
                { UpdateGraph(); }

            // The repaint is requested after the lock is released.
            m_DemodWaveformGraph.Invalidate();
        }

        #endregion BaseControl methods and properties

        /// <summary>
        /// Updates the graph based on the result
        /// </summary>
        private void UpdateGraph()
        {
            //***************
            //TRACE RESULT
            int cntDemodWaveform = m_DemodWaveformTrace.Value.Length;
            double yVal = m_DemodSampleInterval.Value;
            double xVal = 0;
            // The trace starts at x = 0 and is given the sample interval as its step. The sample
            // count is passed twice, once for the data length and once for the points to draw.
            this.m_DemodWaveformGraph.Traces[0].Update(xVal, yVal, m_DemodWaveformTrace.Value, cntDemodWaveform, cntDemodWaveform);
            //**************

           //****************
           // Refresh the Graph
           m_DemodWaveformGraph.Refresh(Agilent.SA.Graph.DrawEngine.RefreshType.Native);
        }

        /// <summary>
        /// Y axis Configuration
        /// </summary>
        private void YAxisChanged()
        {
            double top;
            double bottom;
            double refLevel;

            // liner fomat setup
            double yScale = this.m_YScalePerDiv.Value;

            // refLevel becomes the top edge of the graph. For example, with a reference of 0 Hz
            // and 100 Hz/div: Bottom gives a top of 1000 Hz, Center gives 500 Hz, and Top gives 0
            // Hz.
            switch ((YRefPosition)m_YRefPosition.Value)
            {
                case YRefPosition.Bottom:
                    refLevel = this.m_YRefValue.Value + yScale * 10;
                    break;

                case YRefPosition.Center:
                    refLevel = this.m_YRefValue.Value + yScale * 5;
                    break;

                case YRefPosition.Top:
                    refLevel = this.m_YRefValue.Value;
                    break;

                default:
                    // An unknown position is treated the same as Top.
                    refLevel = this.m_YRefValue.Value;
                    break;
            }

            top = refLevel;
            // The range always spans exactly ten divisions below the top; in the Center example
            // this is 500 Hz down to -500 Hz.
            bottom = refLevel - yScale * 10;

            //set the shared axis values
            this.m_DemodWaveformGraph.SetUpYRange(bottom, top);
            // set the format string for the ref value
            this.m_DemodWaveformGraph.YRef.FormatedString = m_YRefValue.FormattedValue;
            // The per-division label is the parameter's formatted value with "/div" appended.
            this.m_DemodWaveformGraph.Graticule.CustomScalePDivString = m_YScalePerDiv.FormattedValue + "/div";

            // Labels step down one division per row from the top edge; with a top of 500 Hz and
            // 100 Hz/div they read 500, 400, 300 and so on.
            for (int i = 0; i < this.m_DemodWaveformGraph.Graticule.YDivision; i++)
            {
                string value = NumericStringFormatter.DoubleToFrequencyString(top - m_YScalePerDiv.Value * i, 2, false);
                m_DemodWaveformGraph.Graticule.YSideAnnotation[i].FormatedString = value;
            }
        }


        /// <summary>
        /// X axis Configuration
        /// </summary>
        private void XAxisChanged()
        {
            double xMax;
            double xMin;
            double xRef;

            double xScalePerDiv = m_XScalePerDiv.Value;
            // The X range is always ten divisions wide, placed by the reference position. For
            // example, with xRef = 1 ms and 0.1 ms/div: Left gives 1 to 2 ms, Center gives 0.5 to
            // 1.5 ms, and Right gives 0 to 1 ms.
            xRef = m_XRefValue.Value;

            // switch depending on the Ref Position
            switch ((int)m_XRefPosition.Value)
            {
                case (int)XRefPosition.Left:

                    xMin = xRef;
                    xMax = xRef + xScalePerDiv * 10;

                    break;

                case (int)XRefPosition.Center:

                    xMin = xRef - xScalePerDiv * 5;
                    xMax = xRef + xScalePerDiv * 5;

                    break;

                case (int)XRefPosition.Right:

                    xMin = xRef - xScalePerDiv * 10;
                    xMax = xRef;

                    break;

                default:
                    // Any other position throws before SetUpXRange runs, so the graph keeps its
                    // previous X range.
                    throw new Exception("No valid XRefPositionRfEnv exists in CWlanRfEnvelopeGraphControl.cs");
            }

            // send to fast data to display
            this.m_DemodWaveformGraph.SetUpXRange(xMin, xMax);
        }
        
        private void DemodTimeChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                // Value and PreviousValue are in seconds, so multiplying by 1e3 and comparing with
                // 1e-3 means a change of more than 1e-6 s. For example, going from 1.0 ms to
                // 1.0005 ms passes this check.
                if (Math.Abs(m_DemodTime.Value - m_DemodTime.PreviousValue) * 1e3 > 1e-3)//time changes by more than 1us
                {
                    // Ten divisions of Value / 10, starting at 0, span the whole capture. For
                    // example, a 2 ms demod time gives 0.2 ms/div and a range of 0 to 2 ms.
                    this.m_XScalePerDiv.Value = m_DemodTime.Value / 10;
                    this.m_XRefValue.Value = 0;
                    this.m_XRefPosition.Value = XRefPosition.Left;

                    // The new range is applied to the graph straight from the updated scale.
                    this.m_DemodWaveformGraph.SetUpXRange(0, m_XScalePerDiv.Value * 10);
                   m_XAutoScalee_Demod.Value = true;
                }
            }));
        }
        private void DemodSampleIntervalChanged(object sender, EventArgs e)
        // This is an event handler for the m_DemodSampleInterval Parameter
        // It changes the sample interval value that is being displayed
        // on the graph.
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate
                {
                    m_DemodWaveformGraph.SampleIntervalText = m_DemodSampleInterval.Value;
                }));
        }

        private void RBWChanged(object sender, EventArgs e)
        // This is an event handler for the m_InfoBw Parameter
        // It changes the value that is being displayed as the RBW
        // value in the bottom left hand side.
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate
                {
                    m_DemodWaveformGraph.IFBWText = m_infoBw.Value;
                }));
        }

        private void DirtyMarkerChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate
                {
                    // The dirty marker's visibility follows the flag on every change.
                    m_DemodWaveformGraph.DirtyMarker.Visible = m_isDirty.Value;
                }));
        }

        /// <summary>
        /// All three Y handlers rebuild the whole axis, so changes to the reference value, scale or
        /// position can arrive in any order.
        /// </summary>
        private void YScalePerDivChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                YAxisChanged();
            }));
        }

        private void YRefValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                YAxisChanged();
            }));
        }


        private void YRefPositionChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                YAxisChanged();
            }));
        }

        /// <summary>
        /// All three X handlers rebuild the whole axis from the current reference value, scale and
        /// position; an invalid position makes XAxisChanged throw.
        /// </summary>
        private void XScalePerDivChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                XAxisChanged();
            }));
        }

        private void XRefValueChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                XAxisChanged();
            }));
        }

        private void XRefPositionChanged(object sender, System.EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
            delegate
            {
                XAxisChanged();
            }));
        }

        public override void ReleaseResources()
        {
            // Shrinks the buffer to zero length and frees the trace resources; ConnectEvents calls
            // PrepareResources to set them up again.
            m_arrayCopy.Resize(0);
            m_DemodWaveformGraph.Traces.ReleaseResources();
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call; the base class then
            // disposes its own members.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the graph and sets its fixed appearance: black background, a yellow line trace,
        /// linear axes and the title "Demod Waveform". The graph is docked to fill the 837 by 498
        /// control, and its Y unit conversion is set to frequency.
        /// </summary>
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion1 = new Agilent.SA.Graph.UnitConversion();
            this.m_DemodWaveformGraph = new Agilent.SA.Graph.IQWaveformOrgGraph();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(837, 498);
            // 
            // m_DemodWaveformGraph
            // 
            this.m_DemodWaveformGraph.AllowDrop = true;
            this.m_DemodWaveformGraph.AnnIsLinesTopAuto = true;
            this.m_DemodWaveformGraph.AnnotationOn = true;
            this.m_DemodWaveformGraph.AnnXColor = System.Drawing.Color.White;
            this.m_DemodWaveformGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_DemodWaveformGraph.AnnXTitle = "";
            this.m_DemodWaveformGraph.AnnXVisible = false;
            this.m_DemodWaveformGraph.AnnXYIsForeColor = true;
            this.m_DemodWaveformGraph.AnnYColor = System.Drawing.Color.White;
            this.m_DemodWaveformGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Normal;
            this.m_DemodWaveformGraph.AnnYTitle = "";
            this.m_DemodWaveformGraph.AnnYVisible = false;
            this.m_DemodWaveformGraph.BackColor = System.Drawing.Color.Black;
            this.m_DemodWaveformGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_DemodWaveformGraph.DataAsStrings = new string[] { "" };
            this.m_DemodWaveformGraph.DataCount = 18;
            this.m_DemodWaveformGraph.DataXUnit = "";
            this.m_DemodWaveformGraph.DataYUnit = "";
            this.m_DemodWaveformGraph.DebugMask = 0;
            this.m_DemodWaveformGraph.DebugName = "";
            this.m_DemodWaveformGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_DemodWaveformGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_DemodWaveformGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_DemodWaveformGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Normal;
            this.m_DemodWaveformGraph.DrawColor = System.Drawing.Color.FromArgb(255, 255, 0);
            this.m_DemodWaveformGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Line;
            this.m_DemodWaveformGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_DemodWaveformGraph.DrawLineWidth = 0F;
            this.m_DemodWaveformGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Line;
            this.m_DemodWaveformGraph.DrawShapeSize = 180;
            this.m_DemodWaveformGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Circle;
            this.m_DemodWaveformGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_DemodWaveformGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_DemodWaveformGraph.DrawSymPilotSize = 15F;
            this.m_DemodWaveformGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.Circle;
            this.m_DemodWaveformGraph.DrawSymStateSize = 15F;
            this.m_DemodWaveformGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Point;
            this.m_DemodWaveformGraph.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DemodWaveformGraph.ForeColor = System.Drawing.Color.White;
            this.m_DemodWaveformGraph.GraticuleOn = true;
            this.m_DemodWaveformGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_DemodWaveformGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_DemodWaveformGraph.GridBorderLineWidth = 2F;
            this.m_DemodWaveformGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.None;
            this.m_DemodWaveformGraph.GridColor = System.Drawing.Color.Gray;
            this.m_DemodWaveformGraph.GridLineWidth = 1F;
            this.m_DemodWaveformGraph.GridText = new string[] { "" };
            this.m_DemodWaveformGraph.GridVisible = true;
            this.m_DemodWaveformGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_DemodWaveformGraph.GridXMaxDecades = 10D;
            this.m_DemodWaveformGraph.GridXTicks = ((short)(10));
            this.m_DemodWaveformGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Solid;
            this.m_DemodWaveformGraph.GridYTicks = ((short)(10));
            this.m_DemodWaveformGraph.IFBWText = 0D;
            this.m_DemodWaveformGraph.IFFilterTypeText = "";
            this.m_DemodWaveformGraph.IsChanged = false;
            this.m_DemodWaveformGraph.IsCustomerMarker = false;
            this.m_DemodWaveformGraph.IsKeyTranslateEnable = false;
            this.m_DemodWaveformGraph.IsRefreshOnChanged = true;
            this.m_DemodWaveformGraph.Location = new System.Drawing.Point(0, 0);
            this.m_DemodWaveformGraph.MkrColor = System.Drawing.Color.Red;
            this.m_DemodWaveformGraph.MkrIsOnDataPoint = true;
            this.m_DemodWaveformGraph.MkrsCount = 0;
            this.m_DemodWaveformGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.Triangle;
            this.m_DemodWaveformGraph.MkrsIsCustom = true;
            this.m_DemodWaveformGraph.MkrVisible = false;
            this.m_DemodWaveformGraph.Name = "m_DemodWaveformGraph";
            this.m_DemodWaveformGraph.NumHDisplayLines = 2;
            this.m_DemodWaveformGraph.NumOfSamplesText = "";
            this.m_DemodWaveformGraph.NumOfTraces = 18;
            this.m_DemodWaveformGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_DemodWaveformGraph.SclXDataMax = 10000000D;
            this.m_DemodWaveformGraph.SclXDataMin = 1000000D;
            this.m_DemodWaveformGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Linear;
            this.m_DemodWaveformGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_DemodWaveformGraph.SclYMax = 0D;
            this.m_DemodWaveformGraph.SclYMin = -120D;
            this.m_DemodWaveformGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Linear;
            this.m_DemodWaveformGraph.SelectedMarker = 1;
            this.m_DemodWaveformGraph.SelectedTrace = 1;
            this.m_DemodWaveformGraph.Size = new System.Drawing.Size(837, 498);
            this.m_DemodWaveformGraph.StartX = 0D;
            this.m_DemodWaveformGraph.StopX = 0D;
            this.m_DemodWaveformGraph.TabIndex = 1;
            this.m_DemodWaveformGraph.SampleIntervalText = 0D;
            this.m_DemodWaveformGraph.Title = "Demod Waveform";
            this.m_DemodWaveformGraph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.m_DemodWaveformGraph.ValueFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            unitConversion1.CurrentUnit = YUnitType.Frequency;
            this.m_DemodWaveformGraph.YUnitConversion = unitConversion1;
            // 
            // DemodWaveformControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.m_DemodWaveformGraph);
            this.Name = "DemodWaveformControl";
            this.Size = new System.Drawing.Size(837, 498);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_DemodWaveformGraph, 0);
            this.ResumeLayout(false);
        }
    }
}
