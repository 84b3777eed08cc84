/*
 * Builds the EVM panel of the quad view. The constructor stores the shared dictionary and binds
 * the scale and offset parameters whose keys end in Evm. It then has the base class set up a
 * time-domain graph in percent and binds the RLRHO_EVM list as the trace. The fields being filled
 * belong to ErrorResultControlBase, so the dictionary must be stored before InitializeParameters
 * reads from it.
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
    public class EvmResultControl : ErrorResultControlBase
    {
        #region Member variables

        IDataDictionary _data;

        #endregion

        #region Constructor and Initializers
        public EvmResultControl(IDataDictionary data)
            : base(data)
        {
            _data = data;

            this.Name = "EVM Result Control";
            // Runs before the base graph setup, so every scale field is already bound when
            // InitializeTimeDomainGraph is called.
            InitializeParameters();
            base.InitializeTimeDomainGraph("EVM", YUnitType.Percent);
            m_trace = _data.SafeGet<IListParameter>("RLRHO_EVM");

        }

        private void InitializeParameters()
        {
            m_xScaleDiv = _data.SafeGet<IDoubleParameter>("XScaleDivEvm");
            m_xScaleRef = _data.SafeGet<IDoubleParameter>("XScaleRefEvm");
            m_xScaleRefPos = _data.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            m_xScaleAuto = _data.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>("YScaleDivEvm");
            m_yScaleRef = _data.SafeGet<IDoubleParameter>("YScaleRefEvm");
            m_yScaleRefPos = _data.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            m_yScaleAuto = _data.SafeGet<IBooleanParameter>("YScaleAutoEvm");

            // Unlike the per-graph scale keys, this offset key is the same one used by the other
            // panels of the view.
            m_measOffset = _data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");

        }

        #endregion
    }
}
