/*
 * Builds two ACPR soft-key panels for the trace menu. SelectTracePanelInfoBase creates three
 * press-and-release keys numbered 1 to 3, groups them as one one-of-N list, and returns to the
 * previous panel when a key is pressed. TraceDetectorPanelInfo lays out keys for trace type, a
 * branch to the trace chooser, view/blank and the detector. It binds its trace-type group to the
 * entry of the trace-type array that matches the selected trace number. Its ConnectEvents
 * subscribes to measurement-method, selected-trace and per-trace update/visible changes, and
 * DisconnectEvents removes the same handlers, so the two must stay symmetric.
 */
using System;
using System.Diagnostics;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.ResourceCatalog.files.Common;
using Agilent.SA.AppCommon;
using Agilent.SA.AppCommon.Presentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MAC;
using Keysight.Ccl.Api;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr
{
    /// <summary>
    /// Abstract base for a panel offering trace 1, 2 or 3; derived panels reach the keys and their
    /// group through the protected properties below.
    /// </summary>
    internal abstract class SelectTracePanelInfoBase : SoftPanelInfo
    {
        /// <summary>
        /// The trace keys are created and configured in InitializePanel, so they stay null until
        /// the constructor has called it.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _trace1;
        private IOneOfNSelectionSoftKeyInfo _trace2;
        private IOneOfNSelectionSoftKeyInfo _trace3;

        /// <summary>
        /// One-of-N group holding the three trace keys, registered in OneOfNInfoListCollection so
        /// the keys are handled as a single selection group.
        /// </summary>
        private OneOfNInfoList _buttonCollection;

	    public SelectTracePanelInfoBase(IDataDictionary dic) : base(dic)
	    {
	        // InitializePanel must run first: the group on the next line is built from the key
	        // fields, which would still be null otherwise.
	        InitializePanel();
	        _buttonCollection = new OneOfNInfoList(_trace1, _trace2, _trace3);
            OneOfNInfoListCollection.Add(_buttonCollection);
	    }

        private void InitializePanel()
        {
            // One delegate instance is shared by all three keys; pressing a disabled key posts a
            // settings-conflict error instead of acting.
            EventHandler disabledClick = OnDisabledClick;

			// Trace 1
			_trace1 = SoftKeyInfoFactory.CreateInstance(_trace1);
			_trace1.ButtonStyle = ImmediateActionStyle.PressAndRelease;
			// The label comes from the TraceFormat resource with the trace number filled in, so
			// each key shows its own number.
			_trace1.SetMultilineLabels(string.Format(SoftpanelResources.TraceFormat, 1));
			// Pressing the key returns to the panel that opened this one.
			_trace1.BranchContext = ReturnToPrevious;
			// ButtonData holds the 1-based trace number; the other two keys carry 2 and 3.
			_trace1.ButtonData = 1;
			_trace1.DisabledClick = disabledClick;
			_trace1.Enabled = true;
			_trace1.KeyState = SoftKeyStates.None;
			_trace1.Name = "_trace1";

			// Trace 2
			_trace2 = SoftKeyInfoFactory.CreateInstance(_trace2);
			_trace2.ButtonStyle = ImmediateActionStyle.PressAndRelease;
			_trace2.SetMultilineLabels(string.Format(SoftpanelResources.TraceFormat, 2));
			_trace2.BranchContext = ReturnToPrevious;
			_trace2.ButtonData = 2;
			_trace2.DisabledClick = disabledClick;
			_trace2.Enabled = true;
			_trace2.KeyState = SoftKeyStates.None;
			_trace2.Name = "_trace2";

			// Trace 3
			_trace3 = SoftKeyInfoFactory.CreateInstance(_trace3);
			_trace3.ButtonStyle = ImmediateActionStyle.PressAndRelease;
			_trace3.SetMultilineLabels(string.Format(SoftpanelResources.TraceFormat, 3));
			_trace3.BranchContext = ReturnToPrevious;
			_trace3.ButtonData = 3;
			_trace3.DisabledClick = disabledClick;
			_trace3.Enabled = true;
			_trace3.KeyState = SoftKeyStates.None;
			_trace3.Name = "_trace3";

        	// Keys appear on the panel in the order they are added.
        	Add(_trace1);
			Add(_trace2);
			Add(_trace3);

			Name = "TraceDetectorPanel";
			Title = SoftpanelResources.SelectTraceTitle;
        }

		protected IOneOfNSelectionSoftKeyInfo Trace1
		{
			get { return _trace1; }
		}

		protected IOneOfNSelectionSoftKeyInfo Trace2
		{
			get { return _trace2; }
		}

		protected IOneOfNSelectionSoftKeyInfo Trace3
		{
			get { return _trace3; }
		}

		protected OneOfNInfoList ButtonCollection
		{
			get { return _buttonCollection; }
		}

        /// <summary>
        /// Looks up the message service and posts a SettingsConflict error with the
        /// NotAvailableCurrentSettings text.
        /// </summary>
        private void OnDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.NotAvailableCurrentSettings);
        }
    }

    /// <summary>
    /// Panel for the selected trace's type (clear/write, average, max hold, min hold), its
    /// view/blank state and the detector; the trace-type binding and the view/blank readback follow
    /// the SelectedTrace parameter.
    /// </summary>
    internal class TraceDetectorPanelInfo : SoftPanelInfo
    {
        private IOneOfNBranchSoftKeyInfo _selectTrace;
        private IOneOfNSelectionSoftKeyInfo _clearWrite;
		private IOneOfNSelectionSoftKeyInfo _average;
		private IOneOfNSelectionSoftKeyInfo _maxHold;
		private IOneOfNSelectionSoftKeyInfo _minHold;
		private IOneOfNBranchSoftKeyInfo _viewBlank;
        private IAutoOneOfNSoftKeyInfo _detector;

        /// <summary>
        /// Group of the four trace-type keys; UpdateTraceTypeSelection switches its BindParameter
        /// to the selected trace's entry in AcpTraceTypeArray.
        /// </summary>
        private OneOfNInfoList _selections;

	    public TraceDetectorPanelInfo(IDataDictionary dic) : base(dic)
	    {
	        // Same order rule as in the base panel: the keys must exist before the group is built
	        // from them.
	        InitializePanel();
            _selections = new OneOfNInfoList(_clearWrite, _average, _maxHold, _minHold);
            OneOfNInfoListCollection.Add(_selections);
	    }

        private void InitializePanel()
        {
            // Shared by every key on this panel; the handler posts the NotAvailableMeasModLinked
            // text rather than the base panel's message.
            EventHandler disabledClick = OnDisabledClick;

			// SelectTrace
			_selectTrace = SoftKeyInfoFactory.CreateInstance(_selectTrace);
			// Opens the SelectTracePanelInfo panel.
			_selectTrace.BranchContext = new SoftPanelActivationInfo(typeof(SelectTracePanelInfo));
			_selectTrace.ButtonStyle = OneOfNBranchStyle.Data;
			_selectTrace.SetMultilineLabels(SoftpanelResources.SelectTrace);
			_selectTrace.DisabledClick = disabledClick;
			_selectTrace.Enabled = true;
			_selectTrace.KeyState = SoftKeyStates.None;
			_selectTrace.Name = "_selectTrace";
			_selectTrace.HelpContext = 7046;
            // The "as" cast yields null if the dictionary entry is missing or is not an
            // IIntParameter, leaving the key without selected data.
            _selectTrace.SelectedDataParameter = _dataDictionary.SafeGet(AcprNameStrings.SelectedTrace) as IIntParameter;

            // ClearWrite
			_clearWrite = SoftKeyInfoFactory.CreateInstance(_clearWrite);
			// Each trace-type key carries its TraceType value as ButtonData; these four keys make
			// up the _selections group.
			_clearWrite.ButtonData = TraceType.ClearWrite;
			_clearWrite.ButtonStyle = ImmediateActionStyle.PressAndRelease;
			_clearWrite.SetMultilineLabels(SoftpanelResources.ClearWrite);
			_clearWrite.DisabledClick = disabledClick;
			_clearWrite.Enabled = true;
			_clearWrite.KeyState = SoftKeyStates.None;
			_clearWrite.HelpContext = 7050;
			_clearWrite.Name = "_clearWrite";

			// Average
			_average = SoftKeyInfoFactory.CreateInstance(_average);
			_average.ButtonData = TraceType.Average;
			_average.ButtonStyle = ImmediateActionStyle.PressAndRelease;
			_average.SetMultilineLabels(SoftpanelResources.Average);
			_average.DisabledClick = disabledClick;
			_average.Enabled = true;
			_average.KeyState = SoftKeyStates.None;
			_average.HelpContext = 7050;
			_average.Name = "_average";

			// MaxHold
			_maxHold = SoftKeyInfoFactory.CreateInstance(_maxHold);
			_maxHold.ButtonData = TraceType.MaxHold;
			_maxHold.ButtonStyle = ImmediateActionStyle.PressAndRelease;
			_maxHold.SetMultilineLabels(SoftpanelResources.MaxHold);
			_maxHold.DisabledClick = disabledClick;
			_maxHold.Enabled = true;
			_maxHold.KeyState = SoftKeyStates.None;
			_maxHold.Name = "_maxHold";
			_maxHold.HelpContext = 7050;

			// MinHold
			_minHold = SoftKeyInfoFactory.CreateInstance(_minHold);
			_minHold.ButtonData = TraceType.MinHold;
			_minHold.ButtonStyle = ImmediateActionStyle.PressAndRelease;
			_minHold.SetMultilineLabels(SoftpanelResources.MinHold);
			_minHold.DisabledClick = disabledClick;
			_minHold.Enabled = true;
			_minHold.KeyState = SoftKeyStates.None;
			_minHold.Name = "_minHold";
			_minHold.HelpContext = 7050;

            // View/ Blank
            _viewBlank = SoftKeyInfoFactory.CreateInstance(_viewBlank);
			// Opens ViewBlankPanelInfo; the key's readback text is filled in later by
			// UpdateViewBlankKeyLabel.
			_viewBlank.BranchContext = new SoftPanelActivationInfo(typeof(ViewBlankPanelInfo));
			_viewBlank.ButtonStyle = OneOfNBranchStyle.Data;
			_viewBlank.SetMultilineLabels(SoftpanelResources.ViewBlankTitle);
			_viewBlank.DisabledClick = disabledClick;
			_viewBlank.Enabled = true;
			_viewBlank.KeyState = SoftKeyStates.None;
			_viewBlank.Name = "_viewBlank";
		    _viewBlank.UserEnabled = true;
			_viewBlank.HelpContext = 7056;

			// Detector
			_detector = SoftKeyInfoFactory.CreateInstance(_detector);
			// Opens AcprDetectorPanelInfo and ties the key to the Detector enum and the Detector
			// Auto boolean from the data dictionary.
			_detector.BranchContext = new SoftPanelActivationInfo(typeof(AcprDetectorPanelInfo));
			_detector.SetMultilineLabels(SoftpanelResources.Detector);
			_detector.DisabledClick = disabledClick;
			_detector.Enabled = true;
			_detector.KeyState = SoftKeyStates.None;
			_detector.Name = "_detector";
			_detector.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("Detector");
            _detector.AutoParameter = _dataDictionary.SafeGet<IBooleanParameter>("Detector Auto");
			_detector.HelpContext = 7052;

			// Add the keys
        	Add(_selectTrace);
			Add(_clearWrite);
			Add(_average);
        	Add(_maxHold);
        	Add(_minHold);
            Add(_viewBlank);

			// The second page repeats the select-trace key, leaves one blank slot and then places
			// the detector key, so select trace can be reached from both pages.
			AddPageBreak();

			Add(_selectTrace);
			AddBlankKey();
			Add(_detector);

			Name = "TraceDetectorPanel";
			Title = SoftpanelResources.TraceDetectorTitle;
			HelpContext = 7051;
			// OnMeasMethodChanged serves as the ActiveContext handler and is also subscribed to
			// measurement-method changes in ConnectEvents.
			ActiveContext = OnMeasMethodChanged;
        }

        /// <summary>
        /// Each subscription is skipped when its parameter is missing or has another type. Every
        /// element of both boolean arrays gets the same handler, so a change to any trace's update
        /// or visible flag refreshes the readback, even for a trace that is not selected.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            IEnumParameter measMethod = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measMethod != null)
                measMethod.AfterValueChanged += OnMeasMethodChanged;

            IIntParameter selectedTrace = _dataDictionary.SafeGet(AcprNameStrings.SelectedTrace) as IIntParameter;
            if (selectedTrace != null)
                selectedTrace.AfterValueChanged += OnSelectedTraceChanged;

            IBooleanParameterArray traceUpdateArray = _dataDictionary.SafeGet(AcprNameStrings.TraceUpdateArray) as IBooleanParameterArray;
            if (traceUpdateArray != null)
            {
                foreach (IBooleanParameter parameter in traceUpdateArray)
                    parameter.AfterValueChanged += OnViewBlankStateChanged;
            }

            IBooleanParameterArray traceVisibleArray = _dataDictionary.SafeGet(AcprNameStrings.TraceVisibleArray) as IBooleanParameterArray;
            if (traceVisibleArray != null)
            {
                foreach (IBooleanParameter parameter in traceVisibleArray)
                    parameter.AfterValueChanged += OnViewBlankStateChanged;
            }

            // Runs the selected-trace handler once, so the group binding and readback match the
            // current values as soon as the panel connects instead of waiting for a change.
            OnSelectedTraceChanged(this, null);
        }

        /// <summary>
        /// Mirrors ConnectEvents with the same lookups and -=; a handler added there but not
        /// removed here would keep the parameter holding a reference to this panel after
        /// disconnect.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            IEnumParameter measMethod = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measMethod != null)
                measMethod.AfterValueChanged -= OnMeasMethodChanged;

            IIntParameter selectedTrace = _dataDictionary.SafeGet(AcprNameStrings.SelectedTrace) as IIntParameter;
            if (selectedTrace != null)
                selectedTrace.AfterValueChanged -= OnSelectedTraceChanged;

            IBooleanParameterArray traceUpdateArray = _dataDictionary.SafeGet(AcprNameStrings.TraceUpdateArray) as IBooleanParameterArray;
            if (traceUpdateArray != null)
            {
                foreach (IBooleanParameter parameter in traceUpdateArray)
                    parameter.AfterValueChanged -= OnViewBlankStateChanged;
            }

            IBooleanParameterArray traceVisibleArray = _dataDictionary.SafeGet(AcprNameStrings.TraceVisibleArray) as IBooleanParameterArray;
            if (traceVisibleArray != null)
            {
                foreach (IBooleanParameter parameter in traceVisibleArray)
                    parameter.AfterValueChanged -= OnViewBlankStateChanged;
            }
        }

        /// <summary>
        /// A new selected trace changes both the trace-type parameter the group binds to and the
        /// flags that drive the view/blank readback.
        /// </summary>
        private void OnSelectedTraceChanged(object sender, EventArgs e)
        {
            UpdateTraceTypeSelection();
            UpdateViewBlankKeyLabel();
        }

        private void OnViewBlankStateChanged(object sender, EventArgs e)
        {
            UpdateViewBlankKeyLabel();
        }

        /// <summary>
        /// Enables the view/blank key for Hsdpa, Is95Fwd and Lte and disables it for Wimax and
        /// Wlan. Ccdf, or any value not listed, leaves the key's current Enabled state as it is,
        /// and nothing happens if the parameter is missing.
        /// </summary>
        private void OnMeasMethodChanged(object sender, EventArgs e)
        {
            IEnumParameter measMethod = _dataDictionary.SafeGet("AcpMeasurementMethod") as IEnumParameter;
            if (measMethod != null)
            {
                switch ((AclrEnum.MeasurementMethod)measMethod.Value)
                {
                    case AclrEnum.MeasurementMethod.Ccdf:
                        break;
                    case AclrEnum.MeasurementMethod.Hsdpa:
                    case AclrEnum.MeasurementMethod.Is95Fwd:
                    case AclrEnum.MeasurementMethod.Lte:
                        _viewBlank.Enabled = true;
                        break;
                    case AclrEnum.MeasurementMethod.Wimax:
                    case AclrEnum.MeasurementMethod.Wlan:
                        _viewBlank.Enabled = false;
                        break;
                }
            }
        }

        private void OnDisabledClick(object sender, EventArgs e)
        {
            IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
            messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.NotAvailableMeasModLinked);
        }

        /// <summary>
        /// Rebinds the trace-type group to the selected trace's array element. SelectedTrace is
        /// 1-based, so it is reduced by one: trace 2 binds element 1. If either parameter is
        /// missing, the previous binding stays.
        /// </summary>
        private void UpdateTraceTypeSelection()
        {
            IIntParameter selectedTraceParam = _dataDictionary.SafeGet(AcprNameStrings.SelectedTrace) as IIntParameter;
            IEnumParameterArray traceTypeArray = _dataDictionary.SafeGet("AcpTraceTypeArray") as IEnumParameterArray;

            if ((selectedTraceParam != null) && (traceTypeArray != null))
            {
                _selections.BindParameter = traceTypeArray[selectedTraceParam.Value - 1];
            }
        }

        /// <summary>
        /// Sets the view/blank readback from the selected trace's two flags. Update on and visible
        /// on gives TraceOnReadback; update on and visible off gives BackgroundReadback; update off
        /// and visible on gives ViewReadback; both off gives BlankReadback. The same minus-one
        /// index applies, so trace 3 reads element 2 of each array, and the readback is left
        /// unchanged if any parameter is missing.
        /// </summary>
        private void UpdateViewBlankKeyLabel()
        {
            IIntParameter selectedTraceParam = _dataDictionary.SafeGet(AcprNameStrings.SelectedTrace) as IIntParameter;
            IBooleanParameterArray traceUpdateArray = _dataDictionary.SafeGet(AcprNameStrings.TraceUpdateArray) as IBooleanParameterArray;
            IBooleanParameterArray traceVisibleArray = _dataDictionary.SafeGet(AcprNameStrings.TraceVisibleArray) as IBooleanParameterArray;

            if ((selectedTraceParam != null) && (traceUpdateArray != null) && (traceVisibleArray != null))
            {
                if (traceUpdateArray[selectedTraceParam.Value - 1].Value)
                {
                    if (traceVisibleArray[selectedTraceParam.Value - 1].Value)
                    {
                        _viewBlank.Readback1 = SoftpanelResources.TraceOnReadback;
                    }
                    else
                    {
                        _viewBlank.Readback1 = SoftpanelResources.BackgroundReadback;
                    }
                }
                else
                {
                    if (traceVisibleArray[selectedTraceParam.Value - 1].Value)
                    {
                        _viewBlank.Readback1 = SoftpanelResources.ViewReadback;
                    }
                    else
                    {
                        _viewBlank.Readback1 = SoftpanelResources.BlankReadback;
                    }
                }
            }
        }
    }
}
