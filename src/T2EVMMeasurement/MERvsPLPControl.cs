/*
 * Fills a MER-per-PLP table and a captured-frame count on a DVBT2MERvsPLP graph from values in the
 * parent measurement's data dictionary. DrawResults rebuilds the row array on each call: row 0
 * holds column headings and rows 1..N hold one PLP each, filled by UpdateTableElement from the
 * accumulated MER lists. On an L1 decode error it shows a single placeholder row instead.
 * ControlActivate subscribes to the DirtyMarker parameter and ControlInactivate unsubscribes, so
 * the two are called in pairs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AppCommon;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.FrameworkInterfaces;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.UI.Graphs;
using Agilent.SA.Utils;
using BlockPerfMonitor;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	[DesignerCategory("")]
	public class MERvsPLPControl : ResultControl
	{
		//=============================== Private Variables ================================
		private IDataDictionary m_data = null;
		private DVBT2MERvsPLP m_MERvsPLP = null;
		/// <summary>
		/// Row 0 is the header and row i+1 is PLP i. The array is kept between draws and only
		/// reallocated when the row count changes.
		/// </summary>
		private DVBT2MERvsPLPTableMember[] m_ResultTableElements;

		//================================ C'tors and Overrides =============================
		public MERvsPLPControl(IMeasurement parent)
		{
			// The cast requires the parent to implement IDataContainer; if it does not, an
			// InvalidCastException is thrown.
			m_data = ((IDataContainer)parent).DataDictionary;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_MERvsPLP = new Agilent.SA.Graph.DVBT2MERvsPLP();
			this.SuspendLayout();
			// Border Control
			this._border.Size = new System.Drawing.Size(840, 640);
			// m_MERvsPLP
			this.m_MERvsPLP.AnnotationOn = true;
			this.m_MERvsPLP.BackColor = System.Drawing.Color.Black;
			this.m_MERvsPLP.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_MERvsPLP.Location = new System.Drawing.Point(0, 0);
			this.m_MERvsPLP.MetricsAquaColor = System.Drawing.Color.Aqua;
			this.m_MERvsPLP.MetricsBackColor = System.Drawing.Color.Black;
			this.m_MERvsPLP.MetricsRedColor = System.Drawing.Color.Red;
			this.m_MERvsPLP.MetricsTextColor = System.Drawing.Color.White;
			this.m_MERvsPLP.MetricsWhiteColor = System.Drawing.Color.White;
			this.m_MERvsPLP.MetricsYellowColor = System.Drawing.Color.Yellow;
			this.m_MERvsPLP.Name = "m_MERvsPLP";
			this.m_MERvsPLP.Size = new System.Drawing.Size(840, 620);
			this.m_MERvsPLP.TabIndex = 1;
			this.m_MERvsPLP.Theme = Agilent.SA.Types.Themes.Default;
			// MERvsPLPControl
			this.BackColor = System.Drawing.SystemColors.ControlText;
			this.Controls.Add(this.m_MERvsPLP);
			this.Name = "MERvsPLPControl";
			this.Size = new System.Drawing.Size(840, 640);
			this.Controls.SetChildIndex(this.m_MERvsPLP, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);
		}

		public void ControlActivate()
		{
			IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			dirtyMarker.AfterValueChanged += new EventHandler(dirtyMarker_ValueChanged);
			// Calls the handler once so the marker matches the current value without waiting for a
			// change.
			dirtyMarker_ValueChanged(this, EventArgs.Empty);
		}

		public void ControlInactivate()
		{
			IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
			// Removing a fresh delegate still detaches the one added in ControlActivate, because
			// delegates compare equal by target and method.
			dirtyMarker.AfterValueChanged -= new EventHandler(dirtyMarker_ValueChanged);
		}

		public void DrawResults()
		{
			UpdateColors();

			if (m_data.SafeGet<IBooleanParameter>("L1DecodeErrFlag").Value == true) // L1Post decode error
			{
				m_MERvsPLP.TotalCapturedFrames.Text = "---";

				// Two rows are needed here: the headings and one row of dashes.
				if (m_ResultTableElements == null || m_ResultTableElements.Length != 2)
					m_ResultTableElements = new DVBT2MERvsPLPTableMember[2];

				m_ResultTableElements[0].ID = "PLP ID";
				m_ResultTableElements[0].AvgMER = "Avg MER (dB)";
				m_ResultTableElements[0].PeakMER = "Peak MER (dB)";
				m_ResultTableElements[0].AvgNum = "Frames with this PLP";

				m_ResultTableElements[1].ID = "   ---";
				m_ResultTableElements[1].AvgMER = "---";
				m_ResultTableElements[1].PeakMER = "---";
				m_ResultTableElements[1].AvgNum = "---";
			}
			else
			{
				m_MERvsPLP.TotalCapturedFrames.Text = Utilities.GetFormattedValue(m_data, "CapturedFrames");
				IIntParameter PLPNum_B = m_data.SafeGet("PLPNum_B") as IIntParameter;

				// Create 'N+1' new tableElements array when the PLP count changed
				if (m_ResultTableElements == null || m_ResultTableElements.Length != PLPNum_B.Value + 1)
				{
					m_ResultTableElements = new DVBT2MERvsPLPTableMember[PLPNum_B.Value + 1];
				}
				m_ResultTableElements[0].ID = "PLP ID";
				m_ResultTableElements[0].AvgMER = "Avg MER (dB)";
				m_ResultTableElements[0].PeakMER = "Peak MER (dB)";
				m_ResultTableElements[0].AvgNum = "Frames with this PLP";

				// Only show results if valid
				if (m_data.SafeGet<SAListParameter<float>>("MERCountV_Accumulated").Value.Length == PLPNum_B.Value)
				{
					for (int i = 0; i < PLPNum_B.Value; ++i)
						UpdateTableElement(ref m_ResultTableElements, i);
				}
			}

			// The graph gets the whole array each time, and Invalidate forces a repaint.
			m_MERvsPLP.SetPLPTableValue(m_ResultTableElements);
			this.Invalidate();
		}

		private void UpdateColors()
		{
			this.BackColor = m_MERvsPLP.MetricsBackColor;
		}

		private void dirtyMarker_ValueChanged(object sender, EventArgs e)
		{
			// The update is queued through SafeBeginInvoke, and the parameter is read inside the
			// lambda, so the value at run time is the one shown.
			this.SafeBeginInvoke(() => {
				IBooleanParameter dirtyMarker = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
				m_MERvsPLP.DirtyMarker.Visible = dirtyMarker.Value;
				m_MERvsPLP.Invalidate(false);
			});
		}

		private void UpdateTableElement(ref DVBT2MERvsPLPTableMember[] tableElements, int index)
		{
			// Data index i goes to row i+1. The PLP ID is zero-padded to three digits, for example
			// 7 becomes "   007".
			tableElements[index + 1].ID = "   " + m_data.SafeGet<SAListParameter<int>>("PLPIDV_B").Value[index].ToString("D3");

			// A frame count below 0.00001 counts as zero, meaning no frames carried this PLP, so
			// both MER columns show "---".
			if (Convert.ToDouble(m_data.SafeGet<SAListParameter<float>>("MERCountV_Accumulated").Value[index]) < 0.00001)
			{
				tableElements[index + 1].AvgMER = "---";
				tableElements[index + 1].PeakMER = "---";
			}
			else
			{
				tableElements[index + 1].AvgMER = Convert.ToSingle(m_data.SafeGet<SAListParameter<float>>("DataMERV_Accumulated").Value[index]).ToString("F2");
				tableElements[index + 1].PeakMER = Convert.ToSingle(m_data.SafeGet<SAListParameter<float>>("DataPeakMERV_Accumulated").Value[index]).ToString("F2");
			}
			// The frame count is still written even when it is zero. F0 rounds to a whole number,
			// for example 12.0 becomes "12".
			tableElements[index + 1].AvgNum = Convert.ToSingle(m_data.SafeGet<SAListParameter<float>>("MERCountV_Accumulated").Value[index]).ToString("F0");
		}

		//===================================== Public values (Read Only) ==========================
		public DVBT2MERvsPLP MERvsPLPWindow { get { return m_MERvsPLP; } }
	}
}
