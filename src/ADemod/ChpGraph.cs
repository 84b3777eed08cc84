/*
 * ChpGraph is a graph control built on DisplayBase. It shows accumulated traces, a status and
 * annotation block, a marker readout, an optional title supplement, a "dirty" indicator, and two
 * vertical lines that mark a bandwidth around the center of the horizontal range. The frequency,
 * scale and sweep property setters store their values, then rebuild the X range through
 * UpdateConfig where needed and repaint through RefreshAnnotation. The drawing hooks layer the
 * output: the bandwidth lines go under the data, and the status text and dirty marker go around
 * it. Static DisplayString helpers format values in engineering notation with demodulation units.
 */
using System;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Spectrum;

namespace Agilent.SA.Measurements.ADemod
{
	[System.ComponentModel.DesignerCategory("")]
	public class ChpGraph : DisplayBase
	{
		private double m_startFreq;
		private double m_stopFreq;
		private StatusDisplay m_status;
		private ResultDisplay m_resultDisplay;
		private BandwidthLines m_bandwidthLines;
		private SimpleTextDisplay m_titleSupplement;

		private int m_viewSize;
		/// <summary>
		/// Fraction of the control width at which the dirty marker is drawn. ViewSize sets it to
		/// 0.95 for sizes 1 and 2, and to 0.9 for size 4.
		/// </summary>
		private double m_dirtyMarkerLoc = 0.95;

		public ChpGraph() : base()
		{
			InitializeComponent();

			// The status display must exist before its X-axis texts are handed to XLeftText and
			// XRightText below, and before UpdateConfig or the drawing hooks reach it through
			// Annotation.
			m_status = new StatusDisplay(Coordinate);

			m_title.Visible = true;

			m_resultDisplay = new ResultDisplay();
			// The result display shares the graph's Y unit conversion, and the marker readout's
			// two lines are taken from its first line and result texts.
			m_resultDisplay.YUnitConvert = YUnitConversion;
			MarkerReadOut.FirstLineText = m_resultDisplay.FirstLine;
			MarkerReadOut.SecondLineText = m_resultDisplay.Result;
			
			XLeftText = m_status.XAxis.X1;
			XRightText = m_status.XAxis.X2;
			YUnitConversion.CurrentUnit = Agilent.SA.Types.YUnitType.dBm;
			((SimpleTextDisplay)YRef).Name = "Ref";
			YRef.UnitType = YUnitConversion.CurrentUnit;
			((SimpleTextDisplay)YRef).Y = (Graticule.YMarginTop - 2) * 2 / 3;
			((SimpleTextDisplay)YCenter).Visible = false;

			Coordinate.TopClipPercent = 1.5;

			// Set to Average trace
			for (int i = 0; i < Traces.Count; i++)
			{
				// Every trace is switched to Accumulate draw mode.
				Traces[i].DrawMode = TraceDrawMode.Accumulate;
			}

            m_status.XAxis.UseCenterFreq = true;
            ((SimpleTextDisplay)m_status.XAxis.FreqOffset).Visible = false;

			// Size 4 selects the 12-point fonts and puts the dirty marker at 90% of the width.
			ViewSize = 4;

			Graticule.XMarginLeft = 56;

			// The bandwidth lines are drawn in OnDrawBeforeData, so the traces are painted over
			// them.
			m_bandwidthLines =  new BandwidthLines(this);
			DirtyMarker.Visible = true;
			DirtyMarker.TextColor = Color.Yellow;


            // RBW, VBW and sweep time are added to the annotation list that the base class keeps.
            m_annotList.Add(m_status.XAxis.Rbw);
            m_annotList.Add(m_status.XAxis.Vbw);
            m_annotList.Add(m_status.XAxis.SweepTime);
          


		}


