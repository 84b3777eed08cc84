/*
 * Provides an abstract soft-key panel base that builds its keys by reflection rather than by hand.
 * On construction, ExtractArgs runs first, then CreateInstance. CreateInstance creates a factory
 * instance for every non-public soft-key field of the subclasses, sets the panel name and title,
 * and then fills any label still null from resource strings keyed by field name. Both reflection
 * walks go from the top of the hierarchy down. They stop at VsaSoftPanelInfo or at a class whose
 * simple name is VsaPanelBase. Resource lookups find the nearest declared ResourceMgr property.
 * Protected helpers fill one-of-N menus and submenus from names, enum values and the same
 * resources.
 */
namespace Agilent.SA.Application
{
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.FrameworkPresentation;
    using Agilent.SA.AppCommon;
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Text;

    public abstract class VsaSoftPanelInfo : SoftPanelInfo
    {
        // Fields
        private bool _initialized;
        /// <summary>
        /// Holds the IsPrevious flag from the last ActiveContextEventArgs; it stays false until one
        /// arrives.
        /// </summary>
        private bool _isReturn;

        // Methods
        public VsaSoftPanelInfo(IDataDictionary data) : base(data)
        {
            this.CreateInstance();
        }

        public VsaSoftPanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            // Runs before any key exists, so an override can read args but must not touch soft-key
            // fields.
            this.ExtractArgs(args);
            this.CreateInstance();
        }

        protected virtual void ExtractArgs(object[] args)
        {
        }

        /// <summary>
        /// The order is required: keys must exist before InitializePanel and ReadResources touch
        /// them. Name is set in InitializePanel before resources read it. Overrides of
        /// InitializePanel run from the base constructor, before the subclass constructor body, so
        /// any labels a subclass sets later have already passed the null checks in ReadResources.
        /// </summary>
        private void CreateInstance()
        {
            this.CreateKeys(base.GetType());
            this.InitializePanel();
            this.ReadResources(base.GetType());

        }

