/*
 * Shows a two-stream table of MIMO EVM results, using a user control that hosts one
 * EvmMaxAvgResultsMimo2x2 grid filled from the parent measurement's data dictionary. DrawResults
 * writes formatted maximum and average values for eight rows per stream, colours the average RMS
 * EVM cell by the per-stream pass flag, then asks the grid to draw. A DirtyMarker boolean
 * parameter drives the grid's dirty-marker visibility. ControlActivate subscribes to it and
 * applies its current value, and ControlInactivate drops the subscription.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Measurements.WlanEvm;

using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Application.Controls;

using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.WlanEvmMimo
{
    using Utilities = Agilent.SA.Measurements.WlanEvm.Utilities;
	/// <summary>
    /// Summary description for Wlan Mimo 2x2 EvmResultSummary.
	/// </summary>
    /// 
    [System.ComponentModel.DesignerCategory("")]  // get rid of the designer white background
	public class WlanMimo2x2EvmResultSummary : ResultControl
	{
		#region Variables

		/// <summary>
		/// Designer container, disposed only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required reference to the parent measurement.
        /// </summary>
        private IMeasurement _ParentMeas = null;

        /// <summary>
        /// Result grid, created in InitializeComponent and also handed to the base class as
        /// DefaultMetrics.
        /// </summary>
        private EvmMaxAvgResultsMimo2x2 m_iqErrorMetrics;

        private IDataDictionary _data;
        /// <summary>
        /// DirtyMarker parameter, used as the key for the EventConnectionManager subscription.
        /// </summary>
        private IBooleanParameter _dirtyMarker = null;
		/// <summary>
		/// Per-stream pass flags, read by limitTest at indices 0 and 1.
		/// </summary>
		private IBooleanParameterArray _streamRmsEvmPassedArray = null;
		/// <summary>
		/// The value arrays are looked up in the constructor, but DrawResults reads values by name
		/// through Utilities.GetFormattedValue rather than through these fields.
		/// </summary>
		private IDoubleParameterArray _avgPwrMaxChArray = null;
		private IDoubleParameterArray _avgPwrAvgChArray = null;
		private IDoubleParameterArray _pkPwrMaxChArray = null;
		private IDoubleParameterArray _pkPwrAvgChArray = null;
		private IDoubleParameterArray _rmsEvmMaxStrmArray = null;
		private IDoubleParameterArray _rmsEvmAvgStrmArray = null;
		private IDoubleParameterArray _peakEvmMaxStrmArray = null;
		private IDoubleParameterArray _peakEvmAvgStrmArray = null;
		private IDoubleParameterArray _pilotEvmMaxStrmArray = null;
		private IDoubleParameterArray _pilotEvmAvgStrmArray = null;
		private IDoubleParameterArray _dataEvmMaxStrmArray = null;
		private IDoubleParameterArray _dataEvmAvgStrmArray = null;
		private IDoubleParameterArray _cpeMaxStrmArray = null;
		private IDoubleParameterArray _cpeAvgStrmArray = null;
		private IDoubleParameterArray _cpeDegreeMaxStrmArray = null;
		private IDoubleParameterArray _cpeDegreeAvgStrmArray = null;

		#endregion

		#region Methods

        public WlanMimo2x2EvmResultSummary(IMeasurement parent)
        {
            _ParentMeas = parent;
            // The parent must be non-null and expose its DataDictionary, since every lookup below
            // goes through it.
            _data = _ParentMeas.DataDictionary;
            _dirtyMarker        = _data.SafeGet<IBooleanParameter>("DirtyMarker");
			_streamRmsEvmPassedArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.StreamRmsEvmPassedArray);                
			_rmsEvmMaxStrmArray      = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmMaxArray);
			_rmsEvmAvgStrmArray      = _data.SafeGet<IDoubleParameterArray>(NameStrings.RmsEvmAvgArray);                
			_peakEvmMaxStrmArray     = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmMaxArray);
			_peakEvmAvgStrmArray     = _data.SafeGet<IDoubleParameterArray>(NameStrings.PeakEvmAvgArray);                
			_pilotEvmMaxStrmArray    = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmMaxArray);
			_pilotEvmAvgStrmArray    = _data.SafeGet<IDoubleParameterArray>(NameStrings.PilotEvmAvgArray);                
			_dataEvmMaxStrmArray     = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmMaxArray);
			_dataEvmAvgStrmArray     = _data.SafeGet<IDoubleParameterArray>(NameStrings.DataEvmAvgArray);
			_cpeMaxStrmArray         = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeMaxArray);
			_cpeAvgStrmArray         = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeAvgArray);
			_cpeDegreeMaxStrmArray   = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeMaxArray);
			_cpeDegreeAvgStrmArray   = _data.SafeGet<IDoubleParameterArray>(NameStrings.CpeDegreeAvgArray);                
			_streamRmsEvmPassedArray = _data.SafeGet<IBooleanParameterArray>(NameStrings.StreamRmsEvmPassedArray);
            _avgPwrMaxChArray        = _data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrMaxChArray);
            _avgPwrAvgChArray        = _data.SafeGet<IDoubleParameterArray>(NameStrings.AvgPwrAvgChArray);
			_pkPwrMaxChArray         = _data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrMaxChArray);
			_pkPwrAvgChArray         = _data.SafeGet<IDoubleParameterArray>(NameStrings.PkPwrAvgChArray);

			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // Must follow InitializeComponent, which creates m_iqErrorMetrics; before that call
            // the field is null.
            DefaultMetrics = m_iqErrorMetrics;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only when disposing is true; the base class is
			// disposed in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_iqErrorMetrics = new Agilent.SA.Graph.EvmMaxAvgResultsMimo2x2();
            this.SuspendLayout();
            // 
            // border
            // 
            this._border.Size = new System.Drawing.Size(1000, 616);
            // 
            // m_iqErrorMetrics
            // 
            this.m_iqErrorMetrics.AnnotationOn = true;
            this.m_iqErrorMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_iqErrorMetrics.CausesValidation = false;
            this.m_iqErrorMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_iqErrorMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_iqErrorMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_iqErrorMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_iqErrorMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_iqErrorMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_iqErrorMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_iqErrorMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_iqErrorMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_iqErrorMetrics.Name = "Mimo2x2EvmResultSummary";
            this.m_iqErrorMetrics.Size = new System.Drawing.Size(1000, 616);
            this.m_iqErrorMetrics.TabIndex = 1;
            this.m_iqErrorMetrics.Theme = Agilent.SA.Types.Themes.Light;
            // 
            // WlanMimo2x2EvmResultSummary
            // 
            this.Controls.Add(this.m_iqErrorMetrics);
            this.Name = "WlanMimo2x2EvmResultSummary";
            this.Size = new System.Drawing.Size(1000, 616);
            this.Controls.SetChildIndex(this.m_iqErrorMetrics, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

		}

        public void ControlActivate()
        {
            // Subscribes first and then calls the handler once, so the marker shows the current
            // value at once instead of after the next change.
            EventConnectionManager.Add(_dirtyMarker, DirtyMarkerValueChanged);
            DirtyMarkerValueChanged(this, EventArgs.Empty);
        }

        public void ControlInactivate()
        {
            // Removes the subscription by parameter, matching the Add in ControlActivate; these
            // two calls are meant to be made in pairs.
            EventConnectionManager.Remove(_dirtyMarker);
        }

        /// <summary>
        /// Draw current results
        /// </summary>
        public void DrawResults()
        {
            // Matches this control's background to the grid's metrics background, which
            // InitializeComponent sets to black.
            this.BackColor = m_iqErrorMetrics.MetricsBackColor;

            // Header always is present (though it can be changed)
            // The index on DataMetrics functions only show the row you need to pay attention to

            for (int i = 0; i < 2; i++)
            {
                // The first index selects the metric row, i selects the stream (0 or 1), and true
                // selects the maximum column. The "" + turns the formatted value into a string,
                // and a null becomes empty.
                m_iqErrorMetrics[ 0, i, true ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.RmsEvmMaxArray,      "", i);
                m_iqErrorMetrics[ 1, i, true ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.PeakEvmMaxArray,     "", i);
                m_iqErrorMetrics[ 2, i, true ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.PilotEvmMaxArray,    "", i);
                m_iqErrorMetrics[ 3, i, true ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.DataEvmMaxArray,     "", i);
                m_iqErrorMetrics[ 4, i, true ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.CpeMaxArray,         "", i);
                m_iqErrorMetrics[ 5, i, true ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeMaxArray,   "", i);
                m_iqErrorMetrics[ 6, i, true ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.AvgPwrMaxChArray,    "", i);
                m_iqErrorMetrics[ 7, i, true ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.PkPwrMaxChArray,     "", i);

                // Passing false fills the same eight rows in the average column from the Avg
                // arrays; row order must stay matched to the maximum rows above.
                m_iqErrorMetrics[ 0, i, false ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.RmsEvmAvgArray,      "", i);
                m_iqErrorMetrics[ 1, i, false ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.PeakEvmAvgArray,     "", i);
                m_iqErrorMetrics[ 2, i, false ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.PilotEvmAvgArray,    "", i);
                m_iqErrorMetrics[ 3, i, false ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.DataEvmAvgArray,     "", i);
                m_iqErrorMetrics[ 4, i, false ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.CpeAvgArray,         "", i);
                m_iqErrorMetrics[ 5, i, false ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.CpeDegreeAvgArray,   "", i);
                m_iqErrorMetrics[ 6, i, false ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.AvgPwrAvgChArray,    "", i);
                m_iqErrorMetrics[ 7, i, false ].Text = "" + Utilities.GetFormattedValue(_data, NameStrings.PkPwrAvgChArray,     "", i);
            }

            // Runs after the text is set and before the grid draws, so the colour takes effect in
            // this draw.
            limitTest();

            m_iqErrorMetrics.DrawResults();
                                    
            // Repaints this control as well as the grid.
            Invalidate();
        }

		private void limitTest()
		{
			for (int i = 0; i < 2; i++)
			{
				// Only row 0 of the average column (RMS EVM) is coloured: white when stream i
				// passed, red otherwise. The maximum column and the other rows keep whatever
				// colour they had.
				if (_streamRmsEvmPassedArray[i].Value)
				{
					m_iqErrorMetrics[ 0, i, false ].ForeColor = System.Drawing.Color.White;
				}
				else
				{
					m_iqErrorMetrics[ 0, i, false ].ForeColor = System.Drawing.Color.Red;
				}
			}
		}

        private void DirtyMarkerValueChanged(object sender, EventArgs e)
        {
            // Queues the update on the control's thread through SafeBeginInvoke, so the same
            // handler serves the direct call from ControlActivate and the parameter's change
            // event.
            ControlsHelper.SafeBeginInvoke(this, ()=>
            {
                // Reads the parameter again by name at run time instead of using the _dirtyMarker
                // field.
                IBooleanParameter dirtyMarker = _data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_iqErrorMetrics.DirtyMarker.Visible = dirtyMarker.Value;
                // Invalidate(false) repaints the grid without also invalidating its child
                // controls.
                m_iqErrorMetrics.Invalidate(false);
            });
        }
		#endregion
		#endregion
	}
}
