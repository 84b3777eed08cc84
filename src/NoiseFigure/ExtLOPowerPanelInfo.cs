/*
 * Builds a soft panel holding a single numeric active-function key for the external LO power. The
 * constructor first creates and configures the key, which is bound to the LO power double
 * parameter taken from the data dictionary. It then names and titles the panel and sets its help
 * context.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class ExtLOPowerPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo ExtLOPowerKey;

        public ExtLOPowerPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitExtLOPowerKey();

            this.Name = "ExtLOPowerPanel";
            this.Title = ResourceCatalog.SoftpanelResources.LOPowerTitle;
            // Making the key the panel's active function only works after InitExtLOPowerKey has
            // run; before that call the field is still unset.
            this.ActiveFunction = this.ExtLOPowerKey;
            this.HelpContext = Agilent.SA.Types.HelpContexts.NFExtLOPower;            

        }

        private void InitExtLOPowerKey()
        {
            ExtLOPowerKey = SoftKeyInfoFactory.CreateInstance(ExtLOPowerKey);

            this.ExtLOPowerKey.Name = "ExtLOPowerKey";
            this.ExtLOPowerKey.ButtonStyle = ActiveFunctionStyle.Numeric;
            this.ExtLOPowerKey.Position = 0;
            this.ExtLOPowerKey.SetMultilineLabels(ResourceCatalog.SoftpanelResources.LOPower);
            this.ExtLOPowerKey.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.LOPower);
            this.ExtLOPowerKey.HelpContext = HelpContexts.NFExtLOPower;            
            this.Add(this.ExtLOPowerKey);
        }
    }
}