        private void CreateKeys(Type callingType)
        {
            // Both stop conditions end the recursion; anything declared at or above VsaPanelBase
            // is never created here.
            if (callingType == typeof(VsaSoftPanelInfo)) return; // Don't find keys for VsaSoftPanelInfo
            if (callingType.Name == "VsaPanelBase") {            // Objects derived from VsaSoftPanelInfo will
                return;                                          // define a VsaPanelBase class.  Don't find
            }                                                    // keys for any SoftKeyInfos found in VsaPanelBase
            // Recursing first creates the base classes' keys before this class's own, so a
            // subclass's keys are made last.
            CreateKeys(callingType.BaseType);                    // Call up the classs hierarchy, and create the keys
                                                                 // before 'callingType's keys are created
            // Find softkeyinfoobjects
            BindingFlags findFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;

            // DeclaredOnly limits the search to fields declared on callingType itself; inherited
            // fields are handled by the recursive call for their own class.
            MemberInfo[] keys = callingType.FindMembers(
                MemberTypes.Field,
                findFlags,
                new MemberFilter(IsISoftKeyInfo),
                typeof(ISoftKeyInfo));
            // Matching uses the field's exact declared type. A field that passes the ISoftKeyInfo
            // filter but whose type is not listed below keeps its current value, often null. Each
            // created key is named after its field, e.g. field _span gets Name "_span", which
            // later forms resource keys. Any value the field already held is replaced.
            foreach (MemberInfo mi in keys) {
                FieldInfo fi = mi as FieldInfo;
                if (fi.FieldType == typeof(IActiveFunctionSoftKeyInfo)) {
                    IActiveFunctionSoftKeyInfo akInfo = null;
                    akInfo = SoftKeyInfoFactory.CreateInstance(akInfo);
                    akInfo.Name = fi.Name;
                    akInfo.HelpContext = -1;
                    fi.SetValue(this, akInfo);
                }
                else if (fi.FieldType == typeof(IBranchSoftKeyInfo)) {
                    IBranchSoftKeyInfo bkInfo = null;
                    bkInfo = SoftKeyInfoFactory.CreateInstance(bkInfo);
                    bkInfo.Name = fi.Name;
                    bkInfo.HelpContext = -1;
                    fi.SetValue(this, bkInfo);
                }
                else if (fi.FieldType == typeof(IRotarySoftKeyInfo)) {
                    IRotarySoftKeyInfo rkInfo = null;
                    rkInfo = SoftKeyInfoFactory.CreateInstance(rkInfo);
                    rkInfo.Name = fi.Name;
                    rkInfo.HelpContext = -1;
                    fi.SetValue(this, rkInfo);
                }
                else if (fi.FieldType == typeof(IGreenSoftKeyInfo)) {
                    IGreenSoftKeyInfo gkInfo = null;
                    gkInfo = SoftKeyInfoFactory.CreateInstance(gkInfo);
                    gkInfo.Name = fi.Name;
                    gkInfo.HelpContext = -1;
                    fi.SetValue(this, gkInfo);
                }
                else if (fi.FieldType == typeof(IAlertGreenSoftKeyInfo)) {
                    IAlertGreenSoftKeyInfo gkInfo = null;
                    gkInfo = SoftKeyInfoFactory.CreateInstance(gkInfo);
                    gkInfo.Name = fi.Name;
                    gkInfo.HelpContext = -1;
                    fi.SetValue(this, gkInfo);
                }
                else if (fi.FieldType == typeof(IOneOfNSelectionBranchSoftKeyInfo)) {
                    IOneOfNSelectionBranchSoftKeyInfo nbkInfo = null;
                    nbkInfo = SoftKeyInfoFactory.CreateInstance(nbkInfo);
                    nbkInfo.Name = fi.Name;
                    nbkInfo.HelpContext = -1;
                    fi.SetValue(this, nbkInfo);
                }
                else if (fi.FieldType == typeof(IOneOfNBranchSoftKeyInfo)) {
                    IOneOfNBranchSoftKeyInfo nbkInfo = null;
                    nbkInfo = SoftKeyInfoFactory.CreateInstance(nbkInfo);
                    nbkInfo.Name = fi.Name;
                    nbkInfo.HelpContext = -1;
                    fi.SetValue(this, nbkInfo);
                }
                else if (fi.FieldType == typeof(IOneOfNMenuSoftKeyInfo)) {
                    IOneOfNMenuSoftKeyInfo nkInfo = null;
                    nkInfo = SoftKeyInfoFactory.CreateInstance(nkInfo);
                    nkInfo.Name = fi.Name;
                    nkInfo.HelpContext = -1;
                    fi.SetValue(this, nkInfo);
                }
                else if (fi.FieldType == typeof(IOneOfNSelectionSoftKeyInfo)) {
                    IOneOfNSelectionSoftKeyInfo nkInfo = null;
                    nkInfo = SoftKeyInfoFactory.CreateInstance(nkInfo);
                    nkInfo.Name = fi.Name;
                    nkInfo.HelpContext = -1;
                    fi.SetValue(this, nkInfo);
                }
                else if (fi.FieldType == typeof(IAlertOneOfNSelectionSoftKeyInfo)) {
                    IAlertOneOfNSelectionSoftKeyInfo aonkInfo = null;
                    aonkInfo = SoftKeyInfoFactory.CreateInstance(aonkInfo);
                    aonkInfo.Name = fi.Name;
                    aonkInfo.HelpContext = -1;
                    fi.SetValue(this, aonkInfo);
                }
                else if (fi.FieldType == typeof(IImmediateActionSoftKeyInfo)) {
                    IImmediateActionSoftKeyInfo ikInfo = null;
                    ikInfo = SoftKeyInfoFactory.CreateInstance(ikInfo);
                    ikInfo.Name = fi.Name;
                    ikInfo.HelpContext = -1;
                    fi.SetValue(this, ikInfo);
                }
                else if (fi.FieldType == typeof(IAlertImmediateActionSoftKeyInfo)) {
                    IAlertImmediateActionSoftKeyInfo iakInfo = null;
                    iakInfo = SoftKeyInfoFactory.CreateInstance(iakInfo);
                    iakInfo.Name = fi.Name;
                    iakInfo.HelpContext = -1;
                    fi.SetValue(this, iakInfo);
                }
                else if (fi.FieldType == typeof(IAutoSoftKeyInfo)) {
                    IAutoSoftKeyInfo autoInfo = null;
                    autoInfo = SoftKeyInfoFactory.CreateInstance(autoInfo);
                    autoInfo.Name = fi.Name;
                    autoInfo.HelpContext = -1;
                    fi.SetValue(this, autoInfo);
                }
                else if (fi.FieldType == typeof(IActiveOneOfNSelectionSoftKeyInfo)) {
                    IActiveOneOfNSelectionSoftKeyInfo aOneNSelContInfo = null;
                    aOneNSelContInfo = SoftKeyInfoFactory.CreateInstance(aOneNSelContInfo);
                    aOneNSelContInfo.Name = fi.Name;
                    aOneNSelContInfo.HelpContext = -1;
                    fi.SetValue(this, aOneNSelContInfo);
                }
                else if (fi.FieldType == typeof(IImmediateActionWithImageSoftKeyInfo)) {
                    IImmediateActionWithImageSoftKeyInfo ikInfo = null;
                    ikInfo = SoftKeyInfoFactory.CreateInstance(ikInfo);
                    ikInfo.Name = fi.Name;
                    ikInfo.HelpContext = -1;
                    fi.SetValue(this, ikInfo);
                }
                else if (fi.FieldType == typeof(IAutoOneOfNSoftKeyInfo)) {
                    IAutoOneOfNSoftKeyInfo autoInfo = null;
                    autoInfo = SoftKeyInfoFactory.CreateInstance(autoInfo);
                    autoInfo.Name = fi.Name;
                    autoInfo.HelpContext = -1;
                    fi.SetValue(this, autoInfo);
                }
            }
        }

