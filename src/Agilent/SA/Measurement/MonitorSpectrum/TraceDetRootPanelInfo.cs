/*
 * Builds the two-page Trace/Detector soft panel for the monitor spectrum measurement. Page one
 * holds the trace selector, the four trace-type keys and the update toggle; page two holds a
 * second trace selector, display, detector and the clear keys. Every per-trace key binds to one
 * element of a parameter array in the data dictionary, indexed by the 1-based SelectedTrace value
 * minus one. While the panel is active, changes to the selected trace or to any trace's
 * detector-auto flag rebind or refresh those keys. The clear keys forward to the measurement only
 * when it is a MonitorSpecMeasurement.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.MonitorSpectrum;
using Agilent.SA.Measurements;
using Keysight.SA.Data;
using Agilent.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;

namespace Agilent.SA.Measurement.MonitorSpectrum
{
    using NameStrings = Agilent.SA.Measurements.MonitorSpectrum.NameStrings;
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
	/// <summary>
    /// Summary description for TraceDetRootPanelInfo.
	/// </summary>
	public class TraceDetRootPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// One trace-selector key per page; both branch to the same trace selection panel and both
        /// readbacks are refreshed together on every trace change.
        /// </summary>
        private IOneOfNBranchSoftKeyInfo		_selectedTrace;
        private IOneOfNSelectionSoftKeyInfo  _clearWrite;
        private IOneOfNSelectionSoftKeyInfo    _average;
        private IOneOfNSelectionSoftKeyInfo   _maxHold;
        private IOneOfNSelectionSoftKeyInfo   _minHold;
        private IRotarySoftKeyInfo           _update;
        private IActiveFunctionSoftKeyInfo  _traceMarker;
        private IImmediateActionSoftKeyInfo _clearAllTraces;
        private IOneOfNBranchSoftKeyInfo _selectedTrace2;
        private IAutoOneOfNSoftKeyInfo _detector;
        private IRotarySoftKeyInfo _display;
        private IImmediateActionSoftKeyInfo _clearTrace;
        private Agilent.SA.Application.IMeasurement _measurement;
        /// <summary>
        /// Groups the four trace-type keys so exactly one is shown selected; its bound parameter is
        /// swapped whenever the selected trace changes.
        /// </summary>
        private OneOfNInfoList _keyList;

        /// <summary>
        /// Gets the detector key info. Used in Auto-Couple panel.
        /// </summary>
        public IAutoOneOfNSoftKeyInfo DetectorKeyInfo
        {
            get { return _detector; }
        }

        /// <summary>
        /// A convenience function to fetch and cast the Selected Trace parameter.
        /// </summary>
        private IIntParameter SelectedTrace
        {
            // Looked up again on every access, so callers always see the dictionary's current
            // parameter object.
            get { return _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace); }
        }

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">A reference to the data dictionary.</param>
        /// <param name="theMeas">A reference to the measurement.</param>
        public TraceDetRootPanelInfo(IDataDictionary data, Agilent.SA.Application.IMeasurement theMeas)
            : base(data, data, theMeas)
        {
            // Kept so the clear-key delegates can cast it to MonitorSpecMeasurement at click time.
            _measurement = theMeas;
            AddKeys();
        }

        #endregion Constructors

        #region EventConnections

        /// <summary>
        /// Called after this panel is activated.
        /// </summary>
        protected override void ConnectEvents()
        {
            SelectedTrace.AfterValueChanged += new EventHandler(OnTraceSelectionChanged);

            IBooleanParameterArray detAuto = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray);
            // Every trace's detector-auto flag is watched, not just the selected one;
            // OnDetAutoChanged then reads only the selected trace's flag, so changes on other
            // traces cause a harmless refresh.
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; ++i)
            {
                detAuto[i].AfterValueChanged += new EventHandler(OnDetAutoChanged);
            }

            base.ConnectEvents();

            // Put the GUI into a consistent state.
            OnTraceSelectionChanged(this, EventArgs.Empty);
            // Handlers were detached while the panel was inactive, so both are run once here to
            // rebind the keys to the current trace and its auto state.
            OnDetAutoChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Called after this panel is deactivated.
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Removing a freshly created delegate works because C# delegate removal matches on
            // target and method, not on instance.
            SelectedTrace.AfterValueChanged -= new EventHandler(OnTraceSelectionChanged);

            IBooleanParameterArray detAuto = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray);
            for (int i = 0; i < MonitorSpecMeasurement.TRACE_NUM; ++i)
            {
                detAuto[i].AfterValueChanged -= new EventHandler(OnDetAutoChanged);
            }

            base.DisconnectEvents();
        }

        #endregion EventConnections

        #region EventHandlers

        /// <summary>
        /// Called when the Selected Trace parameter changes.
        /// </summary>
        /// <param name="sender">The Select Trace parameter.</param>
        /// <param name="e">Event arguments.</param>
        private void OnTraceSelectionChanged(object sender, EventArgs e)
        {
            // Trace numbers are 1-based; for example trace 3 maps to array index 2 in every lookup
            // below.
            int selectedTrace = SelectedTrace.Value;

            _selectedTrace.Readback1 = selectedTrace.ToString();
            _selectedTrace2.Readback1 = selectedTrace.ToString();

            // Rebinding the one-of-N list, rather than each key, moves all four trace-type keys to
            // the new trace at once.
            _keyList.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceTypeArray)[selectedTrace - 1];
            _update.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateArray)[selectedTrace - 1];
            _detector.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray)[selectedTrace - 1];
            _display.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceVisibleArray)[selectedTrace - 1];

            // Applied after the detector's enum parameter is rebound so the auto indicator
            // reflects the newly selected trace.
            UpdateDetectorAuto(selectedTrace);
        }

        /// <summary>
        /// Called when the detector auto parameter changes.
        /// </summary>
        /// <param name="sender">The DetectorAuto parameter.</param>
        /// <param name="e">Event arguments.</param>
        private void OnDetAutoChanged(object sender, EventArgs e)
        {
            IIntParameter selectedTrace = SelectedTrace;
            UpdateDetectorAuto(selectedTrace.Value);
        }

        #endregion EventHandlers

        #region Member functions

        private void UpdateDetectorAuto(int selectedTrace)
        {
            IBooleanParameterArray detAuto = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.DetectorAutoArray);
            // The detector key's auto flag simply mirrors the boolean for the given 1-based trace.
            _detector.Auto = detAuto[selectedTrace - 1].Value;
        }

        /// <summary>
        /// Adds the keys.
        /// </summary>
        private void AddKeys()
        {
            this.Title = SoftpanelResources.TraceDetectorTitle;

            AddPage1();
            // Splits the keys: everything added by AddPage1 lands on the first page, everything
            // from AddPage2 on the second.
            this.AddPageBreak();
            AddPage2();
        }

        /// <summary>
        /// Add Keys for Page 1.
        /// </summary>
        private void AddPage1()
        {
            // Each field is still null here; its declared type picks the factory overload, which
            // returns the matching key type.
            _selectedTrace = SoftKeyInfoFactory.CreateInstance(_selectedTrace);
            _clearWrite = SoftKeyInfoFactory.CreateInstance(_clearWrite);
            _average = SoftKeyInfoFactory.CreateInstance(_average);
            _maxHold = SoftKeyInfoFactory.CreateInstance(_maxHold);
            _minHold = SoftKeyInfoFactory.CreateInstance(_minHold);
            _update = SoftKeyInfoFactory.CreateInstance(_update);
            _traceMarker = SoftKeyInfoFactory.CreateInstance(_traceMarker);

            // Set again to the same value in AddPage2.
            this.HelpContext = 18012;

            _selectedTrace.HelpContext = 18014;
            _clearWrite.HelpContext = 18013;
            _average.HelpContext = 18013;
            _maxHold.HelpContext = 18013;
            _minHold.HelpContext = 18013;
            _update.HelpContext = 18015;

            //Trace- 1, soft key
            _selectedTrace.Name = "_selectedTrace";
            _selectedTrace.ButtonStyle = OneOfNBranchStyle.Default;
            _selectedTrace.SetMultilineLabels(SoftpanelResources.SelectTrace);
            _selectedTrace.Readback1 = "1";
            // Opens the trace selection panel with an empty argument array.
            _selectedTrace.BranchContext = new SoftPanelActivationInfo(typeof(SelectTracePanelInfo), new object[0]);
            _selectedTrace.SelectedDataParameter = SelectedTrace;
            this.Add(_selectedTrace);

            //Clear/Write Trace- soft key
            _clearWrite.Name = "_clearWrite";
            _clearWrite.ButtonStyle = ImmediateActionStyle.Default;
            _clearWrite.SetMultilineLabels(SoftpanelResources.ClearWrite);
            // Each trace-type key carries the TraceType value it stands for within the one-of-N
            // list.
            _clearWrite.ButtonData = TraceType.ClearWrite;
            this.Add(_clearWrite);

            //Trace Average soft key
            _average.Name = "_average";
            _average.ButtonStyle = ImmediateActionStyle.Default;
            _average.SetMultilineLabels(SoftpanelResources.TraceAverage);
            _average.ButtonData = TraceType.Average;
            this.Add(_average);

            //Max Hold Trace soft key
            _maxHold.Name = "_maxHold";
            _maxHold.ButtonStyle = ImmediateActionStyle.Default;
            _maxHold.SetMultilineLabels(SoftpanelResources.MaxHold);
            _maxHold.ButtonData = TraceType.MaxHold;
            this.Add(_maxHold);

            //Min Hold Trace soft key
            _minHold.Name = "_minHold";
            _minHold.ButtonStyle = ImmediateActionStyle.Default;
            _minHold.SetMultilineLabels(SoftpanelResources.MinHold);
            _minHold.ButtonData = TraceType.MinHold;
            this.Add(_minHold);

            // Bind the trace type to the clear/write selections etc
            _keyList = new OneOfNInfoList(_clearWrite, _average, _maxHold, _minHold);

            // Read once at construction; the value must lie in 1..TRACE_NUM or the array index
            // below falls out of range. Later changes are handled by OnTraceSelectionChanged.
            int selectedTrace = SelectedTrace.Value;
            // The array element is cast to IEnumParameter because that is what the one-of-N list
            // binds to.
            _keyList.BindParameter = (IEnumParameter)_dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceTypeArray)[selectedTrace - 1];

            // Registering the list with the panel makes it take part in the panel's one-of-N
            // handling.
            this.OneOfNInfoListCollection.Add(_keyList);

            //Update soft key
            _update.Name = "_update";
            _update.ButtonStyle = RotaryStyle.Default;
            // The second label is a literal rather than a resource string.
            _update.AddElement(SoftpanelResources.On, "Off(View)");
            _update.SetMultilineLabels(SoftpanelResources.Update);
            _update.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceUpdateArray)[selectedTrace - 1];
            this.Add(_update);
        }

        /// <summary>
        /// Add Keys for Page 2.
        /// </summary>
        private void AddPage2()
        {
            _selectedTrace2 = SoftKeyInfoFactory.CreateInstance(_selectedTrace2);
            _detector = SoftKeyInfoFactory.CreateInstance(_detector);
            _display = SoftKeyInfoFactory.CreateInstance(_display);
            _clearTrace = SoftKeyInfoFactory.CreateInstance(_clearTrace);
            _clearAllTraces = SoftKeyInfoFactory.CreateInstance(_clearAllTraces);

            // Same 1-based lookup as page one, read again because page two is built separately.
            int selectedTrace = SelectedTrace.Value;

            this.HelpContext = 18012;

            _selectedTrace2.HelpContext = 18014;
            _display.HelpContext = 18016;
            _detector.HelpContext = 18017;
            _clearTrace.HelpContext = 18019;
            _clearAllTraces.HelpContext = 18021;

            //Trace- 1, soft key
            _selectedTrace2.Name = "_selectedTrace2";
            _selectedTrace2.ButtonStyle = OneOfNBranchStyle.Default;
            _selectedTrace2.SetMultilineLabels(SoftpanelResources.SelectTrace);
            // Starts as the formatted label for trace 1; OnTraceSelectionChanged later overwrites
            // it with the plain trace number.
            _selectedTrace2.Readback1 = string.Format(SoftpanelResources.TraceFormat, 1);
            _selectedTrace2.BranchContext = new SoftPanelActivationInfo(typeof(SelectTracePanelInfo), new object[0]);
            _selectedTrace2.SelectedDataParameter = SelectedTrace;
            this.Add(_selectedTrace2);

            //Display trace soft key
            _display.Name = "_display";
            _display.ButtonStyle = RotaryStyle.Default;
            _display.SetMultilineLabels(SoftpanelResources.Display);
            _display.AddElement(SoftpanelResources.Show, SoftpanelResources.Blank);
            _display.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.TraceVisibleArray)[selectedTrace - 1];
            this.Add(_display);

            //Detector soft key
            _detector.Name = "_detector";
            _detector.SetMultilineLabels(SoftpanelResources.Detector);
            // Opens the monitor spectrum detector panel, which rebinds its own keys to the
            // selected trace.
            _detector.BranchContext = new SoftPanelActivationInfo(typeof(MonitorSpectrumDetectorPanelInfo));
            _detector.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.DetectorArray)[selectedTrace - 1];
            this.Add(_detector);

            //Blank Key
            this.AddBlankKey();

            //Clear Current Trace
            _clearTrace.Name = "_clearTrace";
            _clearTrace.ButtonStyle = ImmediateActionStyle.Default;
            _clearTrace.SetMultilineLabels(SoftpanelResources.ClearTrace);
            // SelectedTrace is read when the key is pressed, so the trace cleared is whichever one
            // is selected at that moment; with any other measurement type the click does nothing.
            _clearTrace.Click = delegate
            {
                MonitorSpecMeasurement monSpMeas = _measurement as MonitorSpecMeasurement;
                if (monSpMeas != null)
                {
                    int traceNum = SelectedTrace.Value;
                    monSpMeas.ClearTrace(traceNum);
                }
            };
            this.Add(_clearTrace);

            //Clear All Traces Key
            _clearAllTraces.Name = "_clearAllTraces";
            _clearAllTraces.ButtonStyle = ImmediateActionStyle.Default;
            _clearAllTraces.SetMultilineLabels(SoftpanelResources.ClearAllTraces);
            // Clears every trace through the measurement; does nothing if the measurement is not a
            // MonitorSpecMeasurement.
            _clearAllTraces.Click = delegate
            {
                MonitorSpecMeasurement monSpMeas = _measurement as MonitorSpecMeasurement;
                if (monSpMeas != null)
                {
                    monSpMeas.ClearAllTraces();
                }
            };
            this.Add(_clearAllTraces);
        }

        #endregion

    }
}
