using Agilent.SA.Application;
using Agilent.SA.Measurements.DTMBEvmMeasCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// X scale soft panel without softkeys.
    /// </summary>
    public class XScalePanelInfo_empty : SoftPanelInfo
    {
        #region constructor

        /// <param name="data">reference to the _data object of the main panel's PanelInfo object.</param>
        public XScalePanelInfo_empty(IDataDictionary data)
        : this(data, null)
        {
        }

        /// <param name="data">reference to the _data object of the main panel's PanelInfo object.</param>
        /// <param name="constructorArgs">object[]</param>
        public XScalePanelInfo_empty(IDataDictionary data, object[] constructorArgs)
            : base(data)
        {
            // The first argument must be a boxed int; any other type makes the cast throw.
            if (constructorArgs != null)
            {
                int helpContext = (int)constructorArgs[0];
                // A help context of zero or less keeps the base help context.
                if(helpContext > 0)
                {
                    this.HelpContext = helpContext;
                }
            }
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Sets only the title and name, so this panel has no softkeys.
        /// </summary>
        private void InitializeComponent()
        {
            //
            // XScalePanelInfo
            //
            this.Title = "X Scale";
            this.Name = "XScalePanelInfoEmpty";
        }
    }
}
