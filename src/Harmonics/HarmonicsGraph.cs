using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Harmonics
{
	/// <summary>
	/// Graph of the harmonics measurement: the segments of the measured harmonics side by side,
	/// with the fundamental, the reference level and its offset, the frequency offset label and
	/// the video trigger level line.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class HarmonicsGraph : DisplayBase
	{
		private readonly TextDisplay m_fundamental;
		private readonly TextDisplay m_refOffset;
		private readonly HorizDisplayLine m_trigLevelLine;
		private readonly Label m_freqOffLabel;

		public HarmonicsGraph()
		{
			YRef.Name = "Ref";
			YRef.UseExternalFormat = true;
			YRef.X = 120;
			YRef.Y = (Graticule.YMarginTop - 2) * 2 / 3;
			YCenter.Visible = false;

			m_fundamental = new TextDisplay("Fundamental", "");
			m_fundamental.UseExternalFormat = true;
			m_fundamental.X = 300;
			m_fundamental.Y = YRef.Y;
			m_annotList.Add(m_fundamental);

			m_refOffset = new TextDisplay("Ref Offset", "dB");
			m_refOffset.X = YRef.X;
			m_refOffset.Y = (Graticule.YMarginTop - 2) / 3;
			m_refOffset.Visible = false;
			m_annotList.Add(m_refOffset);

			m_trigLevelLine = HDisplayLines[0];
			m_trigLevelLine.Label.UseExternalFormat = true;
			m_trigLevelLine.Label.FormatedString = "TRIG LVL";
			m_trigLevelLine.Visible = false;

			m_freqOffLabel = new Label { AutoSize = true, Visible = false, Dock = DockStyle.Bottom, ForeColor = Color.White, BackColor = Color.Transparent };
			Controls.Add(m_freqOffLabel);
		}

		/// <summary>The fundamental's name and value, shown above the graph.</summary>
		public string Fundamental
		{
			get { return m_fundamental.FormatedString; }
			set
			{
				m_fundamental.FormatedString = value;
				RefreshAnnotation();
			}
		}

		/// <summary>The label of the frequency offset, shown while the offset is not zero.</summary>
		public Label FreqOffLabel
		{
			get { return m_freqOffLabel; }
		}

		/// <summary>The reference level offset, shown while it is not zero.</summary>
		public double RflOff
		{
			set
			{
				m_refOffset.Value = value;
				m_refOffset.Visible = value != 0;
				RefreshAnnotation();
			}
		}

		/// <summary>The reference level's text.</summary>
		public string RefLevel
		{
			set
			{
				YRef.FormatedString = value;
				RefreshAnnotation();
			}
		}

		/// <summary>NaN hides the trigger level line; a level shows it there.</summary>
		public void SetVideoTriggerLevel(double val)
		{
			m_trigLevelLine.Visible = !double.IsNaN(val);
			if (!double.IsNaN(val))
				m_trigLevelLine.Value = val;
			RefreshAnnotation();
		}
		#region Designer-set draw settings, kept as set
		public bool DirtyFlag { get; set; }
		/// <summary>Whether the x axis texts are drawn under the segments.</summary>
		public new bool AnnXVisible { get { return XLeftText.Visible; } set { XLeftText.Visible = XRightText.Visible = value; } }
		public new NumberType AnnXNumberType { get; set; }
		public new NumberType AnnYNumberType { get; set; }
		public new BorderType BorderStyle { get; set; }
		public new BorderType GridBorderStyle { get; set; }
		public new BarDrawType DrawBarType { get; set; }
		public new GraphDrawType DrawGraphType { get; set; }
		public new DrawLimitType DrawLimit { get; set; }
		public new PointDrawType DrawPointType { get; set; }
		public new ShapeDrawType DrawShapeType { get; set; }
		public new StateType DrawSymPilotShape { get; set; }
		public new StateType DrawSymStateShape { get; set; }
		public new SymbolDrawType DrawSymType { get; set; }
		public new GridDrawType GridXLineType { get; set; }
		public new GridDrawType GridYLineType { get; set; }
		public new MkrShapeType MkrShape { get; set; }
		public new XCoordType SclXCoordinate { get; set; }
		public new XAxisType SclXStyle { get; set; }
		public new YCoordType SclYCoordinate { get; set; }
		public new YAxisType SclYStyle { get; set; }
		#endregion
	}
}
