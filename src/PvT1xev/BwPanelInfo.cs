/*
 * Builds the bandwidth soft panel for the PvT1xev measurement. The constructor looks up the
 * information-bandwidth frequency parameter and the IF filter type enum, AddKeys binds them to two
 * keys, and the bandwidth key becomes the active function. The filter type key branches to
 * FilterTypePanelInfo, which binds the same PVT_IFFilterType parameter to its choices.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.PvT1xev
{
    class BwPanelInfo :SoftPanelInfo 
    {
        IActiveFunctionSoftKeyInfo m_InfoBW_Btn; // InfoBW
        IOneOfNBranchSoftKeyInfo m_FilterType_Btn; //FilterTypeMultile_Btn

        IFrequencyParameter m_InfoBW;
        IEnumParameter m_FilterType;
        public BwPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            :base(data)
        {            
			m_InfoBW = data.SafeGet<IFrequencyParameter>("PVT_InfoBw");
			m_FilterType = data.SafeGet<IEnumParameter>("PVT_IFFilterType");

            // AddKeys must run after the lookups above because it copies m_InfoBW and m_FilterType
            // into the keys. It must also run before the next line, because m_InfoBW_Btn is null
            // until AddKeys creates it.
            AddKeys();			
			this.ActiveFunction = m_InfoBW_Btn;   
        }


        void AddKeys()
        {


            Title = SoftpanelResources.BandWidth;
            Name = this.ToString();

            //InfoBw_btn
            m_InfoBW_Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_InfoBW_Btn);
            m_InfoBW_Btn.Name = SoftpanelResources.InfoBw;
            m_InfoBW_Btn.SetMultilineLabels(SoftpanelResources.InfoBw);
            m_InfoBW_Btn.SelectedDataParameter = m_InfoBW;
            m_InfoBW_Btn.Position = 0;
            Add(m_InfoBW_Btn);

            //FilterTypeMultile_Btn
            m_FilterType_Btn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_FilterType_Btn);
            m_FilterType_Btn.Name = SoftpanelResources.FilterType;
            m_FilterType_Btn.SetMultilineLabels(SoftpanelResources.FilterType);
            m_FilterType_Btn.SelectedEnumParameter = m_FilterType;
            m_FilterType_Btn.BranchContext = new SoftPanelActivationInfo(typeof(FilterTypePanelInfo));
            m_FilterType_Btn.Position = 4;
            Add(m_FilterType_Btn);

            HelpContext = 28799;
            m_InfoBW_Btn.HelpContext = 28800;
            m_FilterType_Btn.HelpContext = 28801;
        }

    }
}