        protected virtual void InitializePanel()
        {
            // Uses the runtime type's simple name, so each subclass is named after itself;
            // PanelTitle reads this Name, which is why Name is set before Title.
            string name = GetType().Name;
            this._initialized = true;
            base.Name = name;
            base.Title = this.PanelTitle;
            base.HelpContext = -1;
            // Tracks whether the panel was reached by going back; see OnActiveContext.
            base.ActiveContext = new EventHandler(this.OnActiveContext);
        }

        private bool IsISoftKeyInfo(MemberInfo mi, object compareTo)
        {
            FieldInfo candidate = mi as FieldInfo;
            Type ifKey = compareTo as Type;
            // compareTo is typeof(ISoftKeyInfo), so any field whose type implements or is that
            // interface passes.
            return ifKey.IsAssignableFrom(candidate.FieldType);
        }

        // Protected Properties
        protected virtual string PanelTitle
        {
            get
            {
                // For a panel named "SpanPanel" the key is "SpanPanel_Title". If that resource is
                // missing or empty, the key text itself becomes the title.
                string resString = new StringBuilder(base.Name).Append("_Title").ToString();
                ResourceManager res = Resources(this.GetType());
                string title = ResString(res, resString);
                title = (title != null && title.Length != 0) ? title : resString;

                return title;
            }
        }

