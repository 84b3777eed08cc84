/*
 * Shows the EVM trace of the QPSK EVM measurement as a time-domain graph in percent, built on
 * ErrorResultControlBase. The two-argument constructor does all setup at once: it fetches the
 * EVM-specific scale parameters and the shared DirtyMarker flag, sets event handlers, builds the
 * graph and binds m_trace to the EVM vector. The parameterless constructor instead hands
 * InitializeParameters, SetEventHandlers and GetEvmTrace to the base as delegates.
 */
using Agilent.SA.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Xsa.Presentation.DrawEngineBase;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.QpskEvm
{
    [DesignerCategory("")]
    public class EvmResultControl : ErrorResultControlBase
    {
        private IContainer components = null;

        public EvmResultControl()
        {
            Name = "EVM Result Control";
            InitializeComponent();

            // Only the methods are stored here and nothing is fetched yet, so the scale fields
            // stay unset until these delegates are invoked.
            InitParam = InitializeParameters;
            SetEvent = SetEventHandlers;
            GetTrace = GetEvmTrace;
        }

        public EvmResultControl(IEvmMeasurement parent, IEvmViewContainer display)
            : base(parent, display)
        {
            Name = "EVM Result Control";
            InitializeComponent();
            // Runs before SetEventHandlers, so the scale and marker fields are already filled when
            // the handlers are set.
            InitializeParameters();
            SetEventHandlers();

            InitializeTimeDomainGraph("EVM", YUnitType.percent);
            m_trace = m_data.SafeGet<SAListParameter<double>>("QPSK EVM EVM Vector");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion

        private void InitializeParameters()
        {
            // Each key ends in "Evm", so this graph's X and Y scale settings stay separate from
            // those of the magnitude and phase error controls.
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivEvm");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefEvm");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoEvm");

            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivEvm");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefEvm");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoEvm");

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }

        //
        // Method delegate to return desired trace
        //
        private SAListParameter<double> GetEvmTrace()
        {
            // Looks the vector up again on every call, using the same key the two-argument
            // constructor binds to m_trace.
            return m_data.SafeGet<SAListParameter<double>>("QPSK EVM EVM Vector");
        }
    }
}
