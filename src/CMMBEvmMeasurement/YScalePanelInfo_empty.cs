/*
 * Provides a Y Scale panel that sets only its title, its name and an optional help context, and
 * adds no softkeys.
 */
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
    public class YScalePanelInfo_empty : SoftPanelInfo
    {

        #region << Constructors >>
        /// <summary>
        /// YScalePanel Constructor
        /// </summary>
        public YScalePanelInfo_empty(IDataDictionary data)
            : this(data, null)
        {

        }
        /// <summary>
        /// YScalePanel_empty Constructor
        /// </summary>
        public YScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // constructorArgs[0]   HelpContext
            if (constructorArgs != null)
            {
                // Element 0 is read whenever the array is non-null, and only a positive value
                // becomes the help context.
                if ((int)constructorArgs[0] > 0)
                    this.HelpContext = (int)constructorArgs[0];
            }
           this.InitializeComponent();
        }



        private void InitializeComponent()
        {
            this.Title = "Y Scale";
            this.Name = "YScalePanelInfoEmpty";
        }

     
               #endregion << Constructors >>
        
    }

}
