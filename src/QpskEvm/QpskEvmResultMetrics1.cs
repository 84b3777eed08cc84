/*
 * Shows the QPSK EVM scalar results in a metrics display and keeps its dirty-marker indicator in
 * step with a boolean in the measurement's data dictionary. The constructor looks up the scalar
 * result list and the marker flag by name and subscribes to the flag's changes. Each change is
 * queued onto the control's thread before the marker's visibility is set. Results are pushed in by
 * calling OnResultsUpdated, which hands the current list to a static helper; the helper copies
 * eleven values by position into the display and then refreshes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Common;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Graph.Utilities;
using Agilent.SA.Graph.Utilities.SCPI;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.SCPI;
using Agilent.SA.SCPI.Interfaces;

using SAType = Keysight.SA.Data;
using SoundType = Keysight.SA.Data;
using DataType = Agilent.SA.Data;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Agilent.SA.Application.Controls;
namespace Agilent.SA.Measurements.QpskEvm
{
    /// <summary>
    /// Summary description for QpskEvmResultMetrics1.
    /// </summary>
	[DesignerCategory("")]
    public class QpskEvmResultMetrics1 : ResultControl
	{
		private System.ComponentModel.IContainer components = null;
		private IEvmMeasurement m_ParentMeas = null;
        private IEvmViewContainer m_ParentDisplay = null;
		private IDataDictionary m_Data = null;
        private IBooleanParameter m_dirtyMarkerFlag;
        private IListParameter m_ScalarResult;
        private QpskEvmResultDisplay m_QpskEvmResultDisplay;
        public QpskEvmResultMetrics1(IEvmMeasurement parent, IEvmViewContainer display)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Attach to measurement object and get a pointer to its data dictionary
			m_ParentMeas = parent;
            m_ParentDisplay = display;
			// The measurement must also implement IDataContainer; otherwise this cast throws
			// InvalidCastException.
			m_Data = ((IDataContainer)m_ParentMeas).DataDictionary;
            // Both entries are fetched once here by name and kept for the control's lifetime.
            // OnResultsUpdated reads the current Value of m_ScalarResult on every call.
            m_ScalarResult = m_Data.SafeGet<IListParameter>("QPSK EVM Scalar Results");
            m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Subscribes the handler to the flag's value changes so that the marker follows the
            // flag.
            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

            // m_QpskEvmResultDisplay already exists at this point because InitializeComponent
            // created it at the top of the constructor.
            DefaultMetrics = m_QpskEvmResultDisplay;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
                if (m_QpskEvmResultDisplay != null)
                {
                    m_QpskEvmResultDisplay.Dispose();
                    m_QpskEvmResultDisplay = null;
                }
                m_ParentDisplay = null; 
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
            m_QpskEvmResultDisplay = new QpskEvmResultDisplay();
            this.SuspendLayout();
            //
            //_border
            //
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            //m_QpskEvmResultDisplay
            //
            m_QpskEvmResultDisplay.AnnotationOn = true;
            m_QpskEvmResultDisplay.BackColor = System.Drawing.Color.Black;
            m_QpskEvmResultDisplay.CausesValidation = false;
            m_QpskEvmResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            m_QpskEvmResultDisplay.FreqErrorAvg = 0;
            m_QpskEvmResultDisplay.FreqErrorMax = 0;
            m_QpskEvmResultDisplay.IqOffset = 0D;
            m_QpskEvmResultDisplay.Location = new System.Drawing.Point(0, 0);
            m_QpskEvmResultDisplay.MagErrorAvg = 0;
            m_QpskEvmResultDisplay.MagErrorMax = 0;
            m_QpskEvmResultDisplay.Name = "m_QpskEvmResultDisplay";
            m_QpskEvmResultDisplay.PeakEvmAvg = 0;
            m_QpskEvmResultDisplay.PeakEvmMax = 0;
            m_QpskEvmResultDisplay.PhaseErrorAvg = 0;
            m_QpskEvmResultDisplay.PhaseErrorMax = 0;
            m_QpskEvmResultDisplay.RmsEvmAvg = 0;
            m_QpskEvmResultDisplay.RmsEvmMax = 0;
            m_QpskEvmResultDisplay.Size = new System.Drawing.Size(840, 616);
            m_QpskEvmResultDisplay.TabIndex = 1;
            // 
            // QpskEvmResultMetrics1
            //
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_QpskEvmResultDisplay);
            this.Name = "QpskEvmResultMetrics1";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_QpskEvmResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// Event handler for result change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnResultsUpdated(Object sender, EventArgs e)
        {
            OnResultsUpdated();
        }

        public void OnResultsUpdated()
        {
            // Passes the whole current list. When the list does not hold exactly eleven entries,
            // the display keeps its earlier values but is still refreshed.
            QpskEvmResultMetricsUtility.DoUpdateResultMetrics(
                m_QpskEvmResultDisplay, m_ScalarResult.Value);
        }

        private void OnDirtyMarkerFlag_ValueChanged(Object sender, EventArgs e)
        {
            // Queued onto the control's thread with SafeBeginInvoke so the display is touched only
            // from there. The flag's value is read when the delegate runs, not when the event
            // fires.
            this.SafeBeginInvoke(new MethodInvoker(
                                    delegate()
                                    {
                                    m_QpskEvmResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                                    // Invalidate(false) repaints the display without also
                                    // invalidating its child controls.
                                    this.m_QpskEvmResultDisplay.Invalidate(false);
                                    }
                            ));
        }

        static private object m_lock = new object();
	}

	public class QpskEvmResultMetricsUtility
	{
        public static void DoUpdateResultMetrics(IQpskEvmResultDisplay display, ListValue resultList)
		{
            // Eleven is the exact number of values copied below, so a shorter or longer list
            // copies nothing.
            if (resultList.Length == 11)
			{

                // Positions are fixed as average then maximum pairs: RMS EVM at 0 and 1, peak EVM
                // at 2 and 3, magnitude error at 4 and 5, phase error at 6 and 7, frequency error
                // at 8 and 9, with the I/Q offset alone at 10.
                display.RmsEvmAvg = (Double)resultList[0];
                display.RmsEvmMax = (Double)resultList[1];
                display.PeakEvmAvg = (Double)resultList[2];
                display.PeakEvmMax = (Double)resultList[3];
                display.MagErrorAvg = (Double)resultList[4];
                display.MagErrorMax = (Double)resultList[5];
                display.PhaseErrorAvg = (Double)resultList[6];
                display.PhaseErrorMax = (Double)resultList[7];
                display.FreqErrorAvg = (Double)resultList[8];
                display.FreqErrorMax = (Double)resultList[9];
                display.IqOffset = (Double)resultList[10];

			} // END ( array not empty )

			// Runs whether or not any values were copied, so a list of the wrong length still
			// redraws the previous values.
			display.Refresh();
			return;
		}

    }	// END class QpskEvmResultMetricsUtility

}	// END namespace QpskEvm