        private void ReadResources(Type callingType)
        {
            if (callingType == typeof(VsaSoftPanelInfo))
            {
                return; // Finish chain at VsaSoftPanelInfo
            }

            // This compares the simple type name, without its namespace. It therefore matches
            // the simple-name test in CreateKeys.
            if (callingType.Name == "VsaPanelBase")
            {
                return; // Finish chain at VsaPanelBase
            }

            // Base classes are filled first, then callingType's own fields, each with the resource
            // manager found from callingType upward.
            ReadResources(callingType.BaseType);
            // Use only the first resource file we find
            ResourceManager res = Resources(callingType);

            // Loop through this objects SoftKeyInfo's
            // Properties will be set only if they are not used explicitly.

            ISoftKeyInfo[] keys = Softkeys(callingType);
            // Softkeys returns null, not an empty array, when callingType declares no soft-key
            // fields.
            if (keys != null)
            {
                foreach (ISoftKeyInfo softKeyInfo in keys)
                {
                    // Every matched field must hold a SoftKeyInfo by now: the cast throws for
                    // other types, and a null field fails on the first property read.
                    SoftKeyInfo info = (SoftKeyInfo)softKeyInfo;
                    // Read values for properties defined for this softkeyinfo 
                    // Any label set explicity WON'T be overridden
                    if (info.LabelText1 == null)
                    {
                        // Only null properties are filled, so an explicit value, even an empty
                        // string, is kept. For field _span this reads "_span_LabelText1"; a
                        // missing key leaves the property null.
                        info.LabelText1 = ResString(res, info.Name + "_LabelText1");
                    }
                    if (info.LabelText2 == null)
                    {
                        info.LabelText2 = ResString(res, info.Name + "_LabelText2");
                    }
                    if (info.LabelText3 == null)
                    {
                        info.LabelText3 = ResString(res, info.Name + "_LabelText3");
                    }
                    if (info.SupplementalText == null)
                    {
                        info.SupplementalText = ResString(res, info.Name + "_SupplementalText");
                    }
                    if (info.SupplementalText2 == null)
                    {
                        info.SupplementalText2 = ResString(res, info.Name + "_SupplementalText2");
                    }
                    // Active-function keys also get their two binary choice texts from
                    // "<Name>_BinaryLeftText" and "<Name>_BinaryRightText".
                    IActiveFunctionSoftKeyInfo aInfo = info as IActiveFunctionSoftKeyInfo;
                    if (aInfo != null)
                    {
                        if (aInfo.BinaryLeftText == null)
                        {
                            aInfo.BinaryLeftText = ResString(res, aInfo.Name + "_BinaryLeftText");
                        }
                        if (aInfo.BinaryRightText == null)
                        {
                            aInfo.BinaryRightText = ResString(res, aInfo.Name + "_BinaryRightText");
                        }
                    }
                    IOneOfNMenuSoftKeyInfo oInfo = info as IOneOfNMenuSoftKeyInfo;
                    if (oInfo != null && oInfo.MenuTitle == null)
                    {
                        oInfo.MenuTitle = ResString(res, oInfo.Name + "_MenuTitle");
                    }
                }
            }
        }

        /// <summary>
        /// The lookup gives null both for a missing key and for any exception, such as a null
        /// manager or a missing resource file.
        /// </summary>
        protected string ResString(ResourceManager res, string key)
        {
            return ResString(res, key, true);
        }

        protected string ResString(ResourceManager res, string key, bool showMissing)
        {
            string value = null;
            try
            {
                // ResourceManager.GetString returns null for an absent key; thrown exceptions are
                // swallowed below so callers only ever see a string or null.
                value = res.GetString(key);
            }
            catch (Exception)
            {
            }
            return value;
        }
        protected ResourceManager Resources(Type callingType)
        {
            BindingFlags findFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;

            // Looks only at a property declared on callingType itself and walks up through base
            // types until one is found. VsaSoftPanelInfo declares ResourceMgr, so the walk ends
            // there at the latest. A subclass can hide it with its own ResourceMgr, and the
            // nearest one is used.
            MemberInfo[] resourceMgrMembers = callingType.GetMember("ResourceMgr",
                MemberTypes.Property, findFlags);
            if (resourceMgrMembers.Length == 0)
                return Resources(callingType.BaseType);

            // Invokes the getter on this instance, so the returned manager can depend on the
            // runtime type.
            return ((PropertyInfo)resourceMgrMembers[0]).GetValue(this, null) as ResourceManager;
        }

        protected ResourceManager ResourceMgr
        {
            get
            {
                // A new manager is built on every call, keyed on the most-derived runtime type, so
                // this default reads that class's resources whichever level asked.
                return new ResourceManager(this.GetType());
            }
        }

        /// <summary>
        /// Returns the current values of the soft-key fields declared on callingType alone, in
        /// FindMembers order. Entries can be null, and the method returns null when there are none.
        /// </summary>
        protected ISoftKeyInfo[] Softkeys(Type callingType)
        {
            BindingFlags findFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic;

            MemberInfo[] softkeys = callingType.FindMembers(MemberTypes.Field,
                findFlags, new MemberFilter(IsISoftKeyInfo), typeof(ISoftKeyInfo));

            ISoftKeyInfo[] sKeys = null;
            if (softkeys.Length != 0)
            {
                int count = 0;
                sKeys = new ISoftKeyInfo[softkeys.Length];
                foreach (MemberInfo mi in softkeys)
                {
                    FieldInfo fi = mi as FieldInfo;
                    sKeys[count++] = fi.GetValue(this) as ISoftKeyInfo;
                }
            }
            return sKeys;
        }

