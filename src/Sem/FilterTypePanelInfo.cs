/*
 * Builds the SEM soft-key panel that offers three mutually exclusive filter-shape choices. The
 * constructor first creates and configures the three keys through InitializePanel. It then groups
 * them in a one-of-N list bound to the "SemRbwShape" enum parameter, and each key carries the
 * SemFilterType value it stands for in ButtonData. Each key is set to return to the previous panel
 * when pressed.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
    public class FilterTypePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo _autoSense;
        private IOneOfNSelectionSoftKeyInfo _gaussian;
        private IOneOfNSelectionSoftKeyInfo _flattop;

        #region Constructors and Private Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterTypePanelInfo"/> class.
        /// </summary>
        /// <param name="dic">The dictionary.</param>
        public FilterTypePanelInfo(IDataDictionary dic)
            : base(dic)
        {
            // Must run before the list is built: until InitializePanel assigns them, the three
            // fields are null, and the array below would capture those nulls.
            InitializePanel();
            var oneOfNSelectionInfos = new OneOfNInfoList(
                    new IOneOfNSelectionInfo[] { _autoSense, _gaussian, _flattop });
            // The as-cast leaves BindParameter null if the dictionary entry is not an
            // IEnumParameter.
            oneOfNSelectionInfos.BindParameter =
                _dataDictionary.SafeGet("SemRbwShape") as IEnumParameter;
            OneOfNInfoListCollection.Add(oneOfNSelectionInfos);
        }

        /// <summary>
        /// Initializes the panel.
        /// </summary>
        private void InitializePanel()
        {
            // Each field is passed to the factory while still null and then replaced with the
            // instance the factory returns.
            _autoSense = SoftKeyInfoFactory.CreateInstance(_autoSense);
            _gaussian = SoftKeyInfoFactory.CreateInstance(_gaussian);
            _flattop = SoftKeyInfoFactory.CreateInstance(_flattop);

            // The auto key's supplemental text refers to each offset and carrier, while the
            // Gaussian and Flattop keys use the all-offsets-and-carriers text.
            _autoSense.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _autoSense.ButtonData = SemFilterType.AUTO;
            _autoSense.ButtonStyle = ImmediateActionStyle.Clickable30;
            _autoSense.Enabled = true;
            _autoSense.SetMultilineLabels(SoftpanelResources.AutoSense);
            _autoSense.Name = "_autoSense";
            _autoSense.SetMultilineSupplemental(SoftpanelResources.EachOffsetAndCarrier);
            _autoSense.Visible = true;

            _gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _gaussian.ButtonData = SemFilterType.GAUSSIAN;
            _gaussian.ButtonStyle = ImmediateActionStyle.Clickable30;
            _gaussian.Enabled = true;
            // The Gaussian and Flattop labels come from the enum's GUI short name, while the auto
            // key's label comes from a resource string.
            _gaussian.SetMultilineLabels(EnumUtils.GetGuiShortName(SemFilterType.GAUSSIAN));
            _gaussian.Name = "_gaussian";
            _gaussian.SetMultilineSupplemental(SoftpanelResources.AllOffsetsAndCarriers);
            _gaussian.Visible = true;

            _flattop.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _flattop.ButtonData = SemFilterType.FLATTOP;
            _flattop.ButtonStyle = ImmediateActionStyle.Clickable30;
            _flattop.Enabled = true;
            _flattop.SetMultilineLabels(EnumUtils.GetGuiShortName(SemFilterType.FLATTOP));
            _flattop.Name = "_flattop";
            _flattop.SetMultilineSupplemental(SoftpanelResources.AllOffsetsAndCarriers);
            _flattop.Visible = true;

            // The order of these Add calls sets the order of the keys on the panel.
            Add(_autoSense);
            Add(_gaussian);
            Add(_flattop);

            Name = "FilterTypePanel";
            Title = SoftpanelResources.FilterTypeTitle;
            HelpContext = 9078;
        }

        #endregion Constructors and Private Methods
    }
}
