/*
 * Builds the demodulation setup soft key panel for the DSSS measurement, opened from the demod
 * branch key of MeasSetupPanel, which carries the same help id. InitializePanel binds an
 * auto/manual rotary, two one-of-N branch keys and a numeric filter key to parameters looked up by
 * name in the shared data dictionary. It then adds each key to the panel. The modulation format
 * key gets its choices from AddModulationFormats, which nests them in three submenus of
 * DsssDataModFmt names.
 */
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.UI.VSA.Common;
using Keysight.SA.Data;
using Agilent.Sa.Vsa;
using Agilent.Sa.Vsa.Wlan;

namespace Agilent.SA.Measurements.WlanDsss
{
    /// <summary>
    /// Demodulation setup soft panel for the DSSS measurement.
    /// </summary>
    internal class DemodSetupPanel : VsaPanelBase
    {
        /// <summary>
        /// Switches between automatic and manual data modulation format.
        /// </summary>
        IRotarySoftKeyInfo _autoMod;
        IOneOfNMenuSoftKeyInfo _modFmt, _refFilter;
        IActiveFunctionSoftKeyInfo _alpha;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">the passed in data interface</param>
        public DemodSetupPanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// initialize the panel contents
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            // ResManager doesn't work unless we pass MeasSetupPanel
            System.Resources.ResourceManager ResManager = ResourceMgr; // temp test for load speed

            HelpContext = 44008;

            // auto mod format
            _autoMod.ButtonStyle = RotaryStyle.AutoMan;
            // One element whose left and right labels show the DataModAuto boolean state.
            _autoMod.AddElement(ResString(ResManager, "_autoMod_LeftLabel"),
                ResString(ResManager, "_autoMod_RightLabel"));
            _autoMod.SelectedBooleanParameter =
                _dataDictionary[NameStringWlanDsss.DataModAuto] as IBooleanParameter;
            _autoMod.HelpContext = 44009;
            Add(_autoMod);

            // dsss dsss modulation format; parent to submenu
            _modFmt.ButtonStyle = OneOfNBranchStyle.ValueOnBranch;
            _modFmt.MenuTitle = ResString(ResManager, "_modFmt_MenuTitle");
            // The branch opens a one-of-N menu panel that receives this key, so selections there
            // write the DataModFormat parameter set next.
            _modFmt.BranchContext =
                new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo),
                new object[] { _modFmt });
            _modFmt.Param =
                _dataDictionary[NameStringWlanDsss.DataModFormat] as IEnumParameter;
            // Adds the DSSS, CCK and PBCC submenus under this key.
            AddModulationFormats(_modFmt);
            _modFmt.HelpContext = 44010;
            Add(_modFmt);

            // ref filter
            _refFilter.ButtonStyle = OneOfNBranchStyle.ValueOnly;
            // Unlike the modulation key, the filter choices sit directly in one menu rather than
            // in submenus.
            _refFilter.MenuTitle = ResString(ResManager, "_refFilter_MenuTitle");
            _refFilter.BranchContext =
                new SoftPanelActivationInfo(typeof(OneOfNMenuPanelInfo),
                new object[] { _refFilter });
            _refFilter.Param =
                _dataDictionary[NameStringWlanDsss.RefFilterType] as IEnumParameter;
            // Rect, Gaussian and RaisedCos pair by position with help ids 44023 to 44025.
            AddOneOfNMembers(
                typeof(DsssRefFilter),
                new string[] { "Rect", "Gaussian", "RaisedCos" },
                new int[] { 44023, 44024, 44025 },
                _refFilter, ResManager);
            _refFilter.HelpContext = 44022;
            Add(_refFilter);

            // filter alpha/BT
            _alpha.ButtonStyle = ActiveFunctionStyle.Standard;
            _alpha.SelectedDataParameter =
                _dataDictionary[NameStringWlanDsss.FilterBT] as INumericParameter;
            _alpha.HelpContext = 44026;
            Add(_alpha);

        }

        /// <summary>
        /// 
        /// </summary>
        protected System.Resources.ResourceManager ResourceMgr
        {
            // A new ResourceManager is built on every read, so callers fetch it once into a local.
            get { return new System.Resources.ResourceManager(typeof(MeasSetupPanel)); }
        }


        /// <summary>
        /// AddModFormats
        /// </summary>
        /// <param name="data">the data object</param>
        void AddModulationFormats(IOneOfNMenuSoftKeyInfo data)
        {
            // This manager is separate from the one InitializePanel holds and serves the submenu
            // titles and format labels.
            System.Resources.ResourceManager ResManager = ResourceMgr;
            IOneOfNMenuSoftKeyInfo subMenu;

            // Each call returns a submenu placed under the modulation format key, and the same
            // local is reused for the next group.
            subMenu = AddOneOfNSubmenu(data, "_dsss", ResManager);
            // Every submenu reuses the parent key's help id 44010, while its members get their own
            // ids.
            subMenu.HelpContext = 44010;
            string[] names;
            int[] helpContextIds;

            // Barker1 and Barker2 take help ids 44012 and 44013 by position.
            names = new string[] { "Barker1", "Barker2" };
            helpContextIds = new int[] { 44012, 44013 }; // must load a help file
            AddOneOfNMembers(typeof(DsssDataModFmt), names, helpContextIds, subMenu, ResManager);

            subMenu = AddOneOfNSubmenu(data, "_cck", ResManager);
            subMenu.HelpContext = 44010;

            // All three groups pass DsssDataModFmt as the member type, while each submenu holds
            // only its own names.
            names = new string[] { "CCK5_5", "CCK11" };
            helpContextIds = new int[] { 44015, 44016 }; // must load a help file
            AddOneOfNMembers(typeof(DsssDataModFmt), names, helpContextIds, subMenu, ResManager);

            subMenu = AddOneOfNSubmenu(data, "_pbcc", ResManager);
            subMenu.HelpContext = 44010;

            // PBCC is the largest group, with four names paired with help ids 44018 to 44021.
            names = new string[] { "PBCC5_5", "PBCC11", "PBCC22", "PBCC33" };
            helpContextIds = new int[] { 44018, 44019, 44020, 44021 }; // must load a help file
            AddOneOfNMembers(typeof(DsssDataModFmt), names, helpContextIds, subMenu, ResManager);

        }

    }
}
