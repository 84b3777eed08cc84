/*
 * Builds a six-key soft panel for choosing the second detector of a spurious emission range. It
 * keeps the one-of-N selection bound to the entry of the per-range detector-2 array for the
 * currently selected range. The constructor reads the view container from the arguments, creates
 * and configures the keys, then registers for changes to the selected range number. Each change to
 * that number rebuilds and rebinds the key group, so the highlighted key follows whichever range
 * is being edited. When the panel becomes active, it writes 3 to the range table selection
 * parameter.
 */
#region System attributes
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.GpsaTypes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Common;
using Agilent.SA.Utils;
using System;


#endregion

namespace Agilent.SA.Measurements.SpuriousEmission
{
    internal class Detector2PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Holds the first constructor argument. It stays null if the argument is missing or of
        /// another type; that case only raises a debug assertion, and construction continues.
        /// </summary>
        SpuriousEmissionViewContainer _viewContainer;
        private IOneOfNSelectionSoftKeyInfo _off;
        private IOneOfNSelectionSoftKeyInfo _normal;
        private IOneOfNSelectionSoftKeyInfo _average;
        private IOneOfNSelectionSoftKeyInfo _peak;
        private IOneOfNSelectionSoftKeyInfo _sample;
        private IOneOfNSelectionSoftKeyInfo _negativePeak;

        /// <summary>
        /// The order matters: the keys must exist before the range-number handler is registered,
        /// because that handler puts the key fields into the selection list.
        /// </summary>
        public Detector2PanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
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
            // A null or empty argument array asserts in debug builds and returns early, leaving
            // _viewContainer null.
            if (args == null || args.Length == 0)
            {
                AssertUtil.DebugAssert("Detector2PanelInfo::ExtractArgs", false, "Invalid Argument",
                                       "Argument was null or empty. SpuriousEmissionViewContainer is needed as an argument.");
                return;
            }