		public int ViewSize
		{
			set
			{
				m_viewSize = value;
				// Any value other than 1, 2 or 4 is stored but leaves the fonts, the marker
				// position and the Ref label where they were.
				if (value == 2 || value == 1)
				{
					TitleFont = Arial14B;
					ValueFont = Arial14B;
					m_annotTitleFont = Arial14B;
					m_annotValueFont = Arial14B;
					Graticule.TitleFont = Arial12B;
					Graticule.SideFont = Arial10;
					m_dirtyMarkerLoc = 0.95;
					((SimpleTextDisplay)YRef).X = 120;
				}
				else if (value == 4)
				{
					TitleFont = Arial12B;
					ValueFont = Arial12B;
					m_annotTitleFont = Arial12B;
					m_annotValueFont = Arial12B;
					Graticule.TitleFont = Arial10B;
					Graticule.SideFont = Arial8;
					m_dirtyMarkerLoc = 0.9;
					((SimpleTextDisplay)YRef).X = 80;
				}
			}
			get
			{
				return m_viewSize;
			}
		}

		public void UpdateConfig()
		{
			// A positive span gives a frequency axis. When stop is at or below start (for example
			// both 0), the X axis instead runs from 0 to the sweep time.
			if (m_stopFreq > m_startFreq)
			{
				SetUpXRange(m_startFreq, m_stopFreq);
			}
			else
			{
				SetUpXRange(0, Annotation.XAxis.SweepTime.Value);
			}
            // In center-frequency mode the annotation gets center and span. For example, start 1e6
            // and stop 3e6 give 2e6 and 2e6. Otherwise it gets start and stop unchanged.
            if (Annotation.UseCF)
            {
                Annotation.UpdateX((m_stopFreq + m_startFreq) / 2, m_stopFreq - m_startFreq);
            }
            else
            {
                Annotation.UpdateX(m_startFreq, m_stopFreq);
            } 
		}
  
		protected override void UpdateMarkerText(Graphics g)
		{
			if (m_resultDisplay != null)
			{
				// Refreshes the result texts from the current annotation state before the base
				// class draws the marker readout.
				m_resultDisplay.Update(AnnotationOn);
			}

			base.UpdateMarkerText(g);
		}

		protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
		{
			base.OnDrawAfterBackground(e);
			if (m_status != null)
			{
				// Copies the graph's current fonts to the status display on every paint, so a
				// ViewSize change shows up on the next redraw.
				m_status.TitleFont = TitleFont;
				m_status.ValueFont = ValueFont;
				m_status.Draw(e.Graphics,
								Graticule,
								Width, Height,
								AnnotationOn);

			}

			if (m_titleSupplement != null)
			{
                m_titleSupplement.DrawString(e.Graphics, Graticule.TitleFont, AnnotationOn);
			}
		}

		protected override void OnDrawBeforeData(DrawTraceEventArgs e)
		{
			base.OnDrawBeforeData(e);
			if (m_bandwidthLines != null)
			{
				if (m_bandwidthLines.Visible)
				{
					m_bandwidthLines.Draw(e.Graphics, Coordinate);
				}
			}
		}

		protected override void OnDrawAfterData(DrawTraceEventArgs e)
		{
			base.OnDrawAfterData(e);

			if (this.DirtyMarker.Visible)
			{
				// The marker appears only while it is visible and DirtyFlag is set. Its font is
				// created once, at 30-point Arial, if none was given. On a 655-pixel-wide control
				// at 0.9 it sits at x = 589, 10 pixels below Graticule.Yorig.
				if (this.DirtyFlag)
				{
					if (DirtyMarkerFont == null)
						DirtyMarkerFont = new Font("Arial", 30);
                    

					this.DirtyMarker.X = (int)(Width * m_dirtyMarkerLoc);
					this.DirtyMarker.Y = Graticule.Yorig + 10;
					this.DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
				}
			}
		}

		public void IncreaseMarkerAnnotation()
		{
            // Enlarges the readout's result text to 18 points; DecreaseMarkerAnnotation puts it
            // back to 12.
            MarkerReadOut.ResFontSize = 18;
		}

		public void DecreaseMarkerAnnotation()
		{ 
            MarkerReadOut.ResFontSize = 12;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ChpGraph
			// 
			this.DataAsStrings = new string[] {
                ""};
			this.GridText = new string[] {
                ""};
			this.IsChanged = false;
			this.Name = "ChpGraph";
			this.Size = new System.Drawing.Size(655, 274);
			this.ResumeLayout(false);
		}



		#region Public properties

		public BandwidthLines BandwidthLines
		{
			get
			{
				return m_bandwidthLines;
			}
		}

