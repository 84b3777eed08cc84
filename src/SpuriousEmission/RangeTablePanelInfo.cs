/*
 * Builds the soft-key panel for the Spurious Emission range table and keeps each key bound to the
 * entry for the range being shown. Every setting is stored in the data dictionary as a parameter
 * array with one element per range. SelectedRangeNumber is 1-based, so UpdateContext reads element
 * SelectedRangeNumber - 1 from each array and attaches it to the matching key. The constructor
 * needs the view container in args[0] and must extract it before building keys, because the branch
 * keys pass it to their sub-panels. ConnectEvents subscribes to every array element and then binds
 * the keys; DisconnectEvents undoes both. The panel's current page and the RangeTableSelection
 * parameter are kept equal in both directions.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.SpuriousEmission
{
    /// <summary>
    /// RangeTable panel class of Spurious Emission
    /// </summary>
    public class RangeTablePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Pointer to ViewContainer for the SEM
        /// </summary>
        private SpuriousEmissionViewContainer _viewContainer;

        /// <summary>
        /// Soft key for ranging
        /// </summary>
        private IActiveFunctionSoftKeyInfo _range;

        /// <summary>
        /// Soft to set start freq
        /// </summary>
        private IActiveFunctionSoftKeyInfo _startFrequency;

        /// <summary>
        /// Soft to set stop freq
        /// </summary>
        private IActiveFunctionSoftKeyInfo _stopFrequency;

        /// <summary>
        /// Soft key for RBW
        /// </summary>
        private IActiveFunctionSoftKeyInfo _rbw;

        /// <summary>
        /// Soft key for VBW
        /// </summary>
        private IActiveFunctionSoftKeyInfo _vbw;

        /// <summary>
        /// Soft key for filter type
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _filterType;

        /// <summary>
        /// Soft key for Absolute Limit Start Limit
        /// </summary>
        private IActiveFunctionSoftKeyInfo _absStartLimit;

        /// <summary>
        /// Soft key for Absolute Limit Stop Limit
        /// </summary>
        private IActiveFunctionSoftKeyInfo _absStopLimit;

        /// <summary>
        /// Soft key for Peak Excursion
        /// </summary>
        private IActiveFunctionSoftKeyInfo _peakExcursion;

        /// <summary>
        /// Soft key for Peak Threshold
        /// </summary>
        private IActiveFunctionSoftKeyInfo _peakThreshold;

        /// <summary>
        /// Soft key for Attenuation
        /// </summary>
        private IActiveFunctionSoftKeyInfo _attenuation;

        /// <summary>
        /// Soft key for permission of RF input power range
        /// </summary>
        private IActiveFunctionSoftKeyInfo _rfPowerRange;

        /// <summary>
        /// Soft key for detector 1
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _detector1;

        /// <summary>
        /// Soft key for detector 2
        /// </summary>
        private IOneOfNBranchSoftKeyInfo _detector2;

        /// <summary>
        /// Soft key for Sweep Time
        /// </summary>
        private IActiveFunctionSoftKeyInfo _sweepTime;

        /// <summary>
        /// Soft key for Points
        /// </summary>
        private IActiveFunctionSoftKeyInfo _points;

        /// <summary>
        /// Soft key for set IF gain
        /// </summary>
        private IAutoOneOfNSoftKeyInfo _ifGain;

        /// <summary>
        /// Initialize RangeTablePanel
        /// </summary>
        /// <param name="dic">Pointer to data dictionary</param>
        /// <param name="args">Argument object</param>
        public RangeTablePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Extract the args
            ExtractArgs(args);

            // Initialization
            InitializePanel();
            // Runs last, after InitializePanel has created and added every key, so the
            // RangeTableSelection handler can only move between pages that already exist.
            InitializeEvents();
        }

        /// <summary>
        /// Extract args when constructed
        /// </summary>
        /// <param name="args">Argument passed to constructor</param>
        private void ExtractArgs(object[] args)
        {
            // A null or empty argument list leaves _viewContainer null. The branch keys built
            // later then pass null to their sub-panels, and UpdateContext reads
            // _viewContainer.Measurement when it binds the frequency keys.
            if ((args == null) || (args.Length == 0))
            {
                AssertUtil.DebugAssert(
                    "RangeTablePanelInfo::ExtractArgs",
                    false,
                    "Invalid Argument",
                    "Argument was null or empty. SpuriousEmissionViewContainer is needed as an argument.");
                // Returns without reading args[0], which would throw IndexOutOfRangeException on
                // an empty array.
                return;
            }

            // The "as" cast gives null instead of throwing when args[0] is some other type. The
            // assert below reports this, but the method sets nothing else either way.
            _viewContainer = args[0] as SpuriousEmissionViewContainer;
            AssertUtil.DebugAssert(
                "RangeTablePanelInfo::ExtractArgs",
                _viewContainer != null,
                "Invalid Argument",
                "Argument could not be casted to SpuriousEmissionViewContainer. Argument must be SpuriousEmissionViewContainer.");
        }

        /// <summary>
        /// Initialize panel to add keys
        /// </summary>
        private void InitializePanel()
        {
            // Create keys
            _range = SoftKeyInfoFactory.CreateInstance(_range);
            // Each factory call takes the field's current value and the field is replaced with the
            // instance it returns. The start and stop frequency keys are left out here because the
            // virtual CreateStartStopFrequencyKeys makes them.
            _rbw = SoftKeyInfoFactory.CreateInstance(_rbw);
            _vbw = SoftKeyInfoFactory.CreateInstance(_vbw);
            _filterType = SoftKeyInfoFactory.CreateInstance(_filterType);
            _absStartLimit = SoftKeyInfoFactory.CreateInstance(_absStartLimit);
            _absStopLimit = SoftKeyInfoFactory.CreateInstance(_absStopLimit);
            _peakExcursion = SoftKeyInfoFactory.CreateInstance(_peakExcursion);
            _peakThreshold = SoftKeyInfoFactory.CreateInstance(_peakThreshold);
            _attenuation = SoftKeyInfoFactory.CreateInstance(_attenuation);
            _rfPowerRange = SoftKeyInfoFactory.CreateInstance(_rfPowerRange);
            _detector1 = SoftKeyInfoFactory.CreateInstance(_detector1);
            _detector2 = SoftKeyInfoFactory.CreateInstance(_detector2);
            _sweepTime = SoftKeyInfoFactory.CreateInstance(_sweepTime);
            _points = SoftKeyInfoFactory.CreateInstance(_points);
            _ifGain = SoftKeyInfoFactory.CreateInstance(_ifGain);

            // This is a virtual call made from the constructor. In C#, an override in a derived
            // class runs here before that derived class's own constructor body has run. The null
            // checks on _startFrequency and _stopFrequency in UpdateContext and DisconnectEvents
            // allow for an override that leaves either field null.
            CreateStartStopFrequencyKeys();

            // Common appearances
            _range.BinaryLeftText = ResourceCatalog.SoftpanelResources.On;
            // _range is a two-state On/Off key. Its BinaryToggle is set from RangeStateArray in
            // UpdateContext each time the selected range changes.
            _range.BinaryRightText = ResourceCatalog.SoftpanelResources.Off;
            _range.ButtonStyle = ActiveFunctionStyle.TwoState;

            // Setup main page keys
            _range.SetMultilineLabels(
                ResourceCatalog.SoftpanelResources.Range);
            // Each key gets its own help context number, and this panel as a whole has a separate
            // one near the end of this method.
            _range.HelpContext = 8506;
            _range.Enabled = true;
            _range.KeyState = SoftKeyStates.Black;
            _range.Name = "_range";
            _range.UserEnabled = true;
            _range.Visible = true;

            // RBW, VBW, absolute stop limit, attenuation, RF power range, sweep time and points
            // are all two-state Auto/Man keys. For each of them UpdateContext binds both a value
            // parameter and a boolean mode parameter for the selected range.
            _rbw.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _rbw.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _rbw.ButtonStyle = ActiveFunctionStyle.TwoState;
            _rbw.SetMultilineLabels(
                ResourceCatalog.SoftpanelResources.ResBw);
            _rbw.HelpContext = 8509;
            _rbw.Enabled = true;
            _rbw.KeyState = SoftKeyStates.Black;
            _rbw.Name = "_rbw";
            _rbw.UserEnabled = true;
            _rbw.Visible = true;

            _vbw.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _vbw.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _vbw.ButtonStyle = ActiveFunctionStyle.TwoState;
            _vbw.SetMultilineLabels(
                ResourceCatalog.SoftpanelResources.VideoBw);
            _vbw.HelpContext = 8510;
            _vbw.Enabled = true;
            _vbw.KeyState = SoftKeyStates.Black;
            _vbw.Name = "_vbw";
            _vbw.UserEnabled = true;
            _vbw.Visible = true;

            // A navigation branch that opens FilterTypePanelInfo and hands it the same view
            // container this panel received. The detector keys below work the same way.
            _filterType.BranchContext = new SoftPanelActivationInfo(typeof(FilterTypePanelInfo), _viewContainer);
            _filterType.ButtonStyle = OneOfNBranchStyle.Navigation;
            _filterType.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FilterType);
            _filterType.Enabled = true;
            _filterType.KeyState = SoftKeyStates.Black;
            _filterType.Name = "_filterType";
            _filterType.UserEnabled = true;
            _filterType.Visible = true;
            _filterType.HelpContext = 8511;

            // Setup range page keys
            _absStartLimit.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _absStartLimit.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AbsStartLimit);
            _absStartLimit.HelpContext = 8512;
            _absStartLimit.Enabled = true;
            _absStartLimit.KeyState = SoftKeyStates.Black;
            _absStartLimit.Name = "_absStartLimit";
            _absStartLimit.UserEnabled = true;
            _absStartLimit.Visible = true;

            // The Auto/Man state of this key comes from RangeLimitModeArray. That is the only mode
            // array bound to either of the two limit keys.
            _absStopLimit.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _absStopLimit.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _absStopLimit.ButtonStyle = ActiveFunctionStyle.TwoState;
            _absStopLimit.SetMultilineLabels(ResourceCatalog.SoftpanelResources.AbsStopLimit);
            _absStopLimit.HelpContext = 8513;
            _absStopLimit.Enabled = true;
            _absStopLimit.KeyState = SoftKeyStates.Black;
            _absStopLimit.Name = "_absStopLimit";
            _absStopLimit.UserEnabled = true;
            _absStopLimit.Visible = true;

            // Peak excursion and peak threshold are plain value keys. UpdateContext binds them to
            // RangePeakExcursionArray and RangePeakThresholdArray for the selected range.
            _peakExcursion.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _peakExcursion.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PeakExcursion);
            _peakExcursion.HelpContext = 8514;
            _peakExcursion.Enabled = true;
            _peakExcursion.KeyState = SoftKeyStates.Black;
            _peakExcursion.Name = "_peakExcursion";
            _peakExcursion.UserEnabled = true;
            _peakExcursion.Visible = true;

            _peakThreshold.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _peakThreshold.SetMultilineLabels(ResourceCatalog.SoftpanelResources.PkThreshold);
            _peakThreshold.HelpContext = 8515;
            _peakThreshold.Enabled = true;
            _peakThreshold.KeyState = SoftKeyStates.Black;
            _peakThreshold.Name = "_peakThreshold";
            _peakThreshold.UserEnabled = true;
            _peakThreshold.Visible = true;

            // The attenuation key is created and configured even when RF input power ranging is
            // available. In that case the page below adds _rfPowerRange in its place.
            _attenuation.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _attenuation.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _attenuation.ButtonStyle = ActiveFunctionStyle.TwoState;
            _attenuation.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Attenuation);
            _attenuation.HelpContext = 8524;
            _attenuation.Enabled = true;
            _attenuation.KeyState = SoftKeyStates.Black;
            _attenuation.Name = "_attenuation";
            _attenuation.UserEnabled = true;
            _attenuation.Visible = true;
            
            // This key takes the attenuation key's place on the second page when
            // IoUtils.RFInputPowerRangingAvailable is true. Its displayed value is written
            // directly by UpdateRfPowerRangeKey rather than taken from the binding.
            _rfPowerRange.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _rfPowerRange.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _rfPowerRange.ButtonStyle = ActiveFunctionStyle.TwoState;
            _rfPowerRange.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Range);
            _rfPowerRange.HelpContext = 9580;
            _rfPowerRange.Enabled = true;
            _rfPowerRange.KeyState = SoftKeyStates.Black;
            _rfPowerRange.Name = "_rfPowerRange";
            _rfPowerRange.UserEnabled = true;
            _rfPowerRange.Visible = true;

            // Setup next page 1
            _detector1.BranchContext = new SoftPanelActivationInfo(typeof(Detector1PanelInfo), _viewContainer);
            // Opens Detector1PanelInfo with the same view container. The label is the shared
            // Detector text with " 1" appended, and the next key appends " 2".
            _detector1.ButtonStyle = OneOfNBranchStyle.Navigation;
            _detector1.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Detector + " 1");
            _detector1.Enabled = true;
            _detector1.KeyState = SoftKeyStates.Black;
            _detector1.Name = "_detector1";
            _detector1.UserEnabled = true;
            _detector1.Visible = true;
            _detector1.HelpContext = 8516;

            _detector2.BranchContext = new SoftPanelActivationInfo(typeof(Detector2PanelInfo), _viewContainer);
            _detector2.ButtonStyle = OneOfNBranchStyle.Navigation;
            _detector2.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Detector + " 2");
            _detector2.Enabled = true;
            _detector2.KeyState = SoftKeyStates.Black;
            _detector2.Name = "_detector2";
            _detector2.UserEnabled = true;
            _detector2.Visible = true;
            _detector2.HelpContext = 8517;

            // This key's label switches between SweepTime and SweepFFT in UpdatSweepTimeKey,
            // depending on the selected range's sweep type.
            _sweepTime.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _sweepTime.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _sweepTime.ButtonStyle = ActiveFunctionStyle.TwoState;
            _sweepTime.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SweepTime);
            _sweepTime.HelpContext = 8518;
            _sweepTime.Enabled = true;
            _sweepTime.KeyState = SoftKeyStates.Black;
            _sweepTime.Name = "_sweepTime";
            _sweepTime.UserEnabled = true;
            _sweepTime.Visible = true;

            _points.BinaryLeftText = ResourceCatalog.SoftpanelResources.Auto;
            _points.BinaryRightText = ResourceCatalog.SoftpanelResources.Man;
            _points.ButtonStyle = ActiveFunctionStyle.TwoState;
            _points.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Points);
            _points.HelpContext = 8519;
            _points.Enabled = true;
            _points.KeyState = SoftKeyStates.Black;
            _points.Name = "_points";
            _points.UserEnabled = true;
            _points.Visible = true;

            // Setup next page3
            _ifGain.BranchContext = new SoftPanelActivationInfo(typeof(IfGainPanelInfo));
            // The IF gain key's branch context is built without the view container, unlike the
            // filter type and detector branches. Its readback text is set in OnIfGainStateChanged.
            _ifGain.SetMultilineLabels(ResourceCatalog.SoftpanelResources.IfGain);
            _ifGain.Enabled = true;
            _ifGain.KeyState = SoftKeyStates.Black;
            _ifGain.Name = "_ifGain";
            _ifGain.UserEnabled = true;
            // The key is always added to the third page, but it is shown only when
            // IoUtils.IFGainIsAvailable reports IF gain support.
            _ifGain.Visible = IoUtils.IFGainIsAvailable;
            _ifGain.HelpContext = 8558;

            // Main Keys
            this.Add(_range);
            // Adds the start and stop frequency keys through a virtual method, so a derived class
            // can change which keys sit between _range and _rbw on the first page.
            AddStartStopFrequencyKeys();
            this.Add(_rbw);
            this.Add(_vbw);
            this.Add(_filterType);

            // Power Page 1
            AddPageBreak();
            // AddPageBreak starts a new page, and _range is added again at the top of each of the
            // three pages. The range on/off toggle is therefore available from every page.
            this.Add(_range);
            this.Add(_absStartLimit);
            this.Add(_absStopLimit);
            this.Add(_peakExcursion);
            this.Add(_peakThreshold);
            // Only one of the two keys goes on this page. UpdateKeyAppearance makes the same test
            // to decide which key's text to refresh when page 2 becomes active.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                this.Add(_rfPowerRange);
            }
            else
            {
                this.Add(_attenuation);
            }

            // Power Page 2
            AddPageBreak();
            // Third page: detectors, sweep time, points and IF gain, again headed by the shared
            // _range key.
            this.Add(_range);
            this.Add(_detector1);
            this.Add(_detector2);
            this.Add(_sweepTime);
            this.Add(_points);
            this.Add(_ifGain);

            // Panel properties
            this.Name = "RangeTablePanel";
            this.Title = ResourceCatalog.SoftpanelResources.RangeTableTitle;
            this.HelpContext = 8556;
            this.ActiveContext = new EventHandler(OnActiveContext);
        }

        /// <summary>
        /// Add start stop frequency keys
        /// </summary>
        protected virtual void AddStartStopFrequencyKeys()
        {
            // Both fields must already be non-null here, which the base
            // CreateStartStopFrequencyKeys guarantees. An override of one of these two methods has
            // to stay consistent with the other.
            this.Add(_startFrequency);
            this.Add(_stopFrequency);
        }

        /// <summary>
        /// Create start stop frequency keys
        /// </summary>
        protected virtual void CreateStartStopFrequencyKeys()
        {
            // Builds both frequency keys as plain active functions. They have no Auto/Man state,
            // so DisconnectEvents clears only their data parameters.
            _startFrequency = SoftKeyInfoFactory.CreateInstance(_startFrequency);
            _stopFrequency = SoftKeyInfoFactory.CreateInstance(_stopFrequency);

            _startFrequency.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _startFrequency.SetMultilineLabels(ResourceCatalog.SoftpanelResources.StartFreq);
            _startFrequency.HelpContext = 8507;
            _startFrequency.Enabled = true;
            _startFrequency.KeyState = SoftKeyStates.Black;
            _startFrequency.Name = "_startFrequency";
            _startFrequency.UserEnabled = true;
            _startFrequency.Visible = true;

            _stopFrequency.ButtonStyle = ActiveFunctionStyle.ActiveFunction;
            _stopFrequency.SetMultilineLabels(ResourceCatalog.SoftpanelResources.StopFreq);
            _stopFrequency.HelpContext = 8508;
            _stopFrequency.Enabled = true;
            _stopFrequency.KeyState = SoftKeyStates.Black;
            _stopFrequency.Name = "_stopFrequency";
            _stopFrequency.UserEnabled = true;
            _stopFrequency.Visible = true;
        }

        /// <summary>
        /// Add event
        /// </summary>
        private void InitializeEvents()
        {
            // Registers OnRangeTableSelectionChanged for the RangeTableSelection parameter's
            // AfterValueChanged event through the base class's event list. Unlike the
            // subscriptions in ConnectEvents, it is set up once, at construction.
            this.AddEventInfo(
                _dataDictionary.SafeGet(SpuriousEmissionNameStrings.RangeTableSelection),
                new EventHandler(OnRangeTableSelectionChanged),
                "AfterValueChanged",
                true);
        }

        /// <summary>
        /// Take the actions for connecting DataParameters and SoftKeys and any other one-time initialization how needed.
        /// </summary>
        protected override void ConnectEvents()
        {
            // Calls the base class first, then adds this panel's own subscriptions. UpdateContext
            // comes last, so every key is bound before the panel is used.
            base.ConnectEvents();

            // Any page change made by the user is copied into RangeTableSelection through
            // OnPageChanged.
            PageChanged += new System.EventHandler(OnPageChanged);

            IIntParameter param;

            param = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            // _range takes SelectedRangeNumber as its data parameter, so this key's value chooses
            // which range every other key is bound to.
            _range.SelectedDataParameter = param;

            // A change of the selected range rebinds all keys to the new array index through
            // OnSelectedRangeNumberChanged.
            param.AfterValueChanged += new System.EventHandler(OnSelectedRangeNumberChanged);

            // Power Page
            IBooleanParameterArray array;

            array = _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationModeArray);
            // Subscribes to every element, not only the selected one. The handler then uses
            // FindIndex to ignore changes to ranges that are not being shown.
            foreach (IBooleanParameter attenuationMode in array)
            {
                attenuationMode.AfterValueChanged += new System.EventHandler(OnAttenuationModeChanged);
            }

            array = _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray);
            foreach (IBooleanParameter rfPowerRangeMode in array)
            {
                rfPowerRangeMode.AfterValueChanged += new System.EventHandler(OnRfPowerRangeModeChanged);
            }

            // Next Page3
            array = _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainStateArray);
            // The same per-element subscription for IF gain state, so the readback can follow
            // changes made to the displayed range.
            foreach (IBooleanParameter ifGainState in array)
            {
                ifGainState.AfterValueChanged += new System.EventHandler(OnIfGainStateChanged);
            }

            // Sweep type changes for any range reach OnSweepTypeChanged, which relabels the sweep
            // time key only for the displayed range.
            IEnumParameterArray enumArray = _dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.SweepTypeArray);
            foreach (IEnumParameter sweepType in enumArray)
            {
                sweepType.AfterValueChanged += new System.EventHandler(OnSweepTypeChanged);
            }

            // Binds the keys to the currently selected range's array elements, now that the change
            // handlers are in place.
            UpdateContext();
        }

        /// <summary>
        /// Take the actions for disconnecting DataParameters and SoftKeys and any other one-time initialization how needed.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Mirrors ConnectEvents step for step. The unsubscriptions below work because C#
            // delegates compare equal when they share the same target and method, so a newly
            // created EventHandler removes the one added earlier.
            base.DisconnectEvents();

            // Stops copying page changes into RangeTableSelection once the panel is disconnected.
            PageChanged -= new System.EventHandler(OnPageChanged);

            IIntParameter param;

            param = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);

            // SelectedRangeNumber's own handler is removed here. _range's binding to that
            // parameter is cleared further down.
            param.AfterValueChanged -= new System.EventHandler(OnSelectedRangeNumberChanged);

            // Power Page
            IBooleanParameterArray array;

            array = _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationModeArray);
            foreach (IBooleanParameter attenuationMode in array)
            {
                attenuationMode.AfterValueChanged -= new System.EventHandler(OnAttenuationModeChanged);
            }

            array = _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray);
            foreach (IBooleanParameter rfPowerRangeMode in array)
            {
                rfPowerRangeMode.AfterValueChanged -= new System.EventHandler(OnRfPowerRangeModeChanged);
            }

            // Next page3
            array = _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainStateArray);
            foreach (IBooleanParameter ifGainState in array)
            {
                ifGainState.AfterValueChanged -= new System.EventHandler(OnIfGainStateChanged);
            }

            IEnumParameterArray enumArray = _dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.SweepTypeArray);
            foreach (IEnumParameter sweepType in enumArray)
            {
                sweepType.AfterValueChanged -= new System.EventHandler(OnSweepTypeChanged);
            }

            // First disconnect soft keys to make sure the rules become invalid
            _range.SelectedDataParameter = null;
            // Clears every key's data and mode binding. _filterType, the detectors, the limits and
            // peak keys have no mode parameter, so only their data parameter is cleared.
            _range.SelectedBooleanParameter = null;
            _rbw.SelectedDataParameter = null;
            _rbw.SelectedBooleanParameter = null;
            _vbw.SelectedDataParameter = null;
            _vbw.SelectedBooleanParameter = null;
            _filterType.SelectedDataParameter = null;
            _absStartLimit.SelectedDataParameter = null;
            _absStopLimit.SelectedDataParameter = null;
            _absStopLimit.SelectedBooleanParameter = null;
            _peakExcursion.SelectedDataParameter = null;
            _peakThreshold.SelectedDataParameter = null;
            _attenuation.SelectedDataParameter = null;
            _attenuation.SelectedBooleanParameter = null;
            _rfPowerRange.SelectedDataParameter = null;
            _rfPowerRange.SelectedBooleanParameter = null;
            _detector1.SelectedDataParameter = null;
            _detector2.SelectedDataParameter = null;
            _sweepTime.SelectedDataParameter = null;
            _sweepTime.SelectedBooleanParameter = null;
            _points.SelectedDataParameter = null;
            _points.SelectedBooleanParameter = null;
            _ifGain.SelectedBooleanParameter = null;

            // Only _startFrequency is tested, but both frequency keys are cleared inside. This
            // assumes the two are created together, as CreateStartStopFrequencyKeys does.
            if (_startFrequency != null)
            {
                _startFrequency.SelectedDataParameter = null;
                _stopFrequency.SelectedDataParameter = null;
            }
        }

        /// <summary>
        /// When the selected softpanel is changed
        /// </summary>
        /// <param name="sender">Object which triggered event</param>
        /// <param name="args">argument of event</param>
        private void OnActiveContext(object sender, EventArgs args)
        {
            // Refreshes the attenuation or RF power range text when page 2 is active. Pages 1 and
            // 3 need no refresh.
            UpdateKeyAppearance();

            IIntParameter param;

            param = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.RangeTableSelection);
            // Writes only when the value differs, so that the write does not come back as a
            // RangeTableSelection change that sets CurrentPage again.
            if (param.Value != this.CurrentPage)
            {
                param.Value = this.CurrentPage;
            }
        }

        /// <summary>
        /// when the page configuration of this panel is changed
        /// </summary>
        /// <param name="sender">Object which triggered event</param>
        /// <param name="args">argument of event</param>
        private void OnPageChanged(object sender, EventArgs args)
        {
            IIntParameter param;

            param = _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.RangeTableSelection);
            // Same one-way copy as in OnActiveContext, run for each page change while the panel is
            // connected. Example: moving from page 1 to page 2 sets RangeTableSelection to 2.
            if (param.Value != this.CurrentPage)
            {
                param.Value = this.CurrentPage;
            }
        }

        /// <summary>
        /// When range selection is changed
        /// </summary>
        /// <param name="sender">Object which triggered event</param>
        /// <param name="args">argument of event</param>
        private void OnRangeTableSelectionChanged(object sender, EventArgs args)
        {
            IIntParameter rangeTableSelection =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.RangeTableSelection);

            // The reverse direction, from parameter to page. The comparison stops this from
            // setting CurrentPage again when OnPageChanged or OnActiveContext has just written the
            // same number.
            if (rangeTableSelection.Value != this.CurrentPage)
            {
                // Assumes the parameter holds a page number this panel has: 1, 2 or 3, the only
                // values UpdateKeyAppearance accepts.
                this.CurrentPage = rangeTableSelection.Value;
            }
        }

        /// <summary>
        /// when the range number for display is changed.
        /// </summary>
        /// <param name="sender">Object which triggered event</param>
        /// <param name="args">argument of event</param>
        private void OnSelectedRangeNumberChanged(object sender, EventArgs args)
        {
            // UpdateContext rebinds every key to the new index. UpdateKeyAppearance then rewrites
            // the attenuation or RF power range text, which is set directly on the SoftKey rather
            // than through the binding.
            UpdateContext();
            UpdateKeyAppearance();
        }

        /// <summary>
        /// When attenuation parameter is changed
        /// </summary>
        /// <param name="sender">Object which triggered event</param>
        /// <param name="args">argument of event</param>
        private void OnAttenuationModeChanged(object sender, EventArgs args)
        {
            IIntParameter selectedRangeNumber =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            IBooleanParameterArray rangeAttenuationModeArray =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationModeArray);
            // FindIndex gives the 0-based position of the parameter that raised the event, or -1
            // when the sender is not an element of this array.
            int targetRange = rangeAttenuationModeArray.FindIndex(sender);

            // Not found the sender in the array?
            // or, not under displaying range?
            if (targetRange == -1)
            {
                // When the sender is unknown, the change is treated as one to the displayed range,
                // so the key is refreshed anyway.
                targetRange = selectedRangeNumber.Value - 1;
            }

            // Update Attenuation
            if (targetRange == (selectedRangeNumber.Value - 1))
            {
                // Example: with SelectedRangeNumber 3 the displayed index is 2. A change to
                // element 2 refreshes the key, while a change to element 0 is ignored.
                UpdateAttenuationKey();
            }
        }

        /// <summary>
        /// When Rf Power Range parameter is changed
        /// </summary>
        /// <param name="sender">Object which triggered event</param>
        /// <param name="args">argument of event</param>
        private void OnRfPowerRangeModeChanged(object sender, EventArgs args)
        {
            IIntParameter selectedRangeNumber =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            IBooleanParameterArray rfPowerRangeModeArray =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray);
            // The same filter as the attenuation handler, applied to RangeRfPowerRangeModeArray.
            int targetRange = rfPowerRangeModeArray.FindIndex(sender);

            // Not found the sender in the array?
            // or, not under displaying range?
            if (targetRange == -1)
            {
                targetRange = selectedRangeNumber.Value - 1;
            }

            // Update Rf Power Range
            if (targetRange == (selectedRangeNumber.Value - 1))
            {
                // Refreshes the text only when the changed element belongs to the displayed range.
                UpdateRfPowerRangeKey();
            }
        }

        /// <summary>
        /// When IF gain state is changed
        /// </summary>
        /// <param name="sender">Object which triggered event</param>
        /// <param name="args">argument of event</param>
        private void OnIfGainStateChanged(object sender, EventArgs args)
        {
            IIntParameter selectedRangeNumber =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            IBooleanParameterArray ifGainStateArray =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainStateArray);
            // UpdateContext calls this handler with "this" as sender. This panel is not an element
            // of the array, so the index falls back to the displayed range and the readback is
            // always refreshed.
            int targetRange = ifGainStateArray.FindIndex(sender);

            // Not found the sender in the array?
            // or, not under displaying range?
            if (targetRange == -1)
            {
                targetRange = selectedRangeNumber.Value - 1;
            }

            // Update this key?
            if (targetRange == (selectedRangeNumber.Value - 1))
            {
                // A true state shows the HighGain text and false shows LowGain. Only Readback1
                // changes; the key's Auto/Man binding is set separately in UpdateContext.
                _ifGain.Readback1 =
                    ifGainStateArray[targetRange].Value ? ResourceCatalog.SoftpanelResources.HighGain : ResourceCatalog.SoftpanelResources.LowGain;
            }
        }

        /// <summary>
        /// When sweep type is changed
        /// </summary>
        /// <param name="sender">Object which triggered event</param>
        /// <param name="args">argument of event</param>
        private void OnSweepTypeChanged(object sender, EventArgs args)
        {
            IIntParameter selectedRangeNumber =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            IEnumParameterArray sweepTypeArray =
                _dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.SweepTypeArray);
            // The sender is located in SweepTypeArray, which holds one sweep type per range.
            int targetRange = sweepTypeArray.FindIndex(sender);

            // Not found the sender in the array?
            // or, not under displaying range?
            if (targetRange == -1)
            {
                targetRange = selectedRangeNumber.Value - 1;
            }

            // Update this key?
            if (targetRange == (selectedRangeNumber.Value - 1))
            {
                // Only the label of the sweep time key depends on sweep type, so nothing else is
                // refreshed.
                UpdatSweepTimeKey();
            }
        }

        /// <summary>
        /// Update for context changed
        /// </summary>
        protected virtual void UpdateContext()
        {
            IIntParameter selectedRangeNumber =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            // Converts the 1-based SelectedRangeNumber to the 0-based array index used for every
            // array below. Example: range 1 uses element 0.
            int index = selectedRangeNumber.Value - 1;

            // Main
            IBooleanParameterArray rangeStateArray =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
            // Sets both the parameter the toggle writes to and the toggle's displayed state, so
            // the On/Off shown matches the newly selected range.
            _range.SelectedBooleanParameter = rangeStateArray[index];
            _range.BinaryToggle = rangeStateArray[index].Value;

            // Start stop frequency
            if (_startFrequency != null)
            {
                IFrequencyParameterArray startFrequencyArray;
                // In CustomSpec mode the key edits the UI start-frequency array, and in every
                // other mode it edits RangeStartFrequencyArray. The stop frequency key below
                // follows the same rule.
                if (((SpuriousEmissionMeasurement)_viewContainer.Measurement).MeasurementMode == Measurements.MeasMode.CustomSpec)
                {
                    startFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray);
                }
                else
                {
                    startFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
                }

                // When the array is not found, the key keeps whatever binding it already had.
                if (startFrequencyArray != null)
                {
                    _startFrequency.SelectedDataParameter = startFrequencyArray[index];
                }
            }

            if (_stopFrequency != null)
            {
                IFrequencyParameterArray stopFrequencyArray;
                if (((SpuriousEmissionMeasurement)_viewContainer.Measurement).MeasurementMode == Measurements.MeasMode.CustomSpec)
                {
                    stopFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray);
                }
                else
                {
                    stopFrequencyArray = _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
                }

                if (stopFrequencyArray != null)
                {
                    _stopFrequency.SelectedDataParameter = stopFrequencyArray[index];
                }
            }

            IFrequencyParameterArray rbw =
                _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeResBwArray);
            // RBW is bound to its value and its Auto/Man mode, and BinaryToggle is copied from the
            // mode. VBW, the stop limit and sweep time follow the same pattern.
            _rbw.SelectedDataParameter = rbw[index];
            IBooleanParameterArray rbwMode =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeResBwModeArray);
            _rbw.SelectedBooleanParameter = rbwMode[index];
            _rbw.BinaryToggle = rbwMode[index].Value;

            IFrequencyParameterArray vbw =
                _dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RnageVideoBwArray);
            _vbw.SelectedDataParameter = vbw[index];
            IBooleanParameterArray vbwMode =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeVideoBwModeArray);
            _vbw.SelectedBooleanParameter = vbwMode[index];
            _vbw.BinaryToggle = vbwMode[index].Value;

            IEnumParameterArray filterType =
                _dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeFilterTypeArray);
            _filterType.SelectedDataParameter = filterType[index];

            // Range
            IAmplitudeParameterArray absStartLimit =
                _dataDictionary.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStartLimitArray);
            _absStartLimit.SelectedDataParameter = absStartLimit[index];
            
            IAmplitudeParameterArray absStopLimit =
                _dataDictionary.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeStopLimitArray);
            _absStopLimit.SelectedDataParameter = absStopLimit[index];
            IBooleanParameterArray absLimitMode =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeLimitModeArray);
            // The stop limit key's Auto/Man state comes from RangeLimitModeArray, not from a
            // stop-limit-specific array.
            _absStopLimit.SelectedBooleanParameter = absLimitMode[index];
            _absStopLimit.BinaryToggle = absLimitMode[index].Value;

            IRelativeAmplitudeParameterArray peakExcursion =
                _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangePeakExcursionArray);
            _peakExcursion.SelectedDataParameter = peakExcursion[index];

            IAmplitudeParameterArray peakThreshold =
                _dataDictionary.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangePeakThresholdArray);
            _peakThreshold.SelectedDataParameter = peakThreshold[index];

            IRelativeAmplitudeParameterArray attenuation =
                _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationArray);
            _attenuation.SelectedDataParameter = attenuation[index];
            IBooleanParameterArray attenuationMode =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationModeArray);
            // Attenuation and RF power range get a mode binding but no BinaryToggle copy here.
            // Their displayed text is written separately by UpdateAttenuationKey and
            // UpdateRfPowerRangeKey.
            _attenuation.SelectedBooleanParameter = attenuationMode[index];

            IAmplitudeParameterArray rfPowerRange =
                _dataDictionary.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeArray);
            _rfPowerRange.SelectedDataParameter = rfPowerRange[index];
            IBooleanParameterArray rfPowerRangeMode =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray);
            _rfPowerRange.SelectedBooleanParameter = rfPowerRangeMode[index];

            // Detector
            IEnumParameterArray detector1 =
                _dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeDetector1Array);
            _detector1.SelectedDataParameter = detector1[index];

            IEnumParameterArray detector2 =
                _dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeDetector2Array);
            _detector2.SelectedDataParameter = detector2[index];

            ITimeParameterArray sweepTime =
                _dataDictionary.SafeGet<ITimeParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeArray);
            _sweepTime.SelectedDataParameter = sweepTime[index];

            // Relabels the sweep time key for the selected range's sweep type before its mode
            // parameter is bound.
            UpdatSweepTimeKey();

            IBooleanParameterArray sweepTimeMode =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
            _sweepTime.SelectedBooleanParameter = sweepTimeMode[index];
            // The points key below gets a value and mode binding with no BinaryToggle copy.
            _sweepTime.BinaryToggle = sweepTimeMode[index].Value;

            IIntParameterArray points =
                _dataDictionary.SafeGet<IIntParameterArray>(SpuriousEmissionNameStrings.RangePointsArray);
            _points.SelectedDataParameter = points[index];
            IBooleanParameterArray pointsMode =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangePointsModeArray);
            _points.SelectedBooleanParameter = pointsMode[index];

            // Next Page3
            OnIfGainStateChanged(this, null);

            // The call just above, OnIfGainStateChanged(this, null), refreshes the IF gain
            // readback for the new index. Here the key's Auto/Man state is bound to
            // RangeIfGainAutoArray.
            IBooleanParameterArray ifGainAuto =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeIfGainAutoArray);
            _ifGain.SelectedBooleanParameter = ifGainAuto[index];
        }

        /// <summary>
        /// update key appearance
        /// </summary>
        private void UpdateKeyAppearance()
        {
            // CurrentPage is 1-based and follows the order pages were added in InitializePanel: 1
            // is the main page, 2 holds the attenuation or RF power range key, 3 holds detectors
            // through IF gain.
            switch (this.CurrentPage)
            {
                // The same availability test that chose which key was added to page 2 now chooses
                // which key's text to refresh.
                case 2:
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        UpdateRfPowerRangeKey();
                    }
                    else
                    {
                        UpdateAttenuationKey();
                    }
                    break;
                case 1:
                    break;
                case 3:
                    break;
                default:
                    // Any page number outside 1 to 3 is reported, and nothing is refreshed for it.
                    AssertUtil.DebugAssert("RangeTablePanelInfo::UpdateKeyAppearance", false, "Unexpected Page Number: " + this.CurrentPage.ToString(), "");
                    break;
            }
        }

        /// <summary>
        /// Update Attenuation key appearance
        /// </summary>
        private void UpdateAttenuationKey()
        {
            // The text is written to the attached SoftKey, so the method does nothing while no
            // SoftKey is attached to this key info.
            if (_attenuation.SoftKey == null)
            {
                return;
            }

            IIntParameter selectedRangeNumber =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            IBooleanParameterArray attenuationModeArray =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationModeArray);

            // The flag for the selected range decides the text. True shows a placeholder, and
            // false shows the stored attenuation value as formatted text.
            if (attenuationModeArray[selectedRangeNumber.Value - 1].Value)
            {
                // When the mode flag is true, the key shows the literal "---" in place of a value.
                _attenuation.SoftKey.DataText = "---";
            }
            else
            {
                IRelativeAmplitudeParameterArray attenuationArray =
                    _dataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeAttenuationArray);

                // FormattedValue is read at call time. A later change to the attenuation value
                // itself is not watched here; only mode changes and range changes call this
                // method.
                _attenuation.SoftKey.DataText = attenuationArray[selectedRangeNumber.Value - 1].FormattedValue;
            }
        }

        /// <summary>
        /// Update RfPowerRange key appearance
        /// </summary>
        private void UpdateRfPowerRangeKey()
        {
            // Same early return as the attenuation key: nothing to write when no SoftKey is
            // attached.
            if (_rfPowerRange.SoftKey == null)
            {
                return;
            }

            IIntParameter selectedRangeNumber =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            IBooleanParameterArray rfPowerRangeModeArray =
                _dataDictionary.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray);

            // A true mode flag shows "---", and false shows the selected range's RF power range
            // value as formatted text.
            if (rfPowerRangeModeArray[selectedRangeNumber.Value - 1].Value)
            {
                _rfPowerRange.SoftKey.DataText = "---";
            }
            else
            {
                IAmplitudeParameterArray rfPowerRangeArray =
                    _dataDictionary.SafeGet<IAmplitudeParameterArray>(SpuriousEmissionNameStrings.RangeRfPowerRangeArray);

                _rfPowerRange.SoftKey.DataText = rfPowerRangeArray[selectedRangeNumber.Value - 1].FormattedValue;
            }
        }

        /// <summary>
        /// Update sweep time key when sweepe mode is changed
        /// </summary>
        private void UpdatSweepTimeKey()
        {
            // UpdateContext and OnSweepTypeChanged both call this, so the field is tested before
            // the label is changed.
            if (_sweepTime == null)
            {
                return;
            }

            IIntParameter selectedRangeNumber =
                _dataDictionary.SafeGet<IIntParameter>(SpuriousEmissionNameStrings.SelectedRangeNumber);
            IEnumParameterArray sweepModeArray =
                _dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.SweepTypeArray);

            // The sweep type is stored as an enum parameter, and its value is cast to
            // AcquisitionTech. FFT selects the SweepFFT label, and every other value restores
            // SweepTime.
            if ((AcquisitionTech)sweepModeArray[selectedRangeNumber.Value - 1].Value == AcquisitionTech.FFT)
            {
                _sweepTime.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SweepFFT);
            }
            else
            {
                _sweepTime.SetMultilineLabels(ResourceCatalog.SoftpanelResources.SweepTime);
            }
        }
    }
}
