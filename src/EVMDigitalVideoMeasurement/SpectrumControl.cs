/*
 * Plots a spectrum trace taken from the measurement's data dictionary on a graph, with a
 * resolution-bandwidth label docked below it. The constructor builds and configures the graph and
 * subscribes to the graticule parameter. ControlActivate and ControlInactivate add and remove the
 * dirty-marker and X/Y scale subscriptions. DrawResults is the per-update path: it sets label
 * visibility and colours, fetches the trace, derives the trace length from FFT size and radio
 * bandwidth, loads the trace with its start frequency and point spacing, then sets both axes
 * through ScaleX and ScaleY. Parameter-change handlers queue their graph work through
 * ControlsHelper.SafeBeginInvoke, and auto-scaling writes computed ref and scale values back while
 * its own handlers are detached, so those writes do not re-enter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    [DesignerCategory("")]
    public class SpectrumControl : ResultControl
    {
        #region Members
        private System.ComponentModel.IContainer components;

        // Measurement Objects
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;
        private EVMDigitalVideoViewContainer m_ParentDisplay;
        /// <summary>
        /// Null until DrawResults finds "Spectrum" in the dictionary, and reset to null by
        /// ControlInactivate and ReleaseResources; OnTraceUpdated and the auto path of ScaleY do
        /// nothing while it is null.
        /// </summary>
        private SAListParameter<float> m_SpectrumTrace;
        /// <summary>
        /// Number of points shown, recomputed on every DrawResults; it is the segment count, the
        /// valid point count and the span width used by ScaleX, so it is zero until the first
        /// DrawResults.
        /// </summary>
        private int m_traceLength;

        // Event Handler
        private EventHandler m_XScale_ChangedHandler;
        /// <summary>
        /// The handler delegates are built once and kept in fields, so every += and -= in
        /// ControlActivate, ControlInactivate and the auto-scale methods refers to the same handler
        /// for each kind of change.
        /// </summary>
        private EventHandler m_YScale_ChangedHandler;
        private EventHandler m_XAutoScale_ChangedHandler;
        private EventHandler m_YAutoScale_ChangedHandler;

        // GUI
        private IqErrorVsSymbolGraph m_SpectrumGraph;

        // Event Count
        private int m_eventCount = 0;

        // User Marker Event Handler
        private EventHandler m_dirtyMarkerHandler;

        // GTGraph Member for Color Setting
        private GraphDrawType[] m_GraphDrawType = new GraphDrawType[2] { GraphDrawType.Point, GraphDrawType.Point };
        /// <summary>
        /// The two-entry style arrays are handed to the graph's CDraw settings on every DrawResults
        /// call, not only once at construction.
        /// </summary>
        private SymbolDrawType[] m_SymbolDrawType = new SymbolDrawType[2] { SymbolDrawType.Rectangle, SymbolDrawType.Diamond };
        private float[] m_LineWidth = new float[2] { 1f, 1.5f };

        /// <summary>
        /// Text is rewritten on each DrawResults from "ResSpectrumRBW"; visibility and colours are
        /// set by UpdateColors.
        /// </summary>
        private Label m_RBW;
        #endregion

        #region Constructor
        public SpectrumControl(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            // Must run first: it creates m_SpectrumGraph and m_RBW, which every later statement in
            // the constructor touches.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;

            // Get data dictionary
            m_data = m_ParentMeas.DataDictionary;

            #region Graph Initial Settings
            // Set the X axis title
            //tell the graph to not worry about units anymore, it's already been converted to hz
            m_SpectrumGraph.XAxisTitle.Text = "Frequency";
            m_SpectrumGraph.XAxisTitle.Font = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            //Set num digits after decimal point to 2
            m_SpectrumGraph.XLeftText.FormatType = "F2";
            m_SpectrumGraph.XRightText.FormatType = "F2";
            m_SpectrumGraph.XAxisTitle.Width = 150;
            m_SpectrumGraph.XAxisTitle.Height = 30;
            
            //Y Axis configuration
            m_SpectrumGraph.YMin = -150;
            m_SpectrumGraph.YRange = 200;
            // This runs after InitializeComponent, so it replaces the designer's trace count of 18
            // with a single trace.
            m_SpectrumGraph.NumOfTraces = 1;
            m_SpectrumGraph.YRef = new YDisplay("Y Ref", 0, 20, 0, 30);
            m_SpectrumGraph.Title = "Spectrum";
            #endregion

            #region Event Handler initialize
            // Event handler initialization
            m_XScale_ChangedHandler = new EventHandler(XScale_Changed);
            // X ref, X scale and X ref position changes all go to XScale_Changed, while the auto
            // flag goes to XAutoScale_Changed; Y is split the same way.
            m_YScale_ChangedHandler = new EventHandler(YScale_Changed);
            m_XAutoScale_ChangedHandler = new EventHandler(XAutoScale_Changed);
            m_YAutoScale_ChangedHandler = new EventHandler(YAutoScale_Changed);

            //Dirty Marker Event Handling
            m_dirtyMarkerHandler = new EventHandler(dirtyMarker_ValueChanged);
            #endregion

            // Register event handlers for display sizing and text updates that should always be enabled
            this.InitializeParameters();

            // Set results graph
            this.DefaultGraph = m_SpectrumGraph;
        }

        // !!IMPORTANT!! Non-Results view parameters should never be updated in the view sizing but should be directly linked to color changed
        // Otherwise the size of the window needs to be known by the code which is non-ideal design.

        public IqErrorVsSymbolGraph SpectrumGraph
        {
            get { return m_SpectrumGraph; }
        }

        #region Parameter Data Members
        /// <summary>
        /// Fetched once in InitializeParameters and read inside the queued delegate of
        /// OnGraticuleUpdated.
        /// </summary>
        IBooleanParameter m_GraticuleOn;
        #endregion
        #endregion

        /// <summary>
        /// Needs m_data and m_ParentDisplay, so the constructor calls it only after assigning them.
        /// This subscription goes through the display's EventConnectionManager and is not removed
        /// in ControlInactivate, so graticule changes keep reaching the graph across activations.
        /// </summary>
        private void InitializeParameters()
        {
            m_GraticuleOn = m_data.SafeGet<IBooleanParameter>("Evm Graticule On");
            m_ParentDisplay.EventConnectionManager.Add(m_GraticuleOn, this.OnGraticuleUpdated);
        }

        #region Component Designer generated code (DO NOT DELETE OR MODIFY THIS FUNCTION - OR ELSE YOU WILL BE SAD) :)

        // IMPORTANT: Do not Release the result object resources here, arrays not defined in the 
        //            design are not released in this call.
        private void InitializeComponent()
        {
            Agilent.SA.Graph.UnitConversion unitConversion20 = new Agilent.SA.Graph.UnitConversion();
            this.m_SpectrumGraph = new Agilent.SA.Graph.IqErrorVsSymbolGraph();
            this.m_RBW = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(376, 256);
            // 
            // m_SpectrumGraph
            // 
            this.m_SpectrumGraph.AllowDrop = true;
            this.m_SpectrumGraph.AnnIsLinesTopAuto = true;
            this.m_SpectrumGraph.AnnotationOn = true;
            this.m_SpectrumGraph.AnnXColor = System.Drawing.Color.White;
            this.m_SpectrumGraph.AnnXNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Absolute;
            this.m_SpectrumGraph.AnnXTitle = "";
            this.m_SpectrumGraph.AnnXVisible = false;
            this.m_SpectrumGraph.AnnXYIsForeColor = true;
            this.m_SpectrumGraph.AnnYColor = System.Drawing.Color.White;
            this.m_SpectrumGraph.AnnYNumberType = Agilent.SA.Graph.DrawEngine.NumberType.Absolute;
            this.m_SpectrumGraph.AnnYTitle = "";
            this.m_SpectrumGraph.AnnYVisible = false;
            this.m_SpectrumGraph.BackColor = System.Drawing.Color.Black;
            this.m_SpectrumGraph.BorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Outline;
            this.m_SpectrumGraph.DataAsStrings = new string[] {
        ""};
            this.m_SpectrumGraph.DataCount = 18;
            this.m_SpectrumGraph.DataXUnit = "";
            this.m_SpectrumGraph.DataYUnit = "";
            this.m_SpectrumGraph.DebugMask = ((short)(0));
            this.m_SpectrumGraph.DebugName = "";
            this.m_SpectrumGraph.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_SpectrumGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_SpectrumGraph.DrawAltColor = System.Drawing.Color.Red;
            this.m_SpectrumGraph.DrawBarType = Agilent.SA.Graph.DrawEngine.BarDrawType.Onesided;
            this.m_SpectrumGraph.DrawColor = System.Drawing.Color.Yellow;
            this.m_SpectrumGraph.DrawGraphType = Agilent.SA.Graph.DrawEngine.GraphDrawType.Point;
            this.m_SpectrumGraph.DrawLimit = Agilent.SA.Graph.DrawEngine.DrawLimitType.None;
            this.m_SpectrumGraph.DrawLineWidth = 0F;
            this.m_SpectrumGraph.DrawPointType = Agilent.SA.Graph.DrawEngine.PointDrawType.Rectangle;
            this.m_SpectrumGraph.DrawShapeSize = 180;
            this.m_SpectrumGraph.DrawShapeType = Agilent.SA.Graph.DrawEngine.ShapeDrawType.Fill;
            this.m_SpectrumGraph.DrawSymColor = System.Drawing.Color.Lime;
            this.m_SpectrumGraph.DrawSymPilotShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_SpectrumGraph.DrawSymPilotSize = 15F;
            this.m_SpectrumGraph.DrawSymStateShape = Agilent.SA.Graph.DrawEngine.StateType.None;
            this.m_SpectrumGraph.DrawSymStateSize = 15F;
            this.m_SpectrumGraph.DrawSymType = Agilent.SA.Graph.DrawEngine.SymbolDrawType.Dot;
            this.m_SpectrumGraph.GraticuleOn = true;
            this.m_SpectrumGraph.GridBackColor = System.Drawing.Color.Black;
            this.m_SpectrumGraph.GridBorderColor = System.Drawing.Color.Gray;
            this.m_SpectrumGraph.GridBorderLineWidth = 2F;
            this.m_SpectrumGraph.GridBorderStyle = Agilent.SA.Graph.DrawEngine.BorderType.Outline;
            this.m_SpectrumGraph.GridColor = System.Drawing.Color.Gray;
            this.m_SpectrumGraph.GridLineWidth = 1F;
            this.m_SpectrumGraph.GridText = new string[] {
        ""};
            this.m_SpectrumGraph.GridVisible = true;
            this.m_SpectrumGraph.GridXLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_SpectrumGraph.GridXMaxDecades = 10;
            this.m_SpectrumGraph.GridXTicks = ((short)(10));
            this.m_SpectrumGraph.GridYLineType = Agilent.SA.Graph.DrawEngine.GridDrawType.Dot;
            this.m_SpectrumGraph.GridYTicks = ((short)(10));
            this.m_SpectrumGraph.IsChanged = false;
            this.m_SpectrumGraph.IsCustomerMarker = false;
            this.m_SpectrumGraph.IsKeyTranslateEnable = false;
            this.m_SpectrumGraph.IsRefreshOnChanged = true;
            this.m_SpectrumGraph.Location = new System.Drawing.Point(0, 0);
            this.m_SpectrumGraph.MkrColor = System.Drawing.Color.Red;
            this.m_SpectrumGraph.MkrIsOnDataPoint = true;
            this.m_SpectrumGraph.MkrsCount = 0;
            this.m_SpectrumGraph.MkrShape = Agilent.SA.Graph.DrawEngine.MkrShapeType.OffScreenArrow;
            this.m_SpectrumGraph.MkrsIsCustom = true;
            this.m_SpectrumGraph.MkrVisible = false;
            this.m_SpectrumGraph.Name = "m_SpectrumGraph";
            this.m_SpectrumGraph.NumHDisplayLines = 2;
            this.m_SpectrumGraph.NumOfTraces = 18;
            this.m_SpectrumGraph.SclXCoordinate = Agilent.SA.Graph.DrawEngine.XCoordType.Linear;
            this.m_SpectrumGraph.SclXDataMax = 10000000;
            this.m_SpectrumGraph.SclXDataMin = 1000000;
            this.m_SpectrumGraph.SclXStyle = Agilent.SA.Graph.DrawEngine.XAxisType.Standard;
            this.m_SpectrumGraph.SclYCoordinate = Agilent.SA.Graph.DrawEngine.YCoordType.Linear;
            this.m_SpectrumGraph.SclYMax = 0;
            this.m_SpectrumGraph.SclYMin = -120;
            this.m_SpectrumGraph.SclYStyle = Agilent.SA.Graph.DrawEngine.YAxisType.Standard;
            this.m_SpectrumGraph.SelectedMarker = 1;
            this.m_SpectrumGraph.SelectedTrace = 1;
            this.m_SpectrumGraph.Size = new System.Drawing.Size(376, 256);
            this.m_SpectrumGraph.TabIndex = 2;
            this.m_SpectrumGraph.Title = "";
            this.m_SpectrumGraph.TitleFont = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Bold);
            this.m_SpectrumGraph.ValueFont = new System.Drawing.Font("Arial", 11F);
            this.m_SpectrumGraph.YCenter = null;
            unitConversion20.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
            this.m_SpectrumGraph.YUnitConversion = unitConversion20;
            // 
            // m_RBW
            // 
            this.m_RBW.BackColor = System.Drawing.Color.Transparent;
            this.m_RBW.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_RBW.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_RBW.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.m_RBW.Location = new System.Drawing.Point(0, 231);
            this.m_RBW.Name = "m_RBW";
            this.m_RBW.Size = new System.Drawing.Size(376, 25);
            this.m_RBW.TabIndex = 9;
            this.m_RBW.Text = "Res BW ";
            // 
            // SpectrumControl
            // 
            this.BackColor = System.Drawing.SystemColors.ControlText;
            this.Controls.Add(this.m_RBW);
            this.Controls.Add(this.m_SpectrumGraph);
            this.Name = "SpectrumControl";
            this.Size = new System.Drawing.Size(376, 256);
            this.Controls.SetChildIndex(this.m_SpectrumGraph, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_RBW, 0);
            this.ResumeLayout(false);

        }
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container when present, then lets the base class release its
            // own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        // The framework calls this when it wants you to release references, stop threads and the like.
        public void ReleaseResources()
        {
            // With the reference cleared, OnTraceUpdated and the Y auto-scale path skip their work
            // until DrawResults fetches the trace again.
            m_SpectrumTrace = null;
            m_SpectrumGraph.Traces.ReleaseResources();
        }

        //IMPORTANT: This function is called when the control is activated.  All event handling
        //           should be enabled here.  All AddinProperty settings should also be accessed
        //           here as opposed to the constructor.  Do not assume any measurement state at
        //           control creation.
        public void ControlActivate()
        {
            // Add event handlers for the gui to react to parameter changes.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Subscribing and then calling the handler once makes the dirty marker match the
            // parameter's current value without waiting for a change.
            dirtyMarker.AfterValueChanged += m_dirtyMarkerHandler;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);

            //BEGIN Event handling used for Result Views
            if (m_eventCount == 0)
            {
                // The counter keeps the scale handlers from being added twice when ControlActivate
                // runs again without a ControlInactivate in between; since ControlInactivate only
                // decrements a nonzero count, it stays at 0 or 1.
                m_eventCount++;
                IDoubleParameter xRefSpectrumView = m_data.SafeGet<IDoubleParameter>("XRefValueSpectrum");                                                            // Frequency Domain View X-Ref
                IDoubleParameter xScaleSpectrumView = m_data.SafeGet<IDoubleParameter>("XScaleDivSpectrum");
                IEnumParameter xRefPositionSpectrumView = m_data.SafeGet<IEnumParameter>("XRefPositionSpectrum");
                IBooleanParameter xAutoScalingSpectrumView = m_data.SafeGet<IBooleanParameter>("XAutoScalingSpectrum");
                xRefSpectrumView.AfterValueChanged += m_XScale_ChangedHandler;                                                                     // Frequency Domain View X-Ref
                xScaleSpectrumView.AfterValueChanged += m_XScale_ChangedHandler;
                xRefPositionSpectrumView.AfterValueChanged += m_XScale_ChangedHandler;
                xAutoScalingSpectrumView.AfterValueChanged += m_XAutoScale_ChangedHandler;

                IDoubleParameter yRefSpectrumView = m_data.SafeGet<IDoubleParameter>("YRefValueLogSpectrum");                                                        // Frequency Domain View Y-Ref
                IDoubleParameter yScaleSpectrumView = m_data.SafeGet<IDoubleParameter>("YScaleDivLogSpectrum");
                IEnumParameter yRefPositionSpectrumView = m_data.SafeGet<IEnumParameter>("YRefPositionLogSpectrum");
                IBooleanParameter yAutoScalingSpectrumView = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogSpectrum");
                yRefSpectrumView.AfterValueChanged += m_YScale_ChangedHandler;                                                                    // Frequency Domain View Y-Ref
                yScaleSpectrumView.AfterValueChanged += m_YScale_ChangedHandler;
                yRefPositionSpectrumView.AfterValueChanged += m_YScale_ChangedHandler;
                yAutoScalingSpectrumView.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }
            //END Event handling used for Result Views
        }

        public void ControlInactivate()
        {
            // Remove event handlers for the gui to react to parameter changes.
            IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarker.AfterValueChanged -= m_dirtyMarkerHandler;
            // Dropping the trace makes the next DrawResults fetch it afresh.
            m_SpectrumTrace = null;

            //BEGIN Event handling used for Result Views
            if (m_eventCount != 0)
            {
                // Removes the same eight subscriptions that ControlActivate added, with each
                // parameter looked up again by name.
                m_eventCount--;
                IDoubleParameter xRefSpectrumView = m_data.SafeGet<IDoubleParameter>("XRefValueSpectrum");                                                            // Frequency Domain View X-Ref
                IDoubleParameter xScaleSpectrumView = m_data.SafeGet<IDoubleParameter>("XScaleDivSpectrum");
                IEnumParameter xRefPositionSpectrumView = m_data.SafeGet<IEnumParameter>("XRefPositionSpectrum");
                IBooleanParameter xAutoScalingSpectrumView = m_data.SafeGet<IBooleanParameter>("XAutoScalingSpectrum");
                xRefSpectrumView.AfterValueChanged -= m_XScale_ChangedHandler;                                                                     // Frequency Domain View X-Ref
                xScaleSpectrumView.AfterValueChanged -= m_XScale_ChangedHandler;
                xRefPositionSpectrumView.AfterValueChanged -= m_XScale_ChangedHandler;
                xAutoScalingSpectrumView.AfterValueChanged -= m_XAutoScale_ChangedHandler;

                IDoubleParameter yRefSpectrumView = m_data.SafeGet<IDoubleParameter>("YRefValueLogSpectrum");                                                        // Frequency Domain View Y-Ref
                IDoubleParameter yScaleSpectrumView = m_data.SafeGet<IDoubleParameter>("YScaleDivLogSpectrum");
                IEnumParameter yRefPositionSpectrumView = m_data.SafeGet<IEnumParameter>("YRefPositionLogSpectrum");
                IBooleanParameter yAutoScalingSpectrumView = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogSpectrum");
                yRefSpectrumView.AfterValueChanged -= m_YScale_ChangedHandler;                                                                     // Frequency Domain View Y-Ref
                yScaleSpectrumView.AfterValueChanged -= m_YScale_ChangedHandler;
                yRefPositionSpectrumView.AfterValueChanged -= m_YScale_ChangedHandler;
                yAutoScalingSpectrumView.AfterValueChanged -= m_YAutoScale_ChangedHandler;
            }
            //END Event handling used for Result Views
        }

        // THIS IS THE MAIN FUNCTION OF THE GUI.  EVERYTHING BELOW STEMS FROM THIS DRAW.
        // The framework calls this when it wants your control to draw the measurement
        // results.
        public void DrawResults()
        {
            // Updating Colors
            this.UpdateColors();

            // Get trace data
            if (m_data.Contains("Spectrum"))
                m_SpectrumTrace = m_data.SafeGet<SAListParameter<float>>("Spectrum");

            // Update Res BW.
            m_RBW.Text = "Res BW " + m_data.SafeGet<IDoubleParameter>("ResSpectrumRBW").FormattedValue + "Hz";

            // The trace length is 10e6 or 7.5e6 divided by the point spacing, which is 2048/FFT
            // size × Radio BW value / 1792. Example: FFT size 2048 and Radio BW value 8e6 give a
            // spacing of 4464.29, and since 8e6 > 6e6 the length is 10e6 / 4464.29 = 2240. With a
            // value of 6e6 the spacing is 3348.21 and 7.5e6 / 3348.21 is also 2240.
            int nFFTSize = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;
            int nRF_BW_Enum = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
            double nPointDecimator = (double)2048 / nFFTSize * nRF_BW_Enum / 1792;
            if ((int)m_data.SafeGet<IEnumParameter>("Radio BW").Value > 6e6)
            {
                m_traceLength = (int)(10e6 / nPointDecimator);
            }
            else
            {
                m_traceLength = (int)(7.5e6 / nPointDecimator);
            }

            // Must follow the length calculation, because OnTraceUpdated uses m_traceLength both
            // as its minimum data length and to place the start frequency.
            OnTraceUpdated();

            // Pattern Setting
            m_SpectrumGraph.CData[0].SegCount = m_traceLength;
            // Reapplies the graph type, symbol types and line widths from the style arrays, with
            // shape size fixed at 30.
            m_SpectrumGraph.CDraw.SetGraphType(m_GraphDrawType);
            m_SpectrumGraph.CDraw.ShapeSize = 30;
            m_SpectrumGraph.CDraw.SetSymTypes(m_SymbolDrawType);
            m_SpectrumGraph.CDraw.LineWidth = m_LineWidth;

            // Average Line Option
            m_SpectrumGraph.CScale.IsAvgCalc = true;
            // Turns on the average line and colours it with the theme's normal annotation colour.
            m_SpectrumGraph.CDraw.AvgColor = m_SpectrumGraph.Themes.NormalAnnotColor;
            m_SpectrumGraph.CDraw.AvgLineWidth =1.5f;

            // I+Q Point Setting
            m_SpectrumGraph.CData.PointsPerSymbol = 1;
            m_SpectrumGraph.CData.XPointsPerSymbol = 1;

            // Show trace
            if (m_SpectrumTrace != null)
                m_SpectrumGraph.Traces[0].NumValidPoints = m_traceLength;
            // Only NumValidPoints depends on a trace being present; the trace is switched on
            // either way.
            m_SpectrumGraph.Traces[0].On = true;

            // Drawing X and Y axis
            ScaleX();
            // Each scale method reads its own auto flag and either computes the range from the
            // data or applies the stored ref, scale and position.
            ScaleY();
        }


        // Update control colors
        private void UpdateColors()
        {
            // Hide the Res BW text when screen or system annotations are off.
            if (!(m_data.SafeGet<IBooleanParameter>("ScreenAnnotState")).Value ||
                !(m_data.SafeGet<IBooleanParameter>("SystemAnnotations")).Value)
            {
                // The label is hidden when either annotation flag is off and shown only when both
                // are on.
                m_RBW.Visible = false;
            }
            else
            {
                m_RBW.Visible = true;
            }

            // The label's background follows the graph's. Because Color equality is used, only a
            // value equal to Color.Black gets white text, and every other background gets black
            // text.
            m_RBW.BackColor = (Color)DefaultGraph.BackColor;
            if (m_RBW.BackColor == Color.Black)
            {
                m_RBW.ForeColor = Color.White;
            }
            else
            {
                m_RBW.ForeColor = Color.Black;
            }
        }

        private void OnTraceUpdated()
        {
            // Runs only when a trace exists and holds at least m_traceLength values; otherwise the
            // graph keeps whatever it last held.
            if (m_SpectrumTrace != null && m_SpectrumTrace.Value.Length >= m_traceLength)
            {
                int nFFTSize = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;
                int nRF_BW_Enum = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
                double nCenterFreq = (double)m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                // Algebraically this spacing equals the one in DrawResults, 2048 × Radio BW /
                // (1792 × FFT size): with FFT 2048 and 8e6 both give 4464.29 Hz per point.
                double nPointDecimator = 2.048e9 * nRF_BW_Enum / (224 * nFFTSize) / 8e6;
                // m_traceLength / 2 is integer division, so an odd length rounds down. Example:
                // length 2240, spacing 4464.29 and centre 100e6 give 100e6 − 1120 × 4464.29 =
                // 95e6.
                double d_StartFreq = nCenterFreq - m_traceLength / 2 * nPointDecimator;
                // Loads m_traceLength points, starting at d_StartFreq and stepping by the spacing,
                // from the trace's value array.
                m_SpectrumGraph.Traces[0].Update(d_StartFreq, nPointDecimator, m_SpectrumTrace.Value, m_traceLength, m_traceLength);
            }
        }

        // If the user changes the x-axis settings, turn off auto scaling and rescale the graph.
        public void XScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter xAutoScaling = m_data.SafeGet<IBooleanParameter>("XAutoScalingSpectrum");
            // Auto-scaling is cleared only when the sender's string form contains "Hz" and the
            // flag is currently on. The flag's own handler is detached around the write, so
            // setting it false does not also queue ScaleX.
            if (sender.ToString().Contains("Hz") && xAutoScaling.Value)
            {
                xAutoScaling.AfterValueChanged -= m_XAutoScale_ChangedHandler;
                xAutoScaling.Value = false;
                xAutoScaling.AfterValueChanged += m_XAutoScale_ChangedHandler;
            }

            // The rescale is queued rather than run inline and uses whatever ref, scale and
            // position the parameters hold when it runs.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate()
                {
                    this.AdjustXScale();
                }));
        }

        // If the user updates the x-scale setting, update the graph.
        public void XAutoScale_Changed(object sender, EventArgs e)
        {
            // ScaleX chooses the auto or manual path from the flag's value when the queued
            // delegate runs.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate()
                {
                    this.ScaleX();
                }));
        }

        // If the user changes the y-axis settings, turn off auto scaling and rescale the graph.
        public void YScale_Changed(object sender, EventArgs e)
        {
            IBooleanParameter yAutoScaling = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogSpectrum");
            // Same as the X case, but the sender's string must contain "dBm" before Y auto-scaling
            // is cleared.
            if (sender.ToString().Contains("dBm") && yAutoScaling.Value)
            {
                yAutoScaling.AfterValueChanged -= m_YAutoScale_ChangedHandler;
                yAutoScaling.Value = false;
                yAutoScaling.AfterValueChanged += m_YAutoScale_ChangedHandler;
            }

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate()
                {
                    this.AdjustYScale();
                }));
        }

        // If the user updates the y-scale setting, update the graph.
        public void YAutoScale_Changed(object sender, EventArgs e)
        {
            // ScaleY reads the auto flag when the queued delegate runs, so a flag turned off here
            // leads to the manual AdjustYScale path.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate()
                {
                    this.ScaleY();
                }));
        }

        private void ScaleX()
        {
            IBooleanParameter xAutoScalingSpectrumView = m_data.SafeGet<IBooleanParameter>("XAutoScalingSpectrum");
            // In auto mode the span is centred on the centre frequency and covers m_traceLength
            // points at the trace's spacing; otherwise the stored X parameters are applied.
            if (xAutoScalingSpectrumView.Value)
            {
                int nFFTSize = (int)m_data.SafeGet<IEnumParameter>("FFT Size").Value;
                double nCenterFreq = (double)m_data.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                int nRF_BW_Enum = (int)m_data.SafeGet<IEnumParameter>("Radio BW").Value;
                double nPointDecimator = 2.048e9 * nRF_BW_Enum / (224 * nFFTSize) / 8e6;
                double nPointPerSymbol = m_traceLength;

                // Start is the centre minus half the points and end the centre plus half minus
                // one, so N points fit exactly from start to end. Here the halving is done in
                // double. Example: N 2240, spacing 4464.29, centre 100e6 give 95e6 to
                // 104,995,535.7.
                double StartFreq = nCenterFreq - (nPointPerSymbol / 2 * nPointDecimator);
                double endx = nCenterFreq + ((nPointPerSymbol / 2 - 1) * nPointDecimator);

                m_SpectrumGraph.SetUpXRange(StartFreq, endx);
                double startscale = StartFreq;
                double endscale = endx;
                String startscaleunit = "Hz";
                String endscaleunit = "Hz";
                // Converts each edge to a display value and unit for the axis labels: 95e6 becomes
                // 95 MHz and the end becomes 104.9955 MHz, which prints as "105.00" with F2.
                GetValue_Unit(ref startscale, ref startscaleunit);
                GetValue_Unit(ref endscale, ref endscaleunit);
                
                m_SpectrumGraph.XLeftText.Value = startscale;
                m_SpectrumGraph.XRightText.Value = endscale;
                m_SpectrumGraph.XLeftText.Unit = startscaleunit;
                m_SpectrumGraph.XRightText.Unit = endscaleunit;

                IDoubleParameter xRefSpectrumView = m_data.SafeGet<IDoubleParameter>("XRefValueSpectrum");    // Frequency Domain View X-Ref
                IDoubleParameter xScaleSpectrumView = m_data.SafeGet<IDoubleParameter>("XScaleDivSpectrum");
                IEnumParameter xRefPositionSpectrumView = m_data.SafeGet<IEnumParameter>("XRefPositionSpectrum");
                int xRefPositionSpectrumViewEnum = (int)xRefPositionSpectrumView.Value;


                // The ref and scale handlers are detached so the writes below do not run
                // XScale_Changed, which could clear the auto flag that is driving this path.
                xRefSpectrumView.AfterValueChanged -= m_XScale_ChangedHandler;                                                    // Frequency Domain View X-Ref
                xScaleSpectrumView.AfterValueChanged -= m_XScale_ChangedHandler;
                // Ten divisions span the range, so scale per division is span / 10; in the example
                // that is 999,553.57 Hz.
                xScaleSpectrumView.Value = (endx - StartFreq) / 10;

                // A position value of 5 puts the reference at StartFreq + N/2 × spacing, which is
                // the centre frequency. Any other value puts it that many divisions past the
                // start, so 0 gives the start frequency.
                if (xRefPositionSpectrumViewEnum == 5)
                {
                    xRefSpectrumView.Value = StartFreq + nPointPerSymbol / 2 * nPointDecimator;
                }
                else
                {
                    xRefSpectrumView.Value = StartFreq + xScaleSpectrumView.Value * xRefPositionSpectrumViewEnum;
                }


                // Reattached only after both values are written, so later changes by the user
                // again go to XScale_Changed.
                xRefSpectrumView.AfterValueChanged += m_XScale_ChangedHandler;                                                    // Frequency Domain View X-Ref
                xScaleSpectrumView.AfterValueChanged += m_XScale_ChangedHandler;

                //This action will basically force the view and all the traces to
                //re-scale and re-align themselves.
                m_SpectrumGraph.Refresh(RefreshType.Invalidate);
                m_SpectrumGraph.Refresh(RefreshType.Draw);
            }
            else
            {
                // Manual mode applies the stored ref, scale and position through AdjustXScale.
                this.AdjustXScale();
            }
        }

        private void ScaleY()
        {
            // The linear coordinate and unit scale factor set below apply on both the auto and the
            // manual path.
            IBooleanParameter yAutoScalingSpectrumView = m_data.SafeGet<IBooleanParameter>("YAutoScalingLogSpectrum");


            // IMPORTANT NOTICE!
            // YCoordType MUST Be Linear to get proper values out of YScaleDivLog.
            m_SpectrumGraph.CScale.YCoordinate = YCoordType.Linear;
            m_SpectrumGraph.CScale.YScaleFactor = 1;

            if (yAutoScalingSpectrumView.Value)
            {
                IDoubleParameter yRefSpectrumView = m_data.SafeGet<IDoubleParameter>("YRefValueLogSpectrum");              // Frequency Domain View Y-Ref
                IDoubleParameter yScaleSpectrumView = m_data.SafeGet<IDoubleParameter>("YScaleDivLogSpectrum");
                IEnumParameter yRefPositionSpectrumView = m_data.SafeGet<IEnumParameter>("YRefPositionLogSpectrum");

                // make sure we have a track before we do anything
                if (m_SpectrumTrace == null)
                    return;

                // With no trace the method returns before touching the graph or the parameters, so
                // the previous Y range stays.
                double dMax;
                double dMin;
                int yRefPosition = (int)yRefPositionSpectrumView.Value;

                // Seeds the range from the current settings over ten divisions, with the ref line
                // yRefPosition divisions below the top. Example: ref −10, scale 10, position 1
                // give dMax 0 and dMin −100. Both are then passed by ref, with the trace, to
                // GraphScale.CalcYMaxMin, which may replace them.
                dMax = yRefSpectrumView.Value + yScaleSpectrumView.Value * yRefPosition;
                dMin = yRefSpectrumView.Value - yScaleSpectrumView.Value * (10 - yRefPosition);
                GraphScale.CalcYMaxMin(m_SpectrumTrace, ref dMax, ref dMin, 0);

                // Detached so the write-back below does not run YScale_Changed and clear the auto
                // flag.
                yRefSpectrumView.AfterValueChanged -= m_YScale_ChangedHandler;                                                                              // Frequency Domain View Y-Ref
                yScaleSpectrumView.AfterValueChanged -= m_YScale_ChangedHandler;

                // This inverts the seeding formula so ref, scale and position reproduce [dMin,
                // dMax]. Example: 0 and −100 with position 1 give a scale of 10 and a ref of −10.
                yScaleSpectrumView.Value = (dMax - dMin) / 10;
                yRefSpectrumView.Value = dMax - yScaleSpectrumView.Value * yRefPosition;

                yRefSpectrumView.AfterValueChanged += m_YScale_ChangedHandler;                                                                              // Frequency Domain View Y-Ref
                yScaleSpectrumView.AfterValueChanged += m_YScale_ChangedHandler;

                // The range is applied only after the parameters are updated, and the ref
                // annotation then reads the new ref value.
                m_SpectrumGraph.SetUpYRange(dMin, dMax);

                // Make sure the unit annotations are done correctly.
                this.UpdateYrefAnnot();

                m_SpectrumGraph.Refresh(RefreshType.Invalidate);
                m_SpectrumGraph.Refresh(RefreshType.Draw);
            }
            else
            {
                // Manual mode resets the Y style to Standard before applying the stored settings.
                m_SpectrumGraph.CScale.YStyle = YAxisType.Standard;
                this.AdjustYScale();
            }
        }

        private void AdjustXScale()
        {
            IDoubleParameter xRefSpectrumView = m_data.SafeGet<IDoubleParameter>("XRefValueSpectrum");                                             // Frequency Domain View X-Ref
            IDoubleParameter xScaleSpectrumView = m_data.SafeGet<IDoubleParameter>("XScaleDivSpectrum");
            IEnumParameter xRefPositionSpectrumView = m_data.SafeGet<IEnumParameter>("XRefPositionSpectrum");

            double startx, endx;
            // Every case spans ten divisions. Left treats the ref as the left edge, Center as the
            // midpoint with five divisions each side, and Right as the right edge. Example:
            // Center, ref 100e6 and 1e6 per division give 95e6 to 105e6. Any other position falls
            // back to a fixed −420 to 420.
            switch ((XRefPosition)xRefPositionSpectrumView.Value)
            {
                case XRefPosition.Left:
                    startx = xRefSpectrumView.Value;
                    endx = startx + 10 * xScaleSpectrumView.Value;
                    break;
                case XRefPosition.Center:
                    startx = xRefSpectrumView.Value - 5 * xScaleSpectrumView.Value;
                    endx = startx + 10 * xScaleSpectrumView.Value;
                    break;
                case XRefPosition.Right:
                    startx = xRefSpectrumView.Value - 10 * xScaleSpectrumView.Value;
                    endx = xRefSpectrumView.Value;
                    break;
                default:
                    startx = -420;
                    endx = 420;
                    break;
            }
            m_SpectrumGraph.SetUpXRange(startx, endx);

            double startscale = startx;
            double endscale = endx;
            String startscaleunit = "Hz";
            String endscaleunit = "Hz";
            // Only the edge labels are converted to a larger unit; the range passed to SetUpXRange
            // stays in Hz.
            GetValue_Unit(ref startscale, ref startscaleunit);
            GetValue_Unit(ref endscale, ref endscaleunit);

            m_SpectrumGraph.XLeftText.Value = startscale;
            m_SpectrumGraph.XRightText.Value = endscale;
            m_SpectrumGraph.XLeftText.Unit = startscaleunit;
            m_SpectrumGraph.XRightText.Unit = endscaleunit;

            m_SpectrumGraph.Refresh(RefreshType.Invalidate);                 // This simulates Invalidate
            m_SpectrumGraph.Refresh(RefreshType.Draw);                 // This actually calls Draw

        }

        private void AdjustYScale()
        {
            IDoubleParameter yRefSpectrumView = m_data.SafeGet<IDoubleParameter>("YRefValueLogSpectrum");              // Frequency Domain View Y-Ref
            IDoubleParameter yScaleSpectrumView = m_data.SafeGet<IDoubleParameter>("YScaleDivLogSpectrum");
            IEnumParameter yRefPositionSpectrumView = m_data.SafeGet<IEnumParameter>("YRefPositionLogSpectrum");

            // Same linear coordinate and unit factor as ScaleY, so GraphScale.AdjustYScale sees
            // the same settings on either path.
            m_SpectrumGraph.CScale.YCoordinate = YCoordType.Linear;
            m_SpectrumGraph.CScale.YScaleFactor = 1;
            GraphScale.AdjustYScale(m_SpectrumGraph, yRefSpectrumView.Value, yScaleSpectrumView.Value, (YRefPosition)yRefPositionSpectrumView.Value);

            // Make sure the unit annotations are done correctly.
            this.UpdateYrefAnnot();

            m_SpectrumGraph.Refresh(RefreshType.Invalidate);
            m_SpectrumGraph.Refresh(RefreshType.Draw);
        }

        /// <summary>
        /// The unit is set to "dBm" whatever the value, and the value is copied straight from the
        /// ref parameter.
        /// </summary>
        private void UpdateYrefAnnot()
        {
            IDoubleParameter yRefSpectrumView = m_data.SafeGet<IDoubleParameter>("YRefValueLogSpectrum");              // Frequency Domain View Y-Ref

            m_SpectrumGraph.YRef.Unit = "dBm";
            m_SpectrumGraph.YRef.Value = yRefSpectrumView.Value;

        }
        #region Control Parameter Change handlers

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {

            // The parameter is read again inside the queued delegate, so the marker reflects its
            // value when the delegate runs, not when the event fired.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate()
                {
                    IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                    m_SpectrumGraph.DirtyMarker.Visible = dirtyMarker.Value;
                    m_SpectrumGraph.Invalidate();
                }));
        }
        #endregion

        #region GUI properties

        /// <summary>
        /// Reads m_GraticuleOn when the queued delegate runs, so a burst of changes ends with the
        /// latest value applied.
        /// </summary>
        public void OnGraticuleUpdated(object sender, EventArgs e)
        {

            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(
                delegate()
                {
                    // Set graph graticule On or Off
                    m_SpectrumGraph.GraticuleOn = m_GraticuleOn.Value;
                }));
        }
        #endregion
        //Unit Convert function
        private void GetValue_Unit(ref double val, ref string u)
        {
            // Tests magnitude from largest to smallest, so negative values are scaled too and the
            // first matching band wins. An exact 1e6 becomes 1 MHz. Below 1e3 neither value nor
            // unit changes, so callers keep their "Hz", as with −420 Hz.
            if (Math.Abs(val) >= 1e9)
            {
                val *= 1e-9;
                u = "GHz";
            }
            else if (Math.Abs(val) >= 1e6)
            {
                val *= 1e-6;
                u = "MHz";
            }
            else if (Math.Abs(val) >= 1e3)
            {
                val *= 1e-3;
                u = "KHz";
            }
        }




        private delegate void AdjustScale();
    }
}
