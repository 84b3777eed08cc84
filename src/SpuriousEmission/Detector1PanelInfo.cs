/*
 * Builds the "Detector 1" soft panel, whose five one-of-N keys pick the first detector for the
 * currently selected range of the spurious range table. The constructor takes the view container
 * from its arguments, creates and adds the keys, and then subscribes to changes of the selected
 * range number. Whenever that number changes, the keys are bound again to the matching element of
 * the per-range detector array, so the same keys always edit the selected range. Opening the panel
 * also sets the range table selection parameter to the value noted inline.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// The keys share one help context and return to the previous panel after a choice, so picking
    /// a detector both sets the value and closes the panel.
    /// </summary>
    internal class Detector1PanelInfo : SoftPanelInfo
    {
        private SpuriousEmissionViewContainer _viewContainer;

        private IOneOfNSelectionSoftKeyInfo _normal;
        private IOneOfNSelectionSoftKeyInfo _average;
        private IOneOfNSelectionSoftKeyInfo _peak;
        private IOneOfNSelectionSoftKeyInfo _sample;
        private IOneOfNSelectionSoftKeyInfo _negativePeak;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">data dictionary to bind to this panel</param>
        /// <param name="args">constructor arguments</param>
        public Detector1PanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
        {
            ExtractArgs(args);
            InitializePanel();
            InitializeEvents();
        }

        /// <summary>
        /// Requires a non-empty argument array whose first element is a
        /// SpuriousEmissionViewContainer. If the array is null or empty, a debug assertion fires
        /// and the field stays null. A first element of another type also leaves the field null,
        /// because the "as" cast yields null, and the second assertion reports it.
        /// </summary>
        private void ExtractArgs(object[] args)
        {
            if (args == null ||  args.Length == 0)
            {
                AssertUtil.DebugAssert("Detector1PanelInfo::ExtractArgs", false, "Invalid Argument", "Argument was null or empty. SpuriousEmissionViewContainer is needed as an argument.");
                return;
            }

            _viewContainer = args[0] as SpuriousEmissionViewContainer;        
            AssertUtil.DebugAssert("Detector1PanelInfo::ExtractArgs", _viewContainer != null, "Invalid Argument", "Argument could not be casted to SpuriousEmissionViewContainer. Argument must be SpuriousEmissionViewContainer.");
        }

        private void InitializePanel()
        {
            {
                // The factory is given each field's current value, which is null at this point,
                // and a new key instance is stored in its place.
                _normal = SoftKeyInfoFactory.CreateInstance(_normal);
                _average = SoftKeyInfoFactory.CreateInstance(_average);
                _peak = SoftKeyInfoFactory.CreateInstance(_peak);
                _sample = SoftKeyInfoFactory.CreateInstance(_sample);
                _negativePeak = SoftKeyInfoFactory.CreateInstance(_negativePeak);

                // ButtonData holds the Detector1Selection value that this key stands for in the
                // one-of-N group.
                _normal.ButtonData = Detector1Selection.Normal;
                _normal.ButtonStyle = ImmediateActionStyle.NonLatching;
                _normal.SetMultilineLabels(
                                   SoftpanelResources.Normal);
                _normal.HelpContext = 8516;
                _normal.BranchContext = ReturnToPrevious;
                _normal.Enabled = true;
                _normal.KeyState = SoftKeyStates.Default;
                _normal.Name = "_normal";
                _normal.UserEnabled = true;
                _normal.Visible = true;

                _average.ButtonData = Detector1Selection.Average;
                // Average is the only key with the LogRMSLabel style and a supplemental label
                // line; the other four keys are non-latching keys with a single label.
                _average.ButtonStyle = ImmediateActionStyle.LogRMSLabel;
                _average.SetMultilineLabels(
                                   SoftpanelResources.Average);
                _average.SetMultilineSupplemental(
                                               SoftpanelResources.LogRMSV);
                _average.HelpContext = 8516;
                _average.BranchContext = ReturnToPrevious;
                _average.Enabled = true;
                _average.KeyState = SoftKeyStates.Default;
                _average.Name = "_average";
                _average.UserEnabled = true;
                _average.Visible = true;

                _peak.ButtonData = Detector1Selection.Peak;
                _peak.ButtonStyle = ImmediateActionStyle.NonLatching;
                _peak.SetMultilineLabels(
                                   SoftpanelResources.Peak);
                _peak.HelpContext = 8516;
                _peak.BranchContext = ReturnToPrevious;
                _peak.Enabled = true;
                _peak.KeyState = SoftKeyStates.Default;
                _peak.Name = "_peak";
                _peak.UserEnabled = true;
                _peak.Visible = true;

                _sample.ButtonData = Detector1Selection.Sample;
                _sample.ButtonStyle = ImmediateActionStyle.NonLatching;
                _sample.SetMultilineLabels(
                                   SoftpanelResources.Sample);
                _sample.HelpContext = 8516;
                _sample.BranchContext = ReturnToPrevious;
                _sample.Enabled = true;
                _sample.KeyState = SoftKeyStates.Default;
                _sample.Name = "_sample";
                _sample.UserEnabled = true;
                _sample.Visible = true;

                _negativePeak.ButtonData = Detector1Selection.NegativePeak;
                _negativePeak.ButtonStyle = ImmediateActionStyle.NonLatching;
                _negativePeak.SetMultilineLabels(
                                   SoftpanelResources.NegativePeak);
                _negativePeak.HelpContext = 8516;
                _negativePeak.BranchContext = ReturnToPrevious;
                _negativePeak.Enabled = true;
                _negativePeak.KeyState = SoftKeyStates.Default;
                _negativePeak.Name = "_negativePeak";
                _negativePeak.UserEnabled = true;
                _negativePeak.Visible = true;
            }

            Add(_normal);
            Add(_average);
            Add(_peak);
            Add(_sample);
            Add(_negativePeak);
            Name = "Detector1Panel";
            // The title is the shared detector title followed by " 1".
            Title = SoftpanelResources.DetectorTitle + " 1";
            HelpContext = 8516;
            // OnActiveContext runs each time this panel becomes the active context.
            ActiveContext = OnActiveContext;
        }

        private void InitializeEvents()
        {
            // The handler is registered for AfterValueChanged on the selected range number, so it
            // runs after each new value has been stored.
            AddEventInfo(_dataDictionary[SpuriousEmissionNameStrings.SelectedRangeNumber], OnSelectedRangeNumberChanged, "AfterValueChanged", true);
        }


        private void OnActiveContext(object sender, EventArgs e)
        {
            // If the entry is missing or is not an int parameter, nothing is changed.
            IIntParameter rangeSelection = _dataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeTableSelection) as IIntParameter;

            if (rangeSelection != null)
                rangeSelection.Value = 3; /* Custom Range Selection */
        }

        private void OnSelectedRangeNumberChanged(object sender, EventArgs e)
        {
            // Both lookups fail quietly: if either entry is missing or has the wrong type, the
            // current binding is kept.
            IIntParameter rangeIndex = _dataDictionary.SafeGet(SpuriousEmissionNameStrings.SelectedRangeNumber) as IIntParameter;

            if (rangeIndex == null)
                return;

            IEnumParameterArray rangeDet1Array = _dataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeDetector1Array) as IEnumParameterArray;

            if (rangeDet1Array == null)
                return;

            // The five keys are grouped in this order into one list, so exactly one of them shows
            // as selected for the bound enum value.
            OneOfNInfoList oneOfNList =
                new OneOfNInfoList(new IOneOfNSelectionInfo[]
                                       {_normal, _average, _peak, _sample, _negativePeak});

            // The selected range number is one-based and the array is zero-based. For example,
            // range 1 binds element 0, and range 3 binds element 2.
            oneOfNList.BindParameter = rangeDet1Array[rangeIndex.Value - 1];

            // The collection is cleared before the new list is added, so only the binding for the
            // current range stays active.
            OneOfNInfoListCollection.Clear();
            OneOfNInfoListCollection.Add(oneOfNList);
        }

    }
}