            // The 'as' cast yields null for an argument of the wrong type instead of throwing, so
            // the assertion below is the only report of it.
            _viewContainer = args[0] as SpuriousEmissionViewContainer;
            AssertUtil.DebugAssert("Detector2PanelInfo::ExtractArgs", _viewContainer != null, "Invalid Argument",
                                   "Argument could not be casted to SpuriousEmissionViewContainer. Argument must be SpuriousEmissionViewContainer");
        }

        /// <summary>
        /// Initializes the softkeys on the panel.
        /// </summary>
        private void InitializePanel()
        {
            // Every key field is still null here and is assigned a new instance from the factory
            // before any property is set.
            _off = SoftKeyInfoFactory.CreateInstance(_off);
            _normal = SoftKeyInfoFactory.CreateInstance(_normal);
            _average = SoftKeyInfoFactory.CreateInstance(_average);
            _peak = SoftKeyInfoFactory.CreateInstance(_peak);
            _sample = SoftKeyInfoFactory.CreateInstance(_sample);
            _negativePeak = SoftKeyInfoFactory.CreateInstance(_negativePeak);

            // Off
            _off.ButtonData = Detector2Selection.Off;
            // ButtonData holds the Detector2Selection value this key stands for in the one-of-N
            // group that OnSelectedRangeNumberChanged binds to the range's detector parameter.
            _off.ButtonStyle = ImmediateActionStyle.Switch;
            _off.SetMultilineLabels(SoftpanelResources.Off);
            _off.HelpContext = 8517;
            _off.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _off.Enabled = true;
            _off.KeyState = SoftKeyStates.Tablet;
            _off.Name = "_off";
            _off.UserEnabled = true;
            _off.Visible = true;

            // Normal
            _normal.ButtonData = Detector2Selection.Normal;
            _normal.ButtonStyle = ImmediateActionStyle.Switch;
            _normal.SetMultilineLabels(SoftpanelResources.Normal);
            _normal.HelpContext = 8517;
            _normal.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _normal.Enabled = true;
            _normal.KeyState = SoftKeyStates.Tablet;
            _normal.Name = "_normal";
            _normal.UserEnabled = true;
            _normal.Visible = true;

            // RMS
            _average.ButtonData = Detector2Selection.RMS;
            // This key is labelled Average but carries the RMS selection. It is the only key of
            // the six with the Auto button style and a supplemental label.
            _average.ButtonStyle = ImmediateActionStyle.Auto;
            _average.SetMultilineLabels(SoftpanelResources.Average);
            _average.SetMultilineSupplemental(SoftpanelResources.LogRMSV);
            _average.HelpContext = 8517;
            _average.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _average.Enabled = true;
            _average.KeyState = SoftKeyStates.Tablet;
            _average.Name = "_average";
            _average.UserEnabled = true;
            _average.Visible = true;

            // Peak
            _peak.ButtonData = Detector2Selection.Peak;
            _peak.ButtonStyle = ImmediateActionStyle.Switch;
            _peak.SetMultilineLabels(SoftpanelResources.Peak);
            _peak.HelpContext = 8517;
            _peak.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _peak.Enabled = true;
            _peak.KeyState = SoftKeyStates.Tablet;
            _peak.Name = "_peak";
            _peak.UserEnabled = true;
            _peak.Visible = true;

            // Sample
            _sample.ButtonData = Detector2Selection.Sample;
            _sample.ButtonStyle = ImmediateActionStyle.Switch;
            _sample.SetMultilineLabels(SoftpanelResources.Sample);
            _sample.HelpContext = 8517;
            _sample.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _sample.Enabled = true;
            _sample.KeyState = SoftKeyStates.Tablet;
            _sample.Name = "_sample";
            _sample.UserEnabled = true;
            _sample.Visible = true;

            // Negative Peak
            _negativePeak.ButtonData = Detector2Selection.NegativePeak;
            _negativePeak.ButtonStyle = ImmediateActionStyle.Switch;
            _negativePeak.SetMultilineLabels(SoftpanelResources.NegativePeak);
            _negativePeak.HelpContext = 8517;
            _negativePeak.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _negativePeak.Enabled = true;
            _negativePeak.KeyState = SoftKeyStates.Tablet;
            _negativePeak.Name = "_negativePeak";
            _negativePeak.UserEnabled = true;
            _negativePeak.Visible = true;

            // Keys are added in the same order in which they are listed in the one-of-N group
            // built in OnSelectedRangeNumberChanged.
            Add(_off);
            Add(_normal);
            Add(_average);
            Add(_peak);
            Add(_sample);
            Add(_negativePeak);

            Name = "Detector2Panel";
            // The shared detector title gets " 2" appended to tell this panel apart from the first
            // detector's panel.
            Title = SoftpanelResources.DetectorTitle + " 2";
            HelpContext = 8517;
            ActiveContext += OnActiveContext;
        }

        /// <summary>
        /// Connect any events.
        /// </summary>
        private void InitializeEvents()
        {
            AddEventInfo(_dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber],
                         OnSelectedRangeNumberChanged, "AfterValueChanged", true);
        }

        /// <summary>
        /// Set the Range Table Selection to 3
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(Object sender, EventArgs e)
        {
            // If the parameter is absent or is not an integer parameter, SafeGet plus the cast
            // leave it null and nothing is written.
            IIntParameter rangeTableSelectionParameter =
                _dataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeTableSelection) as IIntParameter;
            if (rangeTableSelectionParameter != null)
            {
                // The fixed value 3 is written on every activation; the filter type panel writes 1
                // in the same way.
                rangeTableSelectionParameter.Value = 3;
            }
        }

        private void OnSelectedRangeNumberChanged(object sender, EventArgs e)
        {
            // Each missing or mistyped parameter makes the handler return without touching the
            // current binding, so the previous range's binding stays in place.
            IIntParameter selectedRangeNumber = _dataDictionary.SafeGet(SpuriousEmissionNameStrings.SelectedRangeNumber)
                as IIntParameter;

            if (selectedRangeNumber == null)
                return;

            IEnumParameterArray rangeDetectorArray = _dataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeDetector2Array)
            as IEnumParameterArray;
            if (rangeDetectorArray == null)
                return;

            // A new list is built on each change rather than rebinding the old one; the key order
            // matches the order they were added to the panel.
            OneOfNInfoList oneOfNList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { _off, _normal, _average, _peak, _sample, _negativePeak });
            // Range numbers are 1-based while the array is 0-based. For example, selected range 1
            // binds element 0 and range 4 binds element 3.
            oneOfNList.BindParameter = rangeDetectorArray[selectedRangeNumber.Value - 1];

            // Clearing first keeps exactly one group in the collection, so keys are never bound to
            // two ranges at once.
            OneOfNInfoListCollection.Clear();
            OneOfNInfoListCollection.Add(oneOfNList);
        }
    }
}
