using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.Windows;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// This is the view model for the UncertCalc Traces + Stats panel.
    /// </summary>
    public class NFUncertCalcTracesViewModel : NFUncertCalcViewModelBase
    {
        #region Member variables
        /// <summary>
        /// Margins are in the same units as Width and Height; the plot spans from LeftRightMargin
        /// to Width - LeftRightMargin horizontally and from TopBottomMargin to Height -
        /// TopBottomMargin vertically.
        /// </summary>
        readonly double LeftRightMargin = 40;
        readonly double TopBottomMargin = 20;
        /// <summary>
        /// Number of tick marks per axis, ends included. The label and position arrays below are
        /// sized 5 by hand, so changing this without resizing them overflows or leaves stale
        /// entries.
        /// </summary>
        readonly int MarkNum = 5;

        // The labels on the x axis, depends the sweep param type.
        private string m_XLabel;
        private readonly string XLabelDutNF = "DUT NF";
        private readonly string XLabelDutGain = "DUT Gain";
        private readonly string XLabelDutInputMatch = "DUT Input Match";
        private readonly string XLabelDutOutputMatch = "DUT Output Match";
        private string m_XStartLabel;
        private string m_XStopLabel;
        private string m_YStartLabel;
        private string m_YStopLabel;

        // These will be bound to data in the panel via data binding, and converted in the view into point arrays
        private double m_Width;
        private double m_Height;
        private IList<Point> m_UserCalPoints = new List<Point>();
        private IList<Point> m_IntCalPoints = new List<Point>();
        private IList<Point> m_UnCalPoints = new List<Point>();
        private SAListParameter<float> m_UserCalTrace;
        private SAListParameter<float> m_IntCalTrace;
        private SAListParameter<float> m_UnCalTrace;

        //Input parameters
        private IEnumParameter m_SweepParamType;
        private IDoubleParameter m_Lower;
        private IDoubleParameter m_Upper;

        //Draw x & y axis and axis marks
        private IList<Point> m_XAxisPoints = new List<Point>();
        private IList<Point> m_YAxisPoints = new List<Point>();
        private IList<Point> m_XAxisMarks = new List<Point>();
        private IList<Point> m_YAxisMarks = new List<Point>();
        private IList<IList<Point>> m_XAxisMarkPointsList = new List<IList<Point>>();
        private IList<IList<Point>> m_YAxisMarkPointsList = new List<IList<Point>>();
        /// <summary>
        /// Length must equal MarkNum; both label updaters index every slot up to MarkNum - 1.
        /// </summary>
        private string[] m_XAxisMarkLabels = new string[5];
        private string[] m_YAxisMarkLabels = new string[5];
        double[] m_XLabelXPosition = new double[5];
        double[] m_YLabelYPosition = new double[5];
        /// <summary>
        /// Point is a struct, so the axis lists hold copies; after moving these points,
        /// UpdateXYAxis must rebuild the lists for the change to show.
        /// </summary>
        private Point m_XYStartPoint;
        private Point m_XStopPoint;
        /// <summary>
        /// m_YStopPoint is only set in the constructor, so the top of the y axis stays fixed at
        /// (LeftRightMargin, TopBottomMargin) whatever the size.
        /// </summary>
        private Point m_YStopPoint;

        // Provides the traces
        private IUncertCalcResults m_Results;

        // Whether to show the traces
        IBooleanParameter m_ShowUserCal;
        IBooleanParameter m_ShowIntCal;
        IBooleanParameter m_ShowUncal;
        IEnumParameter m_UncalcExtPreamp;
        #endregion

        #region Bound properties
        /// <summary>
        /// Gets or sets the x-axis label, accounting for the unit as well.
        /// </summary>
        public string XLabel
        {
            get { return m_XLabel; }
            set
            {
                m_XLabel = value;
                OnPropertyChanged("XLabel");
            }
        }
        /// <summary>
        /// Gets or sets the x-axis start label.
        /// </summary>
        public string XStartLabel
        {
            get { return m_XStartLabel; }
            set
            {
                m_XStartLabel = value;
                OnPropertyChanged("XStartLabel");
            }
        }
        /// <summary>
        /// Gets or sets the x-axis stop label.
        /// </summary>
        public string XStopLabel
        {
            get { return m_XStopLabel; }
            set
            {
                m_XStopLabel = value;
                OnPropertyChanged("XStopLabel");
            }
        }
        /// <summary>
        /// Gets or sets the y-axis start label.
        /// </summary>
        public string YStartLabel
        {
            get { return m_YStartLabel; }
            set
            {
                m_YStartLabel = value;
                OnPropertyChanged("YStartLabel");
            }
        }
        /// <summary>
        /// Gets or sets the y-axis stop label.
        /// </summary>
        public string YStopLabel
        {
            get { return m_YStopLabel; }
            set
            {
                m_YStopLabel = value;
                OnPropertyChanged("YStopLabel");
            }
        }
        /// <summary>
        /// Gets the x-axis points
        /// </summary>
        public IList<Point> XAxis { get { return m_XAxisPoints; } }
        /// <summary>
        /// Gets the y-axis points
        /// </summary>
        public IList<Point> YAxis { get { return m_YAxisPoints; } }
        /// <summary>
        /// Gets the x-axis marks
        /// </summary>
        public IList<IList<Point>> XAxisMarksList { get { return m_XAxisMarkPointsList; } }
        /// <summary>
        /// Gets the y-axis marks
        /// </summary>
        public IList<IList<Point>> YAxisMarksList { get { return m_YAxisMarkPointsList; } }
        /// <summary>
        /// Gets the y-axis mark labels
        /// </summary>
        public IList<string> YAxisMarkLabels { get { return m_YAxisMarkLabels; } }
        /// <summary>
        /// Gets the y-axis y position of each YAxis mark
        /// </summary>
        public double[] YLabelYPositions { get { return m_YLabelYPosition; } }
        /// <summary>
        /// Gets the x-axis x position of each XAxis mark
        /// </summary>
        public double[] XLabelXPositions { get { return m_XLabelXPosition; } }
        /// <summary>
        /// Gets the x axis mark labels
        /// </summary>
        public IList<string> XAxisMarkLabels { get { return m_XAxisMarkLabels; } }

        /// <summary>
        /// Gets or sets the width of the plot area for our traces
        /// </summary>
        public double Width
        {
            get { return m_Width; }
            set
            {
                m_Width = value;
                // The right end of the x axis follows the width, e.g. Width 400 puts it at x =
                // 360. Axes are rebuilt before the traces, since TraceToPoints reads the same end
                // points.
                m_XStopPoint.X = m_Width - LeftRightMargin;
                UpdateXYAxis();
                TraceToPoints();
            }
        }
        /// <summary>
        /// Gets or sets the height of the plot area for our traces
        /// </summary>
        public double Height
        {
            get { return m_Height; }
            set
            {
                m_Height = value;
                // The x axis and the origin sit at the bottom margin, e.g. Height 300 puts them at
                // y = 280; screen y grows downward.
                m_XYStartPoint.Y = m_Height - TopBottomMargin;
                m_XStopPoint.Y = m_Height - TopBottomMargin;
                UpdateXYAxis();
                TraceToPoints();
            }
        }
        /// <summary>
        /// PlotDataPoints for User CalCorrected Noise Figure trace
        /// </summary>
        public IList<Point> UserCalPoints
        {
            get
            {
                return m_UserCalPoints;
            }
        }
        /// <summary>
        /// PlotDataPoints for Internal CalCorrected Noise Figure trace
        /// </summary>
        public IList<Point> IntCalPoints
        {
            get
            {
                return m_IntCalPoints;
            }
        }
        /// <summary>
        /// PlotDataPoints for Uncalibrated Noise Figure trace
        /// </summary>
        public IList<Point> UnCalPoints
        {
            get
            {
                return m_UnCalPoints;
            }
        }
        /// <summary>
        /// Flag for whether to show the sweep with user calibration
        /// </summary>
        public bool ShowUserCal
        {
            get { return m_ShowUserCal.Value; }
            set { m_ShowUserCal.Value = value; }
        }
        /// <summary>
        /// Flag for whether to show the sweep with internal calibration
        /// </summary>
        public bool ShowIntCal
        {
            // Internal cal is shown only when the user wants it and the results hold a valid
            // internal cal trace, so TraceToPoints never reads that trace while it is invalid.
            get { return m_ShowIntCal.Value && m_Results.IntCalValid; }
            set { m_ShowIntCal.Value = value; }
        }
        /// <summary>
        /// Flag for whether to show the sweep with no calibration
        /// </summary>
        public bool ShowUncal
        {
            get { return m_ShowUncal.Value; }
            set { m_ShowUncal.Value = value; }
        }
        /// <summary>
        /// Internal Cal content availability flag.  When flipping from T&M
        /// to kit, this could be false, so provide the ability to gray out in panel
        /// </summary>
        public bool IntCalEnabled
        {
            get { return m_Results.IntCalValid; }
        }

        #endregion

        #region Constructors & PanelViewModel implementations

        /// <summary>
        /// Constructs an instance of the UncertCalc Traces + Stats view model.
        /// </summary>
        /// <param name="data">Data dictionary</param>
        /// <param name="results">UncertCalc results provider</param>
        /// <param name="sweepParams">UncertCalc sweep parameter provider</param>
        public NFUncertCalcTracesViewModel(IDataDictionary data, IUncertCalcResults results, IUncertCalcSweepParameters sweepParams)
        {
            m_Results = results;
            if (m_Results != null)
            {
                // Grab the uncertainty sweeps
                m_UserCalTrace = m_Results.UserCalUncertaintyTrace;
                m_IntCalTrace = m_Results.IntCalUncertaintyTrace;
                m_UnCalTrace = m_Results.UnCalUncertaintyTrace;
            }
            if (sweepParams != null)
            {
                // Grab the sweep setup params
                m_SweepParamType = sweepParams.SweepParamType;
                m_Lower = sweepParams.Lower;
                m_Upper = sweepParams.Upper;
            }

            // All points start at the top-left margin corner, so the axes are zero-length until
            // Width and Height are set.
            m_YStopPoint.X = LeftRightMargin;
            m_YStopPoint.Y = TopBottomMargin;
            m_XYStartPoint.X = LeftRightMargin;
            m_XYStartPoint.Y = TopBottomMargin;
            m_XStopPoint.X = LeftRightMargin;
            m_XStopPoint.Y = TopBottomMargin;
            m_XAxisPoints.Add(m_XYStartPoint);
            m_XAxisPoints.Add(m_XStopPoint);
            m_YAxisPoints.Add(m_XYStartPoint);
            m_YAxisPoints.Add(m_YStopPoint);

            // Bind show flags
            m_ShowUserCal = data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcShowUserCalTrace);
            m_ShowIntCal = data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcShowIntCalTrace);
            m_ShowUncal = data.SafeGet<IBooleanParameter>(NameStrings.UncertaintyCalcShowUncalTrace);
            m_UncalcExtPreamp = data.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcExtPreamp);

        }

        /// <summary>
        /// Connect the events for the UncertCalc Traces + Stats view model
        /// </summary>
        public override void ConnectEvents()
        {
            if (m_Results != null)
            {
                m_Results.TracesUpdated += new EventHandler(OnTracesUpdated);
                // Each handler is run once right after subscribing so the view starts from current
                // values rather than waiting for the first change.
                OnTracesUpdated(this, EventArgs.Empty);
            }
            if (m_SweepParamType != null)
            {
                m_SweepParamType.AfterValueChanged += new EventHandler(SweepParamTypeValueChanged);
                SweepParamTypeValueChanged(this, EventArgs.Empty);
            }
            if (m_Lower != null)
            {
                m_Lower.AfterValueChanged += new EventHandler(LowerValueChanged);
                LowerValueChanged(this, EventArgs.Empty);
            }
            if (m_Upper != null)
            {
                m_Upper.AfterValueChanged += new EventHandler(UpperValueChanged);
                UpperValueChanged(this, EventArgs.Empty);
            }
            m_ShowUserCal.AfterValueChanged += new EventHandler(ShowUserCalValueChanged);
            m_ShowIntCal.AfterValueChanged += new EventHandler(ShowIntCalValueChanged);
            m_ShowUncal.AfterValueChanged += new EventHandler(ShowUncalValueChanged);
            if (m_UncalcExtPreamp != null)
            {
                m_UncalcExtPreamp.AfterValueChanged += new EventHandler(ExtPreampValueChanged);
            }
        }

        /// <summary>
        /// Handles the event for changing the state of the external preamp
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void ExtPreampValueChanged(object sender, System.EventArgs e)
        {
            // Changing the external preamp can change IntCalValid, which both IntCalEnabled and
            // ShowIntCal read, so both are re-raised and the traces redrawn.
            OnPropertyChanged("IntCalEnabled");
            OnPropertyChanged("ShowIntCal");
            TraceToPoints();
        }

        /// <summary>
        /// Handles the event for changing visibility of the Uncal trace
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void ShowUncalValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ShowUncal");
            TraceToPoints();
        }

        /// <summary>
        /// Handles the event for changing visibility of the IntCal trace
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void ShowIntCalValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ShowIntCal");
            TraceToPoints();
        }

        /// <summary>
        /// Handles the event for changing visibility of the UserCal trace
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void ShowUserCalValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("ShowUserCal");
            TraceToPoints();
        }

        /// <summary>
        /// Disconnects events from the UncertCalc Traces + Stats view model
        /// </summary>
        public override void DisconnectEvents()
        {
            if (m_Results != null)
            {
                // Unsubscribing with a new delegate works because delegate equality compares the
                // target and method, not the instance.
                m_Results.TracesUpdated -= new EventHandler(OnTracesUpdated);
            }
            if (m_SweepParamType != null)
            {
                m_SweepParamType.AfterValueChanged -= new EventHandler(SweepParamTypeValueChanged);
            }
            if (m_Lower != null)
            {
                m_Lower.AfterValueChanged -= new EventHandler(LowerValueChanged);
            }
            if (m_Upper != null)
            {
                m_Upper.AfterValueChanged -= new EventHandler(UpperValueChanged);
            }

            m_ShowUserCal.AfterValueChanged -= new EventHandler(ShowUserCalValueChanged);
            m_ShowIntCal.AfterValueChanged -= new EventHandler(ShowIntCalValueChanged);
            m_ShowUncal.AfterValueChanged -= new EventHandler(ShowUncalValueChanged);
            if (m_UncalcExtPreamp != null)
            {
                m_UncalcExtPreamp.AfterValueChanged -= new EventHandler(ExtPreampValueChanged);
            }
        }
        #endregion

        /// <summary>
        /// Handles the event for the update of a trace
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void OnTracesUpdated(object sender, EventArgs e)
        {
            TraceToPoints();
        }

        /// <summary>
        /// Handles the event for the Upper parameter change
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void UpperValueChanged(object sender, EventArgs e)
        {
            UpdateXAxisMarkLabels();
        }
        /// <summary>
        /// Handles the event for the Lower parameter change
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void LowerValueChanged(object sender, EventArgs e)
        {
            UpdateXAxisMarkLabels();
        }

        /// <summary>
        /// Handles the event for the parameter type parameter change
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments</param>
        private void SweepParamTypeValueChanged(object sender, EventArgs e)
        {
            // A value outside the four cases leaves XLabel unchanged.
            switch ((NoiseFigureEnums.UncertaintyCalcSweepParamType)m_SweepParamType.Value)
            {
                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutNf:
                    XLabel = XLabelDutNF;
                    break;

                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutGain:
                    XLabel = XLabelDutGain;
                    break;

                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutInputMatch:
                    XLabel = XLabelDutInputMatch;
                    break;

                case NoiseFigureEnums.UncertaintyCalcSweepParamType.DutOutputMatch:
                    XLabel = XLabelDutOutputMatch;
                    break;
            }
        }
        #region Implementation
        /// <summary>
        /// This method copies the traces to BoundPoints and trigger updates
        /// </summary>
        private void TraceToPoints()
        {
            // The calibrated and uncalibrated trace fields are read without a null check, so
            // results must have been supplied before anything calls this.
            float[] userTrace = (float[])m_UserCalTrace.Value.ToArray();
            float[] intTrace = (float[])m_IntCalTrace.Value.ToArray();
            float[] uncalTrace = (float[])m_UnCalTrace.Value.ToArray();
            // An empty user or uncal trace leaves the previous plot points as they are.
            if (userTrace == null || userTrace.Length == 0 ||
                uncalTrace == null || uncalTrace.Length == 0)
            {
                // Nothing to do.
                return;
            }

            if (userTrace.Length != uncalTrace.Length)
            {
                // Don't update on mismatch, not expected
                return;
            }
            // The internal cal trace must match in length only while it is valid; when invalid it
            // is neither ranged nor plotted.
            if (m_Results.IntCalValid && (intTrace == null || intTrace.Length == 0 || intTrace.Length != userTrace.Length))
            {
                // Int Cal is valid, yet can't get it?  Don't update.
                return;
            }

            int n = userTrace.Length;
            double xPlot = m_XStopPoint.X - m_XYStartPoint.X;
            double yPlot = m_XYStartPoint.Y - m_YStopPoint.Y;
            // The names are swapped: "high" tracks the minimum and "low" the maximum. They start
            // at the opposite extremes so the first shown sample replaces both.
            float high = float.MaxValue;
            float low = float.MinValue;
            bool tracesShowing = false;

            // Find the min/max in current data, user vs. uncal both matter
            for (int i = 0; i < n; ++i)
            {
                if (ShowUserCal)
                {
                    if (userTrace[i] > low)
                        low = userTrace[i];
                    if (userTrace[i] < high)
                        high = userTrace[i];
                    tracesShowing = true;
                }
                if (ShowIntCal)
                {
                    if (intTrace[i] > low)
                        low = intTrace[i];
                    if (intTrace[i] < high)
                        high = intTrace[i];
                    tracesShowing = true;
                }
                if (ShowUncal)
                {
                    if (uncalTrace[i] > low)
                        low = uncalTrace[i];
                    if (uncalTrace[i] < high)
                        high = uncalTrace[i];
                    tracesShowing = true;
                }
            }

            if (!tracesShowing)
            {
                // With nothing shown the range collapses to zero; a zero span is widened below so
                // plotheight never becomes 0.
                low = high = 0; // If none showing, just show 0 for a valid y-axis.
            }

            // Rescale helper values, adding a tenth of the span as margin above and below
            float total = low - high;
            if (total == 0)
            {
                // A flat range gets a unit span so the y axis keeps a nonzero height.
                total = 1.0f;
            }
            float top = low + total / 10.0f;
            float bottom = high - total / 10.0f;
            float plotheight = top - bottom;

            //Uppate Y axis mark labels
            UpdateYAxisMarkLabels(bottom, top);
            
            // Calculate all traces based on new min/max.
            m_UserCalPoints.Clear();
            m_IntCalPoints.Clear();
            m_UnCalPoints.Clear();
            // Hidden traces are still converted to points; visibility is applied in the view, and
            // only the scale depends on the shown ones.
            for (int i = 0; i < n; ++i)
            {
                // Samples spread evenly from the left margin to the x axis end. Example: n = 5,
                // xPlot = 320 gives x = 40, 120, 200, 280, 360. With n = 1 this divides by zero.
                double x = i * xPlot / ((double)n - 1) + LeftRightMargin;
                // Maps bottom to the x axis and top to the y axis top, flipped because screen y
                // grows downward. Example: bottom 0.8, plotheight 2.4, yPlot 260, origin 280:
                // value 2.0 gives y = 280 - 1.2 * 260 / 2.4 = 150.
                double y = m_XYStartPoint.Y - (userTrace[i] - bottom) * yPlot / plotheight;
                m_UserCalPoints.Add(new Point(x, y));
                if (m_Results.IntCalValid)
                {
                    y = m_XYStartPoint.Y - (intTrace[i] - bottom) * yPlot / plotheight;
                    m_IntCalPoints.Add(new Point(x, y));
                }
                y = m_XYStartPoint.Y - (uncalTrace[i] - bottom) * yPlot / plotheight;
                m_UnCalPoints.Add(new Point(x, y));
            }
            
            // Inform UI of values change.
            OnPropertyChanged("UserCalPoints");
            // IntCalPoints is left cleared without notification while internal cal is invalid, so
            // the view keeps whatever it last drew.
            if (m_Results.IntCalValid)
            {
                OnPropertyChanged("IntCalPoints");
            }
            OnPropertyChanged("UnCalPoints");
        }

        /// <summary>
        /// Updates XY axis and XY axis marks
        /// </summary>
        private void UpdateXYAxis()
        {
            m_XAxisPoints.Clear();
            m_YAxisPoints.Clear();

            m_XAxisPoints.Add(m_XYStartPoint);
            m_XAxisPoints.Add(m_XStopPoint);
            m_YAxisPoints.Add(m_XYStartPoint);
            m_YAxisPoints.Add(m_YStopPoint);

            //Update the XY axis marks
            UpdateXYAxisMarks();

            OnPropertyChanged("XAxis");
            OnPropertyChanged("YAxis");
            OnPropertyChanged("XAxisMarksList");
            OnPropertyChanged("YAxisMarksList");
            OnPropertyChanged("XLabelXPositions");
            OnPropertyChanged("YLabelYPositions");
        }

        /// <summary>
        /// Updates XY axis marks, each XY axis contains 5 marks
        /// </summary>
        private void UpdateXYAxisMarks()
        {
            m_XAxisMarks.Clear();
            m_YAxisMarks.Clear();

            double xPlot = m_XStopPoint.X - m_XYStartPoint.X;
            double yPlot = m_XYStartPoint.Y - m_YStopPoint.Y;
            double xstep = xPlot / (MarkNum - 1);
            double ystep = yPlot / (MarkNum - 1);

            m_XAxisMarks.Add(m_XYStartPoint);
            m_YAxisMarks.Add(m_XYStartPoint);
            m_YLabelYPosition[0] = m_YAxisMarks[0].Y;
            m_XLabelXPosition[0] = m_XAxisMarks[0].X;

            for (int i = 1; i < MarkNum; i++)
            {
                m_XAxisMarks.Add(new Point(m_XYStartPoint.X + xstep * i, m_XYStartPoint.Y));
                m_YAxisMarks.Add(new Point(m_XYStartPoint.X, m_XYStartPoint.Y - ystep * i));
                m_YLabelYPosition[i] = m_YAxisMarks[i].Y;
                m_XLabelXPosition[i] = m_XAxisMarks[i].X;
            }

            m_XAxisMarkPointsList.Clear();
            for (int i = 0; i < MarkNum; i++)
            {
                List<Point> xMarkPoints = new List<Point>();
                xMarkPoints.Add(m_XAxisMarks[i]);
                xMarkPoints.Add(new Point(m_XAxisMarks[i].X, m_XAxisMarks[i].Y + 3));
                m_XAxisMarkPointsList.Add(xMarkPoints);
            }

            m_YAxisMarkPointsList.Clear();
            for (int i = 0; i < MarkNum; i++)
            {
                List<Point> yMarkPoints = new List<Point>();
                yMarkPoints.Add(m_YAxisMarks[i]);
                yMarkPoints.Add(new Point(m_YAxisMarks[i].X - 3, m_YAxisMarks[i].Y));
                m_YAxisMarkPointsList.Add(yMarkPoints);
            }
        }

        /// <summary>
        /// Updates X axis mark lables
        /// </summary>
        private void UpdateXAxisMarkLabels()
        {
            // Upper and Lower are read without a null check, but this is only called from their
            // own change handlers, which are attached only when both are present.
            double upper = m_Upper.Value;
            double lower = m_Lower.Value;
            // Labels run evenly from lower to upper in three decimals, e.g. 0 to 10 gives 0.000,
            // 2.500, 5.000, 7.500, 10.000. The format uses the current culture's decimal
            // separator.
            double step = (upper - lower) / (MarkNum - 1);
            for (int i = 0; i < MarkNum; i++)
            {
                double labelValue = lower + step * i;
                m_XAxisMarkLabels[i] = labelValue.ToString("F3");
            }

            OnPropertyChanged("XAxisMarkLabels");
        }

        /// <summary>
        /// Updates Y axis mark lables
        /// </summary>
        private void UpdateYAxisMarkLabels(double lower, double upper)
        {
            // Labels go bottom-up, matching the y marks, which are listed from the origin upward.
            double step = (upper - lower) / (MarkNum - 1);
            for (int i = 0; i < MarkNum; i++)
            {
                double labelValue = lower + step * i;
                m_YAxisMarkLabels[i] = labelValue.ToString("F3");
            }

            OnPropertyChanged("YAxisMarkLabels");
        }
        #endregion
    }
}
