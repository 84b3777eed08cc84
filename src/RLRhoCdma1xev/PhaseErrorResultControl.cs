/*
 * Builds the phase-error panel of the quad view. It stores the shared dictionary and binds the
 * scale parameters keyed with the Phase suffix, along with the common measurement offset. It then
 * asks the base class for a time-domain graph in degrees and binds the RLRHO_PHASE_ERR list as the
 * trace.
 */
using System.Windows.Forms;
using Agilent.SA.Graph;
using Agilent.SA.Application.Controls;
using Agilent.SA.Utils;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.GpsaTypes;
using Keysight.Ccl.Api.UI;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    [System.ComponentModel.DesignerCategory("")]
    public class PhaseErrorResultControl : ErrorResultControlBase
    {
        #region Member variables

        IDataDictionary _data;

        #endregion

        #region Constructor and Initializers
        public PhaseErrorResultControl(IDataDictionary data)
            : base(data)
        {
            _data = data;

            this.Name = "Phase Error Result Control";
            InitializeParameters();
            // This panel uses Degree rather than Percent, the only unit difference from the
            // magnitude-error and EVM panels.
            base.InitializeTimeDomainGraph("Phase Error", YUnitType.Degree);
            m_trace = _data.SafeGet<IListParameter>("RLRHO_PHASE_ERR");

        }

        private void InitializeParameters()
        {
            m_xScaleDiv = _data.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleRef = _data.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefPos = _data.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleAuto = _data.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleRef = _data.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefPos = _data.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleAuto = _data.SafeGet<IBooleanParameter>("YScaleAutoPhase");

            // The offset key matches the one in the other panels, so changing it here alone would
            // split the panels onto different offsets.
            m_measOffset = _data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");

        }

        #endregion
    }
}
