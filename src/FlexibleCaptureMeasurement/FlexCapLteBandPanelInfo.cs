/*
 * Builds a soft-key panel, titled from the "LTE" resource, that offers a None key and thirty LTE
 * band keys as a single one-of-N choice bound to the "List Seq Acq Active Band" enum parameter in
 * the data dictionary. The constructor first creates the resource manager and then calls
 * InitialiseComponent, which builds each key, gives it its label and help number, and adds it to
 * the panel. Only after that does the constructor gather the same keys into a OneOfNInfoList,
 * attach the parameter, and give each key a ListSequencerRadioBand value as ButtonData. Adding a
 * band therefore touches four places: a field, a block in InitialiseComponent, the array in the
 * constructor, and a ButtonData line.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// A panel description built on SoftPanelInfo; all of its state is the key fields below, which
    /// InitialiseComponent fills and the constructor then groups and tags.
    /// </summary>
    class FlexCapLteBandPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Reads the panel title and every key label from the resources tied to this type; the
        /// constructor sets it before InitialiseComponent reads from it.
        /// </summary>
        private ResourceManager m_ResourceManager;
        /// <summary>
        /// The key tagged ListSequencerRadioBand.NOT_DEFINED; it is first both on the panel and in
        /// the one-of-N group.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_NoneBtn;
        /// <summary>
        /// One field per offered band, with the number in the name matching the enum member it is
        /// tagged with; the sequence has gaps, with no keys for bands 15, 16, 22, 23 or 29.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_Band1Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band2Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band3Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band4Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band5Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band6Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band7Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band8Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band9Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band10Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band11Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band12Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band13Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band14Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band17Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band18Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band19Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band20Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band21Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band24Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band25Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band26Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band27Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band28Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band30Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band31Btn;
        /// <summary>
        /// The last four keys jump to bands 65, 66, 68 and 71; unlike the others, their help
        /// context is -1.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_Band65Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band66Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band68Btn;
        private IOneOfNSelectionSoftKeyInfo m_Band71Btn;

        /// <summary>
        /// Wires the panel to the data dictionary passed to the base class, which is reached here
        /// through _dataDictionary; the steps run in a fixed order because each one uses what the
        /// one before it set.
        /// </summary>
        public FlexCapLteBandPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // Must come before InitialiseComponent, which calls GetString on this field for the
            // title and every label; swapping the two lines would dereference a null manager.
            m_ResourceManager = new ResourceManager(typeof(FlexCapLteBandPanelInfo));
            // Creates and adds all thirty-one key objects; until this returns the key fields are
            // still null, so the array on the next line depends on this call.
            InitialiseComponent();

            // Groups the None key and every band key so that they act as one choice; the order
            // matches the order in which InitialiseComponent adds them, and a key missing from
            // this array would sit on the panel outside the group.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_NoneBtn, m_Band1Btn, m_Band2Btn, m_Band3Btn, m_Band4Btn, m_Band5Btn, m_Band6Btn, m_Band7Btn, m_Band8Btn, m_Band9Btn, m_Band10Btn, m_Band11Btn, m_Band12Btn, m_Band13Btn, m_Band14Btn, m_Band17Btn, m_Band18Btn, m_Band19Btn, m_Band20Btn, m_Band21Btn, m_Band24Btn, m_Band25Btn, m_Band26Btn, m_Band27Btn, m_Band28Btn, m_Band30Btn, m_Band31Btn, m_Band65Btn, m_Band66Btn, m_Band68Btn, m_Band71Btn });
            // The "as" cast gives null instead of throwing when the entry is not an
            // IEnumParameter, so a mistyped key string or a parameter of another type shows up
            // here only as a null binding.
            oneOfNList.BindParameter = _dataDictionary["List Seq Acq Active Band"] as IEnumParameter;

            // Registers the group with the collection inherited from the base class; the group
            // would otherwise exist only as a local variable.
            OneOfNInfoListCollection.Add(oneOfNList);

            // Each key's ButtonData pairs it with one ListSequencerRadioBand value; for example,
            // m_Band17Btn gets LTE_17 and not the seventeenth enum member, so a key's position in
            // the list never decides its band. This runs after the list is built, which works
            // because the list holds the same key objects.
            m_NoneBtn.ButtonData = ListSequencerRadioBand.NOT_DEFINED;
            m_Band1Btn.ButtonData = ListSequencerRadioBand.LTE_1;
            m_Band2Btn.ButtonData = ListSequencerRadioBand.LTE_2;
            m_Band3Btn.ButtonData = ListSequencerRadioBand.LTE_3;
            m_Band4Btn.ButtonData = ListSequencerRadioBand.LTE_4;
            m_Band5Btn.ButtonData = ListSequencerRadioBand.LTE_5;
            m_Band6Btn.ButtonData = ListSequencerRadioBand.LTE_6;
            m_Band7Btn.ButtonData = ListSequencerRadioBand.LTE_7;
            m_Band8Btn.ButtonData = ListSequencerRadioBand.LTE_8;
            m_Band9Btn.ButtonData = ListSequencerRadioBand.LTE_9;
            m_Band10Btn.ButtonData = ListSequencerRadioBand.LTE_10;
            m_Band11Btn.ButtonData = ListSequencerRadioBand.LTE_11;
            m_Band12Btn.ButtonData = ListSequencerRadioBand.LTE_12;
            m_Band13Btn.ButtonData = ListSequencerRadioBand.LTE_13;
            m_Band14Btn.ButtonData = ListSequencerRadioBand.LTE_14;
            m_Band17Btn.ButtonData = ListSequencerRadioBand.LTE_17;
            m_Band18Btn.ButtonData = ListSequencerRadioBand.LTE_18;
            m_Band19Btn.ButtonData = ListSequencerRadioBand.LTE_19;
            m_Band20Btn.ButtonData = ListSequencerRadioBand.LTE_20;
            m_Band21Btn.ButtonData = ListSequencerRadioBand.LTE_21;
            m_Band24Btn.ButtonData = ListSequencerRadioBand.LTE_24;
            m_Band25Btn.ButtonData = ListSequencerRadioBand.LTE_25;
            m_Band26Btn.ButtonData = ListSequencerRadioBand.LTE_26;
            m_Band27Btn.ButtonData = ListSequencerRadioBand.LTE_27;
            m_Band28Btn.ButtonData = ListSequencerRadioBand.LTE_28;
            m_Band30Btn.ButtonData = ListSequencerRadioBand.LTE_30;
            m_Band31Btn.ButtonData = ListSequencerRadioBand.LTE_31;
            m_Band65Btn.ButtonData = ListSequencerRadioBand.LTE_65;
            m_Band66Btn.ButtonData = ListSequencerRadioBand.LTE_66;
            m_Band68Btn.ButtonData = ListSequencerRadioBand.LTE_68;
            // The last assignment; each of the thirty-one keys gets a distinct enum value, so no
            // two keys in the group carry the same band.
            m_Band71Btn.ButtonData = ListSequencerRadioBand.LTE_71;
        }

        /// <summary>
        /// Creates each key through SoftKeyInfoFactory, styles and labels it, and adds it to the
        /// panel, then sets the panel's help number. It reads m_ResourceManager and assigns every
        /// key field, so it relies on the constructor's earlier step and supplies its later ones.
        /// </summary>
        public void InitialiseComponent()
        {
            // The title comes from the "LTE" resource string, in the same way that the labels come
            // from the None and BandN strings.
            this.Title = m_ResourceManager.GetString("LTE");

            // m_NoneBtn
            m_NoneBtn = SoftKeyInfoFactory.CreateInstance(m_NoneBtn);
            // Every key in the panel gets the same Step style and the same ReturnToPrevious
            // branch; only the label, the help number and later the ButtonData differ between
            // keys.
            m_NoneBtn.ButtonStyle = ImmediateActionStyle.Step;
            m_NoneBtn.LabelText1 = m_ResourceManager.GetString("None");
            m_NoneBtn.BranchContext = ReturnToPrevious;
            // Help numbers run one apiece from 35292 for None up to 35311 for Band21, twenty keys
            // in all, and then break from that run.
            m_NoneBtn.HelpContext = 35292;
            // The order of Add calls sets the order of keys on the panel and mirrors the array in
            // the constructor; keep the two in step when inserting a band.
            this.Add(m_NoneBtn);

            // m_Band1Btn
            m_Band1Btn = SoftKeyInfoFactory.CreateInstance(m_Band1Btn);
            m_Band1Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band1Btn.LabelText1 = m_ResourceManager.GetString("Band1");
            m_Band1Btn.BranchContext = ReturnToPrevious;
            m_Band1Btn.HelpContext = 35293;
            this.Add(m_Band1Btn);

            // m_Band2Btn
            m_Band2Btn = SoftKeyInfoFactory.CreateInstance(m_Band2Btn);
            m_Band2Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band2Btn.LabelText1 = m_ResourceManager.GetString("Band2");
            m_Band2Btn.BranchContext = ReturnToPrevious;
            m_Band2Btn.HelpContext = 35294;
            this.Add(m_Band2Btn);

            // m_Band3Btn
            m_Band3Btn = SoftKeyInfoFactory.CreateInstance(m_Band3Btn);
            m_Band3Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band3Btn.LabelText1 = m_ResourceManager.GetString("Band3");
            m_Band3Btn.BranchContext = ReturnToPrevious;
            m_Band3Btn.HelpContext = 35295;
            this.Add(m_Band3Btn);

            // m_Band4Btn
            m_Band4Btn = SoftKeyInfoFactory.CreateInstance(m_Band4Btn);
            m_Band4Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band4Btn.LabelText1 = m_ResourceManager.GetString("Band4");
            m_Band4Btn.BranchContext = ReturnToPrevious;
            m_Band4Btn.HelpContext = 35296;
            this.Add(m_Band4Btn);

            // m_Band5Btn
            m_Band5Btn = SoftKeyInfoFactory.CreateInstance(m_Band5Btn);
            m_Band5Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band5Btn.LabelText1 = m_ResourceManager.GetString("Band5");
            m_Band5Btn.BranchContext = ReturnToPrevious;
            m_Band5Btn.HelpContext = 35297;
            this.Add(m_Band5Btn);

            // m_Band6Btn
            m_Band6Btn = SoftKeyInfoFactory.CreateInstance(m_Band6Btn);
            m_Band6Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band6Btn.LabelText1 = m_ResourceManager.GetString("Band6");
            m_Band6Btn.BranchContext = ReturnToPrevious;
            m_Band6Btn.HelpContext = 35298;
            this.Add(m_Band6Btn);

            // m_Band7Btn
            m_Band7Btn = SoftKeyInfoFactory.CreateInstance(m_Band7Btn);
            m_Band7Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band7Btn.LabelText1 = m_ResourceManager.GetString("Band7");
            m_Band7Btn.BranchContext = ReturnToPrevious;
            m_Band7Btn.HelpContext = 35299;
            this.Add(m_Band7Btn);

            // m_Band8Btn
            m_Band8Btn = SoftKeyInfoFactory.CreateInstance(m_Band8Btn);
            m_Band8Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band8Btn.LabelText1 = m_ResourceManager.GetString("Band8");
            m_Band8Btn.BranchContext = ReturnToPrevious;
            m_Band8Btn.HelpContext = 35300;
            // Band8 gets 35300, so the run of help numbers stays consecutive through the first
            // band keys.
            this.Add(m_Band8Btn);

            // m_Band9Btn
            m_Band9Btn = SoftKeyInfoFactory.CreateInstance(m_Band9Btn);
            m_Band9Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band9Btn.LabelText1 = m_ResourceManager.GetString("Band9");
            m_Band9Btn.BranchContext = ReturnToPrevious;
            m_Band9Btn.HelpContext = 35301;
            this.Add(m_Band9Btn);

            // m_Band10Btn
            m_Band10Btn = SoftKeyInfoFactory.CreateInstance(m_Band10Btn);
            m_Band10Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band10Btn.LabelText1 = m_ResourceManager.GetString("Band10");
            m_Band10Btn.BranchContext = ReturnToPrevious;
            m_Band10Btn.HelpContext = 35302;
            this.Add(m_Band10Btn);

            // m_Band11Btn
            m_Band11Btn = SoftKeyInfoFactory.CreateInstance(m_Band11Btn);
            m_Band11Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band11Btn.LabelText1 = m_ResourceManager.GetString("Band11");
            m_Band11Btn.BranchContext = ReturnToPrevious;
            m_Band11Btn.HelpContext = 35303;
            this.Add(m_Band11Btn);

            // m_Band12Btn
            m_Band12Btn = SoftKeyInfoFactory.CreateInstance(m_Band12Btn);
            m_Band12Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band12Btn.LabelText1 = m_ResourceManager.GetString("Band12");
            m_Band12Btn.BranchContext = ReturnToPrevious;
            m_Band12Btn.HelpContext = 35304;
            this.Add(m_Band12Btn);

            // m_Band13Btn
            m_Band13Btn = SoftKeyInfoFactory.CreateInstance(m_Band13Btn);
            m_Band13Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band13Btn.LabelText1 = m_ResourceManager.GetString("Band13");
            m_Band13Btn.BranchContext = ReturnToPrevious;
            m_Band13Btn.HelpContext = 35305;
            this.Add(m_Band13Btn);

            // m_Band14Btn
            m_Band14Btn = SoftKeyInfoFactory.CreateInstance(m_Band14Btn);
            m_Band14Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band14Btn.LabelText1 = m_ResourceManager.GetString("Band14");
            m_Band14Btn.BranchContext = ReturnToPrevious;
            m_Band14Btn.HelpContext = 35306;
            // Band14 gets 35306 and Band17 follows with 35307, so the run does not skip even
            // though the band numbers jump from 14 to 17.
            this.Add(m_Band14Btn);

            // m_Band17Btn
            m_Band17Btn = SoftKeyInfoFactory.CreateInstance(m_Band17Btn);
            m_Band17Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band17Btn.LabelText1 = m_ResourceManager.GetString("Band17");
            m_Band17Btn.BranchContext = ReturnToPrevious;
            m_Band17Btn.HelpContext = 35307;
            this.Add(m_Band17Btn);

            // m_Band18Btn
            m_Band18Btn = SoftKeyInfoFactory.CreateInstance(m_Band18Btn);
            m_Band18Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band18Btn.LabelText1 = m_ResourceManager.GetString("Band18");
            m_Band18Btn.BranchContext = ReturnToPrevious;
            m_Band18Btn.HelpContext = 35308;
            this.Add(m_Band18Btn);

            // m_Band19Btn
            m_Band19Btn = SoftKeyInfoFactory.CreateInstance(m_Band19Btn);
            m_Band19Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band19Btn.LabelText1 = m_ResourceManager.GetString("Band19");
            m_Band19Btn.BranchContext = ReturnToPrevious;
            m_Band19Btn.HelpContext = 35309;
            this.Add(m_Band19Btn);

            // m_Band20Btn
            m_Band20Btn = SoftKeyInfoFactory.CreateInstance(m_Band20Btn);
            m_Band20Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band20Btn.LabelText1 = m_ResourceManager.GetString("Band20");
            m_Band20Btn.BranchContext = ReturnToPrevious;
            m_Band20Btn.HelpContext = 35310;
            this.Add(m_Band20Btn);

            // m_Band21Btn
            m_Band21Btn = SoftKeyInfoFactory.CreateInstance(m_Band21Btn);
            m_Band21Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band21Btn.LabelText1 = m_ResourceManager.GetString("Band21");
            m_Band21Btn.BranchContext = ReturnToPrevious;
            m_Band21Btn.HelpContext = 35311;
            // Band21 gets 35311, the last number of the consecutive run that began with the None
            // key.
            this.Add(m_Band21Btn);

            // m_Band24Btn
            m_Band24Btn = SoftKeyInfoFactory.CreateInstance(m_Band24Btn);
            m_Band24Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band24Btn.LabelText1 = m_ResourceManager.GetString("Band24");
            m_Band24Btn.BranchContext = ReturnToPrevious;
            // The help number jumps to 35325 here; Band24 and Band25 take 35325 and 35326 instead
            // of continuing from 35311.
            m_Band24Btn.HelpContext = 35325;
            this.Add(m_Band24Btn);

            // m_Band25Btn
            m_Band25Btn = SoftKeyInfoFactory.CreateInstance(m_Band25Btn);
            m_Band25Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band25Btn.LabelText1 = m_ResourceManager.GetString("Band25");
            m_Band25Btn.BranchContext = ReturnToPrevious;
            m_Band25Btn.HelpContext = 35326;
            this.Add(m_Band25Btn);

            // m_Band26Btn
            m_Band26Btn = SoftKeyInfoFactory.CreateInstance(m_Band26Btn);
            m_Band26Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band26Btn.LabelText1 = m_ResourceManager.GetString("Band26");
            m_Band26Btn.BranchContext = ReturnToPrevious;
            // From Band26 onward the help numbers leave the 353xx range: 37024, 37057, 37058,
            // 37066 and 37059, which are not in band order.
            m_Band26Btn.HelpContext = 37024;
            this.Add(m_Band26Btn);

            // m_Band27Btn
            m_Band27Btn = SoftKeyInfoFactory.CreateInstance(m_Band27Btn);
            m_Band27Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band27Btn.LabelText1 = m_ResourceManager.GetString("Band27");
            m_Band27Btn.BranchContext = ReturnToPrevious;
            m_Band27Btn.HelpContext = 37057;
            this.Add(m_Band27Btn);

            // m_Band28Btn
            m_Band28Btn = SoftKeyInfoFactory.CreateInstance(m_Band28Btn);
            m_Band28Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band28Btn.LabelText1 = m_ResourceManager.GetString("Band28");
            m_Band28Btn.BranchContext = ReturnToPrevious;
            m_Band28Btn.HelpContext = 37058;
            this.Add(m_Band28Btn);

            // m_Band30Btn
            m_Band30Btn = SoftKeyInfoFactory.CreateInstance(m_Band30Btn);
            m_Band30Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band30Btn.LabelText1 = m_ResourceManager.GetString("Band30");
            m_Band30Btn.BranchContext = ReturnToPrevious;
            // Band30 has 37066 while Band31 below has 37059, so the help numbers are not sorted by
            // band and cannot be worked out from a key's position.
            m_Band30Btn.HelpContext = 37066;
            this.Add(m_Band30Btn);

            // m_Band31Btn
            m_Band31Btn = SoftKeyInfoFactory.CreateInstance(m_Band31Btn);
            m_Band31Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band31Btn.LabelText1 = m_ResourceManager.GetString("Band31");
            m_Band31Btn.BranchContext = ReturnToPrevious;
            m_Band31Btn.HelpContext = 37059;
            this.Add(m_Band31Btn);

            // m_Band65Btn
            m_Band65Btn = SoftKeyInfoFactory.CreateInstance(m_Band65Btn);
            m_Band65Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band65Btn.LabelText1 = m_ResourceManager.GetString("Band65");
            m_Band65Btn.BranchContext = ReturnToPrevious;
            // Band65, Band66, Band68 and Band71 all use -1 rather than a number of their own, so
            // these four keys share one help value.
            m_Band65Btn.HelpContext = -1;
            this.Add(m_Band65Btn);

            // m_Band66Btn
            m_Band66Btn = SoftKeyInfoFactory.CreateInstance(m_Band66Btn);
            m_Band66Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band66Btn.LabelText1 = m_ResourceManager.GetString("Band66");
            m_Band66Btn.BranchContext = ReturnToPrevious;
            m_Band66Btn.HelpContext = -1;
            this.Add(m_Band66Btn);

            // m_Band68Btn
            m_Band68Btn = SoftKeyInfoFactory.CreateInstance(m_Band68Btn);
            m_Band68Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band68Btn.LabelText1 = m_ResourceManager.GetString("Band68");
            m_Band68Btn.BranchContext = ReturnToPrevious;
            m_Band68Btn.HelpContext = -1;
            this.Add(m_Band68Btn);

            // m_Band71Btn
            m_Band71Btn = SoftKeyInfoFactory.CreateInstance(m_Band71Btn);
            m_Band71Btn.ButtonStyle = ImmediateActionStyle.Step;
            m_Band71Btn.LabelText1 = m_ResourceManager.GetString("Band71");
            m_Band71Btn.BranchContext = ReturnToPrevious;
            m_Band71Btn.HelpContext = -1;
            // The last key added, matching the last entry in the constructor's array and the
            // LTE_71 ButtonData.
            this.Add(m_Band71Btn);

            // The panel's own help number, 35291, is one below the None key's 35292; it is set
            // only after every key has been added.
            this.HelpContext = 35291;

        }
    }
}
