/*
 * Builds a soft-key panel for choosing one of seven channel tables and keeps that choice in the
 * dictionary's "DVB Channel Table" enum parameter. The constructor fetches the parameter, creates
 * and configures the keys, groups them as a one-of-N list bound to that parameter, then assigns
 * help contexts picked by the name of the dictionary's parent. Clicking a key writes its enum
 * value into the parameter, and each key also branches to its own sub-panel. Each time the panel
 * is activated, the currently selected key switches to the countdown state and shows the value of
 * that table's own parameter as its readback.
 */
using System;
using System.Resources;
using System.Text;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Serialize;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The seven key fields are shared by construction, help assignment, activation and the click
    /// handlers, so each must be built before any of the others run.
    /// </summary>
    public class DVBChannelTablePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Looked up with an `as` cast, so it is null when the dictionary entry is not an
        /// IEnumParameter; UpdateChannelTableLabel then does nothing.
        /// </summary>
        private IEnumParameter m_ChannelTable;
        private ResourceManager m_res;
        /// <summary>
        /// Name of the dictionary's parent; AddHelpMapID uses it to pick a help set, and a name
        /// matching none of its cases leaves help contexts as the base class set them.
        /// </summary>
        private string m_dtvStd;

        /// <summary>
        /// Chains to the main constructor with no extra arguments.
        /// </summary>
        public DVBChannelTablePanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public DVBChannelTablePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            // Registers OnActivated so the readback is refreshed on each activation rather than
            // only once at construction.
            _morePageAuto = false;
            this.ActiveContext = new EventHandler(OnActivated);
            m_ChannelTable = _dataDictionary["DVB Channel Table"] as IEnumParameter;
            m_res = new ResourceManager(typeof(DVBChannelTablePanelInfo));
            // The direct cast throws if the parent does not implement ISaveRecallable.
            m_dtvStd = ((ISaveRecallable)dic.Parent).Name;

            // Must precede AddHelpMapID, which sets HelpContext on the key fields that are only
            // assigned inside InitializeChannelTablePanel.
            InitializeChannelTablePanel();
            AddHelpMapID();
        }

        /// <summary>
        /// initialize page
        /// </summary>
        private void InitializeChannelTablePanel()
        {
            // create the soft keys
            _NTSC_M = SoftKeyInfoFactory.CreateInstance(_NTSC_M);
            // Each field is passed to the factory while still null and replaced by the instance it
            // returns.
            _NTSC_J = SoftKeyInfoFactory.CreateInstance(_NTSC_J);
            _NTSC_B = SoftKeyInfoFactory.CreateInstance(_NTSC_B);
            _PAL_M = SoftKeyInfoFactory.CreateInstance(_PAL_M);
            _PAL_I = SoftKeyInfoFactory.CreateInstance(_PAL_I);
            _PAL_BG = SoftKeyInfoFactory.CreateInstance(_PAL_BG);
            _PAL_DK = SoftKeyInfoFactory.CreateInstance(_PAL_DK);

            // Every key gets the same setup: two-line branch style, readback state, a resource
            // label, its enum value as ButtonData, a branch to its own sub-panel and a click
            // handler that stores that value.
            _NTSC_M.ButtonStyle = OneOfNBranchStyle.TwoLine;
            _NTSC_M.KeyState = SoftKeyStates.Readback;
            _NTSC_M.LabelText1 = m_res.GetString("NTSCMTableLableText1");
            _NTSC_M.ButtonData = DVBCommonStateFactory.enumChannelTable.NTSC_M;
            _NTSC_M.BranchContext = new SoftPanelActivationInfo(typeof (NTSCMPanelInfo));
            // The key's Name comes from the key object's own ToString.
            _NTSC_M.Name = _NTSC_M.ToString();
            _NTSC_M.UserEnabled = false;
            _NTSC_M.Click = new EventHandler(NTSC_M_Clicked);

            _NTSC_J.ButtonStyle = OneOfNBranchStyle.TwoLine;
            _NTSC_J.KeyState = SoftKeyStates.Readback;
            _NTSC_J.LabelText1 = m_res.GetString("NTSCJTableLableText1");
            _NTSC_J.BranchContext = new SoftPanelActivationInfo(typeof (NTSCJPanelInfo));
            _NTSC_J.ButtonData = DVBCommonStateFactory.enumChannelTable.NTSC_J;
            _NTSC_J.Name = _NTSC_J.ToString();
            _NTSC_J.UserEnabled = false;
            _NTSC_J.Click = new EventHandler(NTSC_J_Clicked);

            _NTSC_B.ButtonStyle = OneOfNBranchStyle.TwoLine;
            _NTSC_B.KeyState = SoftKeyStates.Readback;
            _NTSC_B.LabelText1 = m_res.GetString("NTSCBTableLableText1");
            _NTSC_B.BranchContext = new SoftPanelActivationInfo(typeof (NTSCBPanelInfo));
            _NTSC_B.ButtonData = DVBCommonStateFactory.enumChannelTable.NTSC_B;
            _NTSC_B.Name = _NTSC_B.ToString();
            _NTSC_B.UserEnabled = false;
            _NTSC_B.Click = new EventHandler(NTSC_B_Clicked);

            _PAL_M.ButtonStyle = OneOfNBranchStyle.TwoLine;
            _PAL_M.KeyState = SoftKeyStates.Readback;
            _PAL_M.LabelText1 = m_res.GetString("PALMTableLableText1");
            _PAL_M.BranchContext = new SoftPanelActivationInfo(typeof (PALMPanelInfo));
            _PAL_M.ButtonData = DVBCommonStateFactory.enumChannelTable.PAL_M;
            _PAL_M.Name = _PAL_M.ToString();
            _PAL_M.UserEnabled = false;
            _PAL_M.Click = new EventHandler(PAL_M_Clicked);

            _PAL_I.ButtonStyle = OneOfNBranchStyle.TwoLine;
            _PAL_I.KeyState = SoftKeyStates.Readback;
            _PAL_I.LabelText1 = m_res.GetString("PALITableLableText1");
            _PAL_I.BranchContext = new SoftPanelActivationInfo(typeof (PALIPanelInfo));
            _PAL_I.ButtonData = DVBCommonStateFactory.enumChannelTable.PAL_I;
            _PAL_I.Name = _PAL_I.ToString();
            _PAL_I.UserEnabled = false;
            _PAL_I.Click = new EventHandler(PAL_I_Clicked);

            _PAL_BG.ButtonStyle = OneOfNBranchStyle.TwoLine;
            _PAL_BG.KeyState = SoftKeyStates.Readback;
            _PAL_BG.LabelText1 = m_res.GetString("PALBGTableLableText1");
            _PAL_BG.BranchContext = new SoftPanelActivationInfo(typeof (PALBGPanelInfo));
            _PAL_BG.ButtonData = DVBCommonStateFactory.enumChannelTable.PAL_BG;
            _PAL_BG.Name = _PAL_BG.ToString();
            _PAL_BG.UserEnabled = false;
            _PAL_BG.Click = new EventHandler(PAL_BG_Clicked);

            _PAL_DK.ButtonStyle = OneOfNBranchStyle.TwoLine;
            _PAL_DK.KeyState = SoftKeyStates.Readback;
            _PAL_DK.LabelText1 = m_res.GetString("PALDKTableLableText1");
            _PAL_DK.BranchContext = new SoftPanelActivationInfo(typeof (PALDKPanelInfo));
            _PAL_DK.ButtonData = DVBCommonStateFactory.enumChannelTable.PAL_DK;
            _PAL_DK.Name = _PAL_DK.ToString();
            _PAL_DK.UserEnabled = false;
            _PAL_DK.Click = new EventHandler(PAL_DK_Clicked);

            // Ties the seven keys to m_ChannelTable as one group; the ButtonData values set above
            // are what tell the keys apart within it.
            OneOfNInfoList list = new OneOfNInfoList(_NTSC_M, _NTSC_J, _NTSC_B, _PAL_M, _PAL_I, _PAL_BG, _PAL_DK);
            list.BindParameter = m_ChannelTable as IParameter;
            OneOfNInfoListCollection.Add(list);

            // Keys are added in the same order in which they appear in the one-of-N list.
            Add(_NTSC_M);
            Add(_NTSC_J);
            Add(_NTSC_B);
            Add(_PAL_M);
            Add(_PAL_I);
            Add(_PAL_BG);
            Add(_PAL_DK);

            // The title also comes from the resource manager built on this type.
            Title = m_res.GetString("ChannelTableTitle");
        }

        private void AddHelpMapID()
        {
            // Picks one help set per standard: one ID for the panel and one per key.
            switch (m_dtvStd)
            {
                // Here NTSC_B gets 31096 while the other keys use 31079 through 31084, so the IDs
                // do not follow key order.
                case "DigitalVideo":
                    HelpContext = 31078;
                    _NTSC_M.HelpContext = 31079;
                    _NTSC_J.HelpContext = 31080;
                    _NTSC_B.HelpContext = 31096;
                    _PAL_M.HelpContext = 31081;
                    _PAL_I.HelpContext = 31082;
                    _PAL_BG.HelpContext = 31083;
                    _PAL_DK.HelpContext = 31084;
                    break;
                case "DTMB":
                    HelpContext = 30873;
                    _NTSC_M.HelpContext = 30874;
                    _NTSC_J.HelpContext = 30875;
                    _NTSC_B.HelpContext = 30880;
                    _PAL_M.HelpContext = 30876;
                    _PAL_I.HelpContext = 30877;
                    _PAL_BG.HelpContext = 30878;
                    _PAL_DK.HelpContext = 30879;
                    break;
                case "ISDB-T":
                    HelpContext = 40281;
                    _NTSC_M.HelpContext = 40282;
                    _NTSC_J.HelpContext = 40283;
                    _NTSC_B.HelpContext = 40288;
                    _PAL_M.HelpContext = 40284;
                    _PAL_I.HelpContext = 40285;
                    _PAL_BG.HelpContext = 40286;
                    _PAL_DK.HelpContext = 40287;
                    break;
                case "CMMB":
                    HelpContext = 40068;
                    _NTSC_M.HelpContext = 40069;
                    _NTSC_J.HelpContext = 40070;
                    _NTSC_B.HelpContext = 40075;
                    _PAL_M.HelpContext = 40071;
                    _PAL_I.HelpContext = 40072;
                    _PAL_BG.HelpContext = 40073;
                    _PAL_DK.HelpContext = 40074;
                    break;
                // Unlike the other cases, these IDs run in key order: panel 41913, then NTSC_M
                // 41914 through PAL_DK 41920.
                case "DigitalCATV":
                    HelpContext = 41913;
                    _NTSC_M.HelpContext = 41914;
                    _NTSC_J.HelpContext = 41915;
                    _NTSC_B.HelpContext = 41916;
                    _PAL_M.HelpContext = 41917;
                    _PAL_I.HelpContext = 41918;
                    _PAL_BG.HelpContext = 41919;
                    _PAL_DK.HelpContext = 41920;
                    break;
                // Any other standard name leaves every help context unchanged.
                default:
                    break;
            }

        }

        /// <summary>
        /// This is called when the panel has been activated. It refreshes the label of the selected channel table key.
        /// </summary>
        private void OnActivated(System.Object sender, System.EventArgs ea)
        {
            // Runs on each activation, so a selection changed elsewhere, for example by a click
            // handler, shows up the next time the panel is opened.
            UpdateChannelTableLabel();
        }

        private void UpdateChannelTableLabel()
        {
            // Skips the refresh entirely when the channel-table parameter could not be found.
            if (m_ChannelTable != null)
            {
                // All seven table parameters are looked up, but only the one for the current
                // selection is read; it must be an IEnumParameter, since its Value is used with no
                // null check.
                IEnumParameter ntscMTable = _dataDictionary["DVB NTSC-M Table"] as IEnumParameter;
                IEnumParameter ntscJTable = _dataDictionary["DVB NTSC-J Table"] as IEnumParameter;
                IEnumParameter ntscBTable = _dataDictionary["DVB NTSC-B Table"] as IEnumParameter;
                IEnumParameter palMTable = _dataDictionary["DVB Pal-M Table"] as IEnumParameter;
                IEnumParameter palITable = _dataDictionary["DVB Pal-I Table"] as IEnumParameter;
                IEnumParameter palBGTable = _dataDictionary["DVB Pal-B/G Table"] as IEnumParameter;
                IEnumParameter palDKTable = _dataDictionary["DVB Pal-D/K Table"] as IEnumParameter;

                // Only the selected key is updated. For example, when the value is PAL_I, _PAL_I
                // switches to Countdown and shows palITable's value. Other keys keep whatever
                // state they had, and a value outside the seven cases changes nothing.
                switch ((DVBCommonStateFactory.enumChannelTable) m_ChannelTable.Value)
                {
                    case DVBCommonStateFactory.enumChannelTable.NTSC_M:
                        _NTSC_M.KeyState = SoftKeyStates.Countdown;
                        _NTSC_M.Readback1 = ntscMTable.Value.ToString();
                        break;
                    case DVBCommonStateFactory.enumChannelTable.NTSC_J:
                        _NTSC_J.KeyState = SoftKeyStates.Countdown;
                        _NTSC_J.Readback1 = ntscJTable.Value.ToString();
                        break;
                    case DVBCommonStateFactory.enumChannelTable.NTSC_B:
                        _NTSC_B.KeyState = SoftKeyStates.Countdown;
                        _NTSC_B.Readback1 = ntscBTable.Value.ToString();
                        break;
                    case DVBCommonStateFactory.enumChannelTable.PAL_M:
                        _PAL_M.KeyState = SoftKeyStates.Countdown;
                        _PAL_M.Readback1 = palMTable.Value.ToString();
                        break;
                    case DVBCommonStateFactory.enumChannelTable.PAL_I:
                        _PAL_I.KeyState = SoftKeyStates.Countdown;
                        _PAL_I.Readback1 = palITable.Value.ToString();
                        break;
                    case DVBCommonStateFactory.enumChannelTable.PAL_BG:
                        _PAL_BG.KeyState = SoftKeyStates.Countdown;
                        _PAL_BG.Readback1 = palBGTable.Value.ToString();
                        break;
                    case DVBCommonStateFactory.enumChannelTable.PAL_DK:
                        _PAL_DK.KeyState = SoftKeyStates.Countdown;
                        _PAL_DK.Readback1 = palDKTable.Value.ToString();
                        break;
                }
            }
        }

        private void NTSC_M_Clicked(object sender, EventArgs e)
        {
            // Each click handler stores its key's enum value in the shared parameter; the readback
            // is rebuilt only by UpdateChannelTableLabel.
            m_ChannelTable.Value = DVBCommonStateFactory.enumChannelTable.NTSC_M;
        }

        private void NTSC_J_Clicked(object sender, EventArgs e)
        {
            m_ChannelTable.Value = DVBCommonStateFactory.enumChannelTable.NTSC_J;
        }

        private void NTSC_B_Clicked(object sender, EventArgs e)
        {
            m_ChannelTable.Value = DVBCommonStateFactory.enumChannelTable.NTSC_B;
        }

        private void PAL_M_Clicked(object sender, EventArgs e)
        {
            m_ChannelTable.Value = DVBCommonStateFactory.enumChannelTable.PAL_M;
        }

        private void PAL_I_Clicked(object sender, EventArgs e)
        {
            m_ChannelTable.Value = DVBCommonStateFactory.enumChannelTable.PAL_I;
        }

        private void PAL_BG_Clicked(object sender, EventArgs e)
        {
            m_ChannelTable.Value = DVBCommonStateFactory.enumChannelTable.PAL_BG;
        }

        private void PAL_DK_Clicked(object sender, EventArgs e)
        {
            m_ChannelTable.Value = DVBCommonStateFactory.enumChannelTable.PAL_DK;
        }

        #region Member Variables

        /// <summary>
        /// These fields stay null until InitializeChannelTablePanel assigns them from the factory.
        /// </summary>
        private IOneOfNFanoutSoftKeyInfo _NTSC_M;
        private IOneOfNFanoutSoftKeyInfo _NTSC_J;
        private IOneOfNFanoutSoftKeyInfo _NTSC_B;
        private IOneOfNFanoutSoftKeyInfo _PAL_M;
        private IOneOfNFanoutSoftKeyInfo _PAL_I;
        private IOneOfNFanoutSoftKeyInfo _PAL_BG;
        private IOneOfNFanoutSoftKeyInfo _PAL_DK;
        #endregion
    }
}
