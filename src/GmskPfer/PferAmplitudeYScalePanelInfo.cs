/*
 * Customizes the shared amplitude Y-scale panel for PFER. It creates the reference value, scale
 * per division, reference position and auto-scaling keys in that order, and rebinds the reference
 * position key to the "YScaleRefPos_Phase Error" enum after the base has set it up. On Initialize
 * it hands itself to the PferViewContainer passed as the first constructor argument, through
 * DoHKEYAmplitude, and then assigns help contexts.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.GmskPfer
{
    public class PferAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        public PferAmplitudeYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        { }
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }
        protected override void CreateAndInitRefPos()
        {
            base.CreateAndInitRefPos();

            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("YScaleRefPos_Phase Error");
        }
        /// <summary>
        /// ConstructorArgs must be an object array whose first element is a PferViewContainer;
        /// otherwise the casts throw.
        /// </summary>
        protected override void Initialize()
        {
            ((PferViewContainer)((object[])ConstructorArgs)[0]).DoHKEYAmplitude(this);
            this.HelpContext = 3001;
            this.RefValue.HelpContext = 14506;
            this.ScalePerDiv.HelpContext = 14509;
            this.RefPosition.HelpContext = 14511;
            this.AutoScaling.HelpContext = 14513;
        }
    }
}
