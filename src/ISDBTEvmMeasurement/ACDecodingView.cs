/*
 * Wraps one ACDecodingResultsMetrics control as a results view and forwards lifecycle and drawing
 * calls to it. The constructor registers the control as a window and makes it the current one.
 * Activate and InActivate call the base first, then start or stop the control's dirty-marker
 * tracking, and DrawResults passes straight through.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application;
using Agilent.SA.Server;

using MeasPresCommon = Agilent.SA.MeasurementPresentationCommon;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    [System.ComponentModel.DesignerCategory("")]
    public class ACDecodingView : ResultsView
    {
        private System.ComponentModel.IContainer components;
        private ACDecodingResultsMetrics m_ACDecodingResultsMetrics;
        private IMeasurement m_ParentMeas;
        private ISDBTEvmViewContainer m_ParentDisplay;

        public ACDecodingView(IMeasurement parent, ISDBTEvmViewContainer display)
        {
            // Both fields must be set before InitializeComponent, which passes them to the
            // ACDecodingResultsMetrics constructor. A null parent there fails when it reads
            // DataDictionary.
            m_ParentMeas = parent;
            m_ParentDisplay = display;
            InitializeComponent();
            AddWindow(m_ACDecodingResultsMetrics);
            CurrentWindow = m_ACDecodingResultsMetrics;
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_ACDecodingResultsMetrics = new ACDecodingResultsMetrics(m_ParentMeas, m_ParentDisplay);
            //------------------
            // m_ACDecodingResultsMetrics
            //------------------
            this.m_ACDecodingResultsMetrics.BackColor = System.Drawing.SystemColors.ControlText;
            this.m_ACDecodingResultsMetrics.Location = new System.Drawing.Point(-3, -3);
            this.m_ACDecodingResultsMetrics.Name = "m_ACDecodingResultsMetrics";
            this.m_ACDecodingResultsMetrics.TabIndex = 0;
            this.m_ACDecodingResultsMetrics.Dock = System.Windows.Forms.DockStyle.Fill;
            //------------------
            // ACDecodingView
            //------------------
            this.Controls.Add(this.m_ACDecodingResultsMetrics);
            this.Name = "ACDecodingView";
            this.Size = new System.Drawing.Size(860, 600);           
            this.ResumeLayout(false);
        }
        #endregion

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
            // Runs after base.Activate, so the dirty marker subscribes and refreshes once the view
            // itself is active.
            m_ACDecodingResultsMetrics.ControlActivate();

        }

        protected override void InActivate()
        {
            base.InActivate();
            m_ACDecodingResultsMetrics.ControlInactivate();
        }

        public void DrawResults()
        {
            m_ACDecodingResultsMetrics.DrawResults();
        }
    }
}
