/*
 * Specializes the X-scale panel: Initialize passes the panel to the PferViewContainer given as the
 * first constructor argument, through DoHKEYSpan, and then sets help contexts on the panel and its
 * four scale keys.
 */
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.GmskPfer
{
    public class PferXScalePanelInfo : XScalePanelInfo
    {
        public PferXScalePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs) {}
        protected override void Initialize()
        {
            ((PferViewContainer)((object[])ConstructorArgs)[0]).DoHKEYSpan(this);
            this.HelpContext = 14503;
            this.RefValue.HelpContext = 14500;
            this.ScalePerDiv.HelpContext = 14502;
            this.RefPosition.HelpContext = 14504;
            this.AutoScaling.HelpContext = 14505;
        }
    }
}
