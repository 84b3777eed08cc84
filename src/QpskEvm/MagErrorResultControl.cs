/*
 * Shows the magnitude error trace of the QPSK EVM measurement as a time-domain graph in percent.
 * The two-argument constructor fetches the Mag-suffixed scale parameters and the shared
 * DirtyMarker flag, sets event handlers, builds the graph and then binds m_trace to the magnitude
 * error vector.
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
    public class MagErrorResultControl : ErrorResultControlBase
    {
        private IContainer components = null;

        /// <summary>
        /// Does no setup: Name, the scale fields and m_trace keep their defaults, and no delegates
        /// are handed to the base as the EVM control's parameterless constructor does.
        /// </summary>
        public MagErrorResultControl()
        { }

        public MagErrorResultControl(IEvmMeasurement parent, IEvmViewContainer display)
            : base(parent, display)
        {
            Name = "Mag Error Result Control";
            InitializeComponent();
            InitializeParameters();
            SetEventHandlers();

            InitializeTimeDomainGraph("Mag Error", YUnitType.percent);
            m_trace = m_data.SafeGet<SAListParameter<double>>("QPSK EVM Mag Error Vector");
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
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

        private void InitializeParameters()
        {
            // Keys end in "Mag", keeping this graph's X and Y scales apart from the EVM and phase
            // error graphs.
            m_xScaleDiv = m_data.SafeGet<IDoubleParameter>("XScaleDivMag");
            m_xScaleRef = m_data.SafeGet<IDoubleParameter>("XScaleRefMag");
            m_xScaleRefPos = m_data.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xScaleAuto = m_data.SafeGet<IBooleanParameter>("XScaleAutoMag");

            m_yScaleDiv = m_data.SafeGet<IDoubleParameter>("YScaleDivMag");
            m_yScaleRef = m_data.SafeGet<IDoubleParameter>("YScaleRefMag");
            m_yScaleRefPos = m_data.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleAuto = m_data.SafeGet<IBooleanParameter>("YScaleAutoMag");

            // DirtyMarker is one flag shared by all three error graphs and the metrics panel.
            m_dirtyMarkerFlag = m_data.SafeGet<IBooleanParameter>("DirtyMarker");
        }
    }
}
