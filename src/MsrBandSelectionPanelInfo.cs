/*
 * Builds a five-page softkey menu for picking one value of the "OperatingBand" enum parameter,
 * which it reads from the data dictionary. The constructor fetches the parameter first. It then
 * builds page 1 (a None key and four fan-out keys) and pages 2 to 5 (one key per band), with a
 * page break between each, so the page numbers handed to the fan-out keys match the pages actually
 * formed. Each page's keys form a one-of-N group bound to that single parameter, with each key's
 * ButtonData as the value it stands for. Page 1 must be built first, because every band key takes
 * its Name from NoneKey.
 */
namespace Agilent.SA.Measurements
{
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;    
    using Agilent.SA.InstInterfaces;

    /// <summary>
    /// This class is the panel info for Lte bandselection softkey block; it contains the config for this
    /// block including what submenus are hanging off it if any, and the softkey contents.
    /// </summary>
    public partial class MsrBandSelectionPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        /// <summary>
        /// Constructor required to hook up measurement parameter values to soft keys.
        /// </summary>
        /// <param name="dic">The dictionary.</param>
        public MsrBandSelectionPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dic">The dictionary.</param>
        /// <param name="constructorArgs">The constructor args.</param>
        public MsrBandSelectionPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Title and HelpContext are set before any key is built. Every key copies the panel's
            // HelpContext when it is created, so setting it later would leave the keys with the
            // old value.
            Title = "Operating Band";
            HelpContext = 45045;
            // The page layout of this panel comes from the explicit AddPageBreak calls below, and
            // _morePageAuto, a base-class field, is cleared before they run.
            _morePageAuto = false;           

            // The parameter is fetched once and shared. All five one-of-N groups bind to whatever
            // SafeGet returns here, so a problem with the "OperatingBand" entry affects every page
            // at once.
            OperatingBandParam = dic.SafeGet<Keysight.SA.Data.IEnumParameter>("OperatingBand");            

            // The order of these calls matters twice. InitializeThePanel creates NoneKey, whose
            // ToString() every later band key uses for its Name, so if it ran later those lines
            // would dereference null. The page numbers 2 to 5 passed to FanoutKey also count the
            // pages formed by these breaks: Page 1 is this first call and InitializeThePanelPage5
            // lands on page 5, so moving a page or dropping a break makes a fan-out key open the
            // wrong page.
            InitializeThePanel();
            AddPageBreak();
            InitializeThePanelPage2();
            AddPageBreak();
            InitializeThePanelPage3();
            AddPageBreak();
            InitializeThePanelPage4();
            AddPageBreak();
            InitializeThePanelPage5();

