/*
 * Builds the two-page trace soft panel for the log plot measurement. Page 1 has a branch key that
 * opens SelectTracePanelInfo and four keys that choose the trace type (raw, smoothed, reference,
 * blank) for the selected trace. Page 2 has a branch that opens CopyExchangePanelInfo. The four
 * type keys are grouped in one list bound to the TraceType array entry of the selected trace. When
 * the selected trace parameter changes, the branch readback updates and that binding moves to the
 * new trace's entry.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Trace;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Dsp;
using Keysight.SA.Data;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.LogPlot
{
    class TracePanelInfo : SoftPanelInfo
    {
        IOneOfNBranchSoftKeyInfo _selectedTrace;
        IOneOfNSelectionSoftKeyInfo _raw;
        IOneOfNSelectionSoftKeyInfo _smoothedBtn;
        IOneOfNSelectionSoftKeyInfo _referenceBtn;
        IOneOfNSelectionSoftKeyInfo _blankBtn;
        IBranchSoftKeyInfo _copyExchangeBtn;
        /// <summary>
        /// Groups the four trace-type keys so that one of them shows as selected according to the
        /// TraceType entry of the current trace.
        /// </summary>
        OneOfNInfoList _keyList;
        private IMeasurement _meas;

        public TracePanelInfo(IDataDictionary data, IMeasurement meas)
            : base(data, data, meas)
        {
            // _meas must be set before AddKeys, because AddPage2 passes it into the copy/exchange
            // panel's activation info.
            _meas = meas;
            this.AddKeys();
        }

        protected override void ConnectEvents()
        {
            IIntParameter selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            selectedTrace.AfterValueChanged += this.OnTraceSelectionChanged;
            base.ConnectEvents();
            // Calling the handler right after subscribing syncs the readback and key binding with
            // a selection that may have changed while the events were disconnected.
            this.OnTraceSelectionChanged(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            IIntParameter selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            selectedTrace.AfterValueChanged -= this.OnTraceSelectionChanged;
            base.DisconnectEvents();
        }

        private void OnTraceSelectionChanged(object sender, EventArgs e)
        {
            IIntParameter selectedTrace = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            int selection = selectedTrace.Value;
            _selectedTrace.Readback1 = selection.ToString();
            // Trace numbers start at 1 while the TraceType array is indexed from 0, so selecting
            // trace 2 binds element 1. This relies on the selection being at least 1.
            _keyList.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceType)[selection - 1];
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.TraceDetectorTitle;
            AddPage1();
            // Page 1 holds the trace selection and type keys, and page 2, after the break, holds
            // the copy/exchange branch.
            AddPageBreak();
            AddPage2();
        }

        private void AddPage1()
        {
            // initialize softkeys
            _selectedTrace = SoftKeyInfoFactory.CreateInstance(_selectedTrace);
            _raw = SoftKeyInfoFactory.CreateInstance(_raw);
            _smoothedBtn = SoftKeyInfoFactory.CreateInstance(_smoothedBtn);
            _referenceBtn = SoftKeyInfoFactory.CreateInstance(_referenceBtn);
            _blankBtn = SoftKeyInfoFactory.CreateInstance(_blankBtn);

            // populate key properties
            HelpContext = HelpStrings.LogPlotTrace;
            _selectedTrace.HelpContext = HelpStrings.LogPlotTraceSelect;
            _raw.HelpContext = HelpStrings.LogPlotTraceRaw;
            _smoothedBtn.HelpContext = HelpStrings.LogPlotTraceRaw;
            _referenceBtn.HelpContext = HelpStrings.LogPlotTraceRaw;
            _blankBtn.HelpContext = HelpStrings.LogPlotTraceRaw;

            _selectedTrace.Name = "_selectedTrace";
            _selectedTrace.ButtonStyle = OneOfNBranchStyle.TermGrid;
            _selectedTrace.SetMultilineLabels(SoftpanelResources.SelectTrace);
            // The readback starts at 1 and is overwritten with the real selection when
            // ConnectEvents runs the handler.
            _selectedTrace.Readback1 = "1";
            _selectedTrace.BranchContext = new SoftPanelActivationInfo(typeof(SelectTracePanelInfo));
            _selectedTrace.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace);
            Add(_selectedTrace);

            _raw.Name = "_raw";
            _raw.ButtonStyle = ImmediateActionStyle.Normal;
            _raw.SetMultilineLabels(SoftpanelResources.Raw);
            _raw.ButtonData = TraceType.Raw;
            Add(_raw);

            _smoothedBtn.Name = "_smoothedBtn";
            _smoothedBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _smoothedBtn.SetMultilineLabels(SoftpanelResources.Smoothed);
            // The Smoothed key selects the Average trace type.
            _smoothedBtn.ButtonData = TraceType.Average;
            Add(_smoothedBtn);

            _referenceBtn.Name = "_referenceBtn";
            _referenceBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _referenceBtn.SetMultilineLabels(SoftpanelResources.ReferenceView);
            _referenceBtn.ButtonData = TraceType.Ref;
            Add(_referenceBtn);

            _blankBtn.Name = "_blankBtn";
            _blankBtn.ButtonStyle = ImmediateActionStyle.Normal;
            _blankBtn.SetMultilineLabels(SoftpanelResources.Blank);
            _blankBtn.ButtonData = TraceType.Blank;
            Add(_blankBtn);

            _keyList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _raw, _smoothedBtn, _referenceBtn, _blankBtn });
            // The initial binding repeats the handler's lookup, so the keys are bound before
            // events are connected.
            int selection = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedTrace).Value;
            _keyList.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.TraceType)[selection - 1];
            OneOfNInfoListCollection.Add(_keyList);
        }

        private void AddPage2()
        {
            // A blank key leads page 2, so the copy/exchange key follows an empty slot.
            AddBlankKey();

            // initialize softkeys
            _copyExchangeBtn = SoftKeyInfoFactory.CreateInstance(_copyExchangeBtn);

            HelpContext = HelpStrings.LogPlotTrace;
            _copyExchangeBtn.HelpContext = HelpStrings.LogPlotCopyExchange;
            _copyExchangeBtn.Name = "_copyExchangeBtn";
            _copyExchangeBtn.ButtonStyle = BranchStyle.Normal;
            _copyExchangeBtn.SetMultilineLabels(SoftpanelResources.CopyExchange);
            // The branch passes the shared data dictionary and the measurement, matching
            // CopyExchangePanelInfo's constructor. That panel needs a LogPlotMeasurement for its
            // copy and exchange keys to act.
            _copyExchangeBtn.BranchContext = new SoftPanelActivationInfo(typeof(CopyExchangePanelInfo), _dataDictionary, _meas);
            Add(_copyExchangeBtn);
        }
    }
}
