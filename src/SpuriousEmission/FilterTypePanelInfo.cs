/*
 * Builds a two-key soft panel (Gaussian and Flattop) for the filter type of a spurious emission
 * range. It binds the keys' one-of-N selection to the per-range filter type array entry for the
 * selected range. The constructor extracts the view container argument, sets up the keys, and
 * subscribes to changes of the selected range number. Each change rebinds the selection to the
 * matching array element. Activating the panel writes 1 to the range table selection parameter.
 */
#region System attributes
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using System;
using System.Windows.Forms;

#endregion

namespace Agilent.SA.Measurements.SpuriousEmission
{
    internal class FilterTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Set from the first constructor argument. It is null if that argument is missing or is
        /// not a SpuriousEmissionViewContainer.
        /// </summary>
        SpuriousEmissionViewContainer _viewContainer;

        private IOneOfNSelectionSoftKeyInfo _gaussian;
        private IOneOfNSelectionSoftKeyInfo _flattop;

        public FilterTypePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            ExtractArgs(args);
            InitializePanel();
            InitializeEvents();
        }

        /// <summary>
        /// Ensure valid argument to utilize.
        /// </summary>
        /// <param name="args">Arguments passed to panel</param>
        private void ExtractArgs(object[] args)
        {
            // A missing argument only asserts in debug builds; the panel is still built with a
            // null view container.
            if (args == null || args.Length == 0)
            {
                AssertUtil.DebugAssert("FilterTypePanelInfo::ExtractArgs", false, "Invalid Argument",
                                       "Argument was null or empty. SpuriousEmissionViewContainer is needed as an argument.");
                return;
            }

            _viewContainer = args[0] as SpuriousEmissionViewContainer;
            AssertUtil.DebugAssert("FilterTypePanelInfo::ExtractArgs", _viewContainer != null, "Invalid Argument",
                                   "Argument could not be casted to SpuriousEmissionViewContainer. Argument must be SpuriousEmissionViewContainer.");
        }

        /// <summary>
        /// Initializes the softkeys on the panel.
        /// </summary>
        private void InitializePanel()
        {
            // Both fields are null before this call and hold factory-created key instances after
            // it.
            _gaussian = SoftKeyInfoFactory.CreateInstance(_gaussian);
            _flattop = SoftKeyInfoFactory.CreateInstance(_flattop);

            // Gaussian
            _gaussian.ButtonData = Measurements.FilterType.Gaussian;
            // Gaussian is the only key of the two with the Auto style and a supplemental label.
            _gaussian.ButtonStyle = ImmediateActionStyle.Auto;
            _gaussian.SetMultilineLabels(SoftpanelResources.Gaussian);
            _gaussian.SetMultilineSupplemental(SoftpanelResources.NormalBraces);
            _gaussian.HelpContext = 8511;
            _gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _gaussian.Enabled = true;
            _gaussian.KeyState = SoftKeyStates.Tablet;
            _gaussian.Name = "_gaussian";
            _gaussian.UserEnabled = true;
            _gaussian.Visible = true;

            // Flattop
            _flattop.ButtonData = Measurements.FilterType.Flattop;
            _flattop.ButtonStyle = ImmediateActionStyle.Switch;
            _flattop.SetMultilineLabels(SoftpanelResources.Flattop);
            _flattop.HelpContext = 8511;
            _flattop.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _flattop.Enabled = true;
            _flattop.KeyState = SoftKeyStates.Tablet;
            _flattop.Name = "_flattop";
            _flattop.UserEnabled = true;
            _flattop.Visible = true;

            Add(_gaussian);
            Add(_flattop);

            // Unlike the detector and IF gain panels, no panel Name is assigned here.
            Title = SoftpanelResources.FilterTypeTitle;
            HelpContext = 8511;
            ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// Connect any events.
        /// </summary>
        private void InitializeEvents()
        {
            AddEventInfo(_dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber], OnSelectedRangeNumberChanged,
                         "AfterValueChanged", true);
        }

        /// <summary>
        /// Set the Range Table Selection to 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(Object sender, EventArgs e)
        {

            IIntParameter rangeTableSelectionParameter =
                _dataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeTableSelection) as IIntParameter;
            if (rangeTableSelectionParameter != null)
            {
                // Written on every activation; the detector-2 panel writes 3 instead.
                rangeTableSelectionParameter.Value = 1;
            }
        }

        private void OnSelectedRangeNumberChanged(object sender, EventArgs e)
        {
            // This handler reads with the dictionary indexer rather than SafeGet, unlike the
            // detector-2 panel. Either missing parameter makes it return without rebinding.
            IIntParameter selectedRangeNumber = _dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber] as IIntParameter;

            if (selectedRangeNumber == null)
                return;

            IEnumParameterArray rangeFilterArray = _dataDictionary[SpuriousEmissionNameStrings.RangeFilterTypeArray] as IEnumParameterArray;
            if (rangeFilterArray == null)
                return;

            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _gaussian, _flattop });
            // The range number is 1-based, so range 2 binds element 1 of the filter type array.
            oneOfNList.BindParameter = rangeFilterArray[selectedRangeNumber.Value - 1];

            // The collection is cleared so only the group for the current range remains bound.
            OneOfNInfoListCollection.Clear();
            OneOfNInfoListCollection.Add(oneOfNList);
        }
    }
}
