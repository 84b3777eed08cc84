/*
 * Two soft-key panels that each let the user pick one value of an enum parameter from a fixed row
 * of keys. Each constructor first calls InitializePanel, which creates the keys, tags each with
 * one enum member as ButtonData, labels them from LteAdvResources and adds them to the panel. The
 * constructor then groups the same keys into a OneOfNInfoList and binds it to an enum parameter
 * looked up by name in the data dictionary. The first panel offers seven momentary keys with
 * supplemental text; the second offers ten toggle keys without it.
 */
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.LteAdvCommon
{
    /// <summary>
    /// Panel of seven keys, one for each LteUlDlAllocationType member from _0 to _6, bound to the
    /// "PresetToUlDlConfig" parameter.
    /// </summary>
    internal class UlDlConfigPresetToStandardPanel : SoftPanelInfo
    {
        /// <summary>
        /// The data dictionary is handed to the base class and read back through _dataDictionary to
        /// find the parameter to bind; null is passed as the base's second argument.
        /// </summary>
        public UlDlConfigPresetToStandardPanel(IDataDictionary data)
            : base(data, null)
        {
            // Must run before the list below is built: the _Alloc fields stay null until
            // InitializePanel assigns them, so swapping the order would put null entries into the
            // selection group.
            InitializePanel();

            // The keys are passed in the same order InitializePanel adds them, _Alloc0 through
            // _Alloc6, so list position and key order match.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(_Alloc0, _Alloc1, _Alloc2, _Alloc3, _Alloc4, _Alloc5, _Alloc6);
            // The `as` cast yields null both when the name is absent and when the entry is not an
            // IEnumParameter.
            IEnumParameter paramUlDlConfigType = _dataDictionary.SafeGet("PresetToUlDlConfig") as IEnumParameter;
            if (paramUlDlConfigType != null)
            {
                // Binding happens only when the lookup succeeded; if it failed, the group is still
                // built and added below, just with no parameter attached.
                oneOfNInfoList.BindParameter = paramUlDlConfigType;
            }
            // Registered with the panel whether or not a parameter was bound.
            OneOfNInfoListCollection.Add(oneOfNInfoList);

        }

        #region Private Methods

        #region AddSoftkeys

        /// <summary>
        /// Builds each key in a fixed sequence of calls (create, style, ButtonData, labels,
        /// supplemental text, branch, help), adds it to the panel, then sets the panel's own Name,
        /// Title and HelpContext.
        /// </summary>
        private void InitializePanel()
        {
            #region Alloc0
            // The factory result replaces the field, which is still null at this point on a fresh
            // panel.
            _Alloc0 = SoftKeyInfoFactory.CreateInstance(_Alloc0);
            // All seven keys in this panel use Momentary; the second panel in this file uses
            // Toggle instead.
            _Alloc0.ButtonStyle = ImmediateActionStyle.Momentary;
            // The enum member stored here is what distinguishes this key within the bound one-of-N
            // group; key n carries LteUlDlAllocationType_n.
            _Alloc0.ButtonData = LteUlDlAllocationType.LteUlDlAllocationType_0;
            // Label text comes from the resource class, so wording changes belong in
            // LteAdvResources rather than here.
            _Alloc0.SetMultilineLabels(LteAdvResources.Alloc0);
            _Alloc0.SupplementalText = LteAdvResources.Alloc0_Sup;
            // Every key here uses SoftPanelInfo.ReturnToPrevious as its branch target rather than
            // a specific panel.
            _Alloc0.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Alloc0.HelpContext = 0;

            // Adding to the panel is separate from joining the one-of-N group; the constructor
            // does the latter.
            Add(_Alloc0);
            #endregion Alloc0

            #region Alloc1
            _Alloc1 = SoftKeyInfoFactory.CreateInstance(_Alloc1);
            _Alloc1.ButtonStyle = ImmediateActionStyle.Momentary;
            _Alloc1.ButtonData = LteUlDlAllocationType.LteUlDlAllocationType_1;
            _Alloc1.SetMultilineLabels(LteAdvResources.Alloc1);
            _Alloc1.SupplementalText = LteAdvResources.Alloc1_Sup;
            _Alloc1.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Alloc1.HelpContext = 0;

            Add(_Alloc1);
            #endregion Alloc1

            #region Alloc2
            // Same pattern as the first key; only the enum member and the resource strings differ
            // between _Alloc keys.
            _Alloc2 = SoftKeyInfoFactory.CreateInstance(_Alloc2);
            _Alloc2.ButtonStyle = ImmediateActionStyle.Momentary;
            _Alloc2.ButtonData = LteUlDlAllocationType.LteUlDlAllocationType_2;
            _Alloc2.SetMultilineLabels(LteAdvResources.Alloc2);
            _Alloc2.SupplementalText = LteAdvResources.Alloc2_Sup;
            _Alloc2.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Alloc2.HelpContext = 0;

            Add(_Alloc2);
            #endregion Alloc2

            #region Alloc3
            _Alloc3 = SoftKeyInfoFactory.CreateInstance(_Alloc3);
            _Alloc3.ButtonStyle = ImmediateActionStyle.Momentary;
            _Alloc3.ButtonData = LteUlDlAllocationType.LteUlDlAllocationType_3;
            _Alloc3.SetMultilineLabels(LteAdvResources.Alloc3);
            _Alloc3.SupplementalText = LteAdvResources.Alloc3_Sup;
            _Alloc3.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Alloc3.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Alloc3.HelpContext = 0;

            Add(_Alloc3);
            #endregion Alloc3

            #region Alloc4
            _Alloc4 = SoftKeyInfoFactory.CreateInstance(_Alloc4);
            _Alloc4.ButtonStyle = ImmediateActionStyle.Momentary;
            _Alloc4.ButtonData = LteUlDlAllocationType.LteUlDlAllocationType_4;
            _Alloc4.SetMultilineLabels(LteAdvResources.Alloc4);
            _Alloc4.SupplementalText = LteAdvResources.Alloc4_Sup;
            _Alloc4.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Alloc4.HelpContext = 0;

            Add(_Alloc4);
            #endregion Alloc4

            #region Alloc5
            _Alloc5 = SoftKeyInfoFactory.CreateInstance(_Alloc5);
            _Alloc5.ButtonStyle = ImmediateActionStyle.Momentary;
            // ButtonData follows the key index, so _Alloc5 maps to LteUlDlAllocationType_5.
            _Alloc5.ButtonData = LteUlDlAllocationType.LteUlDlAllocationType_5;
            _Alloc5.SetMultilineLabels(LteAdvResources.Alloc5);
            _Alloc5.SupplementalText = LteAdvResources.Alloc5_Sup;
            _Alloc5.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Alloc5.HelpContext = 0;

            Add(_Alloc5);
            #endregion Alloc5

            #region Alloc6
            // Last of the seven keys; a new allocation type needs a key built here, a field, and
            // an entry in the constructor's list.
            _Alloc6 = SoftKeyInfoFactory.CreateInstance(_Alloc6);
            _Alloc6.ButtonStyle = ImmediateActionStyle.Momentary;
            _Alloc6.ButtonData = LteUlDlAllocationType.LteUlDlAllocationType_6;
            _Alloc6.SetMultilineLabels(LteAdvResources.Alloc6);
            _Alloc6.SupplementalText = LteAdvResources.Alloc6_Sup;
            _Alloc6.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Alloc6.HelpContext = 0;

            Add(_Alloc6);
            #endregion Alloc6

            // Panel-level properties are assigned after all keys are added.
            Name = "PresetToStdUlDlConfigPanelInfo";
            // Title is taken from resources, while Name is the fixed string above.
            Title = LteAdvResources.UlDlAlloc;
            HelpContext = -1;
        }
        #endregion AddSoftkeys

        /// <summary>
        /// One field per key; the fields keep each key reachable after InitializePanel returns so
        /// the constructor can group them.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo _Alloc0;
        IOneOfNSelectionSoftKeyInfo _Alloc1;
        IOneOfNSelectionSoftKeyInfo _Alloc2;
        IOneOfNSelectionSoftKeyInfo _Alloc3;
        IOneOfNSelectionSoftKeyInfo _Alloc4;
        IOneOfNSelectionSoftKeyInfo _Alloc5;
        IOneOfNSelectionSoftKeyInfo _Alloc6;
        #endregion Private Methods
    }

    /// <summary>
    /// Panel of ten keys, one for each LteDwGPUpConfigType member from _0 to _9, bound to the
    /// "PresetToDwGPUpLenConfig" parameter; its construction mirrors the allocation panel above.
    /// </summary>
    internal class DwGpUpLenConfigPresetToStandardPanel : SoftPanelInfo
    {
        public DwGpUpLenConfigPresetToStandardPanel(IDataDictionary data)
            : base(data, null)
        {
            // As in the other panel, this call has to come first because the _Config fields are
            // null before it runs.
            InitializePanel();

            // Ten keys in creation order, _Config0 through _Config9.
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(_Config0, _Config1, _Config2, _Config3, _Config4, _Config5, _Config6, _Config7, _Config8, _Config9);
            // Returns null when the entry is missing or is not an IEnumParameter, in which case
            // the list is added without a binding.
            IEnumParameter paramDwGpUpConfigType = _dataDictionary.SafeGet("PresetToDwGPUpLenConfig") as IEnumParameter;
            if (paramDwGpUpConfigType != null)
            {
                oneOfNInfoList.BindParameter = paramDwGpUpConfigType;
            }
            // Added to the panel even when no parameter was bound.
            OneOfNInfoListCollection.Add(oneOfNInfoList);

        }

        #region Private Methods

        #region AddSoftkeys

        /// <summary>
        /// Same per-key sequence as the other panel's InitializePanel, but with Toggle style and no
        /// SupplementalText on any key.
        /// </summary>
        private void InitializePanel()
        {
            #region Conf0
            _Config0 = SoftKeyInfoFactory.CreateInstance(_Config0);
            // Toggle here, unlike the Momentary keys of the allocation panel.
            _Config0.ButtonStyle = ImmediateActionStyle.Toggle;
            // Key n carries LteDwGPUpConfigType_n as its ButtonData.
            _Config0.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_0;
            // Only labels are set; these keys get no supplemental text.
            _Config0.SetMultilineLabels(LteAdvResources.Config0);
            // Branches to SoftPanelInfo.ReturnToPrevious, the same target used by every key in
            // this file.
            _Config0.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config0.HelpContext = 0;

            Add(_Config0);
            #endregion Conf0

            #region Conf1
            _Config1 = SoftKeyInfoFactory.CreateInstance(_Config1);
            _Config1.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config1.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_1;
            _Config1.SetMultilineLabels(LteAdvResources.Config1);
            _Config1.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config1.HelpContext = 0;

            Add(_Config1);
            #endregion Conf1

            #region Conf2
            _Config2 = SoftKeyInfoFactory.CreateInstance(_Config2);
            _Config2.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config2.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_2;
            _Config2.SetMultilineLabels(LteAdvResources.Config2);
            _Config2.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config2.HelpContext = 0;

            Add(_Config2);
            #endregion Conf2

            #region Conf3
            _Config3 = SoftKeyInfoFactory.CreateInstance(_Config3);
            _Config3.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config3.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_3;
            _Config3.SetMultilineLabels(LteAdvResources.Config3);
            _Config3.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config3.HelpContext = 0;

            Add(_Config3);
            #endregion Conf3

            #region Conf4
            _Config4 = SoftKeyInfoFactory.CreateInstance(_Config4);
            _Config4.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config4.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_4;
            _Config4.SetMultilineLabels(LteAdvResources.Config4);
            _Config4.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config4.HelpContext = 0;

            Add(_Config4);
            #endregion Conf4

            #region Conf5
            _Config5 = SoftKeyInfoFactory.CreateInstance(_Config5);
            _Config5.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config5.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_5;
            _Config5.SetMultilineLabels(LteAdvResources.Config5);
            _Config5.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config5.HelpContext = 0;

            Add(_Config5);
            #endregion Conf5

            #region Conf6
            _Config6 = SoftKeyInfoFactory.CreateInstance(_Config6);
            _Config6.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config6.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_6;
            _Config6.SetMultilineLabels(LteAdvResources.Config6);
            _Config6.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config6.HelpContext = 0;

            Add(_Config6);
            #endregion Config6

            #region Config7
            _Config7 = SoftKeyInfoFactory.CreateInstance(_Config7);
            _Config7.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config7.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_7;
            _Config7.SetMultilineLabels(LteAdvResources.Config7);
            _Config7.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config7.HelpContext = 0;

            Add(_Config7);
            #endregion Config7

            #region Config8
            // Keys eight and nine follow the same pattern; only the enum member and label resource
            // change.
            _Config8 = SoftKeyInfoFactory.CreateInstance(_Config8);
            _Config8.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config8.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_8;
            _Config8.SetMultilineLabels(LteAdvResources.Config8);
            _Config8.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config8.HelpContext = 0;

            Add(_Config8);
            #endregion Config8

            #region Config9
            // Last of the ten keys; it must also appear at the end of the constructor's list to be
            // part of the selection group.
            _Config9 = SoftKeyInfoFactory.CreateInstance(_Config9);
            _Config9.ButtonStyle = ImmediateActionStyle.Toggle;
            _Config9.ButtonData = LteDwGPUpConfigType.LteDwGPUpConfigType_9;
            _Config9.SetMultilineLabels(LteAdvResources.Config9);
            _Config9.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _Config9.HelpContext = 0;

            Add(_Config9);
            #endregion Config9

            // The panel's Name is a fixed string, distinct from the allocation panel's Name.
            Name = "PresetToStdDwGpUpLenConfigPanelInfo";
            Title = LteAdvResources.DwGpUpLen;
            HelpContext = -1;
        }
        #endregion AddSoftkeys

        /// <summary>
        /// Ten fields, one per key, read by the constructor after InitializePanel fills them.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo _Config0;
        IOneOfNSelectionSoftKeyInfo _Config1;
        IOneOfNSelectionSoftKeyInfo _Config2;
        IOneOfNSelectionSoftKeyInfo _Config3;
        IOneOfNSelectionSoftKeyInfo _Config4;
        IOneOfNSelectionSoftKeyInfo _Config5;
        IOneOfNSelectionSoftKeyInfo _Config6;
        IOneOfNSelectionSoftKeyInfo _Config7;
        IOneOfNSelectionSoftKeyInfo _Config8;
        IOneOfNSelectionSoftKeyInfo _Config9;
        #endregion Private Methods
    }
}