            SkipLogging = true;            
        }

        /// <summary>
        /// This is the enum parameter that the one-of-N group on every page binds to. It is
        /// assigned once in the constructor before any page is built.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter OperatingBandParam { get; set; }        

        /// <summary>
        /// These are the supplemental texts shown under each band label. Bands 9, 11 and 21 split
        /// their range over two constants, the numbers in Text1 and "MHz)" in Text2. The other
        /// bands have a single constant, and the class defines no constants or keys for bands 15
        /// and 16.
        /// </summary>
        private const string Band1SpplmtText1 = "(2110 - 2170 MHz)";
        private const string Band2SpplmtText1 = "(1930 - 1990 MHz)";
        private const string Band3SpplmtText1 = "(1805 - 1880 MHz)";
        private const string Band4SpplmtText1 = "(2110 - 2155 MHz)";
        private const string Band5SpplmtText1 = "(869 - 894 MHz)";
        private const string Band6SpplmtText1 = "(875 - 885 MHz)";
        private const string Band7SpplmtText1 = "(2620 - 2690 MHz)";
        private const string Band8SpplmtText1 = "(925 - 960 MHz)";
        private const string Band9SpplmtText1 = "(1844.9 - 1879.9";
        private const string Band9SpplmtText2 = "MHz)";
        private const string Band10SpplmtText1 = "(2110 - 2170 MHz)";
        private const string Band11SpplmtText1 = "(1475.9 - 1495.9";
        private const string Band11SpplmtText2 = "MHz)";
        private const string Band12SpplmtText1 = "(729 - 746 MHz)";
        private const string Band13SpplmtText1 = "(746 - 756 MHz)";
        private const string Band14SpplmtText1 = "(758 - 768 MHz)";
        private const string Band17SpplmtText1 = "(734 - 746 MHz)";
        private const string Band18SpplmtText1 = "(860 - 875 MHz)";
        private const string Band19SpplmtText1 = "(875 - 890 MHz)";
        private const string Band20SpplmtText1 = "(791 - 821 MHz)";
        private const string Band21SpplmtText1 = "(1495.9 - 1510.9";
        private const string Band21SpplmtText2 = "MHz)";
        private const string Band22SpplmtText1 = "(3510 - 3590 MHz)";
        private const string Band23SpplmtText1 = "(2180 - 2200 MHz)";
        private const string Band24SpplmtText1 = "(1525 - 1559 MHz)";
        private const string Band25SpplmtText1 = "(1930 - 1995 MHz)";

        /// <summary>
        /// Gets or sets the None key.
        /// </summary>
        /// <value>The None key.</value>
        private IOneOfNSelectionSoftKeyInfo NoneKey { set; get; }


        /// <summary>
        /// Gets or sets the Band 1-7 key.
        /// </summary>
        /// <value>The Band 1-7 key.</value>
        private IOneOfNFanoutSoftKeyInfo Band1To7Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 8-14 key.
        /// </summary>
        /// <value>The Band 8-14 key.</value>
        private IOneOfNFanoutSoftKeyInfo Band8To14Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 17-23 key.
        /// </summary>
        /// <value>The Band 17-23 key.</value>
        private IOneOfNFanoutSoftKeyInfo Band17To23Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 24-25 key.
        /// </summary>
        /// <value>The Band 24-25 key.</value>
        private IOneOfNFanoutSoftKeyInfo Band24To25Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 1 key.
        /// </summary>
        /// <value>The Band 1 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band1Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 2 key.
        /// </summary>
        /// <value>The Band 2 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band2Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 3 key.
        /// </summary>
        /// <value>The Band 3 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band3Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 4 key.
        /// </summary>
        /// <value>The Band 4 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band4Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 5 key.
        /// </summary>
        /// <value>The Band 5 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band5Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 6 key.
        /// </summary>
        /// <value>The Band 6 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band6Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 7 key.
        /// </summary>
        /// <value>The Band 7 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band7Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 8 key.
        /// </summary>
        /// <value>The Band 8 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band8Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 9 key.
        /// </summary>
        /// <value>The Band 9 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band9Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 10 key.
        /// </summary>
        /// <value>The Band 10 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band10Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 11 key.
        /// </summary>
        /// <value>The Band 11 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band11Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 12 key.
        /// </summary>
        /// <value>The Band 12 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band12Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 13 key.
        /// </summary>
        /// <value>The Band 13 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band13Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 14 key.
        /// </summary>
        /// <value>The Band 14 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band14Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 17 key.
        /// </summary>
        /// <value>The Band 17 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band17Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 18 key.
        /// </summary>
        /// <value>The Band 18 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band18Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 19 key.
        /// </summary>
        /// <value>The Band 19 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band19Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 20 key.
        /// </summary>
        /// <value>The Band 20 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band20Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 21 key.
        /// </summary>
        /// <value>The Band 21 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band21Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 22 key.
        /// </summary>
        /// <value>The Band 22 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band22Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 23 key.
        /// </summary>
        /// <value>The Band 23 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band23Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 24 key.
        /// </summary>
        /// <value>The Band 24 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band24Key { set; get; }


        /// <summary>
        /// Gets or sets the Band 25 key.
        /// </summary>
        /// <value>The Band 25 key.</value>
        private IOneOfNSelectionSoftKeyInfo Band25Key { set; get; }


        /// <summary>
        /// Page 1: the None key and the four keys that fan out to the band pages (2 to 5), each
        /// lit while the operating band is one of its page's bands.
        /// </summary>
        private void InitializeThePanel()
        {
            // NoneKey is created before anything else because pages 2 to 5 read NoneKey.ToString()
            // for each band key's Name. As with every key in this class, CreateInstance receives
            // the property's current value and its result replaces it.
            NoneKey = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(NoneKey);
            NoneKey.LabelText1 = "None";
            // None carries a single enum value as ButtonData, like the band keys. It also branches
            // with ReturnToPrevious like them, whereas the fan-out keys branch to a page of this
            // same panel.
            NoneKey.ButtonData = Msr.OperatingBand.None;
            NoneKey.BranchContext = SoftPanelInfo.ReturnToPrevious;
            NoneKey.HelpContext = HelpContext;
            // Each fan-out key gets the page where its bands are built, from 2 for bands 1 to 7 up
            // to 5 for bands 24 and 25. The return value must be assigned back to the property,
            // because FanoutKey replaces its key argument with a new instance that only reaches
            // the caller through the return. Example: Band17To23Key covers Band17 through Band23
            // and opens page 4, which InitializeThePanelPage4 fills.
            Band1To7Key = FanoutKey(Band1To7Key, "Band 1-7", 2, Msr.OperatingBand.Band1, Msr.OperatingBand.Band7);
            Band8To14Key = FanoutKey(Band8To14Key, "Band 8-14", 3, Msr.OperatingBand.Band8, Msr.OperatingBand.Band14);
            Band17To23Key = FanoutKey(Band17To23Key, "Band 17-23", 4, Msr.OperatingBand.Band17, Msr.OperatingBand.Band23);
            Band24To25Key = FanoutKey(Band24To25Key, "Band 24-25", 5, Msr.OperatingBand.Band24, Msr.OperatingBand.Band25);

            // The page 1 group holds None and the four fan-out keys in display order. None has one
            // enum value as ButtonData while each fan-out key has an array, and the whole group
            // binds to OperatingBandParam. Each page registers its own group in
            // OneOfNInfoListCollection, so the panel ends up with five groups on the same
            // parameter.
            OneOfNInfoList _OneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { NoneKey, Band1To7Key, Band8To14Key, Band17To23Key, Band24To25Key });
            _OneOfNInfoList.BindParameter = OperatingBandParam;
            OneOfNInfoListCollection.Add(_OneOfNInfoList);

            // No page break has been added yet, so these keys go onto page 1 in the same order as
            // the group list.
            Add(NoneKey);
            Add(Band1To7Key);
            Add(Band8To14Key);
            Add(Band17To23Key);
            Add(Band24To25Key);
        }

        /// <summary>A key that opens page of this panel, lit for the bands first to last.</summary>
        private IOneOfNFanoutSoftKeyInfo FanoutKey(IOneOfNFanoutSoftKeyInfo key, string label, int page, Msr.OperatingBand first, Msr.OperatingBand last)
        {
            // key is a by-value parameter, so the new instance created here reaches the caller
            // only through the return value.
            key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(key);
            key.LabelText1 = label;
            // The loop collects every enum value from first to last inclusive by incrementing the
            // enum, so the result depends on the numeric order of Msr.OperatingBand. Any unnamed
            // value lying between the two would be included too. Example: Band24 to Band25 gives a
            // two-element array when the two values are adjacent. If last were below first, the
            // loop body would never run and ButtonData would be an empty array.
            var bands = new System.Collections.Generic.List<Msr.OperatingBand>();
            for (var band = first; band <= last; band++)
            {
                bands.Add(band);
            }
            // A fan-out key's ButtonData is an array of bands, whereas None and every band key
            // carry a single enum value.
            key.ButtonData = bands.ToArray();
            // The branch reopens this same panel class with the panel's own ConstructorArgs and
            // the given page index. That index must match the page breaks made in the constructor.
            key.BranchContext = new SoftPanelActivationInfo(typeof(MsrBandSelectionPanelInfo), ConstructorArgs, page);
            // HelpContext is read from the panel, so it must already be set when this runs, as the
            // constructor ensures.
            key.HelpContext = HelpContext;
            return key;
        }

        /// <summary>
        /// Called when [init panel2].
        /// </summary>
        private void InitializeThePanelPage2()
        {
            // The keys for bands 1 to 7 are created the same way as NoneKey. This method runs
            // after the first AddPageBreak, so they land on page 2, the page Band1To7Key opens.
            Band1Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band1Key);
            Band2Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band2Key);
            Band3Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band3Key);
            Band4Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band4Key);
            Band5Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band5Key);
            Band6Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band6Key);
            Band7Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band7Key);                        

            // Every band key on pages 2 to 5 gets the same settings: Normal state, the label "Band
            // n" and its range as supplemental text. Each also gets its Name from NoneKey,
            // UserEnabled false, Visible true, ReturnToPrevious and the panel's HelpContext. Only
            // the label, the range text and, for bands 9, 11 and 21, the style and second text
            // line differ.
            Band1Key.KeyState = SoftKeyStates.Normal;            
            Band1Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band1Key.LabelText1 = "Band 1";
            Band1Key.SupplementalText = Band1SpplmtText1;
            Band1Key.SupplementalText2 = "";
            // The Name comes from NoneKey.ToString() rather than from the band's own label, so
            // NoneKey must already exist when this line runs.
            Band1Key.Name = NoneKey.ToString();
            Band1Key.UserEnabled = false;
            Band1Key.Visible = true;
            // Like NoneKey, a band key branches with ReturnToPrevious; only the fan-out keys on
            // page 1 branch within this panel.
            Band1Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band1Key.HelpContext = HelpContext;            
            
            Band2Key.KeyState = SoftKeyStates.Normal;            
            Band2Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band2Key.LabelText1 = "Band 2";
            Band2Key.SupplementalText = Band2SpplmtText1;
            Band2Key.SupplementalText2 = "";
            Band2Key.Name = NoneKey.ToString();
            Band2Key.UserEnabled = false;
            Band2Key.Visible = true;
            Band2Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band2Key.HelpContext = HelpContext;
            
            Band3Key.KeyState = SoftKeyStates.Normal;            
            Band3Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band3Key.LabelText1 = "Band 3";
            Band3Key.SupplementalText = Band3SpplmtText1;
            Band3Key.SupplementalText2 = "";
            Band3Key.Name = NoneKey.ToString();
            Band3Key.UserEnabled = false;
            Band3Key.Visible = true;
            Band3Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band3Key.HelpContext = HelpContext;
            
            Band4Key.KeyState = SoftKeyStates.Normal;            
            Band4Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band4Key.LabelText1 = "Band 4";
            Band4Key.SupplementalText = Band4SpplmtText1;
            Band4Key.SupplementalText2 = "";
            Band4Key.Name = NoneKey.ToString();
            Band4Key.UserEnabled = false;
            Band4Key.Visible = true;
            Band4Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band4Key.HelpContext = HelpContext;

            Band5Key.KeyState = SoftKeyStates.Normal;            
            Band5Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band5Key.LabelText1 = "Band 5";
            Band5Key.SupplementalText = Band5SpplmtText1;
            Band5Key.SupplementalText2 = "";
            Band5Key.Name = NoneKey.ToString();
            Band5Key.UserEnabled = false;
            Band5Key.Visible = true;
            Band5Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band5Key.HelpContext = HelpContext;            

            Band6Key.KeyState = SoftKeyStates.Normal;            
            Band6Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band6Key.LabelText1 = "Band 6";
            Band6Key.SupplementalText = Band6SpplmtText1;
            Band6Key.SupplementalText2 = "";
            Band6Key.Name = NoneKey.ToString();
            Band6Key.UserEnabled = false;
            Band6Key.Visible = true;
            Band6Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band6Key.HelpContext = HelpContext;

            Band7Key.KeyState = SoftKeyStates.Normal;            
            Band7Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;            
            Band7Key.LabelText1 = "Band 7";
            Band7Key.SupplementalText = Band7SpplmtText1;
            Band7Key.SupplementalText2 = "";
            Band7Key.Name = NoneKey.ToString();
            Band7Key.UserEnabled = false;
            Band7Key.Visible = true;
            Band7Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band7Key.HelpContext = HelpContext;            

            //one of n group logic
            OneOfNInfoList _OneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { Band1Key, Band2Key, Band3Key, Band4Key, Band5Key,
                                                                                          Band6Key, Band7Key
            });
            // This group binds to the same parameter as page 1, so one OperatingBand value is
            // shared by the fan-out keys on page 1 and the band keys here.
            _OneOfNInfoList.BindParameter = OperatingBandParam;
            // ButtonData is assigned after the group list is built but before the group is added
            // to OneOfNInfoListCollection. Each band key gets exactly one enum value, unlike the
            // fan-out keys' arrays.
            Band1Key.ButtonData = Msr.OperatingBand.Band1;
            Band2Key.ButtonData = Msr.OperatingBand.Band2;
            Band3Key.ButtonData = Msr.OperatingBand.Band3;
            Band4Key.ButtonData = Msr.OperatingBand.Band4;
            Band5Key.ButtonData = Msr.OperatingBand.Band5;
            Band6Key.ButtonData = Msr.OperatingBand.Band6;
            Band7Key.ButtonData = Msr.OperatingBand.Band7;
            OneOfNInfoListCollection.Add(_OneOfNInfoList);

            // The Add order, Band1 to Band7, matches the group list and is the key order on page
            // 2.
            Add(Band1Key);
            Add(Band2Key);
            Add(Band3Key);
            Add(Band4Key);
            Add(Band5Key);
            Add(Band6Key);
            Add(Band7Key);
        }



        /// <summary>
        /// Called when [init panel].
        /// </summary>
        private void InitializeThePanelPage3()
        {
            // Page 3 holds bands 8 to 14, the same range that Band8To14Key's ButtonData covers and
            // the page that key opens.
            Band8Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band8Key);
            Band9Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band9Key);
            Band10Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band10Key);
            Band11Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band11Key);
            Band12Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band12Key);
            Band13Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band13Key);
            Band14Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band14Key);
            

            Band8Key.KeyState = SoftKeyStates.Normal;            
            Band8Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band8Key.LabelText1 = "Band 8";
            Band8Key.SupplementalText = Band8SpplmtText1;
            Band8Key.SupplementalText2 = "";
            Band8Key.Name = NoneKey.ToString();
            Band8Key.UserEnabled = false;
            Band8Key.Visible = true;
            Band8Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band8Key.HelpContext = HelpContext;

            Band9Key.KeyState = SoftKeyStates.Normal;            
            // Band9 uses MenuStyle1 with its range split across SupplementalText and
            // SupplementalText2, like bands 11 and 21. The other keys on this page use MenuStyle2
            // with an empty second line.
            Band9Key.ButtonStyle = ImmediateActionStyle.MenuStyle1;
            Band9Key.LabelText1 = "Band 9";
            Band9Key.SupplementalText = Band9SpplmtText1;
            Band9Key.SupplementalText2 = Band9SpplmtText2;
            Band9Key.Name = NoneKey.ToString();
            Band9Key.UserEnabled = false;
            Band9Key.Visible = true;
            Band9Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band9Key.HelpContext = HelpContext;

            Band10Key.KeyState = SoftKeyStates.Normal;            
            Band10Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band10Key.LabelText1 = "Band 10";
            Band10Key.SupplementalText = Band10SpplmtText1;
            Band10Key.SupplementalText2 = "";
            Band10Key.Name = NoneKey.ToString();
            Band10Key.UserEnabled = false;
            Band10Key.Visible = true;
            Band10Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band10Key.HelpContext = HelpContext;

            Band11Key.KeyState = SoftKeyStates.Normal;            
            // Band11 uses the same two-line layout as Band9: the numbers go in the first
            // supplemental line and "MHz)" in the second.
            Band11Key.ButtonStyle = ImmediateActionStyle.MenuStyle1;
            Band11Key.LabelText1 = "Band 11";
            Band11Key.SupplementalText = Band11SpplmtText1;
            Band11Key.SupplementalText2 = Band11SpplmtText2;
            Band11Key.Name = NoneKey.ToString();
            Band11Key.UserEnabled = false;
            Band11Key.Visible = true;
            Band11Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band11Key.HelpContext = HelpContext;

            Band12Key.KeyState = SoftKeyStates.Normal;            
            Band12Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;            
            Band12Key.LabelText1 = "Band 12";
            Band12Key.SupplementalText = Band12SpplmtText1;
            Band12Key.SupplementalText2 = "";
            Band12Key.Name = NoneKey.ToString();
            Band12Key.UserEnabled = false;
            Band12Key.Visible = true;
            Band12Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band12Key.HelpContext = HelpContext;

            Band13Key.KeyState = SoftKeyStates.Normal;            
            Band13Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band13Key.LabelText1 = "Band 13";
            Band13Key.SupplementalText = Band13SpplmtText1;
            Band13Key.SupplementalText2 = "";
            Band13Key.Name = NoneKey.ToString();
            Band13Key.UserEnabled = false;
            Band13Key.Visible = true;
            Band13Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band13Key.HelpContext = HelpContext;

            Band14Key.KeyState = SoftKeyStates.Normal;            
            Band14Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band14Key.LabelText1 = "Band 14";
            Band14Key.SupplementalText = Band14SpplmtText1;
            Band14Key.SupplementalText2 = "";
            Band14Key.Name = NoneKey.ToString();
            Band14Key.UserEnabled = false;
            Band14Key.Visible = true;
            Band14Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band14Key.HelpContext = HelpContext;

            //one of n group logic
            OneOfNInfoList _OneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { Band8Key, Band9Key, Band10Key, Band11Key, Band12Key,
                                                                                          Band13Key, Band14Key
            });
            // This group binds to the same OperatingBandParam as the other four groups.
            _OneOfNInfoList.BindParameter = OperatingBandParam;
            Band8Key.ButtonData = Msr.OperatingBand.Band8;
            Band9Key.ButtonData = Msr.OperatingBand.Band9;
            Band10Key.ButtonData = Msr.OperatingBand.Band10;
            Band11Key.ButtonData = Msr.OperatingBand.Band11;
            Band12Key.ButtonData = Msr.OperatingBand.Band12;
            Band13Key.ButtonData = Msr.OperatingBand.Band13;
            Band14Key.ButtonData = Msr.OperatingBand.Band14;
            OneOfNInfoListCollection.Add(_OneOfNInfoList);

            Add(Band8Key);
            Add(Band9Key);
            Add(Band10Key);
            Add(Band11Key);
            Add(Band12Key);
            Add(Band13Key);
            Add(Band14Key);
        }



        /// <summary>
        /// Called when [init panel].
        /// </summary>
        private void InitializeThePanelPage4()
        {
            // Page 4 starts at band 17 because the class builds no keys for bands 15 and 16, and
            // Band17To23Key's range starts at Band17 to match.
            Band17Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band17Key);
            Band18Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band18Key);
            Band19Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band19Key);
            Band20Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band20Key);
            Band21Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band21Key);
            Band22Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band22Key);
            Band23Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band23Key);
            
            Band17Key.KeyState = SoftKeyStates.Normal;            
            Band17Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band17Key.LabelText1 = "Band 17";
            Band17Key.SupplementalText = Band17SpplmtText1;
            Band17Key.SupplementalText2 = "";
            Band17Key.Name = NoneKey.ToString();
            Band17Key.UserEnabled = false;
            Band17Key.Visible = true;
            Band17Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band17Key.HelpContext = HelpContext;

            Band18Key.KeyState = SoftKeyStates.Normal;            
            Band18Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band18Key.LabelText1 = "Band 18";
            Band18Key.SupplementalText = Band18SpplmtText1;
            Band18Key.SupplementalText2 = "";
            Band18Key.Name = NoneKey.ToString();
            Band18Key.UserEnabled = false;
            Band18Key.Visible = true;
            Band18Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band18Key.HelpContext = HelpContext;

            Band19Key.KeyState = SoftKeyStates.Normal;            
            Band19Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band19Key.LabelText1 = "Band 19";
            Band19Key.SupplementalText = Band19SpplmtText1;
            Band19Key.SupplementalText2 = "";
            Band19Key.Name = NoneKey.ToString();
            Band19Key.UserEnabled = false;
            Band19Key.Visible = true;
            Band19Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band19Key.HelpContext = HelpContext;

            Band20Key.KeyState = SoftKeyStates.Normal;            
            Band20Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band20Key.LabelText1 = "Band 20";
            Band20Key.SupplementalText = Band20SpplmtText1;
            Band20Key.SupplementalText2 = "";
            Band20Key.Name = NoneKey.ToString();
            Band20Key.UserEnabled = false;
            Band20Key.Visible = true;
            Band20Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band20Key.HelpContext = HelpContext;

            Band21Key.KeyState = SoftKeyStates.Normal;            
            // Band21 is the last of the three keys that use MenuStyle1 with a range split over two
            // lines.
            Band21Key.ButtonStyle = ImmediateActionStyle.MenuStyle1;
            Band21Key.LabelText1 = "Band 21";
            Band21Key.SupplementalText = Band21SpplmtText1;
            Band21Key.SupplementalText2 = Band21SpplmtText2;
            Band21Key.Name = NoneKey.ToString();
            Band21Key.UserEnabled = false;
            Band21Key.Visible = true;
            Band21Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band21Key.HelpContext = HelpContext;

            Band22Key.KeyState = SoftKeyStates.Normal;            
            Band22Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;            
            Band22Key.LabelText1 = "Band 22";
            Band22Key.SupplementalText = Band22SpplmtText1;
            Band22Key.SupplementalText2 = "";
            Band22Key.Name = NoneKey.ToString();
            Band22Key.UserEnabled = false;
            Band22Key.Visible = true;
            Band22Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band22Key.HelpContext = HelpContext;

            Band23Key.KeyState = SoftKeyStates.Normal;            
            Band23Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;          
            Band23Key.LabelText1 = "Band 23";
            Band23Key.SupplementalText = Band23SpplmtText1;
            Band23Key.SupplementalText2 = "";
            Band23Key.Name = NoneKey.ToString();
            Band23Key.UserEnabled = false;
            Band23Key.Visible = true;
            Band23Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band23Key.HelpContext = HelpContext;            

            //one of n group logic
            OneOfNInfoList _OneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { Band17Key, Band18Key, Band19Key, Band20Key, Band21Key,
                                                                                          Band22Key, Band23Key
            });
            // This group binds to the same parameter, so picking a band here also changes which
            // fan-out key on page 1 matches the value.
            _OneOfNInfoList.BindParameter = OperatingBandParam;
            Band17Key.ButtonData = Msr.OperatingBand.Band17;
            Band18Key.ButtonData = Msr.OperatingBand.Band18;
            Band19Key.ButtonData = Msr.OperatingBand.Band19;
            Band20Key.ButtonData = Msr.OperatingBand.Band20;
            Band21Key.ButtonData = Msr.OperatingBand.Band21;
            Band22Key.ButtonData = Msr.OperatingBand.Band22;
            Band23Key.ButtonData = Msr.OperatingBand.Band23;
            OneOfNInfoListCollection.Add(_OneOfNInfoList);

            Add(Band17Key);
            Add(Band18Key);
            Add(Band19Key);
            Add(Band20Key);
            Add(Band21Key);
            Add(Band22Key);
            Add(Band23Key);            
        }


        /// <summary>
        /// Called when [init panel].
        /// </summary>
        private void InitializeThePanelPage5()
        {
            // Page 5 has only two keys, Band24 and Band25, matching the two-value range of
            // Band24To25Key.
            Band24Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band24Key);
            Band25Key = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(Band25Key);            

            Band24Key.KeyState = SoftKeyStates.Normal;            
            Band24Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band24Key.LabelText1 = "Band 24";
            Band24Key.SupplementalText = Band24SpplmtText1;
            Band24Key.SupplementalText2 = "";
            Band24Key.Name = NoneKey.ToString();
            Band24Key.UserEnabled = false;
            Band24Key.Visible = true;
            Band24Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band24Key.HelpContext = HelpContext;

            Band25Key.KeyState = SoftKeyStates.Normal;            
            Band25Key.ButtonStyle = ImmediateActionStyle.MenuStyle2;
            Band25Key.LabelText1 = "Band 25";
            Band25Key.SupplementalText = Band25SpplmtText1;
            Band25Key.SupplementalText2 = "";
            Band25Key.Name = NoneKey.ToString();
            Band25Key.UserEnabled = false;
            Band25Key.Visible = true;
            Band25Key.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Band25Key.HelpContext = HelpContext;            

            //one of n group logic
            OneOfNInfoList _OneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { Band24Key, Band25Key});
            // This is the last of the five groups bound to OperatingBandParam. Adding a band means
            // its key, its ButtonData, the fan-out range and the page number in InitializeThePanel
            // must all agree.
            _OneOfNInfoList.BindParameter = OperatingBandParam;
            Band24Key.ButtonData = Msr.OperatingBand.Band24;
            Band25Key.ButtonData = Msr.OperatingBand.Band25;            
            OneOfNInfoListCollection.Add(_OneOfNInfoList);

            // Nothing follows this page, so the constructor adds no page break after it.
            Add(Band24Key);
            Add(Band25Key);            
        }
    }
}
