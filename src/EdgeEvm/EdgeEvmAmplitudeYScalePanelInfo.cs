/*
 * Y-axis scale soft key panel for the EdgeEvm view. It registers itself with the owning
 * EdgeEvmViewContainer, sets help contexts, and builds its keys with the reference position
 * limited to the IQ top, center and bottom choices.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.EdgeEvm
{
    public class EdgeEvmAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        #region Constructor
        public EdgeEvmAmplitudeYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        { }
        #endregion

        protected override void Initialize()
        {
            // ConstructorArgs[0] is expected to be the owning container; any other object casts to
            // null, which skips the scale-context update, but the help contexts are still set.
            EdgeEvmViewContainer view = ConstructorArgs[0] as EdgeEvmViewContainer;
            if (view != null)
                view.UpdateYScaleContext(this);

            HelpContext = 10565;
            RefValue.HelpContext = 10504;
            ScalePerDiv.HelpContext = 10507;
            RefPosition.HelpContext = 10509;
            AutoScaling.HelpContext = 10510;
        }

        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos(YRefPositionIQ.Top, YRefPositionIQ.Center, YRefPositionIQ.Bottom);
            CreateAndInitAutoScaling();
        }
    }
}
