/*
 * Builds the Y-scale panel opened by the composite EVM Amplitude key. It creates the four standard
 * scale softkeys, then hides every one of them.
 */
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.LteAdvCevm
{
    public class CevmAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {

        public CevmAmplitudeYScalePanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            HelpContext = 3001;           
        }

        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();           
            CreateAndInitAutoScaling();
        }

        protected override void Initialize()
        {
            // All four keys exist from CreateYScaleSoftkeyInfo, but none is shown, so the panel
            // offers no Y-scale settings.
            this.RefValue.Visible = false;
            this.ScalePerDiv.Visible = false;
            this.RefPosition.Visible = false;
            this.AutoScaling.Visible = false;
        }
    }
}
