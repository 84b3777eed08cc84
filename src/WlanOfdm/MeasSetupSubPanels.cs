/*
 * Builds the soft-key panels for the WLAN OFDM measurement setup: a subcarrier-set chooser, an
 * editor for a single subcarrier number, an advanced-setup panel and a pilot-tracking panel. In
 * each panel, InitializePanel configures its soft-key infos, binds each one to a named parameter
 * from the shared data dictionary, and adds them in display order. Navigation between panels uses
 * SoftPanelActivationInfo objects that name the target panel type. The Single key opens
 * SubcarrierSelectPanel, and the pilot-track key opens PilotTrackPanel. Every panel's ResourceMgr
 * builds a ResourceManager keyed on the MeasSetupPanel type, so all resource names here resolve
 * from that one table.
 */
using System;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.Types;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.WlanOfdm
{
    /// <summary>
    /// Offers three choices for the SubCarrierSet enum: All, Pilots and Single. All and Pilots act
    /// at once and step back to the previous panel. Single branches to a panel where the subcarrier
    /// number is edited, and the key shows that number as indirect text.
    /// </summary>
    internal class SubcarrierSetupPanel : VsaPanelBase
    {
        IOneOfNSelectionSoftKeyInfo m_all;
        IOneOfNSelectionSoftKeyInfo m_pilots;
        IOneOfNSelectionBranchSoftKeyInfo m_single;

        public SubcarrierSetupPanel(IDataDictionary data): base(data) { }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;
            this.HelpContext = 27701;

            // Groups the three keys against the SubCarrierSet enum parameter. Each key's
            // ButtonData is the enum value it represents.
            OneOfNInfoList sc = new OneOfNInfoList();
            sc.BindParameter = _dataDictionary[NameStringWlanOfdm.SubCarrierSet] as IEnumParameter;

            m_all.ButtonStyle = ImmediateActionStyle.Normal;
            m_all.ButtonData = OfdmSubCarrierSet.All;
            // OnButtonClick only calls Previous() and writes no parameter itself, so nothing in
            // this handler depends on which key was clicked.
            m_all.Click = OnButtonClick;
            m_all.HelpContext = 27702;
            Add(m_all);

            m_pilots.ButtonStyle = ImmediateActionStyle.Normal;
            m_pilots.ButtonData = OfdmSubCarrierSet.Pilots;
            m_pilots.Click = OnButtonClick;
            m_pilots.HelpContext = 27703;
            Add(m_pilots);

            // Unlike All and Pilots, Single carries its enum value and also branches to
            // SubcarrierSelectPanel instead of returning.
            m_single.ButtonStyle = BranchStyle.UndocumentedSelection7;
            m_single.ButtonData = OfdmSubCarrierSet.Single;
            m_single.BranchContext = new SoftPanelActivationInfo(typeof(SubcarrierSelectPanel));
            m_single.HelpContext = 27704;
            Add(m_single);

            // The AddRange order sets the order within the group: All, Pilots, then Single.
            sc.AddRange(new ISoftKeyInfo[] { m_all, m_pilots, m_single });
            this.OneOfNInfoListCollection.Add(sc);
        }

        protected ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }

        /// <summary>
        /// Subscribes to SubCarrierNum changes and then runs the handler once directly, so the
        /// Single key shows the current number before any change event fires. This requires
        /// SubCarrierNum to resolve to an IIntParameter.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IIntParameter sc = _dataDictionary[NameStringWlanOfdm.SubCarrierNum] as IIntParameter;
            sc.AfterValueChanged += OnSubcarrierNumChanged;
            // The parameter is passed as sender because the handler reads the value from sender.
            // The null EventArgs is never read.
            OnSubcarrierNumChanged(sc, null);
        }

        /// <summary>
        /// Removes the subscription made in ConnectEvents. The null check skips the removal when
        /// the parameter is absent.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IIntParameter sc = _dataDictionary[NameStringWlanOfdm.SubCarrierNum] as IIntParameter;
            if (sc != null)
                sc.AfterValueChanged -= OnSubcarrierNumChanged;
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            Previous();
        }

        /// <summary>
        /// Copies the parameter's integer into the Single key's indirect text. For example, a value
        /// of 7 shows "7". The sender must be the IIntParameter itself.
        /// </summary>
        private void OnSubcarrierNumChanged(object sender, EventArgs e)
        {
            IIntParameter subcarrierParam = sender as IIntParameter;
            m_single.IndirectText = subcarrierParam.Value.ToString();
        }
    }

    /// <summary>
    /// Holds a single data-edit key bound to SubCarrierNum. That key is made the panel's active
    /// function during initialization, so the panel opens with that editor active.
    /// </summary>
    internal class SubcarrierSelectPanel : VsaPanelBase
    {
        IActiveFunctionSoftKeyInfo m_subcarrier;

        public SubcarrierSelectPanel(IDataDictionary data): base(data) { }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;
            this.HelpContext = 27705;

            m_subcarrier.ButtonStyle = ActiveFunctionStyle.DataEditDown;
            m_subcarrier.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.SubCarrierNum] as INumericParameter;
            m_subcarrier.HelpContext = 27705;
            Add(m_subcarrier);

            this.ActiveFunction = m_subcarrier;
        }

        protected ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
    }

    /// <summary>
    /// Gathers the advanced demodulation settings. These are two numeric editors (subcarrier
    /// spacing and symbol time adjust), a branch to PilotTrackPanel, one-of-N menus for equalizer
    /// training and standard, and two rotary toggles for sync sequence and normalize.
    /// </summary>
    internal class AdvancedSetupPanel : VsaPanelBase
    {
        IActiveFunctionSoftKeyInfo m_subcarSpace;
        IActiveFunctionSoftKeyInfo m_symTimeAdj;
        IBranchSoftKeyInfo m_pilotTrack;
        IOneOfNMenuSoftKeyInfo m_eqTraining;
        IRotarySoftKeyInfo m_syncSeq;
        IRotarySoftKeyInfo m_normalize;
        IOneOfNMenuSoftKeyInfo m_standard;

        public AdvancedSetupPanel(IDataDictionary data): base(data) { }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;
            this.HelpContext = 27706;

            m_subcarSpace.ButtonStyle = ActiveFunctionStyle.DataEditUp;
            m_subcarSpace.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.SubCarrierSpacing] as INumericParameter;
            m_subcarSpace.HelpContext = 27707;
            Add(m_subcarSpace);

            m_symTimeAdj.ButtonStyle = ActiveFunctionStyle.DataEditUp;
            m_symTimeAdj.SelectedDataParameter = _dataDictionary[NameStringWlanOfdm.SymbolTimeAdjust] as INumericParameter;
            m_symTimeAdj.HelpContext = 27708;
            Add(m_symTimeAdj);

            m_pilotTrack.ButtonStyle = BranchStyle.Normal;
            m_pilotTrack.BranchContext = new SoftPanelActivationInfo(typeof(PilotTrackPanel));
            m_pilotTrack.HelpContext = 27709;
            Add(m_pilotTrack);

            m_eqTraining.ButtonStyle = OneOfNBranchStyle.OneOfNMenu;
            m_eqTraining.Param = _dataDictionary[NameStringWlanOfdm.EqTraining] as IEnumParameter;
            m_eqTraining.MenuTitle = ResString(rm, "_eqTraining_MenuTitle");
            // The menu panel receives m_eqTraining as its constructor argument, so it builds its
            // entries from the members added below.
            m_eqTraining.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[] { m_eqTraining });
            // The names and help ids are parallel arrays. Index i pairs a name with an id, e.g.
            // "ChanEstData" with 27715, so both arrays must have the same length.
            AddOneOfNMembers(typeof(OfdmEqTraining), new string[] { "ChanEst", "ChanEstData" },
                new int[] { 27714, 27715 }, m_eqTraining, rm);
            m_eqTraining.HelpContext = 27713;
            Add(m_eqTraining);

            // BinaryValueEnumParam maps the two labels, in the order added, to the two sync-type
            // values. The left label selects HIPERLAN2 and the right label selects IEEE802_11a.
            m_syncSeq.ButtonStyle = RotaryStyle.BinaryValueEnumParam;
            m_syncSeq.AddElement(ResString(rm, "_syncSeq_LeftLabel"), OfdmSyncType.HIPERLAN2);
            m_syncSeq.AddElement(ResString(rm, "_syncSeq_RightLabel"), OfdmSyncType.IEEE802_11a);
            m_syncSeq.SelectedEnumParameter = _dataDictionary[NameStringWlanOfdm.SyncType] as IEnumParameter;
            m_syncSeq.HelpContext = 27716;
            Add(m_syncSeq);

            // Binds a two-label rotary to the boolean Normalize parameter.
            m_normalize.ButtonStyle = RotaryStyle.Normal;
            m_normalize.AddElement(ResString(rm, "_normalize_LeftLabel"), ResString(rm, "_normalize_RightLabel"));
            m_normalize.SelectedBooleanParameter = _dataDictionary[NameStringWlanOfdm.Normalize] as IBooleanParameter;
            m_normalize.HelpContext = 27717;
            Add(m_normalize);

            // Unlike m_eqTraining, this key uses OneOfNBranchStyle.Normal and sets no MenuTitle.
            // Its six standard names pair index by index with six help ids.
            m_standard.ButtonStyle = OneOfNBranchStyle.Normal;
            m_standard.Param = _dataDictionary[NameStringWlanOfdm.Standard] as IEnumParameter;
            m_standard.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[] { m_standard });
            AddOneOfNMembers(typeof(OfdmStandards), new string[] { "Sta80211a", "StaHIPERLAN2", "Sta80211gCCKOFDM"
                , "Sta80211aTurbo", "StaAstmDsrc", "Sta80211jHalf" }, new int[] { 27719, 27720, 27721, 27722, 27723, 27724 }, m_standard, rm);
            m_standard.HelpContext = 27718;
            Add(m_standard);
        }

        protected ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
    }

    /// <summary>
    /// Holds three boolean rotary toggles that switch pilot tracking of amplitude, phase and
    /// timing. The panel reuses help context 27709, the same one as the AdvancedSetupPanel key that
    /// opens it.
    /// </summary>
    internal class PilotTrackPanel : VsaPanelBase
    {
        IRotarySoftKeyInfo m_trackAmpl;
        IRotarySoftKeyInfo m_trackPhase;
        IRotarySoftKeyInfo m_trackTiming;

        public PilotTrackPanel(IDataDictionary data) : base(data) { }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            ResourceManager rm = ResourceMgr;
            this.HelpContext = 27709;

            m_trackAmpl.ButtonStyle = RotaryStyle.Normal;
            m_trackAmpl.AddElement(ResString(rm, "_trackAmpl_LeftLabel"), ResString(rm, "_trackAmpl_RightLabel"));
            m_trackAmpl.SelectedBooleanParameter = _dataDictionary[NameStringWlanOfdm.PilotTrackAmpl] as IBooleanParameter;
            m_trackAmpl.HelpContext = 27710;
            Add(m_trackAmpl);

            m_trackPhase.ButtonStyle = RotaryStyle.Normal;
            m_trackPhase.AddElement(ResString(rm, "_trackPhase_LeftLabel"), ResString(rm, "_trackPhase_RightLabel"));
            m_trackPhase.SelectedBooleanParameter = _dataDictionary[NameStringWlanOfdm.PilotTrackPhase] as IBooleanParameter;
            m_trackPhase.HelpContext = 27711;
            Add(m_trackPhase);

            m_trackTiming.ButtonStyle = RotaryStyle.Normal;
            m_trackTiming.AddElement(ResString(rm, "_trackTiming_LeftLabel"), ResString(rm, "_trackTiming_RightLabel"));
            m_trackTiming.SelectedBooleanParameter = _dataDictionary[NameStringWlanOfdm.PilotTrackTiming] as IBooleanParameter;
            m_trackTiming.HelpContext = 27712;
            Add(m_trackTiming);
        }

        protected ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }
    }
}
