/*
 * Builds a four-key soft panel for picking a PAL-M channel table (STD, AIR, HRC, IRC), bound as a
 * one-of-N group to the "DVB Pal-M Table" parameter. Labels and the title come from the resources
 * of DVBChannelTablePanelInfo. The help context is chosen from the name of the data dictionary's
 * parent.
 */
using System.Resources;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Serialize;
using Agilent.SA.Types ;

namespace Agilent.SA.Measurements
{
    public class PALMPanelInfo : SoftPanelInfo
    {
        IEnumParameter m_ChannelTable;
        ResourceManager m_res;
        string m_dtvStd;
        IOneOfNSelectionSoftKeyInfo _PALMSTD;
        IOneOfNSelectionSoftKeyInfo _PALMAIR;
        IOneOfNSelectionSoftKeyInfo _PALMHRC;
        IOneOfNSelectionSoftKeyInfo _PALMIRC;

        public PALMPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// m_res and m_dtvStd are set before InitializeComponent and AddHelpMapID, which read them.
        /// </summary>
        public PALMPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            m_ChannelTable = _dataDictionary["DVB Channel Table"] as IEnumParameter;
            m_res = new ResourceManager(typeof(DVBChannelTablePanelInfo));
            m_dtvStd = ((ISaveRecallable)dic.Parent).Name;

            InitializeComponent();
            AddHelpMapID();
        }

        private void InitializeComponent()
        {
            _PALMSTD = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_PALMSTD);
            _PALMAIR = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_PALMAIR);
            _PALMHRC = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_PALMHRC);
            _PALMIRC = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_PALMIRC);

            (_PALMSTD as IImmediateActionSoftKeyInfo).ButtonStyle = ImmediateActionStyle.Standard;
            (_PALMSTD as IImmediateActionSoftKeyInfo).LabelText1 = m_res.GetString("PALMSTDLabelText1");
            (_PALMSTD as IOneOfNSelectionInfo).ButtonData = DVBCommonStateFactory.enumPALMTable.STD;
            (_PALMSTD as IBranchInfo).BranchContext = SoftPanelInfo.ReturnToPrevious;
            (_PALMSTD as ISoftKeyInfo).Position = 0;
           
            (_PALMAIR as IImmediateActionSoftKeyInfo).ButtonStyle = ImmediateActionStyle.Standard;
            (_PALMAIR as IImmediateActionSoftKeyInfo).LabelText1 = m_res.GetString("PALMAIRLabelText1");
            (_PALMAIR as IOneOfNSelectionInfo).ButtonData = DVBCommonStateFactory.enumPALMTable.AIR;
            (_PALMAIR as IBranchInfo).BranchContext = SoftPanelInfo.ReturnToPrevious;
            (_PALMAIR as ISoftKeyInfo).Position = 1;
          
            (_PALMHRC as IImmediateActionSoftKeyInfo).ButtonStyle = ImmediateActionStyle.Standard;
            (_PALMHRC as IImmediateActionSoftKeyInfo).LabelText1 = m_res.GetString("PALMHRCLabelText1");
            (_PALMHRC as IOneOfNSelectionInfo).ButtonData = DVBCommonStateFactory.enumPALMTable.HRC;
            (_PALMHRC as IBranchInfo).BranchContext = SoftPanelInfo.ReturnToPrevious;
            (_PALMHRC as ISoftKeyInfo).Position = 2;
          
            (_PALMIRC as IImmediateActionSoftKeyInfo).ButtonStyle = ImmediateActionStyle.Standard;
            (_PALMIRC as IImmediateActionSoftKeyInfo).LabelText1 = m_res.GetString("PALMIRCLabelText1");
            (_PALMIRC as IOneOfNSelectionInfo).ButtonData = DVBCommonStateFactory.enumPALMTable.IRC;
            (_PALMIRC as IBranchInfo).BranchContext = SoftPanelInfo.ReturnToPrevious;
            (_PALMIRC as ISoftKeyInfo).Position = 3;

            OneOfNInfoList lbxList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { 
            	_PALMSTD, 
            	_PALMAIR, 
            	_PALMHRC, 
            	_PALMIRC});
            
            lbxList.BindParameter = _dataDictionary["DVB Pal-M Table"] as IParameter; 
            OneOfNInfoListCollection.Add(lbxList);

            Add(_PALMSTD);
            Add(_PALMAIR);
            Add(_PALMHRC);
            Add(_PALMIRC);

            Title = m_res.GetString("ChannelTableTitle");                               
        }
        
        /// <summary>
        /// Maps the parent's name to a help context; any name not listed leaves HelpContext as it
        /// was.
        /// </summary>
        private void AddHelpMapID()
        {
            // add help
            switch (m_dtvStd)
            {
                case "DigitalVideo":
                    HelpContext = 31081;
                    break;
                case "DTMB":
                    HelpContext = 30876;
                    break;
                case "ISDB-T":
                    HelpContext = 40284;
                    break;
                case "CMMB":
                    HelpContext = 40071;
                    break;
                case "DigitalCATV":
                    HelpContext = 41917;
                    break;
                default:
                    break;
            }
        }
    }
}
