using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Measurements.TdEvm.Display.TraceModels;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.TdEvm
{
    /// <summary>
    /// This control is used to display the phase error data in td-scdma.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class PhaseErrorResultControl : ErrorResultControlBase
    {
        private System.ComponentModel.IContainer components = null;     //This is a windows form specific declaration.  The form designer adds additions to this code here.
        /// <summary>
        /// Same setup order as the other error panes. Parameters are fetched before event handlers
        /// attach to them.
        /// </summary>
        public PhaseErrorResultControl(IEvmMeasurement parent, IEvmViewContainer display, TdEvmQuadView view)
            : base(parent, display, view)
        {
            Name = "Phase Error Result Control";
            InitializeComponent();
            InitializeParameters();
            SetEventHandlers();

            // Phase error is the one pane in degrees, not percent.
            InitializeTimeDomainGraph("Phase Error", Agilent.SA.Types.YUnitType.DegreesOffset);

            m_trace = m_data.SafeGet<SAListParameter<double>>(Parameters.PhaseErrorVector);
            
            // Lets the base class refetch this pane's parameters and trace when it rebuilds its
            // bindings.
            InitParam = InitializeParameters;
            SetEvent = SetEventHandlers;
            GetTrace = GetEvmTrace;

            // Traces[0] exists only after InitializeTimeDomainGraph has run.
            EvmTimeDomainGraph.Traces[0].Label.Name = CCDTdsParameters.PHASE_ERROR;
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Initialize custom parameters
        /// </summary>
        private void InitializeParameters()
        {
            // The "Phase" suffix separates this pane's scale settings from the other panes.
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");
        }

        /// <summary>
        /// Named GetEvmTrace like its siblings, but it returns the phase error vector.
        /// </summary>
        private SAListParameter<double> GetEvmTrace()
        {
            return m_data.SafeGet<SAListParameter<double>>("Phase Error Vector");
        }
    }

}
