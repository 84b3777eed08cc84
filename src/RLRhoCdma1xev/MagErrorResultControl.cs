/*
 * Builds the magnitude-error panel of the quad view, following the same steps as the EVM panel.
 * The shared dictionary is stored, the scale parameters keyed with the Mag suffix and the
 * measurement offset are bound, a percent time-domain graph titled Mag Error is created through
 * the base class, and the RLRHO_MAG_ERR list becomes the trace.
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
    public class MagErrorResultControl : ErrorResultControlBase
    {
        #region Member variables

        IDataDictionary _data;

        #endregion

        #region Constructor and Initializers
        public MagErrorResultControl(IDataDictionary data)
            : base(data)
        {
            _data = data;

            this.Name = "Mag Error Result Control";
            InitializeParameters();
            // Percent is the y unit here too. Only the title, the keys and the trace list set this
            // panel apart from the EVM panel.
            base.InitializeTimeDomainGraph("Mag Error", YUnitType.Percent);
            m_trace = _data.SafeGet<IListParameter>("RLRHO_MAG_ERR");

        }

        private void InitializeParameters()
        {
            m_xScaleDiv = _data.SafeGet<IDoubleParameter>("XScaleDivMag");
            m_xScaleRef = _data.SafeGet<IDoubleParameter>("XScaleRefMag");
            m_xScaleRefPos = _data.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xScaleAuto = _data.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_yScaleDiv = _data.SafeGet<IDoubleParameter>("YScaleDivMag");
            m_yScaleRef = _data.SafeGet<IDoubleParameter>("YScaleRefMag");
            m_yScaleRefPos = _data.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleAuto = _data.SafeGet<IBooleanParameter>("YScaleAutoMag");

            // This is the same offset key bound by every panel, so all three graphs read one
            // shared measurement offset.
            m_measOffset = _data.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");

        }

        #endregion
    }
}
