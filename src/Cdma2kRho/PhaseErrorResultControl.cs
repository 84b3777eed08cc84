/*
 * Displays the phase error trace in the time-domain graph it inherits from ErrorResultControlBase.
 * The constructor ties the inherited scale fields to parameters whose keys end in Phase and the
 * trace to the "Phase Error Vector" list. OnResultsUpdated moves that list into the graph's first
 * trace and erase-refreshes the graph. OnRefresh redraws the graph for trace refresh requests and
 * then raises TraceRefreshed. IQErrorView creates this control with a phase Y unit and calls
 * OnResultsUpdated ahead of OnRefresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Xsa.Presentation.MainModel.Display;
using Xsa.Presentation.DrawEngineBase;
using Agilent.SA.Application.Controls;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Measurements;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DisplayCtrlSupport;



namespace Agilent.SA.Measurements.Cdma2kRho
{
    /// <summary>
    /// Summary description for PhaseErrorResultControl.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PhaseErrorResultControl : ErrorResultControlBase
    {
        private System.ComponentModel.IContainer components = null;


        #region Event Handlers

        /// <summary>
        /// Raised at the end of a "TraceResults" refresh only, with this control as sender.
        /// </summary>
        public event EventHandler TraceRefreshed;

        #endregion

        public PhaseErrorResultControl(IMeasurement parent, RhoCdma2kViewContainer display)
            : base(parent, display)
        {
            Name = "EVM Result Control";

            InitializeComponent();

            InitializeParameters();
            // SetEventHandlers comes from the base and runs once the Phase scale parameters are
            // assigned; m_trace is looked up last, and OnResultsUpdated needs it set.
            SetEventHandlers();

            m_trace = m_data.SafeGet<SAListParameter<float>>("Phase Error Vector");
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // On a finalizer-style call with disposing false, only the base class cleans up.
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        
        private void InitializeParameters()
        {
            // Keys ending in Phase give this control its own scale parameters, separate from the
            // EVM and magnitude controls.
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");

            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
        }


        #region IResultControl Members


        public override void OnResultsUpdated()
        {
            TraceUpdate(m_trace.Value);
        }

        #endregion



        private void TraceUpdate(SAListValue<float> rawTrace)
        {
            // Only a null value skips the trace update; the erase refresh after the block runs
            // either way.
            if (rawTrace is SAListValue<float>)
            {
                // All points are written to trace 0 and both count arguments equal the list
                // length, so a 300-point vector passes 300 and 300; the trace is then shown in
                // yellow.
                EvmTimeDomainGraph.Traces[0].Update(0, 1, rawTrace as SAListValue<float>, rawTrace.Length, rawTrace.Length);
                EvmTimeDomainGraph.Traces[0].NormalColor = Color.Yellow;
                EvmTimeDomainGraph.Traces[0].On = true;
            }

            EvmTimeDomainGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Erase);
        }

        public void OnRefresh(object sender, EventArgs e)
        {
            // Throws InvalidCastException if the argument is any other EventArgs type.
            RefreshEventArgs args = (RefreshEventArgs)e;
            switch (args.RefreshType)
            {
                // The full refresh runs before the erase refresh, and subscribers are told only
                // after both; other refresh types do nothing.
                case "TraceResults":
                    EvmTimeDomainGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.All);
                    EvmTimeDomainGraph.Refresh((Xsa.Presentation.DrawEngineBase.RefreshType)Agilent.SA.Graph.DrawEngine.RefreshType.Erase);

                    if (TraceRefreshed != null)
                        TraceRefreshed(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
        }

        public override void ReleaseResources()
        {
            base.ReleaseResources();
        }

    }
}
