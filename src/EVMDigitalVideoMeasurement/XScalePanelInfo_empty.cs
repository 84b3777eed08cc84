//=============================================================================
// File name: GraphPanelEmptyInfo.cs
// Description:
//	Empty implementation of the X Scale soft panel
//=============================================================================

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Panel with no soft keys; it sets only a help context, a fixed title and a name.
    /// </summary>
    public class XScalePanelInfo_empty : Agilent.SA.Application.SoftPanelInfo
    {
        public XScalePanelInfo_empty(IDataDictionary data)
            : this(data, null)
        {
        }

        /// <summary>
        /// Unlike the full X Scale panel, the first argument here is the help context as a boxed
        /// int, not a callback.
        /// </summary>
        public XScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
			:base(data)			
        {
            //Extract the arguments that were passed in
            if (constructorArgs != null)
            {
                // Values of zero or less leave HelpContext unchanged.
                if (((int)constructorArgs[0]) > 0)
                    this.HelpContext = (int)constructorArgs[0];
            }
		    // Title and Name are fixed strings, not read from resources.
		    InitializeComponent();
        }
        
        private void InitializeComponent()
        {
            this.Title = "X Scale";
			this.Name = "XScalePanelInfoEmpty";
        }
    }
}