		public StatusDisplay Annotation
		{
			get
			{
				return m_status;
			}
		}

		public ResultDisplay MarkerResults
		{
			get
			{
				return m_resultDisplay;
			}
		}

		public string TitleSupplement
		{
			set
			{
                // Each assignment replaces the supplement text object. OnDrawAfterBackground draws
                // it with the graticule title font.
                m_titleSupplement = new SimpleTextDisplay(value, 1, 18, 0, 20);
				m_titleSupplement.TextColor = Graticule.AnnotColor;
			}
		}

		public double StartFreq
		{
			get
			{
				return m_startFreq;
			}
			set
			{
				// Rebuilds the range and repaints only when the value actually changes. StopFreq
				// follows the same rule.
				if (m_startFreq != value)
				{
					m_startFreq = value;
					UpdateConfig();
					RefreshAnnotation();
				}
			}
		}

		public double StopFreq
		{
			get
			{
				return m_stopFreq;
			}
			set
			{
				if (m_stopFreq != value)
				{
					m_stopFreq = value;
                    UpdateConfig();
					RefreshAnnotation();
				}
			}
		}

		public double[] StartStopFreq
		{
			set
			{
				// Both ends are stored before one UpdateConfig call. Setting them one at a time,
				// say from 1–2 MHz to 5–6 MHz with start first, would pass through start 5 > stop
				// 2 and briefly fall back to the sweep-time axis. The array needs at least two
				// elements, and this setter always repaints.
				if (m_startFreq != value[0])
				{
					m_startFreq = value[0];
				}
				if (m_stopFreq != value[1])
				{
					m_stopFreq = value[1];
				}
				UpdateConfig();
				RefreshAnnotation();
			}
		}


        public double LineBW
        {
            set
            {
                // Changes only the bracket width and repaints; the X range is untouched.
                BandwidthLines.Bw = value;
                RefreshAnnotation();
            }
        }

        public ScaleType XScale
        {
            get
            {
                return Coordinate.XScale;
            }
            set
            {
                if (Coordinate.XScale != value)
                {
                    // An X scale change rebuilds the axis range through UpdateConfig, while a Y
                    // scale change below only stores the value.
                    Coordinate.XScale = value;
                    UpdateConfig();
                }
            }
        }

        public ScaleType YScale
        {
            get
            {
                return Coordinate.YScale;
            }
            set
            {
                if (Coordinate.YScale != value)
                {
                    Coordinate.YScale = value;
                }
            }
        }
        public double Vbw
        {
            get
            {
                return (Annotation.XAxis.Vbw.Value);
            }
            set
            {
                if (Annotation.XAxis.Vbw.Value != value)
                {
                    Annotation.XAxis.Vbw.Value = value;
                    RefreshAnnotation();
                }
            }
        }

		public double Rbw
		{
			get
			{
				return (Annotation.XAxis.Rbw.Value);
			}
			set
			{
                if (Annotation.XAxis.Rbw.Value != value)
				{
                    Annotation.XAxis.Rbw.Value = value;
					RefreshAnnotation();
				}
			}
		}

		public double SweepTime
		{
            get
            {
                return (Annotation.XAxis.SweepTime.Value);
            }
            set
            {
                if (Annotation.XAxis.SweepTime.Value != value)
                {
                    Annotation.XAxis.SweepTime.Value = value;
                    RefreshAnnotation();
                }
            }
		}
        
		public int NumPoints
		{
            get
            {
                return Annotation.XAxis.NumPoints;
            }
            set
            {
                if (Annotation.XAxis.NumPoints != value)
                {
                    Annotation.XAxis.NumPoints = value;
                    RefreshAnnotation();
                }
            }
		}

		public double Attenuation
		{
			get
			{
				// Attenuation is held in the YCenter value, whose label the constructor hides.
				return YCenter.Value;
			}
			set
			{
				if (YCenter.Value != value)
				{
					YCenter.Value = value;
				}
			}
		}

		#endregion

		#region "String functions for displaying values and units"

