/*
 * Provides an X Scale soft panel with no keys, only a fixed title, a name and an optional help
 * context.
 */
using Agilent.SA.Application;
using System.Resources;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    public class XScalePanelInfo_empty : Agilent.SA.Application.SoftPanelInfo
    {
        public XScalePanelInfo_empty(Agilent.SA.InstInterfaces.IDataDictionary data)
            : this(data, (object[])null)
        {

        }

        public XScalePanelInfo_empty(Agilent.SA.InstInterfaces.IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // Set help view if given
            if (constructorArgs != null && constructorArgs.Length > 0 && (int)constructorArgs[0] > 0)
            {
                // Here element 0 is the help context itself, not a callback as in the other X
                // scale panels, and it is applied before InitializeComponent runs.
                this.HelpContext = (int)constructorArgs[0];
            }

            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            //
            // SoftPanel properties
            //
            this.Title = "X Scale";
            this.Name = "XScalePanelInfoEmpty";
        }
    }
}
