/*
 * Shows a panel of digital video error and peak metrics for a measurement, reading every value by
 * string key from the parent measurement's data dictionary. The constructor builds a
 * DigitalVideoPeakMetrics child and makes it the default metrics. ControlActivate subscribes to
 * the DirtyMarker parameter and runs the handler once so the marker matches the current value;
 * ControlInactivate removes that handler, so the two are meant to be called in pairs. DrawResults
 * sets border visibility, reapplies colors, copies formatted values into the labels and repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Measurement;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    [global::System.ComponentModel.DesignerCategory("")]
    public class PeakMetrics : ResultControl
    {
        private IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent; its labels, border and dirty marker are what DrawResults
        /// and the DirtyMarker handler write to.
        /// </summary>
        private Agilent.SA.Graph.DigitalVideoPeakMetrics m_PeakMetrics;
        private IMeasurement m_ParentMeas;
        private IDataDictionary m_data;

        public PeakMetrics(IMeasurement parent, EVMDigitalVideoViewContainer display)
        {
            InitializeComponent();

            m_ParentMeas = parent;

            // The parent must implement IDataContainer, or this cast throws; every later key
            // lookup goes through this cached dictionary.
            m_data = ((IDataContainer)m_ParentMeas).DataDictionary;


           
            // Must follow InitializeComponent, because m_PeakMetrics is still null before it runs.
            this.DefaultMetrics = m_PeakMetrics;


        }




        protected override void Dispose(bool disposing)
        {
            if (disposing )
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }



        private void InitializeComponent()
        {
            this.m_PeakMetrics = new Agilent.SA.Graph.DigitalVideoPeakMetrics();
            this.SuspendLayout();
            // 
            // m_PeakMetrics
            // 
            this.m_PeakMetrics.AnnotationOn = true;
            this.m_PeakMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_PeakMetrics.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_PeakMetrics.Location = new System.Drawing.Point(0, 0);
            this.m_PeakMetrics.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_PeakMetrics.MetricsBackColor = System.Drawing.Color.Black;
            this.m_PeakMetrics.MetricsRedColor = System.Drawing.Color.Red;
            this.m_PeakMetrics.MetricsTextColor = System.Drawing.Color.White;
            this.m_PeakMetrics.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_PeakMetrics.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_PeakMetrics.Name = "m_PeakMetrics";
            this.m_PeakMetrics.Size = new System.Drawing.Size(840, 616);
            this.m_PeakMetrics.TabIndex = 1;
            this.m_PeakMetrics.Theme = default(Agilent.SA.Types.Themes);
            this.Controls.Add(this.m_PeakMetrics);
            this.Name = "PeakMetrics";
            this.Controls.SetChildIndex(this._border, 0);
            this.Controls.SetChildIndex(this.m_PeakMetrics, 0);
            this.ResumeLayout(false);

        }


        public void ControlActivate()
        {
            // Register callbacks for data that we may need
            IBooleanParameter dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // The handler is attached before the direct call below, so a change arriving after
            // this point still updates the marker.
            dirty.AfterValueChanged += dirtyMarker_ValueChanged;
            // Fill in data
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }


        public void ControlInactivate()
        {
            IBooleanParameter dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            // Detaches the same handler that ControlActivate attached.
            dirty.AfterValueChanged -= dirtyMarker_ValueChanged;
        }


        // Update displayed data
        public void DrawResults()
        {
            // Control border
            if (!m_data.SafeGet<IBooleanParameter>("ScreenAnnotState").Value || !m_data.SafeGet<IBooleanParameter>("SystemAnnotations").Value)
            {
                // The border is hidden if either screen or system annotations are off; it shows
                // only when both are true.
                m_PeakMetrics.m_Border.Visible = false;
            }
            else
            {
                m_PeakMetrics.m_Border.Visible = true;
            }

            // Theme
            UpdateColors();

            // Data
            m_PeakMetrics.MERrms.Text = Utilities.GetFormattedValue(m_data, "MERvsData");
            m_PeakMetrics.MERpeak.Text = Utilities.GetFormattedValue(m_data, "dvbMERpk");
            m_PeakMetrics.EVMrms.Text = Utilities.GetFormattedValue(m_data, "EVMvsData");
            m_PeakMetrics.EVMpeak.Text = Utilities.GetFormattedValue(m_data, "dvbEVMpk");
            m_PeakMetrics.SNRrms.Text = Utilities.GetFormattedValue(m_data, "dvbSNR");
            m_PeakMetrics.PJrms.Text = Utilities.GetFormattedValue(m_data, "dvbPJ");
            m_PeakMetrics.QErms.Text = Utilities.GetFormattedValue(m_data, "dvbQE");
            m_PeakMetrics.AIrms.Text = Utilities.GetFormattedValue(m_data, "dvbAI");
            m_PeakMetrics.AIrmsdB.Text = Utilities.GetFormattedValue(m_data, "dvbAIdB");
            m_PeakMetrics.CSrms.Text = Utilities.GetFormattedValue(m_data, "dvbCS");

            // Repaints this control after the label texts and colors change.
            this.Invalidate();
        }


        // Called when DirtyMarker changes
        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The update is posted through the helper instead of running inline inside the
            // parameter's event.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(delegate
            {
                // The value is read again inside the posted delegate, so the marker reflects the
                // value when the delegate runs, not when the event fired.
                IBooleanParameter dirty = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_PeakMetrics.DirtyMarker.Visible = dirty.Value;
                // Passing false repaints only the metrics control itself, not its child controls.
                m_PeakMetrics.Invalidate(false);
            }));
        }


        // Color setup
        private void UpdateColors()
        {
            // All ten value labels share MetricsTextColor, so changing that one property recolors
            // every value on the next DrawResults.
            m_PeakMetrics.MERrms.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.MERpeak.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.EVMrms.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.EVMpeak.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.SNRrms.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.PJrms.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.QErms.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.AIrms.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.AIrmsdB.ForeColor = m_PeakMetrics.MetricsTextColor;
            m_PeakMetrics.CSrms.ForeColor = m_PeakMetrics.MetricsTextColor;
            // The outer control's background follows the metrics background, which
            // InitializeComponent sets to black.
            this.BackColor = m_PeakMetrics.MetricsBackColor;
        }
    }
}
