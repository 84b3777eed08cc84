/*
 * Binds the inherited amplitude Y-scale soft panel to the timing measurement's parameters and
 * builds its keys. Initialize looks up the reference level, scale per division, reference position
 * and auto-scale parameters by name with SafeGet. It attaches each one to the matching inherited
 * softkey field. CreateYScaleSoftkeyInfo creates those four keys.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.Interfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EtcTiming
{
    #region EtcAmplitudeYscalePanelInfo
    internal class EtcAmplitudeYscalePanelInfo : Agilent.SA.Measurements.AmplitudeYScalePanelInfo
    {
        public EtcAmplitudeYscalePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
        }
        protected override void Initialize()
        {
            this._refValue.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("TIM_YRefLevel_Timing");
            this._scalePerDiv.SelectedDataParameter = this._dataDictionary.SafeGet<IParameter>("TIM_YScalePerDiv_Timing");
            this._refPosition.SelectedEnumParameter = this._dataDictionary.SafeGet<IEnumParameter>("TIM_YRefPosition_Timing");
            this._autoScaling.SelectedBooleanParameter = this._dataDictionary.SafeGet<IBooleanParameter>("TIM_YAutoScale_Timing");
        }

        protected override void CreateYScaleSoftkeyInfo()
        {
            this.CreateAndInitRefValue();
            this.CreateAndInitDivValue();
            // The reference-position key is given exactly three choices: bottom, middle and top.
            this.CreateAndInitRefPos(YRefPosition.Bottom, YRefPosition.Middle, YRefPosition.Top);
            this.CreateAndInitAutoScaling();
        }
    }
    #endregion
}
