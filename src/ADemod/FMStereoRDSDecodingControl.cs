/*
 * Shows FM stereo RDS decoding results and a metrics summary as result views.
 * FMStereoRDSDecodingControl takes an ADemodResults object from the data dictionary entry
 * "Metrics" and subscribes to its ResultsComplete event. On each completion it stores the latest
 * metrics and posts DrawResults to the synchronization context captured at construction;
 * DrawResults copies the metric values into the FMStereoRDSDecoding graph. Each view hosts one
 * control that fills it and forwards Activate/InActivate to the control's
 * ControlActivate/ControlInactivate, which attach and detach the "DirtyMarker" handler.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.ADemod
{

    [DesignerCategory("")]
    public class FMStereoRDSDecodingControl : ResultControl
    {

        private IContainer components; 
        private IDataDictionary m_data;
        private ADemodResults m_results;
        private ADemodResults.MetricsType m_metrics;
        private Agilent.SA.Graph.FMStereoRDSDecoding m_RDSDecoding;
        private SynchronizationContext uiContext;

        public FMStereoRDSDecodingControl(IDataDictionary data)
        {
            // Captured first so that Results_ValueChanged, on whatever thread raises
            // ResultsComplete, can post drawing back to the thread that built the control;
            // construction is therefore expected on the UI thread.
            uiContext = SynchronizationContext.Current;
            m_data = data;
            // The cast throws InvalidCastException if the "Metrics" entry is not an ADemodResults.
            m_results = (ADemodResults)m_data["Metrics"];
            m_metrics = m_results.Metrics;
            InitializeComponent();

            // Subscribe, then call the handler once with null arguments (it ignores them) so the
            // current metrics are drawn without waiting for the next result.
            m_results.ResultsComplete += Results_ValueChanged;
            Results_ValueChanged(null, null);

            DefaultMetrics = m_RDSDecoding;
        }

        protected override void Dispose(bool disposing)
        {
            // Detaching stops later results from posting redraws for this control; redraws already
            // posted are dropped by the IsDisposed check in DrawResults.
            if (disposing)
                m_results.ResultsComplete -= Results_ValueChanged;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_RDSDecoding = new Agilent.SA.Graph.FMStereoRDSDecoding();
            this.SuspendLayout();
            // 
            // _border
            // 
            this._border.Size = new System.Drawing.Size(840, 616);
            // 
            // m_RDSDecoding
            // 
            this.m_RDSDecoding.AnnotationOn = true;
            this.m_RDSDecoding.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_RDSDecoding.DirtyMarkerFont = new System.Drawing.Font("Arial", 30F);
            this.m_RDSDecoding.Location = new System.Drawing.Point(0, 0);
            this.m_RDSDecoding.MetricsAquaColor = System.Drawing.Color.Aqua;
            this.m_RDSDecoding.MetricsBackColor = System.Drawing.Color.Black;
            this.m_RDSDecoding.MetricsRedColor = System.Drawing.Color.Red;
            this.m_RDSDecoding.MetricsTextColor = System.Drawing.Color.White;
            this.m_RDSDecoding.MetricsWhiteColor = System.Drawing.Color.White;
            this.m_RDSDecoding.MetricsYellowColor = System.Drawing.Color.Yellow;
            this.m_RDSDecoding.Name = "m_RDSDecoding";
            this.m_RDSDecoding.Size = new System.Drawing.Size(840, 616);
            this.m_RDSDecoding.TabIndex = 1;
            this.m_RDSDecoding.Theme = Agilent.SA.Types.Themes.Default;
            // 
            // RDSDecoding
            // 
            this.Controls.Add(this.m_RDSDecoding);
            this.Name = "RDSDecoding";
            this.Size = new System.Drawing.Size(840, 616);
            this.Controls.SetChildIndex(this.m_RDSDecoding, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Must be paired with ControlInactivate: calling it twice without deactivating adds the
        /// handler twice. The immediate call syncs the marker with the parameter's current value.
        /// </summary>
        public void ControlActivate()
        {
            var dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged += dirtyMarker_ValueChanged;
            dirtyMarker_ValueChanged(this, EventArgs.Empty);
        }
        public void ControlInactivate()
        {
            var dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
            dirtyMarkerParam.AfterValueChanged -= dirtyMarker_ValueChanged;
        }
        /// <summary>
        /// The object parameter matches the SendOrPostCallback delegate used by Post; it is not
        /// read.
        /// </summary>
        public void DrawResults(Object o)
        {
            // Posted calls can arrive after the control has been disposed.
            if (IsDisposed) return;
            UpdateColors();

            m_RDSDecoding.RDSBits.Text = m_metrics.RDSMsgBits;
            m_RDSDecoding.RDSTotalBlockCount.Text  = m_metrics.RDSTotalBlockCount.ToString("F0");            

            // With no blocks received, the block error rate has no meaning, so "---" is shown.
            // Example: 0 blocks shows "---" twice; 1000 blocks with BLER 0.0123 shows "1.23E-002".
            if (m_metrics.RDSTotalBlockCount != 0) 
            {
                m_RDSDecoding.RDSBLER.Text = m_metrics.RDSBLER.ToString("E2");
                m_RDSDecoding.RDSErrBlockCount.Text = m_metrics.RDSErrBlockCount.ToString("F0");
            }
            else
            {
                m_RDSDecoding.RDSBLER.Text = "---";
                m_RDSDecoding.RDSErrBlockCount.Text = "---";
            }

            m_RDSDecoding.GroupType0_AF.Text = m_metrics.RDS_GroupType0_AF;
            m_RDSDecoding.GroupType0_AFS.Text = m_metrics.RDS_GroupType0_AFS;
            m_RDSDecoding.GroupType0_Artificial.Text = m_metrics.RDS_GroupType0_Artificial;
            m_RDSDecoding.GroupType0_Compress.Text = m_metrics.RDS_GroupType0_Compress;
            m_RDSDecoding.GroupType0_MS.Text = m_metrics.RDS_GroupType0_MS;
            m_RDSDecoding.GroupType0_PS.Text = m_metrics.RDS_GroupType0_PS;
            m_RDSDecoding.GroupType0_PTY.Text = m_metrics.RDS_GroupType0_PTY;
            m_RDSDecoding.GroupType0_TA.Text = m_metrics.RDS_GroupType0_TA;            
            m_RDSDecoding.GroupType0_Stereo.Text = m_metrics.RDS_GroupType0_Stereo;
            m_RDSDecoding.GroupType1_ECC.Text = m_metrics.RDS_GroupType1_ECC;
            m_RDSDecoding.GroupType1_LA.Text = m_metrics.RDS_GroupType1_LA;
            m_RDSDecoding.GroupType1_Langurage.Text = m_metrics.RDS_GroupType1_Langurage;
            m_RDSDecoding.GroupType2_Text.Text = m_metrics.RDS_GroupType2_Text;
            m_RDSDecoding.GroupType1_PINC.Text = m_metrics.RDS_GroupType1_PINC;
            m_RDSDecoding.GroupType4_MJD.Text = m_metrics.RDS_GroupType4_MJD;
            m_RDSDecoding.GroupType4_LTO.Text = m_metrics.RDS_GroupType4_LTO;
            m_RDSDecoding.GroupType4_UTCH.Text = m_metrics.RDS_GroupType4_UTCH;
            m_RDSDecoding.GroupType4_UTCM.Text = m_metrics.RDS_GroupType4_UTCM;

            Invalidate();
        }
        private void UpdateColors()
        {
            BackColor = m_RDSDecoding.MetricsBackColor;
        }
        private void Results_ValueChanged(object sender, EventArgs e)
        {
            // DrawResults reads the field when it runs, so the latest metrics are stored before
            // posting.
            m_metrics = m_results.Metrics;
            this.uiContext.Post(this.DrawResults, null);
        }

        private void dirtyMarker_ValueChanged(object sender, EventArgs e)
        {
            // The parameter is read inside the marshalled callback, so the marker shows the value
            // current when the callback runs.
            this.SafeBeginInvoke(() => 
            {
                var dirtyMarkerParam = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
                m_RDSDecoding.DirtyMarker.Visible = dirtyMarkerParam.Value;
                m_RDSDecoding.Invalidate(false);
            });
        }
    }


    [DesignerCategory("")]
    public class FMStereoRDSDecodingView : ResultsView
    {
        private IContainer components;
        private IDataDictionary m_data;
        private FMStereoRDSDecodingControl m_RDSDecodingControl;

        /// <summary>
        /// m_data is set before InitializeComponent because that method builds the child control
        /// from it.
        /// </summary>
        public FMStereoRDSDecodingView(IDataDictionary data)
        {
            m_data = data;
            InitializeComponent();
            // The control is registered as a window and made current, so it is the window this
            // view shows.
            AddWindow(m_RDSDecodingControl);
            this.CurrentWindow = m_RDSDecodingControl;

        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FMStereoRestultMetricsView));
            this.m_RDSDecodingControl = new FMStereoRDSDecodingControl(m_data);
            // 
            // m_RDSDecodingControl
            // 
            this.m_RDSDecodingControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_RDSDecodingControl.Location = new System.Drawing.Point(-3, -3);
            this.m_RDSDecodingControl.Name = "m_RDSDecodingControl";
            this.m_RDSDecodingControl.TabIndex = 0;
            this.m_RDSDecodingControl.Dock = DockStyle.Fill;
            // 
            // RDSDecodingControl
            // 
            this.Controls.Add(this.m_RDSDecodingControl);
            this.Name = "RDSDecodingControl";
            this.Size = new System.Drawing.Size(888, 688);
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void Activate()
        {
            base.Activate();
            // The base activation runs first, then the control subscribes to the dirty-marker
            // parameter; InActivate mirrors this order.
            m_RDSDecodingControl.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_RDSDecodingControl.ControlInactivate();
        }

    }

    [DesignerCategory("")]
    public class FMStereoRestultMetricsView : ResultsView
    {

        private IContainer components;
        private IDataDictionary m_data;
        private DemodType m_demodType;
        private FMStereoResultMetricsSummaryControl m_resultMetricsSummary;

        /// <summary>
        /// The demod type is stored before InitializeComponent, which passes it with the data
        /// dictionary to the summary control.
        /// </summary>
        public FMStereoRestultMetricsView(IDataDictionary data, DemodType demodType)
        {
            m_data = data;
            m_demodType = demodType;
            InitializeComponent();
            AddWindow(m_resultMetricsSummary);
            this.CurrentWindow = m_resultMetricsSummary;
        }

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FMStereoRestultMetricsView));
            this.m_resultMetricsSummary = new FMStereoResultMetricsSummaryControl(m_data, m_demodType);
            // 
            // m_resultMetricsSummary
            // 
            this.m_resultMetricsSummary.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_resultMetricsSummary.Location = new System.Drawing.Point(-3, -3);
            this.m_resultMetricsSummary.Name = "m_resultMetricsSummary";
            this.m_resultMetricsSummary.TabIndex = 0;
            this.m_resultMetricsSummary.Dock = DockStyle.Fill;
            // 
            // EVMResultMetricsSummaryView
            // 
            this.Controls.Add(this.m_resultMetricsSummary);
            this.Name = "EVMResultMetricsSummaryView";
            this.Size = new System.Drawing.Size(888, 688);
            this.ResumeLayout(false);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void Activate()
        {
            base.Activate();
            // Forwards activation so the summary control can attach its own handlers; InActivate
            // below detaches them.
            m_resultMetricsSummary.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_resultMetricsSummary.ControlInactivate();
        }

    }
}
