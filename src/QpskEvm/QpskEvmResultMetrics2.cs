/*
 * Shows the QPSK EVM scalar results as a metrics panel, the fourth pane of the error view. It
 * reads the scalar results list and the shared DirtyMarker flag from the measurement's data
 * dictionary. Whenever OnResultsUpdated is called, it fills a QpskEvmResultDisplay2 child through
 * QpskEvmResultMetricsUtility, and it shows or hides that display's dirty-marker indicator when
 * the flag changes.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.QpskEvm
{
    [DesignerCategory("")]
    public class QpskEvmResultMetrics2 : ResultControl
    {
        private IContainer components = null;

        private IEvmMeasurement m_ParentMeas;
        private IEvmViewContainer m_ParentDisplay;

        private IDataDictionary m_Data;
        private static Object m_lock = new Object();
        private IBooleanParameter m_dirtyMarkerFlag;
        private SAListParameter<double> m_ScalarResults;

        private QpskEvmResultDisplay2 m_QpskEvmResultDisplay;

        public QpskEvmResultMetrics2(IEvmMeasurement parent, IEvmViewContainer display)
        {
            // InitializeComponent must run first because it creates m_QpskEvmResultDisplay, which
            // DefaultMetrics is set to at the end of this constructor.
            InitializeComponent();
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            m_Data = m_ParentMeas.DataDictionary;

            m_ScalarResults = m_Data.SafeGet<SAListParameter<double>>("QPSK EVM Scalar Results");
            m_dirtyMarkerFlag = m_Data.SafeGet<IBooleanParameter>("DirtyMarker");

            EventConnectionManager.Add(m_dirtyMarkerFlag, OnDirtyMarkerFlag_ValueChanged);

            DefaultMetrics = m_QpskEvmResultDisplay;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_QpskEvmResultDisplay != null)
                {
                    m_QpskEvmResultDisplay.Dispose();
                    m_QpskEvmResultDisplay = null;
                }

                m_ParentDisplay = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_QpskEvmResultDisplay = new Agilent.SA.Measurements.QpskEvm.QpskEvmResultDisplay2();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Name = "_border";
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_QpskEvmResultDisplay
            // 
            this.m_QpskEvmResultDisplay.AnnotationOn = true;
            this.m_QpskEvmResultDisplay.BackColor = System.Drawing.Color.Black;
            this.m_QpskEvmResultDisplay.CausesValidation = false;
            this.m_QpskEvmResultDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_QpskEvmResultDisplay.FreqErrorAvg = 0;
            this.m_QpskEvmResultDisplay.FreqErrorMax = 0;
            this.m_QpskEvmResultDisplay.IqOffset = 0;
            this.m_QpskEvmResultDisplay.Location = new System.Drawing.Point(0, 0);
            this.m_QpskEvmResultDisplay.MagErrorAvg = 0;
            this.m_QpskEvmResultDisplay.MagErrorMax = 0;
            this.m_QpskEvmResultDisplay.Name = "m_QpskEvmResultDisplay";
            this.m_QpskEvmResultDisplay.PeakEvmAvg = 0;
            this.m_QpskEvmResultDisplay.PeakEvmMax = 0;
            this.m_QpskEvmResultDisplay.PhaseErrorAvg = 0;
            this.m_QpskEvmResultDisplay.PhaseErrorMax = 0;
            this.m_QpskEvmResultDisplay.RmsEvmAvg = 0;
            this.m_QpskEvmResultDisplay.RmsEvmMax = 0;
            this.m_QpskEvmResultDisplay.Size = new System.Drawing.Size(840, 616);
            this.m_QpskEvmResultDisplay.TabIndex = 1;
            // 
            // QpskEvmResultMetrics2
            // 
            this.BackColor = System.Drawing.Color.Black;
            this.CausesValidation = false;
            this.Controls.Add(this.m_QpskEvmResultDisplay);
            this.Name = "QpskEvmResultMetrics2";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_QpskEvmResultDisplay, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Wraps the parameterless overload in an event-handler signature so it can be attached to
        /// a results event.
        /// </summary>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            OnResultsUpdated();
        }

        public void OnResultsUpdated()
        {
            // Hands the current value of the scalar results list, together with the display to
            // fill, to the utility.
            QpskEvmResultMetricsUtility.DoUpdateResultMetrics(m_QpskEvmResultDisplay, m_ScalarResults.Value);
        }


        private void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            // The update is queued on this control instead of running inside the event. The flag
            // is read when the queued delegate runs, so the indicator shows the value current at
            // that moment. Invalidate(false) repaints the display without invalidating its child
            // controls.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker( () => 
                {
                    m_QpskEvmResultDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                    m_QpskEvmResultDisplay.Invalidate(false);
                }));
        }
    }
}
