/*
 * A Y-scale soft panel with no keys: it sets only a title, a name and, optionally, a help context
 * from the first constructor argument.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.ResourceDll;
using MeasPresentation;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    public class YScalePanelInfo_empty : SoftPanelInfo
    {

        public YScalePanelInfo_empty(IDataDictionary data)
            :this(data, null)
        {
        }

        public YScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            if (constructorArgs != null)
            {
                // The first argument is unboxed as an int; only a positive value replaces the base
                // help context.
                if ((int)constructorArgs[0] > 0)
                {
                    this.HelpContext = (int)constructorArgs[0];
                }
            }
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            // Softpanel
            this.Title = "Y Scale";

            #region misc
            this.Name = "YScalePanelInfoEmpty";
            #endregion misc
        }
    }
}
