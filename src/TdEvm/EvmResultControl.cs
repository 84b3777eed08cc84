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
    /// This control is used to display the Evm data in td-scdma.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class EvmResultControl : ErrorResultControlBase
    {
        private System.ComponentModel.IContainer components = null;     //This is a windows form specific declaration.  The form designer adds additions to this code here.
        /// <summary>
        /// Builds one pane of the quad view. InitializeParameters runs before SetEventHandlers so
        /// the handlers are attached to the EVM scale parameters and not to null fields.
        /// </summary>
        public EvmResultControl(IEvmMeasurement parent, IEvmViewContainer display, TdEvmQuadView view)
        : base(parent, display, view)
        {
            Name = "EVM Result Control";
            InitializeComponent();
            InitializeParameters();
            SetEventHandlers();
            InitializeTimeDomainGraph("EVM", Agilent.SA.Types.YUnitType.PercentRmsEvm);

            // Holds the EVM vector as the initial trace. GetTrace below looks the same data up
            // again by its literal name.
            m_trace = m_data.SafeGet<SAListParameter<double>>(Parameters.EvmVector);

            // These delegates are handed to the base class so it can look up the parameters,
            // rewire handlers and fetch the trace again later without knowing which error type
            // this pane shows.
            InitParam = InitializeParameters;
            SetEvent = SetEventHandlers;
            GetTrace = GetEvmTrace;

            // The graph must already exist here, because InitializeTimeDomainGraph above creates
            // the trace being labelled.
            EvmTimeDomainGraph.Traces[0].Label.Name = CCDTdsParameters.EVM;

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
            // Every key ends in "Evm" so this pane's scale settings stay apart from the Mag and
            // Phase panes that share the base class.
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivEvm");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefEvm");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");
        }

        private SAListParameter<double> GetEvmTrace()
        {
            return m_data.SafeGet<SAListParameter<double>>("EVM Vector");
        }
    }    

}
