/*
 * Builds the carrier preset setup soft panels: a shared base class holds one Add method per
 * setting, and each small subclass sets a panel title and calls the Add methods it needs, in the
 * order its keys should be added. Every license-gated Add method follows the same path: if its
 * license property is false it adds a blank key in place of the real one; otherwise it fetches its
 * parameter from the data dictionary once, creates its key once, resets the key through InitKey,
 * sets labels and the bound parameter, and then adds the key to the panel. Parameters and keys are
 * cached in protected fields that all the Add methods of one panel share.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Utility;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.AppCommon;
using Agilent.SA.Vsa.User;
using Agilent.SA.Types;
using Agilent.SA.Physics;
using Msr = Agilent.SA.Measurements.Msr;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.Presentation;
using Agilent.SA.AppFramework;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Base for every carrier preset panel. It owns the cached parameters and keys that the Add
    /// methods fill in, and its constructor sets the panel-level help id that all subclasses share.
    /// </summary>
    internal class CarrierPresetSetupPanelInfoBase : SoftPanelInfo
    {
        /// <summary>
        /// Parameters bound to the keys below. Each stays null until its Add method first fetches
        /// it from the data dictionary by name, and later calls reuse the cached value.
        /// </summary>
        protected IIntParameter MaxCarriersLteFdd;
        protected IIntParameter MaxCarriersWcdma;
        protected IIntParameter MaxCarriersGsm;
        protected IIntParameter MaxCarriersCdma2k;
        protected IIntParameter MaxCarriersEvdo;
        protected IEnumParameter LteFddBw;
        protected IEnumParameter LteFddBwNarrow;
        protected IEnumParameter LteFddLocation;
        protected IIntParameter NTC4Carriers;
        /// <summary>
        /// Keys placed on the panel. Each is created on first use by its Add method, and InitKey
        /// resets it on every call of that method.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo MaxCarrierLteFddKey;
        protected IActiveFunctionSoftKeyInfo MaxCarrierWcdmaKey;
        protected IActiveFunctionSoftKeyInfo MaxCarrierGsmKey;
        protected IActiveFunctionSoftKeyInfo MaxCarrierCdma2kKey;
        protected IActiveFunctionSoftKeyInfo MaxCarrierEvdoKey;
        protected IOneOfNMenuSoftKeyInfo LteFddBwKey;
        protected IOneOfNMenuSoftKeyInfo LteFddBwNarrowKey;
        protected IOneOfNMenuSoftKeyInfo LteFddLocationKey;
        protected IActiveFunctionSoftKeyInfo NTC4CarriersKey;
        
        /// <summary>
        /// Help ids passed to InitKey for each key. For the NTC4 key, the id set by InitKey is
        /// replaced on the key afterwards.
        /// </summary>
        private const int HelpIdMaxCarriersLteFdd = 45024;
        private const int HelpIdMaxCarriersWcmda = 45022;
        private const int HelpIdMaxCarriersGsm = 45030;
        private const int HelpIdLteFddBw = 45026;
        private const int HelpIdLteFddBwNarrow = 45028;
        private const int HelpIdLteFddLocation = 45073;
        private const int HelpIdMaxCarriersCdma2k = 45074;
        private const int HelpIdMaxCarriersEvdo = 45075;
        private const int HelpIdNTC4Carriers = 45075;
        /// <summary>
        /// Platform table read from the data dictionary under "PlatformDatabase" when the panel is
        /// constructed.
        /// </summary>
        private System.Collections.Hashtable _platformDb;

        /// <summary>
        /// The null literal becomes the whole constructorArgs array, so the overload below receives
        /// null rather than an array holding null.
        /// </summary>
        public CarrierPresetSetupPanelInfoBase(IDataDictionary dic) : this(dic, null)
        {
        }

        /// <summary>
        /// This runs before any subclass constructor body, so the platform table and panel help id
        /// are already set when the subclass calls its Add methods.
        /// </summary>
        public CarrierPresetSetupPanelInfoBase(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            _platformDb = DataDictionaryUtil.SafeGet<System.Collections.Hashtable>(_dataDictionary, "PlatformDatabase");
            this.HelpContext = 45020;
        }

        /// <summary>
        /// Adds the key that edits the maximum LTE FDD carrier count. When unlicensed, a blank key
        /// takes the slot, so keys added after it keep their positions. The parameter and key are
        /// created only on the first call; a later call reuses both, runs InitKey again and calls
        /// base.Add again.
        /// </summary>
        protected void AddMaxLteFddCarriersKey()
        {
            if (!LicenseLteFdd)
            {
                AddBlankKey();
                return;
            }
            if (this.MaxCarriersLteFdd == null)
            {
                // The lookup runs only while the field is null. If SafeGet returns null, the field
                // stays null and the lookup is tried again on the next call.
                this.MaxCarriersLteFdd = DataDictionaryUtil.SafeGet<IIntParameter>(_dataDictionary, "CarrConfPresetMaxCarriersLteFdd");
            }

            if (this.MaxCarrierLteFddKey == null)
            {
                // The field, still null at this point, is passed to the factory, and the created
                // key is stored back into it, so the key object is built once per panel instance.
                this.MaxCarrierLteFddKey = SoftKeyInfoFactory.CreateInstance(this.MaxCarrierLteFddKey);
            }
            // InitKey runs before the labels are set, so a reused key starts from the same active,
            // visible, unselected state on every call.
            InitKey(this.MaxCarrierLteFddKey, HelpIdMaxCarriersLteFdd);
            MaxCarrierLteFddKey.ButtonStyle = ActiveFunctionStyle.Labels;
            MaxCarrierLteFddKey.LabelText1 = "Max LTE FDD";
            MaxCarrierLteFddKey.LabelText2 = "Carriers";
            // Binds the key to the parameter fetched above; this is the value the key edits. If
            // the lookup failed, null is bound.
            MaxCarrierLteFddKey.SelectedDataParameter = this.MaxCarriersLteFdd;
            base.Add(MaxCarrierLteFddKey);
        }

        /// <summary>
        /// Same path as AddMaxLteFddCarriersKey, gated by LicenseWcdma and bound to the
        /// "CarrConfPresetMaxCarriersWcdma" integer parameter.
        /// </summary>
        protected void AddMaxWcdmaCarriersKey()
        {
            if (!LicenseWcdma)
            {
                AddBlankKey();
                return;
            }

            if (this.MaxCarriersWcdma == null)
            {
                this.MaxCarriersWcdma = DataDictionaryUtil.SafeGet<IIntParameter>(_dataDictionary, "CarrConfPresetMaxCarriersWcdma");
            }

            if (this.MaxCarrierWcdmaKey == null)
            {
                this.MaxCarrierWcdmaKey = SoftKeyInfoFactory.CreateInstance(this.MaxCarrierWcdmaKey);
            }
            InitKey(this.MaxCarrierWcdmaKey, HelpIdMaxCarriersWcmda);
            MaxCarrierWcdmaKey.ButtonStyle = ActiveFunctionStyle.Labels;
            MaxCarrierWcdmaKey.LabelText1 = "Max W-CDMA";
            MaxCarrierWcdmaKey.LabelText2 = "Carriers";
            MaxCarrierWcdmaKey.SelectedDataParameter = this.MaxCarriersWcdma;
            base.Add(MaxCarrierWcdmaKey);
        }

        /// <summary>
        /// Same path as AddMaxLteFddCarriersKey, gated by LicenseGsm and bound to
        /// "CarrConfPresetMaxCarriersGsm".
        /// </summary>
        protected void AddMaxGsmCarriersKey()
        {
            if (!LicenseGsm)
            {
                AddBlankKey();
                return;
            }

            if (this.MaxCarriersGsm == null)
            {
                this.MaxCarriersGsm = DataDictionaryUtil.SafeGet<IIntParameter>(_dataDictionary, "CarrConfPresetMaxCarriersGsm");
            }

            if (this.MaxCarrierGsmKey == null)
            {
                this.MaxCarrierGsmKey = SoftKeyInfoFactory.CreateInstance(this.MaxCarrierGsmKey);
            }
            InitKey(this.MaxCarrierGsmKey, HelpIdMaxCarriersGsm);
            MaxCarrierGsmKey.ButtonStyle = ActiveFunctionStyle.Labels;
            MaxCarrierGsmKey.LabelText1 = "Max GSM/EDGE";
            MaxCarrierGsmKey.LabelText2 = "Carriers";
            MaxCarrierGsmKey.SelectedDataParameter = this.MaxCarriersGsm;
            base.Add(MaxCarrierGsmKey);
        }

        /// <summary>
        /// Same path as AddMaxLteFddCarriersKey, gated by LicenseCdma2k and bound to
        /// "CarrConfPresetMaxCarriersCdma2k".
        /// </summary>
        protected void AddMaxCdma2kCarriersKey()
        {
            if (!LicenseCdma2k)
            {
                AddBlankKey();
                return;
            }

            if (this.MaxCarriersCdma2k == null)
            {
                this.MaxCarriersCdma2k = DataDictionaryUtil.SafeGet<IIntParameter>(_dataDictionary, "CarrConfPresetMaxCarriersCdma2k");
            }

            if (this.MaxCarrierCdma2kKey == null)
            {
                this.MaxCarrierCdma2kKey = SoftKeyInfoFactory.CreateInstance(this.MaxCarrierCdma2kKey);
            }
            InitKey(this.MaxCarrierCdma2kKey, HelpIdMaxCarriersCdma2k);
            MaxCarrierCdma2kKey.ButtonStyle = ActiveFunctionStyle.Labels;
            MaxCarrierCdma2kKey.LabelText1 = "Max cdma2000";
            MaxCarrierCdma2kKey.LabelText2 = "Carriers";
            MaxCarrierCdma2kKey.SelectedDataParameter = this.MaxCarriersCdma2k;
            base.Add(MaxCarrierCdma2kKey);
        }

        /// <summary>
        /// Same path as AddMaxLteFddCarriersKey, gated by LicenseEvdo and bound to
        /// "CarrConfPresetMaxCarriersEvdo".
        /// </summary>
        protected void AddMaxEvdoCarriersKey()
        {
            if (!LicenseEvdo)
            {
                AddBlankKey();
                return;
            }

            if (this.MaxCarriersEvdo == null)
            {
                this.MaxCarriersEvdo = DataDictionaryUtil.SafeGet<IIntParameter>(_dataDictionary, "CarrConfPresetMaxCarriersEvdo");
            }

            if (this.MaxCarrierEvdoKey == null)
            {
                this.MaxCarrierEvdoKey = SoftKeyInfoFactory.CreateInstance(this.MaxCarrierEvdoKey);
            }
            InitKey(this.MaxCarrierEvdoKey, HelpIdMaxCarriersEvdo);
            MaxCarrierEvdoKey.ButtonStyle = ActiveFunctionStyle.Labels;
            MaxCarrierEvdoKey.LabelText1 = "Max 1xEV-DO";
            MaxCarrierEvdoKey.LabelText2 = "Carriers";
            MaxCarrierEvdoKey.SelectedDataParameter = this.MaxCarriersEvdo;
            base.Add(MaxCarrierEvdoKey);
        }

        /// <summary>
        /// Adds a one-of-N menu key bound to the "CarrConfPresetLteFddBw" enum parameter, and fills
        /// its menu with six LTE bandwidth choices. It shares the LTE FDD license gate and the
        /// blank-key fallback with the carrier count key.
        /// </summary>
        protected void AddLteFddBwKey()
        {
            if (!LicenseLteFdd)
            {
                AddBlankKey();
                return;
            }

            if (this.LteFddBw == null)
            {
                this.LteFddBw = DataDictionaryUtil.SafeGet<IEnumParameter>(_dataDictionary, "CarrConfPresetLteFddBw");
            }
            
            if (this.LteFddBwKey == null)
            {
                this.LteFddBwKey = SoftKeyInfoFactory.CreateInstance(this.LteFddBwKey);
            }
            InitKey(this.LteFddBwKey, HelpIdLteFddBw);
            LteFddBwKey.ButtonStyle = OneOfNBranchStyle.Default;
            // The menu key edits this enum parameter; the choices added below supply the enum
            // values it can take.
            LteFddBwKey.Param = this.LteFddBw;
            LteFddBwKey.LabelText1 = "LTE FDD BW";
            LteFddBwKey.MenuTitle = "LTE BW";
            // Choices are added from narrowest to widest bandwidth. Each call turns the enum value
            // into its label through LteBwStr, so every value passed here must have a case there.
            AddLteBwSelectionKey(LteFddBwKey, LteBWType.BW1_5MHZ, HelpIdLteFddBw);
            AddLteBwSelectionKey(LteFddBwKey, LteBWType.BW3MHZ, HelpIdLteFddBw);
            AddLteBwSelectionKey(LteFddBwKey, LteBWType.BW5MHZ, HelpIdLteFddBw);
            AddLteBwSelectionKey(LteFddBwKey, LteBWType.BW10MHZ, HelpIdLteFddBw);
            AddLteBwSelectionKey(LteFddBwKey, LteBWType.BW15MHZ, HelpIdLteFddBw);
            AddLteBwSelectionKey(LteFddBwKey, LteBWType.BW20MHZ, HelpIdLteFddBw);
            base.Add(LteFddBwKey);
        }
        /// <summary>
        /// Same six-choice bandwidth menu as AddLteFddBwKey, but bound to
        /// "CarrConfPresetLteFddBwNarrow". It uses the DefaultAlt branch style and a two-line
        /// label, and passes its own help id to every choice.
        /// </summary>
        protected void AddLteFddBwNarrowKey()
        {
            if (!LicenseLteFdd)
            {
                AddBlankKey();
                return;
            }

            if (this.LteFddBwNarrow == null)
            {
                this.LteFddBwNarrow = DataDictionaryUtil.SafeGet<IEnumParameter>(_dataDictionary, "CarrConfPresetLteFddBwNarrow");
            }
            
            if (this.LteFddBwNarrowKey == null)
            {
                this.LteFddBwNarrowKey = SoftKeyInfoFactory.CreateInstance(this.LteFddBwNarrowKey);
            }
            InitKey(this.LteFddBwNarrowKey, HelpIdLteFddBwNarrow);
            LteFddBwNarrowKey.ButtonStyle = OneOfNBranchStyle.DefaultAlt;
            LteFddBwNarrowKey.Param = this.LteFddBwNarrow;
            LteFddBwNarrowKey.LabelText1 = "Narrowest";
            LteFddBwNarrowKey.LabelText2 = "LTE FDD BW";
            LteFddBwNarrowKey.MenuTitle = "LTE BW";
            AddLteBwSelectionKey(LteFddBwNarrowKey, LteBWType.BW1_5MHZ, HelpIdLteFddBwNarrow);
            AddLteBwSelectionKey(LteFddBwNarrowKey, LteBWType.BW3MHZ, HelpIdLteFddBwNarrow);
            AddLteBwSelectionKey(LteFddBwNarrowKey, LteBWType.BW5MHZ, HelpIdLteFddBwNarrow);
            AddLteBwSelectionKey(LteFddBwNarrowKey, LteBWType.BW10MHZ, HelpIdLteFddBwNarrow);
            AddLteBwSelectionKey(LteFddBwNarrowKey, LteBWType.BW15MHZ, HelpIdLteFddBwNarrow);
            AddLteBwSelectionKey(LteFddBwNarrowKey, LteBWType.BW20MHZ, HelpIdLteFddBwNarrow);
            base.Add(LteFddBwNarrowKey);
        }

        /// <summary>
        /// Adds a two-choice menu key, Lower or Upper, bound to "CarrConfPresetLteFddLocation". The
        /// labels place the LTE FDD carriers below or above the W-CDMA carriers, and the key is
        /// gated by the LTE FDD license.
        /// </summary>
        protected void AddLteFddLocationKey()
        {
            if (!LicenseLteFdd)
            {
                AddBlankKey();
                return;
            }

            if (this.LteFddLocation == null)
            {
                this.LteFddLocation = DataDictionaryUtil.SafeGet<IEnumParameter>(_dataDictionary, "CarrConfPresetLteFddLocation");
            }

            if (this.LteFddLocationKey == null)
            {
                this.LteFddLocationKey = SoftKeyInfoFactory.CreateInstance(this.LteFddLocationKey);
            }
            InitKey(this.LteFddLocationKey, HelpIdLteFddLocation);
            LteFddLocationKey.ButtonStyle = OneOfNBranchStyle.DefaultAlt;
            LteFddLocationKey.Param = this.LteFddLocation;
            LteFddLocationKey.LabelText1 = "LTE FDD";
            LteFddLocationKey.LabelText2 = "Location";
            // Unlike the bandwidth choices, these pass an explanatory third argument and null as
            // the fourth. They also pass -1 in the fifth position, where AddLteBwSelectionKey
            // passes the caller's help id.
            LteFddLocationKey.Add(Msr.LteFddLocationType.Lower, "Lower", "(Lower than \\n W-CDMA)", null, -1, null);
            LteFddLocationKey.Add(Msr.LteFddLocationType.Upper, "Upper", "(Higher than \\n W-CDMA)", null, -1, null); ;
            LteFddLocationKey.MenuTitle = "LTE Location";
            base.Add(LteFddLocationKey);
        }

        /// <summary>
        /// Adds one bandwidth choice to a menu key. It passes the label from LteBwStr as both the
        /// second and fourth arguments of Add, the caller's help id as the fifth, and null in the
        /// third and last positions.
        /// </summary>
        private static void AddLteBwSelectionKey(IOneOfNMenuSoftKeyInfo keyInfo, LteBWType lteBw, int helpContext)
        {
            var name = LteBwStr(lteBw);
            keyInfo.Add(lteBw, name, null, name, helpContext, null);
        }

        /// <summary>
        /// Maps a bandwidth enum value to its menu label, for example BW10MHZ gives "10 MHz" and
        /// BW1_5MHZ gives "1.4 MHz". Any value outside the six cases throws
        /// ArgumentOutOfRangeException, so a new value added to a menu needs a case here first.
        /// </summary>
        private static string LteBwStr(LteBWType bwType)
        {
            switch (bwType)
            {
                case LteBWType.BW1_5MHZ:
                    return "1.4 MHz";
                case LteBWType.BW3MHZ:
                    return "3 MHz";
                case LteBWType.BW5MHZ:
                    return "5 MHz";
                case LteBWType.BW10MHZ:
                    return "10 MHz";
                case LteBWType.BW15MHZ:
                    return "15 MHz";
                case LteBWType.BW20MHZ:
                    return "20 MHz";
                    
                default:
                    throw new ArgumentOutOfRangeException("bwType");
            }
        }

        /// <summary>
        /// Adds the NTC4 carrier count key, bound to the "NTC4Carriers" integer parameter. It has
        /// no license check, so it is added on every call. It uses the label style without the
        /// green underline and has only one label line.
        /// </summary>
        protected void AddNTC4CarriersKey()
        {
            if (this.NTC4Carriers == null )
            {
                this.NTC4Carriers = DataDictionaryUtil.SafeGet<IIntParameter>(_dataDictionary, "NTC4Carriers");
            }

            if (this.NTC4CarriersKey == null)
            {
                this.NTC4CarriersKey = SoftKeyInfoFactory.CreateInstance(this.NTC4CarriersKey);
            }
            InitKey(this.NTC4CarriersKey, HelpIdNTC4Carriers);
            NTC4CarriersKey.ButtonStyle = ActiveFunctionStyle.LabelsNoGreenUnderline;
            NTC4CarriersKey.LabelText1 = "NTC4 Carriers";
            // After this binding, the help id that InitKey set is overwritten with 45090 through
            // the ISoftKeyInfo cast, so the key keeps that value rather than HelpIdNTC4Carriers.
            NTC4CarriersKey.SelectedDataParameter = this.NTC4Carriers;
            ((ISoftKeyInfo)NTC4CarriersKey).HelpContext = 45090;
            base.Add(NTC4CarriersKey);;
        }

        #region Private Helper Methods

        /// <summary>
        /// License gates read by the Add methods. Each returns true; a false value would make the
        /// matching Add methods add a blank key instead of the real one.
        /// </summary>
        protected bool LicenseLteFdd
        {
            get
            {
                return true;
            }
        }

        protected bool LicenseWcdma
        {
            get
            {
                return true;
            }
        }

        protected bool LicenseGsm
        {
            get
            {
                return true;
            }
        }

        protected bool LicenseCdma2k
        {
            get
            {
                return true;
            }
        }

        protected bool LicenseEvdo
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region Public Helper Methods
        /// <summary>
        /// Resets a key to active, enabled, visible and unselected, and sets its help id. The Add
        /// methods call it on every pass, for a new or a reused key, before they set labels and
        /// bindings, so any later assignment to these properties overrides it.
        /// </summary>
        public static void InitKey(ISoftKeyInfo key, int helpId)
        {
            key.KeyState = SoftKeyStates.Active;
            key.HelpContext = helpId;
            key.Enabled = true;
            key.Visible = true;
            key.SelectedKeyState = false;
        }
        #endregion
    }
    /// <summary>
    /// Each subclass differs only in its title and in which Add methods its constructor calls. The
    /// call order is the order in which keys are added to the panel, and a blank key fills the slot
    /// of any unlicensed setting.
    /// </summary>
    internal class CarrierPresetSetupTC1aPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC1aPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC1aPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "TC1a (FDD)";
            // One key only: the W-CDMA carrier count.
            AddMaxWcdmaCarriersKey();
        }
    }

    internal class CarrierPresetSetupTC2PanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC2PanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC2PanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "TC2 (FDD)";
            // Carrier count first, then the two bandwidth menus, both of which depend on the LTE
            // FDD license.
            AddMaxLteFddCarriersKey();
            AddLteFddBwKey();
            AddLteFddBwNarrowKey();
        }
    }

    internal class CarrierPresetSetupTC3aPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC3aPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC3aPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "TC3a (FDD)";
            AddMaxLteFddCarriersKey();
            AddLteFddBwKey();
            AddMaxWcdmaCarriersKey();
        }
    }

    internal class CarrierPresetSetupTC4aPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC4aPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC4aPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // W-CDMA and GSM/EDGE counts only; no LTE keys are added.
            Title = "TC4a (FDD)";
            AddMaxWcdmaCarriersKey();
            AddMaxGsmCarriersKey();
        }
    }

    internal class CarrierPresetSetupTC4bPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC4bPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC4bPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "TC4b (FDD)";
            AddMaxLteFddCarriersKey();
            AddLteFddBwKey();
            AddMaxGsmCarriersKey();
        }
    }

    internal class CarrierPresetSetupTC4cPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC4cPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC4cPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // Adds five keys, more than any other panel here: LTE count and bandwidth, W-CDMA and
            // GSM counts, then the LTE location menu.
            Title = "TC4c (FDD)";
            AddMaxLteFddCarriersKey();
            AddLteFddBwKey();
            AddMaxWcdmaCarriersKey();
            AddMaxGsmCarriersKey();
            AddLteFddLocationKey();
        }
    }

    internal class CarrierPresetSetupTC4ePanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC4ePanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC4ePanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "TC4e (FDD)";
            AddLteFddBwKey();
        }
    }

    internal class CarrierPresetSetupTC4bTwoCarriersPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC4bTwoCarriersPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC4bTwoCarriersPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // The two-carrier variants keep only the bandwidth menu and drop the carrier count
            // keys.
            Title = "TC4b (FDD) TC";
            AddLteFddBwKey();
        }
    }

    internal class CarrierPresetSetupTC4cTwoCarriersPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupTC4cTwoCarriersPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupTC4cTwoCarriersPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "TC4c (FDD) TC";
            AddLteFddBwKey();
        }
    }

    internal class CarrierPresetSetupNTC2PanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupNTC2PanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupNTC2PanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "NTC2 (FDD)";
            AddLteFddBwKey();
        }
    }

    internal class CarrierPresetSetupNTC3aPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupNTC3aPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupNTC3aPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "NTC3a (FDD)";
            AddLteFddBwKey();
        }
    }

    internal class CarrierPresetSetupNTC4aPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupNTC4aPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupNTC4aPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "NTC4a (FDD)";
            // Only the NTC4 count key, which has no license gate, so this panel never shows a
            // blank key.
            AddNTC4CarriersKey();
        }
    }

    internal class CarrierPresetSetupNTC4bPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupNTC4bPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupNTC4bPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "NTC4b (FDD)";
            // The NTC4 count is added first, so it takes the slot before the bandwidth menu.
            AddNTC4CarriersKey();
            AddLteFddBwKey();
        }
    }

    internal class CarrierPresetSetupNTC4cPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupNTC4cPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupNTC4cPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "NTC4c (FDD)";
            AddNTC4CarriersKey();
            AddLteFddBwKey();
        }
    }

    internal class CarrierPresetSetupLteFddPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupLteFddPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupLteFddPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // The single-technology panels below add that technology's carrier count key; the LTE
            // FDD panel also adds the bandwidth menu.
            Title = "LTE FDD";
            AddMaxLteFddCarriersKey();
            AddLteFddBwKey();
        }
    }

    internal class CarrierPresetSetupWcdmaPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupWcdmaPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupWcdmaPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "W-CDMA";
            AddMaxWcdmaCarriersKey();
        }
    }

    internal class CarrierPresetSetupGsmPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupGsmPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupGsmPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "GSM/EDGE";
            AddMaxGsmCarriersKey();
        }
    }

    internal class CarrierPresetSetupCdma2kPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupCdma2kPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupCdma2kPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "cdma2000";
            AddMaxCdma2kCarriersKey();
        }
    }

    internal class CarrierPresetSetupEvdoPanelInfo : CarrierPresetSetupPanelInfoBase
    {
        public CarrierPresetSetupEvdoPanelInfo(IDataDictionary dic) : this(dic, null)
        {
        }

        public CarrierPresetSetupEvdoPanelInfo(IDataDictionary dic, params object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            Title = "1xEV-DO";
            AddMaxEvdoCarriersKey();
        }
    }
}
