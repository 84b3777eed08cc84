/*
 * Stacks the amplitude-versus-frequency trace above the flatness metrics panel in a two-pane view.
 * AssignResultControls creates both children from the parent measurement and display. Activate,
 * InActivate and DrawResults forward to the children, the trace first. WindowFocus reports which
 * pane is selected as a SpectralFlatnessWindowTypeEnum value.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Summary description for SpectralFlatnessView.
    /// </summary>
    /// 
    [System.ComponentModel.DesignerCategory("")]
    public class SpectralFlatnessView : DualHorzResultView
    {
        private System.ComponentModel.IContainer components;
        private AmpvsFreqControl m_SpecFlatControl;
        private SpectralFlatnessResultMetrics m_SpecFlatMetrics;
        private IMeasurement m_ParentMeas;
        private DTMBEvmViewContainer m_ParentDisplay;

        /// <summary>
        /// InitializeComponent uses neither reference, so they are stored after it but before the
        /// children that need them are created.
        /// </summary>
        public SpectralFlatnessView(IMeasurement parent, DTMBEvmViewContainer display)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_ParentMeas = parent;
            m_ParentDisplay = display;

            AssignResultControls();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            // 
            // SpectralFlatnessView
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "SpectralFlatnessView";
            this.Dock = DockStyle.Fill;

            this.ResumeLayout(false);
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Base activation runs before the children subscribe to their parameters; deactivation
        /// likewise calls the base first.
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            m_SpecFlatControl.ControlActivate();
            m_SpecFlatMetrics.ControlActivate();
        }

        protected override void InActivate()
        {
            base.InActivate();
            m_SpecFlatControl.ControlInactivate();
            m_SpecFlatMetrics.ControlInactivate();
        }

        /// <summary>
        /// The trace becomes the top pane and the metrics the bottom pane, and the trace is also
        /// the zoom target.
        /// </summary>
        private void AssignResultControls()
        {
            m_SpecFlatControl = new AmpvsFreqControl(m_ParentMeas, m_ParentDisplay);
            m_SpecFlatMetrics = new SpectralFlatnessResultMetrics(m_ParentMeas, m_ParentDisplay);

            TopResult = m_SpecFlatControl;
            BottomResult = m_SpecFlatMetrics;

            // Call the base CurrentWindow property to set the zoom window.
            base.CurrentWindow = m_SpecFlatControl;
        }

        /// <summary>
        /// Always redraws both panes.
        /// </summary>
        public void DrawResults()
        {
            DrawResults(true);
        }

        /// <summary>
        /// With refresh false nothing is drawn; with true the trace is drawn before the metrics.
        /// </summary>
        public void DrawResults(bool refresh)
        {
            // Verify refresh setting and check to see if we need to query results
            if (refresh)
            {
                // Re-querry spectral flatness results.
                m_SpecFlatControl.DrawResults();
                m_SpecFlatMetrics.DrawResults();
            }
        }

        /// <summary>
        /// Focused control index , for lxi control
        /// </summary>
        public SpectralFlatnessWindowTypeEnum WindowFocus
        {
            // The cast binds to SelectedWindow before the subtraction, so the enum value is one
            // less than the base's selection number. For example, selection 1 maps to enum value
            // 0.
            get
            {
                return (SpectralFlatnessWindowTypeEnum)base.SelectedWindow - 1;
            }
        }

        /// <summary>
        /// These properties give callers direct access to the two panes.
        /// </summary>
        public AmpvsFreqControl SpecFlatControl
        {
            get
            {
                return m_SpecFlatControl;
            }
        }
        
        public SpectralFlatnessResultMetrics SpecFlatMetrics
        {
            get
            {
                return m_SpecFlatMetrics;
            }
        }
    }
}
