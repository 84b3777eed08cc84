/*
 * Builds a two-pane result view for the flexible capture measurement, with an RF envelope trace
 * control on top and a metrics panel below that starts hidden. The constructor takes the
 * measurement's data dictionary and RF envelope result manager and hands them to the two panes.
 * Release and update calls go only to the trace control. Moving to the next window raises
 * WindowFocusChanged after the base class has handled the move.
 */
namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	using System;
	using System.ComponentModel;
    using System.Windows.Forms;
	using Agilent.SA.Application.Controls;
	using Agilent.SA.InstInterfaces;
    using Agilent.SA.Util;

    /// <summary>
    /// Summary description for FlexCapRfEnvelopeView.
    /// </summary>
    [DesignerCategory("")]
    public class FlexCapRfEnvelopeView : DualHorzResultView
    {
        private IDataDictionary m_data;

        private System.ComponentModel.Container components = null;

        private FlexCapRfEnvelopeControl m_RfEnvelopeTraceResult = null;

        private FlexCapRfEnvelopeMetrics m_RfEnvelopeTextResult = null;

        public event EventHandler WindowFocusChanged;

        public FlexCapRfEnvelopeView(Agilent.SA.Application.IMeasurement theMeas) : base()
        {
            // theMeas must be a FlexibleCaptureMeasurement that also implements IDataContainer;
            // otherwise the IDataContainer cast throws InvalidCastException, or fimeas is null and
            // setting ResultManager below throws.
            FlexibleCaptureMeasurement fimeas = theMeas as FlexibleCaptureMeasurement;

            m_data = ((IDataContainer) theMeas).DataDictionary;

            // Sets up the inherited _topView and _bottomView panes before the result controls are
            // assigned to them.
            InitializeComponent();

            m_RfEnvelopeTraceResult = new FlexCapRfEnvelopeControl(theMeas);
            m_RfEnvelopeTraceResult.ResultManager = fimeas.RFEnvelopeResultManager;

            m_RfEnvelopeTextResult = new FlexCapRfEnvelopeMetrics(m_data);

            this.TopResult = (Control)m_RfEnvelopeTraceResult;
            this.BottomResult = (Control)m_RfEnvelopeTextResult;
            // The metrics pane is built but hidden, so at first only the trace shows.
            this.BottomVisible = false;
            // Focus starts on the trace control.
            CurrentWindow = m_RfEnvelopeTraceResult;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void ReleaseResources()
        {
            m_RfEnvelopeTraceResult.ReleaseResources();
        }

        /// <summary>
        /// Only the trace control is refreshed here; this view does not update the metrics pane.
        /// </summary>
        public void UpdateResults()
        {
            m_RfEnvelopeTraceResult.UpdateResults();
        }

        public void UpdateGraph()
        {
            m_RfEnvelopeTraceResult.UpdateGraph();
        }

        /// <summary>
        /// Update focus when pressing [F6] and notify listeners of the change.
        /// </summary>
        protected override void DoNextWindow()
        {
            base.DoNextWindow();

            // The event is raised only when a handler is subscribed, and only after the base call,
            // so listeners see the focus after it has moved.
            if (WindowFocusChanged != null)
            {
                WindowFocusChanged(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
		/// The RF envelope trace control, exposed publicly.
        /// </summary>
        public FlexCapRfEnvelopeControl RFEnvelopeControl
        {
            get { return this.m_RfEnvelopeTraceResult; }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            // Configure _topView
            this._topView.Name = "_topView";
            this._topView.Caption = "";     
            this._topView.DesiredSize = new System.Drawing.Size(120, 150);
            this._topView.Location = new System.Drawing.Point(0, 0);
            this._topView.NextWindowOrder = 1;
            this._topView.ResultName = "_topView";
            this._topView.Size = new System.Drawing.Size(750, 302);
            this._topView.TabIndex = 0;

            // Configure _bottomView
            this._bottomView.Name = "_bottomView";
            this._bottomView.Caption = "";
            this._bottomView.DesiredSize = new System.Drawing.Size(120, 150);
            this._bottomView.Location = new System.Drawing.Point(0, 0);
            this._bottomView.NextWindowOrder = 2;
            this._bottomView.ResultName = "_bottomView";
            this._bottomView.Size = new System.Drawing.Size(750, 302);
            this._bottomView.TabIndex = 1;


            // Configure self
            this.Name = "FlexCapRfEnvelopeView";
            this.ViewName = "FlexCapRfEnvelopeView";
            this.Size = new System.Drawing.Size(882, 440);
        }
        #endregion
    }
}
