/*
 * Shows the phase error trace of the QPSK EVM measurement as a time-domain graph in degrees. The
 * two-argument constructor fetches the Phase-suffixed scale parameters and the shared DirtyMarker
 * flag, sets event handlers, builds the graph and then binds m_trace to the phase error vector.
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
    public class PhaseErrorResultControl : ErrorResultControlBase
    {
        private IContainer components = null;

        /// <summary>
        /// Does no setup: Name, the scale fields and m_trace keep their defaults, and no delegates
        /// are handed to the base.
        /// </summary>
        public PhaseErrorResultControl()
        { }

        public PhaseErrorResultControl(IEvmMeasurement parent, IEvmViewContainer display)
            : base(parent, display)
        {
            Name = "Phase Error Result Control";
            InitializeComponent();
            InitializeParameters();
            SetEventHandlers();

            // The Y unit is degrees here, whereas the magnitude error and EVM graphs use percent.
            InitializeTimeDomainGraph("Phase Error", YUnitType.deg);
            m_trace = m_data.SafeGet<SAListParameter<double>>("QPSK EVM Phase Error Vector");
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
            // Keys end in "Phase", keeping this graph's X and Y scales apart from the EVM and
            // magnitude error graphs.
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoPhase");

            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoPhase");

            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }
    }
}
