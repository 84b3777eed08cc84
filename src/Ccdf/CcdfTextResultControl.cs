/*
 * Shows CCDF results as text by hosting one result window that fills the control. The constructor
 * builds that window in InitializeComponent, then assigns it to DefaultMetrics, so that order must
 * hold or DefaultMetrics would be null.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.Ccdf
{
    [DesignerCategory("")]
    public class CcdfTextResultControl : ResultControl
    {
        public CcdfTextResultControl(IDataDictionary data)
        {
            // Initialize the Control components
            InitializeComponent();

            // Populate the Default Metrics with the CCDF Result Window that was set up
            // using the editor
            DefaultMetrics = m_ccdfResultWindow;
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private Container components = null;
        private CcdfResultWindow m_ccdfResultWindow;


        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ccdfResultWindow = new Agilent.SA.Graph.CcdfResultWindow();
            this.SuspendLayout();
            // 
            // _border
            // 
            _border.Name = "_border";
            _border.Size = new System.Drawing.Size(251, 385);
            // 
            // m_ccdfResultWindow
            // 
            this.m_ccdfResultWindow.AvgPowDbmValue = -10.43;
            this.m_ccdfResultWindow.AvgPowPercentValue = 40.32;
            this.m_ccdfResultWindow.BackColor = System.Drawing.Color.Black;
            this.m_ccdfResultWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ccdfResultWindow.Location = new System.Drawing.Point(0, 0);
            this.m_ccdfResultWindow.Name = "m_ccdfResultWindow";
            this.m_ccdfResultWindow.OneHundredthPerValue = 1.49;
            this.m_ccdfResultWindow.OnePerValue = 5.29;
            this.m_ccdfResultWindow.OneTenThousandthPerValue = 5.29;
            this.m_ccdfResultWindow.OneTenthPerValue = 9.29;
            this.m_ccdfResultWindow.OneThousandthPerValue = 3.49;
            this.m_ccdfResultWindow.PeakAbsValue = 5.49;
            this.m_ccdfResultWindow.PeakRelValue = 2.59;
            this.m_ccdfResultWindow.Size = new System.Drawing.Size(251, 385);
            this.m_ccdfResultWindow.TabIndex = 0;
            this.m_ccdfResultWindow.TenPerValue = 4.5;
            // 
            // CcdfTextResultControl
            // 
            this.Controls.Add(this.m_ccdfResultWindow);
            this.Name = "CcdfTextResultControl";
            this.Size = new System.Drawing.Size(251, 385);
            this.Controls.SetChildIndex(this.m_ccdfResultWindow, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Returns the same window instance assigned to DefaultMetrics, so updates made through it
        /// show up in the displayed metrics.
        /// </summary>
        public CcdfResultWindow CcdfResultWindow
        {
            get { return m_ccdfResultWindow; }
        }
    }
}