		public static string DisplayString(double value, int digits)
		{
			// NaN and magnitudes under 1e-9 print as "0 ", so the lowest prefix index reached is
			// 0, for 1e-9 itself.
			if (double.IsNaN(value) || System.Math.Abs(value) < 1E-09)
			{
				return "0 ";
			}

			// The power of ten is rounded down to a multiple of three and capped at 12. "digits"
			// acts as the significant-digit count. Example: 12340 with digits 4 gives exponent 4,
			// EE 3, mantissa 12.34, and 4 - 4 + 3 - 1 = 2 decimals, so "12.34 k".
			int exponent = (int)System.Math.Floor(System.Math.Log10(System.Math.Abs(value)));
			int EE = System.Math.Min(12, 3 * (int)System.Math.Floor(exponent / 3.0));

			double mantissa = value / System.Math.Pow(10, EE);

			return mantissa.ToString("f" + (digits - exponent + EE - 1).ToString()) + " " + UnitModifier[EE / 3 + 3];
		}

		public static string DisplayString(Agilent.SA.Types.DemodType demodType, double value, int digits)
		{
			// The demodulation type's integer value indexes the Unit table, so the enum order must
			// line up with its five entries.
			return DisplayString(value, digits) + Unit[(int)demodType];
		}

		public static string DisplayString(Agilent.SA.Types.DemodType demodType, bool isLog, bool isRad, double value, int digits)
		{
			// Log display units: AM gives dBam, FM gives dBHz, PM gives dBrad or dBdeg, FPTrace
			// gives Hz, and any other type gets no unit.
			if (isLog)
			{
				string unit = "";
				switch (demodType)
				{
					case Agilent.SA.Types.DemodType.AM:
						unit = "dBam";
						break;
					case Agilent.SA.Types.DemodType.FM:
						unit = "dBHz";
						break;
					case Agilent.SA.Types.DemodType.PM:
						if (isRad)
						{
							unit = "dBrad";
						}
						else
						{
							unit = "dBdeg";
						}
						break;
					case Agilent.SA.Types.DemodType.FPTrace:
						unit = "Hz";
						break;
				}
				return DisplayString(value, digits) + unit;
			}
			else
			{
				// In linear mode only PM picks its unit from isRad; other types fall back to the
				// Unit table.
				if (demodType == Agilent.SA.Types.DemodType.PM)
				{
					string unit = "";
					if (isRad)
					{
						unit = "rad";
					}
					else
					{
						unit = "deg";
					}
					return DisplayString(value, digits) + unit;
				}
				else
				{
					return DisplayString(value, digits) + Unit[(int)demodType];
				}
			}
		}

		private string AdjustFrequencyUnit(ref double getVal)
		{
			// Scales the referenced value in place and returns the matching unit. For example,
			// 2.5e6 becomes 2.5 "MHz". Magnitudes below 1e3 or at 1e12 and above stay as they are,
			// with "Hz".
			string strUnit = "Hz";

			if (Math.Abs(getVal) >= 1000 && (Math.Abs(getVal)) < 1000000)
			{
				strUnit = "kHz";
				getVal = getVal * 0.001;
			}
			else if (Math.Abs(getVal) >= 1000000 && (Math.Abs(getVal)) < 1000000000)
			{
				strUnit = "MHz";
				getVal = getVal * 0.000001;
			}
			else if (Math.Abs(getVal) >= 1000000000 && (Math.Abs(getVal)) < 1000000000000)
			{
				strUnit = "GHz";
				getVal = getVal * 0.000000001;
			}
			else
			{
				strUnit = "Hz";
			}

			return strUnit;
		}


		#endregion

		public void MarkerDisplay(int i, Agilent.SA.Types.MarkerMode mode, int trace, int reference, int selected)
		{
			// "selected" is zero-based, while SelectedMarker is one-based.
			SelectedMarker = selected + 1;
			switch (mode)
			{
				case (Agilent.SA.Types.MarkerMode.OFF):
					Markers[i].Mode = Agilent.SA.Graph.MarkerMode.OFF;
					((BasicMarker)Markers[i]).Visible = false;
					break;

                // Every mode except OFF attaches the marker to the given trace and shows it. Any
                // mode other than FIXED or DELTA becomes a FUNCTION marker tied to the "reference"
                // marker number.
                default:
                    ((BasicMarker)Markers[i]).TraceData = Traces[trace];
                    ((BasicMarker)Markers[i]).Visible = true;
                    if (mode == Agilent.SA.Types.MarkerMode.FIXED)
                    {
                        Markers[i].Mode = Agilent.SA.Graph.MarkerMode.FIXED;
                    }
                    else if (mode == Agilent.SA.Types.MarkerMode.DELTA)
                    {
                        Markers[i].Mode = Agilent.SA.Graph.MarkerMode.DELTA;
                    }
                    else
                    {
                        Markers[i].RefNumber = reference;
                        Markers[i].Mode = Agilent.SA.Graph.MarkerMode.FUNCTION;
                    }
                    break;
			}
		}


