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
    /// This control is used to display the Magnitude Error data in td-scdma.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MagErrorResultControl : ErrorResultControlBase
    {
        private System.ComponentModel.IContainer components = null;     //This is a windows form specific declaration.  The form designer adds additions to this code here.

        /// <summary>
        /// Same setup order as the EVM pane. Parameters come before handlers, and the graph comes
        /// before the trace label is set.
        /// </summary>
        public MagErrorResultControl(IEvmMeasurement parent, IEvmViewContainer display, TdEvmQuadView view)
            : base(parent, display, view)
        {
            Name = "Mag Error Result Control";
            InitializeComponent();
            InitializeParameters();
            SetEventHandlers();
            
            // Magnitude error is plotted with the same percent unit as EVM, unlike phase error,
            // which uses degrees.
            InitializeTimeDomainGraph("Mag Error", Agilent.SA.Types.YUnitType.PercentRmsEvm);

            m_trace = m_data.SafeGet<SAListParameter<double>>(Parameters.MagErrorVector);

            // Stored for the base class, which calls them again to refresh parameters, handlers
            // and trace data.
            InitParam = InitializeParameters;
            SetEvent = SetEventHandlers;
            GetTrace = GetEvmTrace;

            // Relies on the graph created above having at least one trace.
            EvmTimeDomainGraph.Traces[0].Label.Name = CCDTdsParameters.MAGNITUDE_ERROR;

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

        /// <summary>
        /// Initialize custom parameters
        /// </summary>
        private void InitializeParameters()
        {
            // The "Mag" suffix keeps this pane's axis scale separate from the EVM and Phase panes.
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivMag");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefMag");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");
        }

        /// <summary>
        /// Named GetEvmTrace like its siblings, but it fetches the magnitude error vector.
        /// </summary>
        private SAListParameter<double> GetEvmTrace()
        {
            return m_data.SafeGet<SAListParameter<double>>("Mag Error Vector");
        }
    }    

}
