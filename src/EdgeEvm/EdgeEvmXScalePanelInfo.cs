/*
 * X-axis scale soft key panel for the EdgeEvm view. Initialize hands the panel to the owning
 * EdgeEvmViewContainer when ConstructorArgs[0] is one, then sets help contexts on the panel and on
 * its four inherited keys.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.EdgeEvm
{
    public class EdgeEvmXScalePanelInfo : XScalePanelInfo
    {
        #region Constructor
        public EdgeEvmXScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        { }
        #endregion

        protected override void Initialize()
        {
            EdgeEvmViewContainer view = ConstructorArgs[0] as EdgeEvmViewContainer;
            if (view != null)
                view.UpdateXScaleContext(this);

            HelpContext = 10514;
            RefValue.HelpContext = 10500;
            ScalePerDiv.HelpContext = 10501;
            RefPosition.HelpContext = 10502;
            AutoScaling.HelpContext = 10503;
        }
    }
}