        //Refresh the graph with new annotation values
        private void RefreshAnnotation()
        {
            try
            {
                RefreshDisplay(RefreshType.Normal);
            }
            catch (InvalidOperationException)
            {
                // Ignore since this may happen on shutdown
            }
        }




		#region ChpGraph member variables and their default values

        private static Font Arial14B = new Font("Arial", 14, FontStyle.Bold);
        private static Font Arial12B = new Font("Arial", 12, FontStyle.Bold);
        private static Font Arial10B = new Font("Arial", 10, FontStyle.Bold);
        private static Font Arial8B = new Font("Arial", 8, FontStyle.Bold);
        private static Font Arial10 = new Font("Arial", 10);
        private static Font Arial8 = new Font("Arial", 8);
        private static Font Arial6 = new Font("Arial", 6);

		/// <summary>
		/// Indexed by EE / 3 + 3, so EE -9 maps to index 0, EE 0 to the empty prefix, and the cap
		/// of 12 to index 7.
		/// </summary>
		private static string[] UnitModifier = new string[8] { "n", "\x00b5", "m", "", "k", "M", "G", "T" };
        private static string[] Unit = new string[5] { "%", "Hz", "rad",  "", "Hz" };

		#endregion
	}

	/// <summary>
	/// Draws two vertical lines at ± half a bandwidth around the center of a coordinate map's
	/// horizontal range. ChpGraph owns one instance and calls Draw from its before-data hook.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class BandwidthLines
	{
		#region member variables

		private Pen m_linePen = new Pen(Color.Lime);
		private double m_bw;
		private bool m_visible = true;
		private object m_lock = new object();
		private ChpGraph m_displayBase;
		#endregion


		#region constuctor and destructor

		public BandwidthLines(ChpGraph theDisplayBase)
		{
			// A null graph is ignored and leaves m_displayBase unset. Draw does not use this
			// field.
			if (theDisplayBase != null)
			{
                m_displayBase = theDisplayBase;
			}
		}


        public BandwidthLines()
        {
        }
        #endregion

		#region methods

		public virtual void Draw(Graphics g, CoordMap map)
		{
			if (m_visible)
			{
				lock (m_lock)
				{
					// Example: a range of 0–10 MHz with Bw 2 MHz puts lines at 4 MHz and 6 MHz,
					// each spanning the full vertical pixel range. If Bw is not narrower than the
					// range, nothing is drawn.
					double xleft = map.HorzDoubleRange.RangeBegin;
					double xright = map.HorzDoubleRange.RangeEnd;
					double xcenter = (xleft + xright)/2;

					if (m_bw < (xright - xleft))
					{
                        int xpos = map.XTransform(xcenter - m_bw / 2);
						g.DrawLine(m_linePen, xpos, map.VertIntRange.RangeBegin, xpos, map.VertIntRange.RangeEnd);
						xpos = map.XTransform(xcenter + m_bw / 2);
						g.DrawLine(m_linePen, xpos, map.VertIntRange.RangeBegin, xpos, map.VertIntRange.RangeEnd);
					}
				}
			}
		}

		#endregion


		#region public properties
		public double Bw
		{
			get
			{
				return m_bw;
			}
			set
			{
				m_bw = value;
			}
		}

		public bool Visible
		{
			get
			{
				return m_visible;
			}
			set
			{
				m_visible = value;
			}
		}

		/// <summary>
		/// Replaces the pen used for both lines; the default is lime.
		/// </summary>
		public Pen LinePen
		{
			get
			{
				return m_linePen;
			}
			set
			{
				m_linePen = value;
			}
		}
		#endregion
	}
}
