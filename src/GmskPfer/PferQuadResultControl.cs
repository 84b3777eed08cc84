/*
 * Shows PFER result metrics in a single PferResultMetricsQuad panel that fills the control. The
 * constructor builds the panel, looks up the average and maximum result parameters by name, keeps
 * the pass/fail list, and makes the panel the default metrics. UpdateResults copies each value
 * into the panel, then UpdatePassFail sets the three fail indicators. Those indicators depend on
 * "Limit Test", "Average Type" and the pass/fail list.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Drivers;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.DemodMeasUtil;
using Agilent.SA.Utils.Numerics;
using Agilent.Sa.Lib;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.Presentation;
using Agilent.SA.Dsp;
using Agilent.SA.Dsp.Result;
using Keysight.Ccl.Api.UI;

namespace Agilent.SA.Measurements.GmskPfer
{
	// Original Source file: GMSKQUADRESULTCONTROL.h
	//===================================================================
	//
	// CLASS:	PferQuadResultControl
	//
	// ABSTRACT:
	//	Result control for the P.FER.
	//
	//===================================================================
	//
	//
	// CLASS:	PferQuadResultControl
	//
	// PURPOSE:
	//	Constructor of the object.
	//
	//---------------------------------->
	/// <completionnote>Method constructor complete and conversion verified - 02/27/2013</completionnote>
	/// <testnote>Method untested - 02/27/2013</testnote>
	[DesignerCategory("")]
	public class PferQuadResultControl : ResultControl
	{
		#region Public Properties

		/// <summary>
		/// Returns the panel built in InitializeComponent, the same instance the constructor
		/// assigns to DefaultMetrics.
		/// </summary>
		public PferResultMetricsQuad QuadResultMetrics
		{
			get { return m_resultMetricsDisplay; }
		}

		#endregion
		//---------------------------------->

		//===================================================================
		//
		// CLASS:	PferQuadResultControl
		//
		// PURPOSE:
		//	Constructor of the object.
		//
		//---------------------------------->
		/// <completionnote>Method constructor complete and conversion verified - 02/27/2013</completionnote>
		/// <testnote>Method untested - 02/27/2013</testnote>
		public PferQuadResultControl(IDataDictionary data)
		{
			// Must run first: it creates m_resultMetricsDisplay, which DefaultMetrics is set to
			// below.
			InitializeComponent();
			m_data = data;

			// Needs m_data assigned on the line above, since every lookup goes through the
			// dictionary.
			InitializeDataObjects();

			DefaultMetrics = m_resultMetricsDisplay;
		}

		//---------------------------------->
		//------------<

		//===================================================================
		//
		// CLASS:	PferQuadResultControl
		//
		// PURPOSE:
		//	Releases the resources used by the control.
		//
		//---------------------------------->
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//---------------------------------->
		//------------<

		//===================================================================
		//
		// CLASS:	PferQuadResultControl
		//
		// PURPOSE:
		//	Creates and lays out the child controls.
		//
		//---------------------------------->
		private void InitializeComponent()
		{

			this.m_resultMetricsDisplay = new Agilent.SA.Graph.PferResultMetricsQuad();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Name = "_border";
			this._border.Size = new System.Drawing.Size(840, 616);
			// 
			// m_resultMetricsDisplay
			// 
			this.m_resultMetricsDisplay.AnnotationOn = true;
			this.m_resultMetricsDisplay.AvgFreqError = 0D;
			this.m_resultMetricsDisplay.AvgIqOffset = 0D;
			this.m_resultMetricsDisplay.AvgPeakPhaseErr = 0D;
			this.m_resultMetricsDisplay.AvgRmsPhaseErr = 0D;
			this.m_resultMetricsDisplay.AvgT0Offset = 0D;
			this.m_resultMetricsDisplay.BackColor = System.Drawing.Color.Black;
			this.m_resultMetricsDisplay.CausesValidation = false;
			this.m_resultMetricsDisplay.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
			this.m_resultMetricsDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_resultMetricsDisplay.Location = new System.Drawing.Point(0, 0);
			this.m_resultMetricsDisplay.MaxFreqError = 0D;
			this.m_resultMetricsDisplay.MaxIqOffset = 0D;
			this.m_resultMetricsDisplay.MaxPeakPhaseErr = 0D;
			this.m_resultMetricsDisplay.MaxRmsPhaseErr = 0D;
			this.m_resultMetricsDisplay.MaxT0Offset = 0D;
			this.m_resultMetricsDisplay.MetricsAquaColor = System.Drawing.Color.Aqua;
			this.m_resultMetricsDisplay.MetricsBackColor = System.Drawing.Color.Black;
			this.m_resultMetricsDisplay.MetricsRedColor = System.Drawing.Color.Red;
			this.m_resultMetricsDisplay.MetricsTextColor = System.Drawing.Color.White;
			this.m_resultMetricsDisplay.MetricsYellowColor = System.Drawing.Color.Yellow;
			this.m_resultMetricsDisplay.Name = "m_resultMetricsDisplay";
			this.m_resultMetricsDisplay.Size = new System.Drawing.Size(840, 616);
			this.m_resultMetricsDisplay.TabIndex = 1;
			this.m_resultMetricsDisplay.Theme = Agilent.SA.Types.Themes.Light;
			// 
			// PferPolarResultControl
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.CausesValidation = false;
			this.Controls.Add(this.m_resultMetricsDisplay);
			this.Name = "PferPolarResultControl";
			this.Size = new System.Drawing.Size(840, 616);
			this.Controls.SetChildIndex(this.m_resultMetricsDisplay, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}

		//---------------------------------->
		//------------<


		//===================================================================
		//
		// CLASS:	PferQuadResultControl
		//
		// PURPOSE:
		//	This method initializes data objects.
		//
		//---------------------------------->
		/// <completionnote>Method complete and conversion verified - 02/27/2013</completionnote>
		/// <testnote>Method untested - 02/27/2013</testnote>
		private void InitializeDataObjects()
		{
			// The explicit casts throw InvalidCastException if a named entry holds a different
			// parameter type; the names must match the dictionary keys exactly.
			m_rmsPhaseError = (IDoubleParameter)m_data.SafeGet("Average RMS Phase Error");
			m_peakPhaseError = (IDoubleParameter)m_data.SafeGet("Average Peak Phase Error");
			m_peakPhaseErrSymbol = (IDoubleParameter)m_data.SafeGet("Average Peak Phase Error Symbol Position");
			m_freqError = (IDoubleParameter)m_data.SafeGet("Average Frequency Error");
			m_iqOffset = (IDoubleParameter)m_data.SafeGet("I/Q Origin Offset");
			m_t0Offset = (IDoubleParameter)m_data.SafeGet("Average T0 Offset");

			// These maximum counterparts feed the panel's Max* properties, and the entries above
			// feed its Avg* properties.
			m_maxRmsPhaseError = (IDoubleParameter)m_data.SafeGet("Maximum RMS Phase Error");
			m_maxPeakPhaseError = (IDoubleParameter)m_data.SafeGet("Maximum Peak Phase Error");
			m_maxPeakPhaseErrSymbol = (IDoubleParameter)m_data.SafeGet("Maximum Peak Phase Error Symbol Position");
			m_maxFreqError = (IDoubleParameter)m_data.SafeGet("Maximum Frequency Error");
			m_maxIqOffset = (IDoubleParameter)m_data.SafeGet("Maximum I/Q Origin Offset");
			m_maxT0Offset = (IDoubleParameter)m_data.SafeGet("Maximum T0 Offset");

			// Keeps the list parameter at index 7 of "ResultTraceArray". Its Value is read again
			// on every update. UpdatePassFail treats entries 0, 1 and 2 as the RMS phase, peak
			// phase and frequency error flags.
			m_PassFailList = m_data.SafeGet<SAListParameterArray<double>>("ResultTraceArray")[7];
		}

		//---------------------------------->
		//------------<

		//===================================================================
		//
		// CLASS:	PferQuadResultControl
		//
		// PURPOSE:
		//
		//	This method updates result control.
		//		
		//---------------------------------->
		/// <completionnote>Method complete and conversion verified - 02/27/2013</completionnote>
		/// <testnote>Method untested - 02/27/2013</testnote>
		public void UpdateResults()
		{
			// A value exactly equal to the parameter's DefaultValue counts as "no result" and is
			// shown as NaN. For example, with a default of 0, a reading of exactly 0 is also
			// displayed as NaN. The same rule applies to every metric below.
			m_resultMetricsDisplay.MaxRmsPhaseErr = m_maxRmsPhaseError.Value == m_maxRmsPhaseError.DefaultValue ? double.NaN : m_maxRmsPhaseError.Value;
			m_resultMetricsDisplay.MaxPeakPhaseErr = m_maxPeakPhaseError.Value == m_maxPeakPhaseError.DefaultValue? double.NaN : m_maxPeakPhaseError.Value;
			m_resultMetricsDisplay.MaxPeakPhaseSymbolPosition = m_maxPeakPhaseErrSymbol.Value == m_maxPeakPhaseErrSymbol.DefaultValue ? double.NaN : m_maxPeakPhaseErrSymbol.Value;
			m_resultMetricsDisplay.MaxFreqError = m_maxFreqError.Value == m_maxFreqError.DefaultValue ? double.NaN : m_maxFreqError.Value;
			m_resultMetricsDisplay.MaxIqOffset = m_maxIqOffset.Value == m_maxIqOffset.DefaultValue ? double.NaN : m_maxIqOffset.Value;
			m_resultMetricsDisplay.MaxT0Offset = m_maxT0Offset.Value == m_maxT0Offset.DefaultValue ? double.NaN : m_maxT0Offset.Value;

			// Average metrics follow the same default-to-NaN substitution as the maxima above.
			m_resultMetricsDisplay.AvgRmsPhaseErr = m_rmsPhaseError.Value == m_rmsPhaseError.DefaultValue ? double.NaN : m_rmsPhaseError.Value;
			m_resultMetricsDisplay.AvgPeakPhaseErr = m_peakPhaseError.Value == m_peakPhaseError.DefaultValue ? double.NaN : m_peakPhaseError.Value;
			m_resultMetricsDisplay.AvgPeakPhaseSymbolPosition = m_peakPhaseErrSymbol.Value == m_peakPhaseErrSymbol.DefaultValue ? double.NaN : m_peakPhaseErrSymbol.Value;
			m_resultMetricsDisplay.AvgFreqError = m_freqError.Value == m_freqError.DefaultValue ? double.NaN : m_freqError.Value;
			m_resultMetricsDisplay.AvgIqOffset = m_iqOffset.Value == m_iqOffset.DefaultValue ? double.NaN : m_iqOffset.Value;
			m_resultMetricsDisplay.AvgT0Offset = m_t0Offset.Value == m_t0Offset.DefaultValue ? double.NaN : m_t0Offset.Value;

			// Runs after the metrics are written, so indicators and values reflect the same
			// update.
			UpdatePassFail();
		}

		//---------------------------------->
		//------------<

		//===================================================================
		//
		// CLASS:	PferQuadResultControl
		//
		// PURPOSE:
		//	This method checks Limit Test parameter and enables or disables
		//  results control pass/fail controls accordingly.
		//
		//---------------------------------->
		//-------------------------------------------------------------------------
		private void UpdatePassFail()
		{
			// "Limit Test" is re-read from the dictionary on every update, so toggling it takes
			// effect on the next UpdateResults call.
			bool val = DDUtil.ExtractBoolVal(m_data, "Limit Test");
			if (val)
			{
				var averageType = (IEnumParameter)m_data.SafeGet("Average Type");
				
				// When averaging is OFF the panel is told to flag failures at the max result. Any
				// other average type clears that flag.
				if ((AverageType)averageType.Value == AverageType.OFF)
				{
					m_resultMetricsDisplay.ShowFailAtMaxResult = true;
				}
				else
				{
					m_resultMetricsDisplay.ShowFailAtMaxResult = false;
				}

				// With fewer than three entries the indicators are left untouched and keep
				// whatever visibility the previous update gave them.
				if (m_PassFailList.Value.Length >= 3)
				{
					// Any nonzero entry shows the indicator. NaN also shows it, because NaN == 0.0
					// is false.
					m_resultMetricsDisplay.FailIndRmsPhaseErr.Visible = (m_PassFailList.Value[0] == 0.0) ? false : true;
					m_resultMetricsDisplay.FailIndPeakPhaseErr.Visible = (m_PassFailList.Value[1] == 0.0) ? false : true;
					m_resultMetricsDisplay.FailIndFreqErr.Visible = (m_PassFailList.Value[2] == 0.0) ? false : true;
				}
			}
			else
			{
				// With limit testing off all three indicators are hidden regardless of the
				// pass/fail list.
				m_resultMetricsDisplay.FailIndRmsPhaseErr.Visible = false;
				m_resultMetricsDisplay.FailIndPeakPhaseErr.Visible = false;
				m_resultMetricsDisplay.FailIndFreqErr.Visible = false;
			}
		}

		//---------------------------------->
		//------------<

		//---------------------------------->

		#region Data members

		private IContainer components;

		/// <summary>
		/// Kept after construction because UpdatePassFail looks up "Limit Test" and "Average Type"
		/// on each call.
		/// </summary>
		private IDataDictionary m_data;

		private PferResultMetricsQuad m_resultMetricsDisplay;

		/// <summary>
		/// Results
		/// </summary>
		private IDoubleParameter m_rmsPhaseError;
		private IDoubleParameter m_peakPhaseError;
		private IDoubleParameter m_peakPhaseErrSymbol;
		private IDoubleParameter m_freqError;
		private IDoubleParameter m_iqOffset;
		private IDoubleParameter m_t0Offset;

		private IDoubleParameter m_maxRmsPhaseError;
		private IDoubleParameter m_maxPeakPhaseError;
		private IDoubleParameter m_maxPeakPhaseErrSymbol;
		private IDoubleParameter m_maxFreqError;
		private IDoubleParameter m_maxIqOffset;
		private IDoubleParameter m_maxT0Offset;

		/// <summary>
		/// Holds the list parameter itself, not a copy of its values, so each read of Value sees
		/// the latest data.
		/// </summary>
		private SAListParameter<double> m_PassFailList;
		#endregion
	}
}
