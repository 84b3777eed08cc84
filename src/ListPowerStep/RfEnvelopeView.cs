/*
 * Hosts the list power step RF envelope view as two stacked results, with a trace result on top
 * and a text result below. The constructor lays out both controls, makes the trace the current
 * window and initializes each control with the measurement. UpdateResults refreshes both results,
 * while ReleaseResources acts on the trace result alone.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.View;

namespace Agilent.SA.Measurements.ListPowerStep
{
    /// <summary>
    /// Summary description for RfEnvelopeView.
    /// </summary>
    [DesignerCategory("")]
    public class RfEnvelopeView : DualHorzResultView
    {
        private System.ComponentModel.Container components = null;
        private RfEnvelopeTraceResult m_RfEnvelopeTraceResult;
        private RfEnvelopeTextResult m_RfEnvelopeTextResult;
        private IDataDictionary m_data;

        public RfEnvelopeView(IMeasurement theMeas)
        {
            ViewName = "LPS_RfEnvelopeView";
            // The measurement must also implement IDataContainer, or this cast throws
            // InvalidCastException.
            m_data = ((IDataContainer)theMeas).DataDictionary;
            // This creates the two result controls, so it must run before they are placed in the
            // top and bottom slots and initialized.
            InitializeComponent();
            TopResult = m_RfEnvelopeTraceResult;
            BottomResult = m_RfEnvelopeTextResult;
            // The trace result starts as the current window.
            CurrentWindow = m_RfEnvelopeTraceResult;
            m_RfEnvelopeTraceResult.Initialize(theMeas);
            m_RfEnvelopeTextResult.Initialize(theMeas);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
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
            this.m_RfEnvelopeTraceResult = new Agilent.SA.Measurements.ListPowerStep.RfEnvelopeTraceResult();
            this.m_RfEnvelopeTextResult = new Agilent.SA.Measurements.ListPowerStep.RfEnvelopeTextResult();
            // 
            // m_RfEnvelopeTraceResult
            // 
            this.m_RfEnvelopeTraceResult.Caption = "";
            this.m_RfEnvelopeTraceResult.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_RfEnvelopeTraceResult.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTraceResult.Name = "LPS_RfEnvelopeControl";
            this.m_RfEnvelopeTraceResult.NextWindowOrder = 1;
            this.m_RfEnvelopeTraceResult.ResultName = "LPS_RfEnvelopeControl";
            this.m_RfEnvelopeTraceResult.Size = new System.Drawing.Size(750, 302);
            this.m_RfEnvelopeTraceResult.TabIndex = 0;
            // 
            // m_RfEnvelopeTextResult
            // 
            this.m_RfEnvelopeTextResult.Caption = "";
            this.m_RfEnvelopeTextResult.DesiredSize = new System.Drawing.Size(120, 150);
            this.m_RfEnvelopeTextResult.Location = new System.Drawing.Point(0, 0);
            this.m_RfEnvelopeTextResult.Name = "LPS_RfEnvelopeTextControl";
            this.m_RfEnvelopeTextResult.NextWindowOrder = 2;
            this.m_RfEnvelopeTextResult.ResultName = "LPS_RfEnvelopeTextControl";
            this.m_RfEnvelopeTextResult.Size = new System.Drawing.Size(750, 302);
            this.m_RfEnvelopeTextResult.TabIndex = 1;
            // 
            // RfEnvelopeView
            // 
            this.BottomResult = this.m_RfEnvelopeTextResult;
            this.Name = "LPS_RfEnvelopeView";
            this.Size = new System.Drawing.Size(882, 440);
            this.TopResult = this.m_RfEnvelopeTraceResult;
            this.BottomResult = this.m_RfEnvelopeTextResult;

        }
        #endregion


        public void UpdateResults()
        {
            m_RfEnvelopeTraceResult.UpdateResults();
            m_RfEnvelopeTextResult.UpdateResults();
        }

        public void ReleaseResources()
        {
            // Only the trace result is released here; the text result is left as it is.
            m_RfEnvelopeTraceResult.ReleaseResources();
        }

        public void PrepareResources()
        {
        }
    }
}
