/*
 * Builds a three-key one-of-N panel that selects the RF, LO or IF frequency list through the
 * SelectedFreqList enum parameter. The constructor first creates and adds the keys, then groups
 * them in a list bound to that parameter, and then gives each key the enum value it stands for.
 * Each key's BranchContext sends the user back to the previous panel after a choice, so the panel
 * acts as a pick-one menu.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Keysight.SA.Measurements.NoiseFigure;

namespace Agilent.SA.Measurements.NoiseFigure
{
    class SelectedFreqListPanelInfo : SoftPanelInfo
    {
        #region Initialization
        
        public SelectedFreqListPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // The key fields are null until CreateSoftKeys runs, so it must come before the list
            // is built from them. Otherwise the list would hold null entries.
            CreateSoftKeys();

            OneOfNInfoList freqList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_RFKey, m_LOKey, m_IFKey });
            // The enum parameter is cast to IParameter, which is the type BindParameter is
            // assigned from here.
            freqList.BindParameter =
                (IParameter)_dataDictionary
                .SafeGet<IEnumParameter>(NameStrings.SelectedFreqList);
            // The ButtonData values are set after the list is registered. Each one maps a key to
            // its SelectedFreqList member: RF to SelectedRFList, LO to SelectedLOList, IF to
            // SelectedIFList.
            OneOfNInfoListCollection.Add(freqList);
            ((IOneOfNSelectionInfo)m_RFKey).ButtonData = 
                  NoiseFigureEnums.SelectedFreqList.SelectedRFList;
            ((IOneOfNSelectionInfo)m_LOKey).ButtonData = 
                  NoiseFigureEnums.SelectedFreqList.SelectedLOList;
            ((IOneOfNSelectionInfo)m_IFKey).ButtonData = 
                  NoiseFigureEnums.SelectedFreqList.SelectedIFList;
            Title = SoftpanelResources.SelectedFreqListTitle;
        }

        private void CreateSoftKeys()
        {
            // The field is still null here, so its declared type tells the factory which kind of
            // key to create.
            m_RFKey = SoftKeyInfoFactory.CreateInstance(m_RFKey);
            m_RFKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_RFKey.Enabled = true;
            m_RFKey.KeyState = SoftKeyStates.Default;
            m_RFKey.SetMultilineLabels(SoftpanelResources.SelectedRFList);
            m_RFKey.Name = "m_RFKey";
            // Positions 0, 1 and 2 follow the same RF, LO, IF order as the list array in the
            // constructor.
            m_RFKey.Position = 0;
            m_RFKey.UserEnabled = false;
            // ReturnToPrevious makes the key close this panel once it is chosen. The LO and IF
            // keys below are set up the same way.
            m_RFKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RFKey.Visible = true;
            m_RFKey.HelpContext = 28050;

            m_LOKey = SoftKeyInfoFactory.CreateInstance(m_LOKey);
            m_LOKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_LOKey.Enabled = true;
            m_LOKey.KeyState = SoftKeyStates.Default;
            m_LOKey.SetMultilineLabels(SoftpanelResources.SelectedLOList);
            m_LOKey.Name = "m_LOKey";
            m_LOKey.Position = 1;
            m_LOKey.UserEnabled = false;
            m_LOKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_LOKey.Visible = true;
            m_LOKey.HelpContext = 28051;
            
            m_IFKey = SoftKeyInfoFactory.CreateInstance(m_IFKey);
            m_IFKey.ButtonStyle = ImmediateActionStyle.Normal;
            m_IFKey.Enabled = true;
            m_IFKey.KeyState = SoftKeyStates.Default;
            m_IFKey.SetMultilineLabels(SoftpanelResources.SelectedIFList);
            m_IFKey.Name = "m_IFKey";
            m_IFKey.Position = 2;
            m_IFKey.UserEnabled = false;
            m_IFKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_IFKey.Visible = true;
            m_IFKey.HelpContext = 28052;
            // The keys are added to the panel only after all three are fully configured.
            Add(m_RFKey);
            Add(m_LOKey);
            Add(m_IFKey);
        }
        #endregion

        private IOneOfNSelectionSoftKeyInfo m_RFKey;
        private IOneOfNSelectionSoftKeyInfo m_LOKey;
        private IOneOfNSelectionSoftKeyInfo m_IFKey;
    }
}