        protected ISoftKeyInfo[] Softkeys()
        {
            return Softkeys(this.GetType());
        }

        protected void AddOneOfNMembers(string prefix, string[] names, IOneOfNMenuSoftKeyInfo data, ResourceManager res)
        {
            // Version to be used when each item has the same helpid.
            int[] helpids = new int[names.Length];
            // Every item gets help id -1 before the per-item overload is called.
            for (int i = 0; i < helpids.Length; i++)
            {
                helpids[i] = -1;
            }
            this.AddOneOfNMembers(prefix, names, helpids, data, res);
        }

        protected void AddOneOfNMembers(string prefix, string[] names, int[] helpids, IOneOfNMenuSoftKeyInfo data, ResourceManager res)
        {
            for (int i = 0; i < names.Length; i++)
            {
                // An empty name adds a blank key in that slot and reads no resources.
                if (names[i] == "")
                {
                    data.Add(SoftKeyInfo.BlankKeyInfo);
                    continue;
                }

                string label;
                string label2;
                string supplemental;
                // For prefix "Detector" and name "Peak", this reads "Detector_Peak",
                // "Detector_Peak_Sup" and "Detector_Peak_RB". label2 receives the "_Sup" string
                // and supplemental the "_RB" string. The item value is the name string itself.
                GetButtonLabels(prefix + "_" + names[i], res, out label, out label2, out supplemental);
                if (label == null)
                {
                    label = names[i];
                }
                // helpids must be at least as long as names, or indexing throws.
                data.Add(names[i], label, label2, supplemental, helpids[i], null);
            }
        }

        protected void AddOneOfNMembers(Type enumType, string[] names, IOneOfNMenuSoftKeyInfo data, ResourceManager res)
        {
            // Version to be used when each item has the same helpid.
            int[] helpids = new int[names.Length];
            for (int i = 0; i < helpids.Length; i++)
            {
                helpids[i] = -1;
            }
            this.AddOneOfNMembers(enumType, names, helpids, data, res);
        }

