/*
 * Builds the soft-key panels for choosing a channel table variant: one panel each for NTSC-M,
 * PAL-B/G, PAL-D/K and PAL-I. Each class's constructor looks up the shared "DVB Channel Table"
 * entry and opens a ResourceManager over DVBChannelTablePanelInfo's resources. It then takes the
 * standard name from the data dictionary's parent, calls InitializeComponent and finally calls
 * AddHelpMapID. InitializeComponent creates the keys, groups them in a OneOfNInfoList bound to
 * that panel's own table parameter, and sets the title. AddHelpMapID picks a help id from the
 * standard name, so the constructor must set m_dtvStd before calling it, and must set m_res before
 * InitializeComponent reads labels.
 */
using System.Text;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Serialize;
using System.Resources;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// NTSC-M panel with four mutually exclusive keys at positions 0 to 3, bound to the "DVB NTSC-M
    /// Table" parameter.
    /// </summary>
    public class NTSCMPanelInfo : SoftPanelInfo
    {

        /// <summary>
        /// private variables
        /// </summary>
        private IEnumParameter m_ChannelTable;
        /// <summary>
        /// Built on the DVBChannelTablePanelInfo type, so every label and the title come from that
        /// type's resources rather than from resources named after this class.
        /// </summary>
        private ResourceManager m_res;
        /// <summary>
        /// Name of the dictionary's parent, matched in AddHelpMapID against names such as "DTMB".
        /// </summary>
        private string m_dtvStd;
        private IOneOfNSelectionSoftKeyInfo _NTSCMSTD;
        private IOneOfNSelectionSoftKeyInfo _NTSCMAIR;
        private IOneOfNSelectionSoftKeyInfo _NTSCMHRC;
        private IOneOfNSelectionSoftKeyInfo _NTSCMIRC;

        /// <summary>
        /// NTSCMPanelInfo constructor
        /// </summary>
        /// <param name="dic">IDataDictionary interface</param>
        public NTSCMPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// NTSCMPanelInfo constructor
        /// </summary>
        /// <param name="dic">IDataDictionary interface</param>
        /// <param name="args">Additional parameters<...></param>
        /// <remarks>Additional parameters<...></remarks>
        public NTSCMPanelInfo(IDataDictionary dic, object[] args)
        : base(dic, args)
        {
            // The 'as' cast yields null instead of throwing when the entry is not an
            // IEnumParameter.
            m_ChannelTable = _dataDictionary["DVB Channel Table"] as IEnumParameter;
            //Note:the resx file are all in the MeasPresenation project
            //Note:so all the related array string of channel table should be get
            //Note:from the MeasPresenation project,this cause some problems!!
            m_res = new ResourceManager(typeof(DVBChannelTablePanelInfo));
            // A direct cast, so a parent that is not ISaveRecallable throws InvalidCastException,
            // and a null parent fails when Name is read.
            m_dtvStd = ((ISaveRecallable)dic.Parent).Name;
            // InitializeComponent reads m_res and AddHelpMapID reads m_dtvStd, so both fields are
            // set before these calls.
            InitializeComponent();
            AddHelpMapID();
        }

        #region InitializeComponent
        /// <summary>
        /// Gives each key a style, a resource label, an enumNTSCMTable value as ButtonData,
        /// ReturnToPrevious as its branch and a position. The keys go into one OneOfNInfoList in
        /// the same order as their positions 0 to 3, and the panel adds them in that order too.
        /// </summary>
        private void InitializeComponent()
        {
            _NTSCMSTD = SoftKeyInfoFactory.CreateInstance(_NTSCMSTD);
            _NTSCMAIR = SoftKeyInfoFactory.CreateInstance(_NTSCMAIR);
            _NTSCMHRC = SoftKeyInfoFactory.CreateInstance(_NTSCMHRC);
            _NTSCMIRC = SoftKeyInfoFactory.CreateInstance(_NTSCMIRC);

            ((IImmediateActionSoftKeyInfo)_NTSCMSTD).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_NTSCMSTD).LabelText1 = m_res.GetString("NTSCMSTDLabelText1");
            ((IOneOfNSelectionInfo)_NTSCMSTD).ButtonData = DVBCommonStateFactory.enumNTSCMTable.DVBChannel_Std;
            ((IBranchInfo)_NTSCMSTD).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_NTSCMSTD).Position = 0;

            ((IImmediateActionSoftKeyInfo)_NTSCMAIR).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_NTSCMAIR).LabelText1 = m_res.GetString("NTSCMAIRLabelText1");
            ((IOneOfNSelectionInfo)_NTSCMAIR).ButtonData = DVBCommonStateFactory.enumNTSCMTable.DVBChannel_Air;
            ((IBranchInfo)_NTSCMAIR).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_NTSCMAIR).Position = 1;

            ((IImmediateActionSoftKeyInfo)_NTSCMHRC).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_NTSCMHRC).LabelText1 = m_res.GetString("NTSCMHRCLabelText1");
            ((IOneOfNSelectionInfo)_NTSCMHRC).ButtonData = DVBCommonStateFactory.enumNTSCMTable.DVBChannel_Hrc;
            ((IBranchInfo)_NTSCMHRC).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_NTSCMHRC).Position = 2;

            ((IImmediateActionSoftKeyInfo)_NTSCMIRC).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_NTSCMIRC).LabelText1 = m_res.GetString("NTSCMIRCLabelText1");
            ((IOneOfNSelectionInfo)_NTSCMIRC).ButtonData = DVBCommonStateFactory.enumNTSCMTable.DVBChannel_Irc;
            ((IBranchInfo)_NTSCMIRC).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_NTSCMIRC).Position = 3;

            //==================== OneOfNInfoList preparation
            //--- verticalOneOfNInfoList
            OneOfNInfoList verticalOneOfNInfoList = new OneOfNInfoList(
                _NTSCMSTD,
                _NTSCMAIR,
                _NTSCMHRC,
                _NTSCMIRC
                );

            //--- Bind the data for verticalOneOfNInfoList ------
            verticalOneOfNInfoList.BindParameter = this._dataDictionary["DVB NTSC-M Table"] as IParameter;
            //--- Register it in the collection ---
            this.OneOfNInfoListCollection.Add(verticalOneOfNInfoList);

            //=== Add the SoftKeys for 1,and add others if there are
            this.Add(_NTSCMSTD);    //1
            this.Add(_NTSCMAIR);    //2
            this.Add(_NTSCMHRC);    //3
            this.Add(_NTSCMIRC);    //4

            //=== Assign the title =================
            this.Title = m_res.GetString("ChannelTableTitle");

        }
        #endregion

        #region private method
        /// <summary>
        /// Sets HelpContext from the standard name; for example, "ISDB-T" gives 40282. Any name not
        /// listed leaves HelpContext as the base class set it.
        /// </summary>
        private void AddHelpMapID()
        {
            switch (m_dtvStd)
            {
                case "DigitalVideo":
                    HelpContext = 31079;
                    break;
                case "DTMB":
                    HelpContext = 30874;
                    break;
                case "ISDB-T":
                    HelpContext = 40282;
                    break;
                case "CMMB":
                    HelpContext = 40069;
                    break;
                case "DigitalCATV":
                    HelpContext = 41914;
                    break;
            }
        }
        #endregion
    }

    /// <summary>
    /// PAL-B/G panel with six keys bound to "DVB Pal-B/G Table". Unlike the NTSC-M panel, it sets
    /// Enabled, UserEnabled and Visible on each key explicitly.
    /// </summary>
    public class PALBGPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// private variables
        /// </summary>
        private IEnumParameter m_ChannelTable;
        private ResourceManager m_res;
        private string m_dtvStd;
        private IOneOfNSelectionSoftKeyInfo _PALBGVHF;
        private IOneOfNSelectionSoftKeyInfo _PALBGUHF;
        private IOneOfNSelectionSoftKeyInfo _PALBGHRC;
        private IOneOfNSelectionSoftKeyInfo _PALBGS;
        private IOneOfNSelectionSoftKeyInfo _PALBGSCBL;
        private IOneOfNSelectionSoftKeyInfo _PALBGCENELEC;


        /// <summary>
        /// PALBGPanelInfo constructor
        /// </summary>
        /// <param name="dic">IDataDictionary interface</param>
        public PALBGPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// PALBGPanelInfo constructor
        /// </summary>
        /// <param name="dic">IDataDictionary interface</param>
        /// <param name="args">Additional parameters<...></param>
        /// <remarks>Additional parameters<...></remarks>
        public PALBGPanelInfo(IDataDictionary dic, object[] args)
        : base(dic, args)
        {
            m_ChannelTable = _dataDictionary["DVB Channel Table"] as IEnumParameter;
            //Note:the resx file are all in the MeasPresenation project
            //Note:so all the related array string of channel table should be get
            //Note:from the MeasPresenation project,this cause some problems!!
            m_res = new ResourceManager(typeof(DVBChannelTablePanelInfo));
            m_dtvStd = ((ISaveRecallable)dic.Parent).Name;
            InitializeComponent();
            AddHelpMapID();
        }

        #region InitializeComponent
        /// <summary>
        /// Keys 0 to 3 use a single label. Keys 4 and 5 use OEM_StrLableStartStop with two label
        /// lines, sharing the same first line, "PALBGTableLableText1", and differing in the second.
        /// </summary>
        private void InitializeComponent()
        {
            _PALBGVHF = SoftKeyInfoFactory.CreateInstance(_PALBGVHF);
            _PALBGUHF = SoftKeyInfoFactory.CreateInstance(_PALBGUHF);
            _PALBGHRC = SoftKeyInfoFactory.CreateInstance(_PALBGHRC);
            _PALBGS = SoftKeyInfoFactory.CreateInstance(_PALBGS);
            _PALBGSCBL = SoftKeyInfoFactory.CreateInstance(_PALBGSCBL);
            _PALBGCENELEC = SoftKeyInfoFactory.CreateInstance(_PALBGCENELEC);

            ((IImmediateActionSoftKeyInfo)_PALBGVHF).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALBGVHF).LabelText1 = m_res.GetString("PALBGVHFLabelText1");
            ((ISoftKeyInfo)_PALBGVHF).Enabled = true;
            ((ISoftKeyInfo)_PALBGVHF).UserEnabled = false;
            ((ISoftKeyInfo)_PALBGVHF).Visible = true;

            ((IOneOfNSelectionInfo)_PALBGVHF).ButtonData = DVBCommonStateFactory.enumPALBGTable.DVBChannelB3;
            ((IBranchInfo)_PALBGVHF).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALBGVHF).Position = 0;

            ((IImmediateActionSoftKeyInfo)_PALBGUHF).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALBGUHF).LabelText1 = m_res.GetString("PALBGUHFLabelText1");
            ((ISoftKeyInfo)_PALBGUHF).Enabled = true;
            ((ISoftKeyInfo)_PALBGUHF).UserEnabled = false;
            ((ISoftKeyInfo)_PALBGUHF).Visible = true;

            ((IOneOfNSelectionInfo)_PALBGUHF).ButtonData = DVBCommonStateFactory.enumPALBGTable.DVBChannelG5;
            ((IBranchInfo)_PALBGUHF).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALBGUHF).Position = 1;

            ((IImmediateActionSoftKeyInfo)_PALBGHRC).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALBGHRC).LabelText1 = m_res.GetString("PALBGHRCLabelText1");
            ((ISoftKeyInfo)_PALBGHRC).Enabled = true;
            ((ISoftKeyInfo)_PALBGHRC).UserEnabled = false;
            ((ISoftKeyInfo)_PALBGHRC).Visible = true;

            ((IOneOfNSelectionInfo)_PALBGHRC).ButtonData = DVBCommonStateFactory.enumPALBGTable.DVBChannelL;
            ((IBranchInfo)_PALBGHRC).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALBGHRC).Position = 2;

            ((IImmediateActionSoftKeyInfo)_PALBGS).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALBGS).LabelText1 = m_res.GetString("PALBGSLabelText1");
            ((ISoftKeyInfo)_PALBGS).Enabled = true;
            ((ISoftKeyInfo)_PALBGS).UserEnabled = false;
            ((ISoftKeyInfo)_PALBGS).Visible = true;

            ((IOneOfNSelectionInfo)_PALBGS).ButtonData = DVBCommonStateFactory.enumPALBGTable.DVBChannelS;
            ((IBranchInfo)_PALBGS).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALBGS).Position = 3;

            ((IImmediateActionSoftKeyInfo)_PALBGSCBL).ButtonStyle = ImmediateActionStyle.OEM_StrLableStartStop;
            ((IImmediateActionSoftKeyInfo)_PALBGSCBL).LabelText1 = m_res.GetString("PALBGTableLableText1");
            ((IImmediateActionSoftKeyInfo)_PALBGSCBL).LabelText2 = m_res.GetString("PALBGSCBLLabelText1");
            ((ISoftKeyInfo)_PALBGSCBL).Enabled = true;
            ((ISoftKeyInfo)_PALBGSCBL).UserEnabled = false;
            ((ISoftKeyInfo)_PALBGSCBL).Visible = true;

            ((IOneOfNSelectionInfo)_PALBGSCBL).ButtonData = DVBCommonStateFactory.enumPALBGTable.DVBChannelS_CBL;
            ((IBranchInfo)_PALBGSCBL).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALBGSCBL).Position = 4;

            ((IImmediateActionSoftKeyInfo)_PALBGCENELEC).ButtonStyle = ImmediateActionStyle.OEM_StrLableStartStop;
            ((IImmediateActionSoftKeyInfo)_PALBGCENELEC).LabelText1 = m_res.GetString("PALBGTableLableText1");
            ((IImmediateActionSoftKeyInfo)_PALBGCENELEC).LabelText2 = m_res.GetString("PALBGCENELECLabelText1");
            ((ISoftKeyInfo)_PALBGCENELEC).Enabled = true;
            ((ISoftKeyInfo)_PALBGCENELEC).UserEnabled = false;
            ((ISoftKeyInfo)_PALBGCENELEC).Visible = true;

            ((IOneOfNSelectionInfo)_PALBGCENELEC).ButtonData = DVBCommonStateFactory.enumPALBGTable.DVBChannelS_CENELEC;
            ((IBranchInfo)_PALBGCENELEC).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALBGCENELEC).Position = 5;

            //==================== OneOfNInfoList preparation
            //--- verticalOneOfNInfoList
            OneOfNInfoList verticalOneOfNInfoList = new OneOfNInfoList(
                _PALBGVHF,
                _PALBGUHF,
                _PALBGHRC,
                _PALBGS,
                _PALBGSCBL,
                _PALBGCENELEC
                );

            //--- Bind the data for verticalOneOfNInfoList ------
            verticalOneOfNInfoList.BindParameter = this._dataDictionary["DVB Pal-B/G Table"] as IParameter;
            //--- Register it in the collection ---
            this.OneOfNInfoListCollection.Add(verticalOneOfNInfoList);

            //=== Add the SoftKeys for 1,and add others if there are
            this.Add(_PALBGVHF);    //1
            this.Add(_PALBGUHF);    //2
            this.Add(_PALBGHRC);    //3
            this.Add(_PALBGS);     //4
            this.Add(_PALBGSCBL);     //5
            this.Add(_PALBGCENELEC);     //6

            //=== Assign the title =================
            this.Title = m_res.GetString("ChannelTableTitle");
        }
        #endregion

        #region private method
        /// <summary>
        /// Same standard names as the other panels but with PAL-B/G ids; for example, "CMMB" gives
        /// 40073. Unlisted names leave HelpContext unchanged.
        /// </summary>
        private void AddHelpMapID()
        {
            switch (m_dtvStd)
            {
                case "DigitalVideo":
                    HelpContext = 31083;
                    break;
                case "DTMB":
                    HelpContext = 30878;
                    break;
                case "ISDB-T":
                    HelpContext = 40286;
                    break;
                case "CMMB":
                    HelpContext = 40073;
                    break;
                case "DigitalCATV":
                    HelpContext = 41919;
                    break;
            }
        }
        #endregion

    }


    /// <summary>
    /// PAL-D/K panel with two keys bound to "DVB Pal-D/K Table".
    /// </summary>
    public class PALDKPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// private variables
        /// </summary>
        private IEnumParameter m_ChannelTable;
        private ResourceManager m_res;
        private string m_dtvStd;
        private IOneOfNSelectionSoftKeyInfo _PALDKDS;
        private IOneOfNSelectionSoftKeyInfo _PALDKZ;


        /// <summary>
        /// PALDKPanelInfo constructor
        /// </summary>
        /// <param name="dic">IDataDictionary interface</param>
        public PALDKPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// PALDKPanelInfo constructor
        /// </summary>
        /// <param name="dic">IDataDictionary interface</param>
        /// <param name="args">Additional parameters<...></param>
        /// <remarks>Additional parameters<...></remarks>
        public PALDKPanelInfo(IDataDictionary dic, object[] args)
        : base(dic, args)
        {
            m_ChannelTable = _dataDictionary["DVB Channel Table"] as IEnumParameter;
            //Note:the resx file are all in the MeasPresenation project
            //Note:so all the related array string of channel table should be get
            //Note:from the MeasPresenation project,this cause some problems!!
            m_res = new ResourceManager(typeof(DVBChannelTablePanelInfo));
            m_dtvStd = ((ISaveRecallable)dic.Parent).Name;
            InitializeComponent();
            AddHelpMapID();
        }

        #region InitializeComponent
        /// <summary>
        /// Builds the two keys at positions 0 and 1 with enumPALDKTable values, explicitly enabled
        /// and visible with UserEnabled false, as in the PAL-B/G panel.
        /// </summary>
        private void InitializeComponent()
        {
            _PALDKDS = SoftKeyInfoFactory.CreateInstance(_PALDKDS);
            _PALDKZ = SoftKeyInfoFactory.CreateInstance(_PALDKZ);

            ((IImmediateActionSoftKeyInfo)_PALDKDS).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALDKDS).LabelText1 = m_res.GetString("PALDKDSLabelText1");
            ((ISoftKeyInfo)_PALDKDS).Enabled = true;
            ((ISoftKeyInfo)_PALDKDS).UserEnabled = false;
            ((ISoftKeyInfo)_PALDKDS).Visible = true;

            ((IOneOfNSelectionInfo)_PALDKDS).ButtonData = DVBCommonStateFactory.enumPALDKTable.DVBChannelD;
            ((IBranchInfo)_PALDKDS).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALDKDS).Position = 0;

            ((IImmediateActionSoftKeyInfo)_PALDKZ).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALDKZ).LabelText1 = m_res.GetString("PALDKZLabelText1");
            ((ISoftKeyInfo)_PALDKZ).Enabled = true;
            ((ISoftKeyInfo)_PALDKZ).UserEnabled = false;
            ((ISoftKeyInfo)_PALDKZ).Visible = true;

            ((IOneOfNSelectionInfo)_PALDKZ).ButtonData = DVBCommonStateFactory.enumPALDKTable.DVBChannel_Z;
            ((IBranchInfo)_PALDKZ).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALDKZ).Position = 1;

            //==================== OneOfNInfoList preparation
            //--- verticalOneOfNInfoList
            OneOfNInfoList verticalOneOfNInfoList = new OneOfNInfoList(
                _PALDKDS,
                _PALDKZ
                );

            //--- Bind the data for verticalOneOfNInfoList ------
            verticalOneOfNInfoList.BindParameter = this._dataDictionary["DVB Pal-D/K Table"] as IParameter;
            //--- Register it in the collection ---
            this.OneOfNInfoListCollection.Add(verticalOneOfNInfoList);

            //=== Add the SoftKeys for 1,and add others if there are
            this.Add(_PALDKDS);    //1
            this.Add(_PALDKZ);    //2

            //=== Assign the title =================
            this.Title = m_res.GetString("ChannelTableTitle");
        }
        #endregion

        #region private method
        /// <summary>
        /// Maps the standard name to a PAL-D/K help id; for example, "DigitalCATV" gives 41920.
        /// Other names change nothing.
        /// </summary>
        private void AddHelpMapID()
        {
            switch (m_dtvStd)
            {
                case "DigitalVideo":
                    HelpContext = 31084;
                    break;
                case "DTMB":
                    HelpContext = 30879;
                    break;
                case "ISDB-T":
                    HelpContext = 40287;
                    break;
                case "CMMB":
                    HelpContext = 40074;
                    break;
                case "DigitalCATV":
                    HelpContext = 41920;
                    break;
            }
        }
        #endregion

    }

    /// <summary>
    /// PAL-I panel with three keys bound to "DVB Pal-I Table".
    /// </summary>
    public class PALIPanelInfo : SoftPanelInfo
    {

        /// <summary>
        /// private variables
        /// </summary>
        private IEnumParameter m_ChannelTable;
        private ResourceManager m_res;
        private string m_dtvStd;
        private IOneOfNSelectionSoftKeyInfo _PALIVHF;
        private IOneOfNSelectionSoftKeyInfo _PALIUHF;
        private IOneOfNSelectionSoftKeyInfo _PALIHRC;


        /// <summary>
        /// PALIPanelInfo constructor
        /// </summary>
        /// <param name="dic">IDataDictionary interface</param>
        public PALIPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
        /// PALIPanelInfo constructor
        /// </summary>
        /// <param name="dic">IDataDictionary interface</param>
        /// <param name="args">Additional parameters<...></param>
        /// <remarks>Additional parameters<...></remarks>
        public PALIPanelInfo(IDataDictionary dic, object[] args)
        : base(dic, args)
        {
            m_ChannelTable = _dataDictionary["DVB Channel Table"] as IEnumParameter;
            //Note:the resx file are all in the MeasPresenation project
            //Note:so all the related array string of channel table should be get
            //Note:from the MeasPresenation project,this cause some problems!!
            m_res = new ResourceManager(typeof(DVBChannelTablePanelInfo));
            m_dtvStd = ((ISaveRecallable)dic.Parent).Name;
            InitializeComponent();
            AddHelpMapID();
        }

        #region InitializeComponent
        /// <summary>
        /// Builds three keys at positions 0 to 2 with enumPALITable values. Like the NTSC-M panel,
        /// it leaves Enabled, UserEnabled and Visible at the values the factory gives them.
        /// </summary>
        private void InitializeComponent()
        {
            _PALIVHF = SoftKeyInfoFactory.CreateInstance(_PALIVHF);
            _PALIUHF = SoftKeyInfoFactory.CreateInstance(_PALIUHF);
            _PALIHRC = SoftKeyInfoFactory.CreateInstance(_PALIHRC);

            ((IImmediateActionSoftKeyInfo)_PALIVHF).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALIVHF).LabelText1 = m_res.GetString("PALIVHFLabelText1");

            ((IOneOfNSelectionInfo)_PALIVHF).ButtonData = DVBCommonStateFactory.enumPALITable.DVBChannelI2;
            ((IBranchInfo)_PALIVHF).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALIVHF).Position = 0;

            ((IImmediateActionSoftKeyInfo)_PALIUHF).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALIUHF).LabelText1 = m_res.GetString("PALIUHFLabelText1");

            ((IOneOfNSelectionInfo)_PALIUHF).ButtonData = DVBCommonStateFactory.enumPALITable.DVBChannelI4;
            ((IBranchInfo)_PALIUHF).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALIUHF).Position = 1;

            ((IImmediateActionSoftKeyInfo)_PALIHRC).ButtonStyle = ImmediateActionStyle.OEM_StartStop;
            ((IImmediateActionSoftKeyInfo)_PALIHRC).LabelText1 = m_res.GetString("PALIHRCLabelText1");

            ((IOneOfNSelectionInfo)_PALIHRC).ButtonData = DVBCommonStateFactory.enumPALITable.DVBChannelI23;
            ((IBranchInfo)_PALIHRC).BranchContext = ReturnToPrevious;
            ((ISoftKeyInfo)_PALIHRC).Position = 2;

            //==================== OneOfNInfoList preparation
            //--- verticalOneOfNInfoList
            OneOfNInfoList verticalOneOfNInfoList = new OneOfNInfoList(
                _PALIVHF,
                _PALIUHF,
                _PALIHRC
                );

            //--- Bind the data for verticalOneOfNInfoList ------
            verticalOneOfNInfoList.BindParameter = this._dataDictionary["DVB Pal-I Table"] as IParameter;
            //--- Register it in the collection ---
            this.OneOfNInfoListCollection.Add(verticalOneOfNInfoList);

            //=== Add the SoftKeys for 1,and add others if there are
            this.Add(_PALIVHF);    //1
            this.Add(_PALIUHF);    //2
            this.Add(_PALIHRC);    //3

            //=== Assign the title =================
            this.Title = m_res.GetString("ChannelTableTitle");

        }
        #endregion

        #region private method
        /// <summary>
        /// Maps the standard name to a PAL-I help id; for example, "DigitalVideo" gives 31082.
        /// Unlisted names keep the base HelpContext.
        /// </summary>
        private void AddHelpMapID()
        {
            switch (m_dtvStd)
            {
                case "DigitalVideo":
                    HelpContext = 31082;
                    break;
                case "DTMB":
                    HelpContext = 30877;
                    break;
                case "ISDB-T":
                    HelpContext = 40285;
                    break;
                case "CMMB":
                    HelpContext = 40072;
                    break;
                case "DigitalCATV":
                    HelpContext = 41918;
                    break;
            }
        }
        #endregion
    }

}
