namespace Agilent.SA.Measurements.Apd 
{
    using System.Collections.Generic;
    
	using Agilent.SA.AppCommon;
	using Agilent.SA.Application;
	using Agilent.SA.Application.ResourceCatalog;
	using Keysight.SA.Data;
	using Agilent.SA.Drawing;
	using Agilent.SA.Graph;
	using Agilent.SA.InstInterfaces;
    using System.Windows.Forms;

    /// <summary>
    /// This class defines soft panel of APD Signal List Scroll.
    /// </summary>
    public class ApdSignalListScrollPanelInfo : SignalListScrollPanelInfo
    {
        /// <summary>
        /// The constructor of the class.
        /// </summary>
        /// <param name="data">IDataDictionary</param>
        /// <param name="args"></param>
        public ApdSignalListScrollPanelInfo(IDataDictionary data, object[] args) :  base(data, args)
        {            
        }

        #region Override functions

        /// <summary>
        /// Add the help context id.
        /// </summary>
        protected override void AddHelpMapID()
        {
            // Help topics 48039 to 48043 cover this panel and its four scroll keys in order.
            this.HelpContext = 48039;
            this.m_pageUp.HelpContext = 48040;
            this.m_pageDown.HelpContext = 48041;
            this.m_scrollLeft.HelpContext = 48042;
            this.m_scrollRight.HelpContext = 48043;
        }

        #endregion       
    }
}