        protected void AddOneOfNMembers(Type enumType, string[] names, int[] helpids, IOneOfNMenuSoftKeyInfo data, ResourceManager res)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == "")
                {
                    data.Add(SoftKeyInfo.BlankKeyInfo);
                    continue;
                }

                string label;
                string label2;
                string supplemental;
                // The prefix is the enum's simple type name, e.g. "DetectorType_Peak".
                string prefix = enumType.Name;
                // Enum.Parse throws ArgumentException when a name is not a member of enumType. The
                // parsed value, not the string, becomes the item value.
                object enumValue = Enum.Parse(enumType, names[i]);
                GetButtonLabels(prefix + "_" + names[i], res, out label, out label2, out supplemental);
                if (label == null)
                {
                    label = names[i];
                }
                data.Add(enumValue, label, label2, supplemental, helpids[i], null);
            }
        }

        protected void AddOneOfNMembers(Type enumType, string[] names, object[] enumValues,
            int[] helpids, IOneOfNMenuSoftKeyInfo data)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == "")
                {
                    data.Add(SoftKeyInfo.BlankKeyInfo);
                    continue;
                }

                // Labels come straight from names with no resource lookup; enumValues and helpids
                // are read at the same index as names.
                string label = names[i];
                object enumValue = enumValues[i];
                data.Add(enumValue, label, helpids[i]);
            }
        }

        private void GetButtonLabels(string key, ResourceManager res,
                                     out string label, out string sup, out string readback)
        {
            label = ResString(res, key, false);
            sup = ResString(res, key + "_Sup", false);
            readback = ResString(res, key + "_RB", false);
        }

        protected IOneOfNMenuSoftKeyInfo AddOneOfNSubmenu(IOneOfNMenuSoftKeyInfo parent, string prefix, ResourceManager res)
        {
            return this.AddOneOfNSubmenu(parent, prefix, res, true);
        }

        protected IOneOfNMenuSoftKeyInfo AddOneOfNSubmenu(IOneOfNMenuSoftKeyInfo parent,
            string prefix, ResourceManager res, bool useParentTitle)
        {
            // Create and add the menu key
            IOneOfNMenuSoftKeyInfo subMenu = null;
            // The submenu key opens OneOfNMenuPanelInfo, passing the key and the resource manager
            // so that panel can read the same resources.
            subMenu = SoftKeyInfoFactory.CreateInstance(subMenu);
            subMenu.Name = prefix;
            subMenu.BranchContext = new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo), new object[] { subMenu, res });
            string labelString = ResString(res, prefix + "_LabelText1");
            // "<prefix>_LabelText1" must exist, since Split is called on the result. Both a real
            // newline and the two characters backslash-n split the text, so "Trace\nType" gives
            // "Trace" and "Type".
            string[] sa = labelString.Split(new string[] { Environment.NewLine, "\\n" }, StringSplitOptions.None);
            subMenu.LabelText1 = sa[0];
            // For a single-line label, the style is chosen by which resource exists. If
            // "<prefix>_LabelText2" exists, two lines with arrows. Otherwise, if
            // "<prefix>_SupplementalText" exists, one line with that value shown. With neither,
            // one line with arrows.
            if (sa.Length == 1)
            {
                labelString = ResString(res, prefix + "_LabelText2", false);
                if (labelString == null)
                {
                    string sup = ResString(res, prefix + "_SupplementalText", false);
                    if (sup != null)
                    {
                        subMenu.ButtonStyle = OneOfNBranchStyle.OneLineWithLabelValue;
                        subMenu.SupplementalText = sup;
                    }
                    else
                    {
                        subMenu.ButtonStyle = OneOfNBranchStyle.OneLineWithArrows;
                    }
                }
                else
                {
                    subMenu.ButtonStyle = OneOfNBranchStyle.TwoLinesWithArrows;
                    subMenu.LabelText2 = labelString;
                }
            }
            // A split label always gives the two-line style; parts after the second are ignored.
            if (sa.Length > 1)
            {
                subMenu.ButtonStyle = OneOfNBranchStyle.TwoLinesWithArrows;
                subMenu.LabelText2 = sa[1];
            }
            // Without the parent's title, the title joins the two label lines, e.g. "Trace Type".
            // With no second line, MenuTitle is not set here.
            if (useParentTitle)
            {
                subMenu.MenuTitle = parent.MenuTitle;
            }
            else
                if (subMenu.LabelText2 != null)
                {
                    subMenu.MenuTitle = new StringBuilder(subMenu.LabelText1).Append(" ").Append(subMenu.LabelText2).ToString();
                }


            // The submenu copies the parent's Param and HelpContext, is added to the parent, and
            // is returned so the caller can fill its items.
            subMenu.Param = parent.Param;
            subMenu.HelpContext = parent.HelpContext;
            parent.Add(subMenu);
            return subMenu;
        }

        protected IApplication Application
        {
            get
            {
                IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
                if (appContainer == null)
                    return null;        // This should never happen

                // Null when no container service exists or when the current application is not an
                // IApplication.
                return appContainer.CurrentApplication as IApplication;
            }
        }

        protected virtual void ButtonNotImplemented(object sender, EventArgs e)
        {
            this.MessageService.PostAdvisoryMsg("Not implemented");
        }

        protected bool IsReturning
        {
            get
            {
                return this._isReturn;
            }
        }

        protected IMessageService MessageService
        {
            get
            {
                // Fetched from the service provider on every access rather than cached.
                return InstrumentServiceProvider.GetService<IMessageService>();
            }
        }

        protected virtual void OnActiveContext(object sender, EventArgs e)
        {
            ActiveContextEventArgs evt = e as ActiveContextEventArgs;
            if (evt != null)
            {
                // Other EventArgs types leave the previous value unchanged.
                this._isReturn = evt.IsPrevious;
            }
        }
    }
}
