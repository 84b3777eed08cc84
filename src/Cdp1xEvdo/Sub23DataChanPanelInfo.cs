/*
 * Builds the Data channel choice panel: six one-of-N keys, one per DataPreDefine value. Each key
 * carries its value as ButtonData and writes it to the Sub23DataChan enum parameter when clicked.
 * The constructor fetches that parameter once into m_DataPreDefine, then creates and adds the keys
 * at positions 0 to 5. It then gathers all six keys into a OneOfNInfoList bound to the parameter
 * of the same name and registers that list with the panel. Sub23PredefinedActivePanelInfo names
 * this panel type as the branch target of its DataChan key, and its readback follows the value
 * written here.
 */
using System;
using System.Text;
using Keysight.SA.Data;
using System.Resources;
using System.Reflection;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// DataChan predefine shortcut
    /// </summary>
    public class Sub23DataChanPanelInfo : SoftPanelInfo
    {
        //member
        private IEnumParameter m_DataPreDefine;

        #region member variables
        // Button IDs
        protected IOneOfNSelectionSoftKeyInfo m_B4;
        protected IOneOfNSelectionSoftKeyInfo m_Q4;
        protected IOneOfNSelectionSoftKeyInfo m_Q2;
        protected IOneOfNSelectionSoftKeyInfo m_Q4Q2;
        protected IOneOfNSelectionSoftKeyInfo m_E4E2;
        protected IOneOfNSelectionSoftKeyInfo m_Off;
        
        #endregion

        #region Construction

        ResourceManager _res;
        public Sub23DataChanPanelInfo(IDataDictionary dict) : base(dict)
        {
            // Find our executing assembly, and get the file we need to retrieve strings from
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            // Fetched once and written by every click handler. The handlers set Value on it
            // directly, so the parameter must exist in the dictionary under this name.
            m_DataPreDefine = _dataDictionary.SafeGet<IEnumParameter>(ParameterNames.Sub23DataChan);
            // Initialize the panel's properties
            Name = _res.GetString("DataChan");
            Title = _res.GetString("DataChan");
            // The panel and all six keys share this help context.
            HelpContext = 28466;
            
           // B4
            m_B4 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_B4);
            m_B4.SetMultilineLabels(_res.GetString("B4"));
            m_B4.SetMultilineSupplemental(_res.GetString("W42QSupp"));
            // ButtonData holds the enum value this key stands for. It matches the value its click
            // handler writes, so change both together when editing or adding a key.
            m_B4.ButtonData = DataPreDefine.B4;
            m_B4.Click = new EventHandler(B4_Clicked);
            m_B4.HelpContext = 28466;
            m_B4.Position = 0;
            Add(m_B4);

            //Q4
            m_Q4 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_Q4);
            m_Q4.SetMultilineLabels(_res.GetString("Q4"));
            m_Q4.SetMultilineSupplemental(_res.GetString("W42Supp"));
            // The key labelled Q4 carries DataPreDefine.MAC and its handler writes MAC. The
            // predefined panel shows the readback resource Q4W42 for MAC, so these three pieces
            // stay paired.
            m_Q4.ButtonData = DataPreDefine.MAC;
            m_Q4.Click = new EventHandler(MAC_Clicked);
            m_Q4.HelpContext = 28466;
            m_Q4.Position = 1;
            Add(m_Q4);

            //Q2
            m_Q2 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_Q2);
            m_Q2.SetMultilineLabels(_res.GetString("Q2"));
            m_Q2.SetMultilineSupplemental(_res.GetString("W21Supp"));
            m_Q2.ButtonData = DataPreDefine.Q2;
            m_Q2.Click = new EventHandler(Q2_Clicked);
            m_Q2.HelpContext = 28466;
            m_Q2.Position = 2;
            Add(m_Q2);

            //Q4Q2
            m_Q4Q2 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_Q4Q2);
            m_Q4Q2.SetMultilineLabels(_res.GetString("Q4Q2"));
            m_Q4Q2.SetMultilineSupplemental(_res.GetString("W42W21Supp"));
            m_Q4Q2.ButtonData = DataPreDefine.Q4Q2;
            m_Q4Q2.Click = new EventHandler(Q4Q2_Clicked);
            m_Q4Q2.HelpContext = 28466;
            m_Q4Q2.Position = 3;
            Add(m_Q4Q2);

            //E4E2
            m_E4E2 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_E4E2);
            m_E4E2.SetMultilineLabels(_res.GetString("E4E2"));
            // Shares the supplemental resource W42W21Supp with the Q4Q2 key.
            m_E4E2.SetMultilineSupplemental(_res.GetString("W42W21Supp"));
            m_E4E2.ButtonData = DataPreDefine.E4E2;
            m_E4E2.Click = new EventHandler(E4E2_Clicked);
            m_E4E2.HelpContext = 28466;
            m_E4E2.Position = 4;
            Add(m_E4E2);

            //Off
            m_Off = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_Off);
            // The Off key uses the common Off string rather than a string from _res, and it has no
            // supplemental line.
            m_Off.SetMultilineLabels(SoftpanelResources.Off);
            m_Off.ButtonData = DataPreDefine.OFF;
            m_Off.Click = new EventHandler(Off_Clicked);
            m_Off.HelpContext = 28466;
            m_Off.Position = 5;
            Add(m_Off);
            
            // Groups all six keys into one OneOfNInfoList. Its BindParameter is looked up from
            // dict, the dictionary passed to the base constructor, by the same name used for
            // m_DataPreDefine.
            OneOfNInfoList oneOfNList = new OneOfNInfoList();
            oneOfNList.Add(m_B4);
            oneOfNList.Add(m_Q4);
            oneOfNList.Add(m_Q2);
            oneOfNList.Add(m_Q4Q2);
            oneOfNList.Add(m_E4E2);
            oneOfNList.Add(m_Off);
            oneOfNList.BindParameter = dict.SafeGet<IParameter>(ParameterNames.Sub23DataChan);
            OneOfNInfoListCollection.Add(oneOfNList);
        }

        
        #endregion

        #region Event

        /// <summary>
        /// Writes MAC, the value behind the Q4 key, then calls the base Previous(). All six
        /// handlers follow this set-then-Previous order, so the new value is already written when
        /// Previous runs.
        /// </summary>
        private void MAC_Clicked(object sender, EventArgs e)
        {
            m_DataPreDefine.Value = DataPreDefine.MAC;
            Previous();
        }

        private void B4_Clicked(object sender, EventArgs e)
        {
            m_DataPreDefine.Value = DataPreDefine.B4;
            Previous();
        }

        private void Q2_Clicked(object sender, EventArgs e)
        {
            m_DataPreDefine.Value = DataPreDefine.Q2;
            Previous();
        }

        private void Q4Q2_Clicked(object sender, EventArgs e)
        {
            m_DataPreDefine.Value = DataPreDefine.Q4Q2;
            Previous();
        }

        private void E4E2_Clicked(object sender, EventArgs e)
        {
            m_DataPreDefine.Value = DataPreDefine.E4E2;
            Previous();
        }

        /// <summary>
        /// Once AfterValueChanged reaches Sub23PredefinedActivePanelInfo, OFF appears there as the
        /// common Off string.
        /// </summary>
        private void Off_Clicked(object sender, EventArgs e)
        {
            m_DataPreDefine.Value = DataPreDefine.OFF;
            Previous();
        }
        #endregion

    }
}
