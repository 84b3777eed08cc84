using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Spectrum;
using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.Toi
{
	/// <summary>
	///     ToiGraph - Class
	///     This class is a derived class of DisplayBase.  
	///		It draws the background of measurement graph. 
	///		It contains text displays, YRef, YCenter, and limit Lines.
	///     
	/// </summary>
	/// 
	[System.ComponentModel.DesignerCategory("")]
	public class ToiGraph : DisplayBase
	{
		#region Private Member Fields

		/// <summary>
		///		The status annotation display
		/// </summary>
		private StatusDisplay m_status;
		private double m_left;

		private TextDisplay m_refOffset;
		private HorizDisplayLine m_trigLevelLine;

		private System.Drawing.Font m_theFont;
		private System.Drawing.Font m_peakFont;
		#endregion

		#region Constructor/Destructors
		/// <summary>
		/// Sets up the status annotations, the reference-level and offset texts, the trigger line
		/// and the four peak labels. The base constructor must already have created HDisplayLines
		/// and Traces, because both are indexed at 0 here.
		/// </summary>
		public ToiGraph()
		{
			InitializeComponent();

			// Create the instance of StatusDisplay()
			m_status = new StatusDisplay(this.Coordinate);
			m_status.XAxis.UseCenterFreq = true;
			m_status.XAxis.FreqOffset.Visible = false;
			m_status.XAxis.FreqOffset.UseExternalFormat = true;

			// put the instances of text display into annotation list
			m_annotList.Add(m_status.XAxis.FreqOffset);
			
			m_annotList.Add(m_status.XAxis.Rbw);
			m_annotList.Add(m_status.XAxis.Vbw);
			m_annotList.Add(m_status.XAxis.SweepTime);

			// Get the X transform coordinator from Coordinate 
			this.XLeftText = m_status.XAxis.X1;
			this.XRightText = m_status.XAxis.X2;
			
			// Setting YRef menu			
			YUnitConversion.CurrentUnit = Types.YUnitType.PowerAbs;
			Graticule.AutoYAxisUnitConversion = true;
			YRef.Name = "Ref";			
			YRef.UnitType = YUnitConversion.CurrentUnit;
			YRef.UseExternalFormat = true;
			YRef.X = 120;
			// The reference level sits two thirds of the way down the top margin, not counting its
			// last 2 pixels. For example, YMarginTop 32 gives Y 20, and the reference offset at
			// 1/3 gives Y 10, so the offset is drawn above it at the same X.
			YRef.Y = (Graticule.YMarginTop-2) * 2 / 3;
			YCenter.Visible = false;

			m_refOffset = new TextDisplay("Ref Offset", "dB");
			m_refOffset.X = this.YRef.X;
			m_refOffset.Value = 0;
			m_refOffset.Visible = false;
			
			m_refOffset.Y = (this.Graticule.YMarginTop-2) / 3;
			m_annotList.Add(m_refOffset);

			// The first horizontal display line becomes the trigger level line.
			// SetVideoTriggerLevel shows or hides it.
			m_trigLevelLine = (HorizDisplayLine)base.HDisplayLines[0];
			m_trigLevelLine.Label.UseExternalFormat = true;
			m_trigLevelLine.Label.Visible = true;
			m_trigLevelLine.Label.FormatedString = "TRIG LVL";

			Coordinate.TopClipPercent = 1.5;

			base.Traces[0].DrawMode = Agilent.SA.Graph.TraceDrawMode.Average;

			this.DirtyMarker.TextColor = Color.Yellow;
            this.CAnnotation.IsLinesTopAuto = false;

		    // shows peak point
		    m_peaks = new PointF[4];
		    m_point = new PointF();
		    m_peakLabels = new string[4];
		    for (int i = 0; i < m_peaks.Length; i++)
		    {
		        m_peaks[i] = new PointF();
		        // Labels are "1" to "4", matching the order of the SetPeaks arguments.
		        m_peakLabels[i] = (i + 1).ToString();
		    }

		    m_peakFont = PenBrushFontFactory.GetFont("Arial", 9);
        }
		#endregion

		#region Defined virtual methods
		protected override void OnDrawAfterBackground(DrawTraceEventArgs e)
		{
			base.OnDrawAfterBackground(e);	
			if (m_status != null)
				m_status.Draw(e.Graphics,Graticule,this.Width,this.Height, AnnotationOn);
			// The font is made once, on the first background draw, and reused after that.
			if (m_theFont == null)
			{
				m_theFont = PenBrushFontFactory.GetFont("Arial", 12, FontStyle.Bold);				
			}
			m_refOffset.DrawString(e.Graphics, m_theFont, AnnotationOn);
		}
		#endregion	

		#region External Use API
		/// <summary>
		/// With centre-frequency display the status gets the centre and the width. For example,
		/// 1e9..3e9 gives 2e9 and 2e9. Otherwise it gets the start and xStop itself, so 1e9 and
		/// 3e9. The frequency offset is added to the first value only.
		/// </summary>
		public override void SetUpXRange(double xStart,double xStop)
		{
			base.SetUpXRange(xStart,xStop);			
			double span;
			if (m_status.UseCF)
			{
				m_left = (xStart + xStop) / 2;
				span = xStop - xStart;
			}
			else
			{
				m_left = xStart;
				span = xStop;
			}
			
			this.m_status.UpdateX(m_left + m_status.XAxis.FreqOffset.Value, span);
			this.RefreshAnnotation();
		}

		public void SetVideoTriggerLevel(double val)
		{
			// NaN means no video trigger, so the line is hidden.
			if (double.IsNaN(val))
				m_trigLevelLine.Visible = false;
			else
			{
				m_trigLevelLine.Visible = true;
				m_trigLevelLine.Value = val;
			}

			this.RefreshAnnotation();
		}

		public override void SetUpYRange(double yMin, double yMax)
		{
			base.SetUpYRange (yMin, yMax);
		}



		public string FreqOffFormat
		{
			set
			{
				m_status.XAxis.FreqOffset.FormatedString = value;
			}
		}


		public double FreqOff
		{
			
			// The displayed offset text comes from FreqOffFormat. This setter only shows that text
			// for a nonzero value and hides it at zero, and it refreshes on every call.
			set
			{
				
				// if the text display is unvisible and the value is none-zero,turn the visibility to "true"
				if (value != 0 && (!(m_status.XAxis.FreqOffset.Visible)))
					m_status.XAxis.FreqOffset.Visible  = true;
				
				// if the text display is visiible and the value is zero,turn the visibility to "false"
				else if (value == 0 && (m_status.XAxis.FreqOffset.Visible))
					m_status.XAxis.FreqOffset.Visible = false;
				
				// refresh the screen to apply the template setting
				this.RefreshAnnotation();
			}
		}

		/// <summary>
		/// RflOff
		/// </summary>
		public double RflOff
		{
			set
			{
				// if new value is different from the old value, refresh the annotation
				if (m_refOffset.Value != value)
				{
                    m_refOffset.Value = value;
					// if the text display is unvisible and the value is none-zero,turn the visibility to "true"
					if (value != 0 && (!(m_refOffset.Visible)))
						m_refOffset.Visible  = true;
				
					// if the text display is visiible and the value is zero,
					// turn the visibility to "false"
					else if (value == 0 && (m_refOffset.Visible))
						m_refOffset.Visible = false;
				
					// refresh the screen to apply the template setting
					this.RefreshAnnotation();				
				}
			}
		}

		/// <summary>
		/// Rbw
		/// </summary>
		public double Rbw
		{
			set
			{
				// if new value is different from the old value, 
				// apply the  new value to the text display
				if (m_status.XAxis.Rbw.Value  != value)
				{	
					m_status.XAxis.Rbw.Value = value;
					// refresh the screen to apply the template setting
					this.RefreshAnnotation();
				}
			}
		}

		/// <summary>
		/// Vbw
		/// </summary>
		public double Vbw
		{
			set
			{
				// if new value is different from the old value,
				// apply the new value to the text display
				if (m_status.XAxis.Vbw.Value  != value)
				{	
					m_status.XAxis.Vbw.Value = value;
					// refresh the screen to apply the template setting
					this.RefreshAnnotation();
				}
			}
		}

		/// <summary>
		/// SweepTime
		/// </summary>
		public double SweepTime
		{
			set
			{
				// if new value is different from the old value,
				// apply the new value to the text display
				if (m_status.XAxis.SweepTime.Value  != value)
				{	
					m_status.XAxis.SweepTime.Value = value;
					// refresh the screen to apply the template setting
					this.RefreshAnnotation();
				}
			}
		}

		/// <summary>
		/// RefLevel 
		/// </summary>
		public string RefLevel
		{
			set
			{
				// if new string is different from the old string,
				// apply the  new string  to the text display
				if (YRef.FormatedString != value)
				{
					YRef.FormatedString = value;
					// refresh the screen to apply the template setting
					this.RefreshAnnotation();
				}
			}
		}

		#endregion

		#region private method

		/// <summary>
		/// RefreshAnnotation
		/// </summary>
		// this function causes the display to be redrawn with the current text display properties.
		private void RefreshAnnotation()
		{
			// An InvalidOperationException from the refresh is swallowed, so the property setters
			// never pass it on.
			try
			{
				RefreshDisplay(RefreshType.Background);
			}
			catch (InvalidOperationException)
			{
			}
		}
		#endregion		

		#region Limit Lines

		/// <summary>
		/// Default positions are kept until Rectangles(...) supplies new ones. Nothing is drawn
		/// while m_rectangles is false.
		/// </summary>
		private bool m_rectangles = false;
		private double m_leftX = 2e9;
		private double m_leftY = -10;
		private double m_rightX = 12e9;
		private double m_rightY = -30;

		/// <summary>
		/// Hides all limit lines
		/// </summary>
		public void Rectangles()
		{
			m_rectangles = false;
		}

		/// <summary>
		/// Shows limit lines at the locations, if they are over the screen they will not appear.
		/// </summary>
		/// <param name="leftX"></param>
		/// <param name="leftY"></param>
		/// <param name="rightX"></param>
		/// <param name="rightY"></param>
		public void Rectangles(double leftX, double leftY, double rightX, double rightY)
		{
			m_leftX = leftX;
			m_leftY = leftY;
			m_rightX = rightX;
			m_rightY = rightY;
			m_rectangles = true;			
		}
		#endregion

		#region Peaks
		// shows peak points
	    private PointF[] m_peaks;
	    private PointF m_point;
		private float m_peakXOffset;
		private float m_peakYOffset;
		private string[] m_peakLabels;
		public void SetPeaks(double p1x, double p1y, double p2x, double p2y, double p3x, double p3y, double p4x, double p4y)
		{
			m_peaks[0].X = (float)p1x;
            m_peaks[0].Y = (float)p1y;
            m_peaks[1].X = (float)p2x;
            m_peaks[1].Y = (float)p2y;
            m_peaks[2].X = (float)p3x;
            m_peaks[2].Y = (float)p3y;
            m_peaks[3].X = (float)p4x;
            m_peaks[3].Y = (float)p4y;
        }
		#endregion

		#region Draws the limit lines
		/// <summary>
		/// Draws one box 60 pixels wide centred on x, from level y down to the bottom of the plot.
		/// For example, xcoord 100 gives 70..130, clipped to the plot edges.
		/// </summary>
		private void DrawRectangle(Graphics g, double x, double y)
		{
			// If either coordinate is NaN or outside the visible axis ranges, no box is drawn at
			// all.
			if (x < Coordinate.HorzDoubleRange.RangeBegin || x > Coordinate.HorzDoubleRange.RangeEnd || Double.IsNaN(x) ||
				y < Coordinate.VertDoubleRange.RangeBegin || y > Coordinate.VertDoubleRange.RangeEnd || Double.IsNaN(y))
				return;

			int xcoord = Coordinate.XTransform(x);
			int left = Math.Max(xcoord-30, Coordinate.HorzIntRange.RangeBegin);
			int right = Math.Min(xcoord+30, Coordinate.HorzIntRange.RangeEnd);
			int top = Coordinate.YTransform(y);
			int bottom = Coordinate.VertIntRange.RangeEnd;

			System.Drawing.Pen			pen;
			// Only the White and Color2 themes fill the box, with blue and dim gray. Every theme
			// draws the outline.
			if (Themes.CurrentValue == ColorThemes.Type.White ||
				Themes.CurrentValue == ColorThemes.Type.Color2)
			{
                System.Drawing.Brush blueBrush = Themes.CurrentValue == ColorThemes.Type.White ? PenBrushFontFactory.GetSolidBrush(Color.Blue) : PenBrushFontFactory.GetSolidBrush(Color.DimGray);
			    g.FillRectangle(blueBrush, left, top, right - left, bottom - top);
			}
			pen = PenBrushFontFactory.GetPen(this.Themes.NormalAnnotColor);
			g.DrawRectangle(pen , left, top, right - left, bottom - top);
		}
		#endregion

		#region Draws the Limit Lines and Fail Glyphs
		protected override void OnDrawBeforeData(DrawTraceEventArgs e)
		{
			base.OnDrawBeforeData(e);

			// Drawn before the data, so traces appear over the rectangles.
			if (m_rectangles == true)
			{
				DrawRectangle(e.Graphics, m_leftX, m_leftY);
				DrawRectangle(e.Graphics, m_rightX, m_rightY);
			}
		}

		protected override void OnDrawAfterData(DrawTraceEventArgs e)
		{
			base.OnDrawAfterData(e);
			
			// Draw the dirty marker if we are dirty.
			if (this.DirtyMarker.Visible == true)
			{
				if (this.DirtyMarkerFont == null)
				{
					this.DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30);
				}

				// The dirty marker goes at 95% of the control width and 10 pixels below Yorig.
				this.DirtyMarker.X = (int) (this.Width * 0.95);
				this.DirtyMarker.Y = Graticule.Yorig + 10;
				this.DirtyMarker.DrawString(e.Graphics,this.DirtyMarkerFont,true);
			}

		    // draws peak 
		    if (m_peakXOffset == 0) {
                SizeF labelSize = e.Graphics.MeasureString(m_peakLabels[2], m_peakFont) ;
                m_peakXOffset = -labelSize.Width / 2;
                m_peakYOffset = -(float)labelSize.Height/1;
		    }
            Brush brush = PenBrushFontFactory.GetSolidBrush(this.Themes.NormalAnnotColor); 
		    for (int j = 0; j < 4; j++) {
		        PointF point = m_peaks[j];
		        // Peaks with a NaN or off-screen frequency are skipped. The level is clamped into
		        // the vertical range, so an off-scale peak still shows its label at the edge.
		        if (!float.IsNaN(point.X) && !(point.X < Coordinate.HorzDoubleRange.RangeBegin) && !(point.X > Coordinate.HorzDoubleRange.RangeEnd)) {
		            float x = Coordinate.XTransformFloat(point.X) + m_peakXOffset;
		            float y = (float) point.Y;
		            y = Math.Min((float) Coordinate.VertDoubleRange.RangeEnd, y);
		            y = Math.Max((float) Coordinate.VertDoubleRange.RangeBegin, y);
		            y = Coordinate.YTransformFloat(y) + m_peakYOffset;
		            m_point.X = x;
		            m_point.Y = y; 
                    string label = (j + 1).ToString();
                    e.Graphics.DrawString(label, m_peakFont, brush, m_point);
		        }
		    }
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		#endregion Component Designer generated code
    }
}
