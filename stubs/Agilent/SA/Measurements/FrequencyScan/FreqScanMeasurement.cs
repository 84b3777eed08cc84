// Stand-in for the host's frequency scan measurement: the swept measurement's settings plus the
// scan table (ten ranges, each with its state, start and stop frequency, RBW, step, dwell time,
// attenuation, scan points and scan time, and the auto rules that couple them), the run's
// sequence and state, trace and detector selection and the CISPR and MIL-STD range presets, which
// write the bands they name into the table.
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.FrequencyScan {
    public class FreqScanMeasurement : GPSAMeasurement {
        public const int TRACE_NUM = 3;
        public const int MARKER_NUM = MarkerGroup.Count;
        public const int RANGE_NUM = 10;

        private readonly BooleanParameterArray _state;
        private readonly FrequencyParameterArray _start;
        private readonly FrequencyParameterArray _stop;
        private readonly FrequencyParameterArray _rbw;
        private readonly FrequencyParameterArray _step;
        private readonly BooleanParameterArray _stepAuto;
        private readonly IntParameterArray _points;
        private readonly BooleanParameterArray _pointsAuto;
        private readonly IntParameterArray _pointsPerRbw;
        private readonly IntParameter _rangesOn;

        /// <summary>The data kind under which the result report's serializer is registered.</summary>
        public const Agilent.SA.Serialize.DataContainerType MeasResultPdfDataContainerType = Agilent.SA.Serialize.DataContainerType.EmiMeasResult;

        public const Agilent.SA.Serialize.DataContainerType TraceDataContainerType = Agilent.SA.Serialize.DataContainerType.Trace;
        public const Agilent.SA.Serialize.DataContainerType AmptdCorrDataContainerType = Agilent.SA.Serialize.DataContainerType.AmptdCorr;
        public const Agilent.SA.Serialize.DataContainerType AmptdCorrGroupDataContainerType = Agilent.SA.Serialize.DataContainerType.AmptdCorrGroup;
        public const Agilent.SA.Serialize.DataContainerType LimitsDataContainerType = Agilent.SA.Serialize.DataContainerType.LimitLine;
        public const Agilent.SA.Serialize.DataContainerType ScanTableDataContainerType = Agilent.SA.Serialize.DataContainerType.ScanTable;
        public const Agilent.SA.Serialize.DataContainerType SignalListDataContainerType = Agilent.SA.Serialize.DataContainerType.SignalList;
        public const Agilent.SA.Serialize.DataContainerType LogoImageDataContainerType = Agilent.SA.Serialize.DataContainerType.LogoImage;
        public const Agilent.SA.Serialize.DataContainerType MeasResultHtmlDataContainerType = Agilent.SA.Serialize.DataContainerType.MeasResult;

        /// <summary>The settings of each range that is on, as the last scan took them from the table.</summary>
        public FreqScanResultTraceHolder ResultTraceHolder { get; } = new FreqScanResultTraceHolder();
        public FreqScanLimitHandler LimitHandler { get; private set; }
        public FreqScanMeasResultSerializer MeasResultSerializer { get; } = new FreqScanMeasResultSerializer();
        /// <summary>Set when new results came in; the view clears ResultDrawn and MarkerPending when it has drawn them.</summary>
        public bool ResultsUpdated { get; set; }
        public bool ResultDrawn { get; set; }
        public bool MarkerPending { get; set; }

        /// <summary>Marks the meters' reading as not yet updated to the current settings.</summary>
        public void TurnOnMeterDirtyMarker() {
            DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MeterDirtyMarkerFlag).Value = true;
        }

        /// <summary>Starts a scan: the table's ranges are taken as they stand.</summary>
        public void SignalInitiateMeas() {
            // In this stub a scan finishes at once, inside this call: the table is copied and
            // every trace is computed before it returns, whereas the instrument's scan measures
            // its input over the ranges' scan time.
            TakeScanTable();
            ComputeResults();
        }

        /// <summary>Drops what a trace has accumulated.</summary>
        public void ClearTraceData(int trace) {
            ResultTraceHolder.TraceState[trace] = false;
            ResultDrawn = false;
        }

        /// <summary>Copies the settings of each range that is on into the result trace holder.</summary>
        private void TakeScanTable() {
            IDataDictionary d = DataDictionary;
            FreqScanResultTraceHolder h = ResultTraceHolder;
            var on = new System.Collections.Generic.List<int>();
            for (int i = 0; i < RANGE_NUM; i++)
                if (_state[i].Value) on.Add(i);
            int n = on.Count;
            h.RangeNum = new int[n]; h.RangeStartFreq = new double[n]; h.RangeStopFreq = new double[n];
            h.RangeAtten = new double[n]; h.RangeIntPreamp = new bool[n]; h.RangeRBW = new double[n];
            h.RangeRBWMode = new bool[n]; h.RangeMeasTime = new double[n]; h.RangeMeasTimeMode = new bool[n];
            h.RangeStepSize = new double[n]; h.RangeStepSizeMode = new bool[n]; h.RangeScanTime = new double[n];
            h.RangeScanTimeMode = new bool[n]; h.RangePoints = new int[n]; h.RangeScanPointsMode = new bool[n];
            int total = 0;
            for (int k = 0; k < n; k++) {
                int i = on[k];
                h.RangeNum[k] = i + 1;
                h.RangeStartFreq[k] = _start[i].Value;
                h.RangeStopFreq[k] = _stop[i].Value;
                h.RangeAtten[k] = d.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten)[i].Value;
                h.RangeIntPreamp[k] = d.SafeGet<IBooleanParameterArray>(NameStrings.RangeIntPreampState)[i].Value;
                h.RangeRBW[k] = _rbw[i].Value;
                h.RangeRBWMode[k] = d.SafeGet<IBooleanParameterArray>(NameStrings.RangeRBWMode)[i].Value;
                h.RangeMeasTime[k] = d.SafeGet<ITimeParameterArray>(NameStrings.RangeMeasTime)[i].Value;
                h.RangeMeasTimeMode[k] = d.SafeGet<IBooleanParameterArray>(NameStrings.RangeMeasTimeMode)[i].Value;
                h.RangeStepSize[k] = _step[i].Value;
                h.RangeStepSizeMode[k] = _stepAuto[i].Value;
                h.RangeScanTime[k] = d.SafeGet<ITimeParameterArray>(NameStrings.RangeScanTime)[i].Value;
                h.RangeScanTimeMode[k] = d.SafeGet<IBooleanParameterArray>(NameStrings.RangeScanTimeMode)[i].Value;
                h.RangePoints[k] = _points[i].Value;
                h.RangeScanPointsMode[k] = _pointsAuto[i].Value;
                total += _points[i].Value;
            }
            h.TotalNumberOfPoints = total;
            h.ValidTotalNumberOfPoints = total;
            for (int t = 0; t < TRACE_NUM; t++)
                h.TraceState[t] = true;
        }

        public FreqScanMarkerDataHandler MarkerDataHandler { get; private set; }
        public MAMarkerStateFactory MAMarkerStateFactory { get; private set; }
        public SignalListDataHandler SignalListDataHandler { get; private set; }
        /// <summary>The serializers of the measurement's data, by kind.</summary>
        public System.Collections.Generic.Dictionary<Agilent.SA.Serialize.DataContainerType, object> DataSerializers { get; } = new System.Collections.Generic.Dictionary<Agilent.SA.Serialize.DataContainerType, object>();
        public object SyncRoot { get { return StateLock; } }

        public FreqScanMeasurement() {
            IDataDictionary d = DataDictionary;
            SignalListDataHandler = new SignalListDataHandler(d);
            IEnumParameterArray detectors = Table(d, "MAMDetector", new EnumParameterArray("MAMDetector", TRACE_NUM, typeof(DetectorMAM), DetectorMAM.Peak));
            detectors[1].Value = DetectorMAM.QPeak;
            detectors[2].Value = DetectorMAM.EmiAvg;
            _state = Table(d, NameStrings.RangeState, new BooleanParameterArray(NameStrings.RangeState, RANGE_NUM, false));
            _start = Table(d, NameStrings.RangeStartFreq, new FrequencyParameterArray(NameStrings.RangeStartFreq, RANGE_NUM, 30e6, 0, 50e9));
            _stop = Table(d, NameStrings.RangeStopFreq, new FrequencyParameterArray(NameStrings.RangeStopFreq, RANGE_NUM, 1e9, 0, 50e9));
            _rbw = Table(d, NameStrings.RangeRBW, new FrequencyParameterArray(NameStrings.RangeRBW, RANGE_NUM, 120e3, 1, 8e6));
            _step = Table(d, NameStrings.RangeStep, new FrequencyParameterArray(NameStrings.RangeStep, RANGE_NUM, 60e3, 1, 1e9));
            _stepAuto = Table(d, NameStrings.RangeStepMode, new BooleanParameterArray(NameStrings.RangeStepMode, RANGE_NUM, true));
            _points = Table(d, NameStrings.RangeScanPoints, new IntParameterArray(NameStrings.RangeScanPoints, RANGE_NUM, 1, 1, 1000001));
            _pointsAuto = Table(d, NameStrings.RangeScanPointsMode, new BooleanParameterArray(NameStrings.RangeScanPointsMode, RANGE_NUM, true));
            _pointsPerRbw = Table(d, NameStrings.RangePPRBW, new IntParameterArray(NameStrings.RangePPRBW, RANGE_NUM, 2, 1, 100));
            Table(d, NameStrings.RangeRBWMode, new BooleanParameterArray(NameStrings.RangeRBWMode, RANGE_NUM, true));
            Table(d, NameStrings.RangeMeasTime, new TimeParameterArray(NameStrings.RangeMeasTime, RANGE_NUM, 1e-3, 1e-6, 100));
            Table(d, NameStrings.RangeMeasTimeMode, new BooleanParameterArray(NameStrings.RangeMeasTimeMode, RANGE_NUM, true));
            Table(d, NameStrings.RangeScanTime, new TimeParameterArray(NameStrings.RangeScanTime, RANGE_NUM, 1, 1e-6, 10000));
            Table(d, NameStrings.RangeScanTimeMode, new BooleanParameterArray(NameStrings.RangeScanTimeMode, RANGE_NUM, true));
            Table(d, NameStrings.RangeAtten, new RelativeAmplitudeParameterArray(NameStrings.RangeAtten, RANGE_NUM, 10, 0, 70));
            Table(d, NameStrings.RangeLogPercent, new DoubleParameterArray(NameStrings.RangeLogPercent, RANGE_NUM, 1, 0.01, 100));
            Table(d, NameStrings.RangeAutorange, new BooleanParameterArray(NameStrings.RangeAutorange, RANGE_NUM, false));
            Table(d, NameStrings.RangeAutoPreamp, new BooleanParameterArray(NameStrings.RangeAutoPreamp, RANGE_NUM, false));
            Table(d, NameStrings.RangeIntPreampState, new BooleanParameterArray(NameStrings.RangeIntPreampState, RANGE_NUM, false));
            Table(d, NameStrings.RangeIntPreampBand, new EnumParameterArray(NameStrings.RangeIntPreampBand, RANGE_NUM, typeof(PreampBand), PreampBand.Low));
            Table(d, NameStrings.RangeAutoStepMode, new EnumParameterArray(NameStrings.RangeAutoStepMode, RANGE_NUM, typeof(RangeAutoStepMode), RangeAutoStepMode.PointsPerRbw));
            Int(d, NameStrings.SelectedRange, 1, 1, RANGE_NUM);
            _rangesOn = Int(d, NameStrings.RangeNumberStateOn, 1, 0, RANGE_NUM);
            Enum(d, NameStrings.StepTimeControl, StepTimeControl.StepSizeDwellTime);
            Enum(d, EMINameStrings.ScaleType, ScaleTypeEnum.Logarithmic);
            Enum(d, NameStrings.ScanType, ScanType.Stepped);
            Enum(d, NameStrings.ScanSequence, ScanSequence.ScanOnly);
            Bool(d, NameStrings.IsScanStopped, true);
            Bool(d, NameStrings.IsRemeasStopped, true);
            Bool(d, NameStrings.IsFMStopped, true);
            Int(d, NameStrings.SelectedTrace, 1, 1, TRACE_NUM);
            Int(d, NameStrings.SelectedDetector, 1, 1, TRACE_NUM);
            Enum(d, NameStrings.FromTrace, TraceNames.Trace1);
            Enum(d, NameStrings.ToTrace, TraceNames.Trace2);
            Enum(d, NameStrings.MeasResultScreenMode, MeasResultScreenMode.ActiveMeas);
            Enum(d, NameStrings.MeasResultLimitMode, MeasResultLimitMode.Off);
            Enum(d, NameStrings.MeasResultAmpCorrMode, MeasResultAmpCorrMode.Off);
            Enum(d, NameStrings.FreqScanExportSelectedAmptdCorr, AmptdCorr.Corr1);
            for (int i = 0; i < RANGE_NUM; i++) {
                int range = i;
                _rbw[range].AfterValueChanged += (s, e) => Couple(range);
                _start[range].AfterValueChanged += (s, e) => Couple(range);
                _stop[range].AfterValueChanged += (s, e) => Couple(range);
                _pointsPerRbw[range].AfterValueChanged += (s, e) => Couple(range);
                _stepAuto[range].AfterValueChanged += (s, e) => Couple(range);
                _step[range].AfterValueChanged += (s, e) => Couple(range);
                _state[range].AfterValueChanged += (s, e) => CountRanges();
            }
            Band(NameStrings.CisprA, 9e3, 150e3, 200);
            Band(NameStrings.CisprB, 150e3, 30e6, 9e3);
            Band(NameStrings.CisprC, 30e6, 300e6, 120e3);
            Band(NameStrings.CisprD, 300e6, 1e9, 120e3);
            Band(NameStrings.CisprCD, 30e6, 1e9, 120e3);
            Band(NameStrings.CisprE, 1e9, 18e9, 1e6);
            Band(NameStrings.MILStd_1kHz, 30, 1e3, 10);
            Band(NameStrings.MILStd_10kHz, 1e3, 10e3, 100);
            Band(NameStrings.MILStd_150kHz, 10e3, 150e3, 1e3);
            Band(NameStrings.MILStd_30MHz, 150e3, 30e6, 10e3);
            Band(NameStrings.MILStd_1GHz, 30e6, 1e9, 100e3);
            Band(NameStrings.MILStd_More1GHz, 1e9, 18e9, 1e6);
            _state[0].Value = true;
            for (int i = 0; i < RANGE_NUM; i++)
                Couple(i);
            CountRanges();
            Bool(d, NameStrings.MeterDirtyMarkerFlag, false);
            Enum(d, "ViewType", FreqScanViewType.Trace);
            LimitHandler = new FreqScanLimitHandler(TraceValueAt);
            // Its limit lines are what File > Export and Import write to and read from a file.
            (InstrumentServiceProvider.GetService<ISaveRecallService>() as SaveRecallService)?.Register(LimitsDataContainerType, LimitHandler.Write, LimitHandler.Read);
            IIntParameter selectedLimit = Int(d, "SelectedLimit", 1, 1, 6);
            d["LimitFunctionality"] = new EmiLimitUiFunctionality(LimitHandler, TraceValueAt, () => _start[0].Value, () => _stop[0].Value, () => selectedLimit.Value);
            TakeScanTable();
            MarkerDataHandler = new FreqScanMarkerDataHandler(d, TraceValueAt) { XStart = _start[0].Value, XStop = _stop[0].Value };
            d.SafeGet<IFrequencyParameter>("Center Frequency UI").Value = 100e6;
            d[NameStrings.MarkerToParamFactory] = new MarkerToStateFactory(d, MarkerDataHandler, SignalListDataHandler, "Center Frequency UI");
            Bool(d, "MAMActive", false);
            FillScreen(d);
            ComputeResults();
            MAMarkerStateFactory = new MAMarkerStateFactory(d, MarkerDataHandler, "Center Frequency UI");
            RememberPresets(d);
        }

        private const int DisplayPoints = 1001;

        /// <summary>The settings and results the screen, its bar and its menus read.</summary>
        private void FillScreen(IDataDictionary d) {
            // The scan's trigger sources (its bar names Free Run, not the swept Free).
            Enum(d, "TriggerSource", TriggerSource.FreeRun);
            d[EMINameStrings.ScaleType] = new EnumParameter<ScaleTypeEnum>(EMINameStrings.ScaleType, ScaleTypeEnum.Logarithmic);
            // Markers on the scan traces.
            Table(d, "MarkerState", new BooleanParameterArray("MarkerState", MARKER_NUM, false));
            Table(d, "MarkerXValue", new DoubleParameterArray("MarkerXValue", MARKER_NUM, 100e6, 0, 50e9));
            Table(d, "MarkerXPosition", new DoubleParameterArray("MarkerXPosition", MARKER_NUM, 100e6, 0, 50e9));
            Table(d, "MarkerYValue", new DoubleParameterArray("MarkerYValue", MARKER_NUM, 0, -1000, 1000));
            Table(d, "MarkerTraceEnum", new EnumParameterArray("MarkerTraceEnum", MARKER_NUM, typeof(MarkerTraceEnum), MarkerTraceEnum.Trace1));
            // The Marker panel's Normal, Delta and Off (the marker data handler's types too) and the
            // markers' state follow each other; a marker's change has the view redraw the markers
            // with its level on its trace.
            EnumParameterArray types = Table(d, "MarkerTypeEnum", new EnumParameterArray("MarkerTypeEnum", MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off));
            d["MarkerType"] = types;
            IBooleanParameterArray states = d.SafeGet<IBooleanParameterArray>("MarkerState");
            for (int i = 0; i < MARKER_NUM; i++) {
                int m = i;
                types[m].AfterValueChanged += (s, e) => states[m].Value = !MarkerDepInfos.MarkerType.Off.Equals(types[m].Value);
                states[m].AfterValueChanged += (s, e) => {
                    if (states[m].Value && MarkerDepInfos.MarkerType.Off.Equals(types[m].Value)) types[m].Value = MarkerDepInfos.MarkerType.Normal;
                    if (!states[m].Value) types[m].Value = MarkerDepInfos.MarkerType.Off;
                };
                // A marker turned Delta turns its reference marker (Relative To) on where it stands, on its trace.
                types[m].AfterValueChanged += (s, e) => {
                    int r = MarkerDataHandler.GetMarkerReference(m) - 1;
                    if (!MarkerDepInfos.MarkerType.Delta.Equals(types[m].Value) || r == m || r < 0 || r >= MARKER_NUM) return;
                    PanelMarkerType.PlaceReference(d, m, r, null, MarkerDepInfos.MarkerType.Normal);
                };
                foreach (string name in new[] { "MarkerState", "MarkerXValue", "MarkerTraceEnum", "MarkerTypeEnum" })
                    ((IParameterArray)d[name])[m].AfterValueChanged += (s, e) => {
                        ((IDoubleParameterArray)d["MarkerYValue"])[m].Value = TraceValueAt(FreqScanMarkerDataHandler.TraceIndex(((IParameterArray)d["MarkerTraceEnum"])[m].Value), ((IDoubleParameterArray)d["MarkerXValue"])[m].Value);
                        MarkerPending = true;
                    };
            }
            Int(d, "MarkerZoomNum", 0, 0, 10);
            Int(d, "SignalZoomNum", 0, 0, 10);
            Bool(d, "MarkerAtFullZoom", true);
            Bool(d, "SignalAtFullZoom", true);
            // Traces: update, display, type and search.
            Table(d, "Trace Update", new BooleanParameterArray("Trace Update", TRACE_NUM, true));
            Table(d, "Trace Display", new BooleanParameterArray("Trace Display", TRACE_NUM, true));
            Table(d, "Trace Type", new EnumParameterArray("Trace Type", TRACE_NUM, typeof(TraceType), TraceType.ClearWrite));
            Table(d, "TraceSearchStateArray", new BooleanParameterArray("TraceSearchStateArray", TRACE_NUM, true));
            Table(d, NameStrings.MinMaxDecimatedSpectrum, new SAListParameterArray<float>(NameStrings.MinMaxDecimatedSpectrum, TRACE_NUM));
            Table(d, NameStrings.MinMaxDecimatedTraceX, new SAListParameterArray<double>(NameStrings.MinMaxDecimatedTraceX, TRACE_NUM));
            d[NameStrings.TraceX] = new SAListParameter<double>(NameStrings.TraceX);
            // The settings of the range shown, the scan's span and the meters.
            Freq(d, "Start Frequency", _start[0].Value, 0, 50e9);
            Freq(d, "Stop Frequency", _stop[0].Value, 0, 50e9);
            Freq(d, "MidSpanFrequency", (_start[0].Value + _stop[0].Value) / 2, 0, 50e9);
            Bool(d, NameStrings.StartFrequencyState, false);
            Bool(d, NameStrings.StopFrequencyState, false);
            Rel(d, "UIAttenuation", 10, 0, 70);
            Bool(d, "UIIntPreamp", false);
            Freq(d, "UIResBW", _rbw[0].Value, 1, 8e6);
            Bool(d, "UIResBWMode", true);
            Time(d, "UIMeasTime", 1e-3, 1e-6, 100);
            Bool(d, "UIMeasTimeMode", true);
            Int(d, "UIScanPoints", _points[0].Value, 1, 1000001);
            Bool(d, "UIScanPointsMode", true);
            Time(d, "UIScanTime", 1, 1e-6, 10000);
            Bool(d, "UIScanTimeMode", true);
            Freq(d, "UIStep", _step[0].Value, 1, 1e9);
            Bool(d, "UIStepMode", true);
            Time(d, "MeasTime", 1e-3, 1e-6, 100);
            Bool(d, "InternalPreamp", false);
            Enum(d, "InternalPreampBand", PreampBand.Low);
            Table(d, NameStrings.RangeInput, new EnumParameterArray(NameStrings.RangeInput, RANGE_NUM, typeof(RFInput), RFInput.Input1));
            // Meters (detector bars) and measure at marker.
            Bool(d, "DetecteorBarOn", true);
            Bool(d, "DetecteorBarVisible", true);
            Bool(d, "BargraphCont", true);
            Bool(d, "BargraphFreqLineOn", true);
            Table(d, "BargraphState", new BooleanParameterArray("BargraphState", TRACE_NUM, true));
            Table(d, "BargraphDetector", new EnumParameterArray("BargraphDetector", TRACE_NUM, typeof(DetectorMAM), DetectorMAM.Peak));
            Table(d, "BargraphLimitDisplay", new BooleanParameterArray("BargraphLimitDisplay", TRACE_NUM, false));
            Table(d, "BargraphLimitAmplitude", new AmplitudeParameterArray("BargraphLimitAmplitude", TRACE_NUM, 0, -200, 200));
            Table(d, "CurrDetectorPower", new AmplitudeParameterArray("CurrDetectorPower", TRACE_NUM, double.NaN, -1000, 1000));
            Table(d, "MaxDetectorPower", new AmplitudeParameterArray("MaxDetectorPower", TRACE_NUM, double.NaN, -1000, 1000));
            Table(d, Names.CurrDetectorBarPower, new AmplitudeParameterArray(Names.CurrDetectorBarPower, TRACE_NUM, double.NaN, -1000, 1000));
            Freq(d, "MAMFrequency", 100e6, 0, 50e9);
            Table(d, "MAMDetValue", new AmplitudeParameterArray("MAMDetValue", TRACE_NUM, double.NaN, -1000, 1000));
            Table(d, "MAM Detector Delta", new RelativeAmplitudeParameterArray("MAM Detector Delta", TRACE_NUM, double.NaN, -1000, 1000));
            Table(d, "MAM Limit For Delta", new IntParameterArray("MAM Limit For Delta", TRACE_NUM, 1, 1, 6));
            Bool(d, "MAMReady", false);
            Enum(d, "MAM Phase", LisnPhase.L1);
            Enum(d, "MAM PE", LisnPE.Grounded);
            Enum(d, "LISNType", LISNType.DomesticLISN);
            foreach (string s in new[] { "FinalHighPassFilterMode", "FinalMeasAutoPreamp", "FinalMeasAutoRange", "FinalPEFLO", "FinalPEGRO", "FinalPhaseL1", "FinalPhaseL2", "FinalPhaseL3", "FinalPhaseN" })
                Bool(d, s, false);
            // Run state and sequence.
            Bool(d, "ScanCont", false);
            Bool(d, "Continuous Mode", false);
            Int(d, "NumberOfScans", 1, 1, 10000);
            Bool(d, "IsSearchStopped", true);
            Bool(d, "IsScanPaused", false);
            Bool(d, "IsFMPaused", false);
            Bool(d, "IsPauseTriggered", false);
            Bool(d, "IsAmpcorGroupBreak", false);
            Bool(d, "CorrGroupBreakAtStartScan", false);
            Bool(d, "SeqTriggerByStart", false);
            Bool(d, "SeqTriggerByClearListStart", false);
            Enum(d, "RemeasureType", RemeasureType.CurrentMeasurement);
            Enum(d, "TimeDomainScanType", TimeDomainScanType.Impulse);
            Enum(d, "SearchCriteria", SearchCriteria.MaximumSubrange);
            Int(d, "NumOfPeaks", 100, 1, 1000);
            Bool(d, "NumOfPeaksState", false);
            Int(d, "NumOfSubranges", 1, 1, 1000);
            // Display.
            Enum(d, "DisplayScanTable", DisplayScanTable.None);
            Enum(d, NameStrings.ViewMode, ViewMode.Live);
            Bool(d, "DisplayLineState", false);
            Bool(d, "PeakThreshLineState", false);
            Bool(d, "NextRangeOutlineState", false);
            Bool(d, "ScreenAnnotState", true);
            Bool(d, "TraceAnnotState", true);
            Bool(d, "SystemAnnotations", true);
            Bool(d, "DirtyMarker", false);
            Bool(d, "FullScreen", false);
            Enum(d, "WindowState", WindowState.Large);
            // Result report and trace header.
            Enum(d, "MeasResultOutputFormat", MeasResultOutputFormat.Html);
            foreach (string s in new[] { "MeasResultScanTableState", "MeasResultSignalListState", "MeasResultTraceDataState", "MeasResultTraceHeaderState", "MeasResultTraceSettingState" })
                Bool(d, s, true);
            foreach (string s in new[] { "Client", "Logo", "Operator", "ProductDesc", "Title" }) {
                Str(d, "TraceHeader" + s, string.Empty);
                Bool(d, "TraceHeader" + s + "State", false);
            }
            // Import and export choices.
            Enum(d, "FreqScanExportDataType", FScanImportExportDataType.Trace);
            Enum(d, "FreqScanImportDataType", FScanImportExportDataType.Trace);
            Enum(d, "FreqScanExportSelectedLimit", LimitLines.Limit1);
            Enum(d, "FreqScanImportSelectedLimit", LimitLines.Limit1);
            Enum(d, "FreqScanExportSelectedTrace", TraceWAll.Trace1);
            Enum(d, "FreqScanImportSelectedTrace", TraceWOAll.Trace1);
            Enum(d, "FreqScanImportSelectedAmptdCorr", AmptdCorr.Corr1);
            Enum(d, "Emi Import Amptd Corr Def Directory", AmptdCorr.Corr1);
            Enum(d, "Emi Import Limit Def Directory", LimitLines.Limit1);

            // Actions.
            // Start/Stop: the first flag stops the scan, else it starts (the second flag empties the signal list first).
            d["AbortRestart"] = new ImmediateAction("AbortRestart", new Action<bool, bool, bool, bool>((stop, clearList, unused, fromStartStop) => {
                // Stopping only sets this flag in this stub; no scan is left running to halt,
                // since each scan has already completed inside SignalInitiateMeas.
                d.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped).Value = stop;
                if (stop) return;
                if (clearList) SignalListDataHandler.DeleteAll(false);
                SignalInitiateMeas();
            }));
            // Pause (true) or resume (false) the scan.
            d["PauseResume"] = new ImmediateAction("PauseResume", new Action<bool>(pause => d.SafeGet<IBooleanParameter>("IsScanPaused").Value = pause));
            Action(d, "CopyTrace", () => CopyTrace(false));
            Action(d, "ExchangeTrace", () => CopyTrace(true));
            Action(d, "Mark All Signals", () => MarkSignals(i => true, true));
            Action(d, "Clear All Signals Mark", () => MarkSignals(i => true, false));
            Action(d, "Mark Current Signal", () => MarkSignals(i => i == SelectedSignal(), true));
            Action(d, "Clear Current Signal Mark", () => MarkSignals(i => i == SelectedSignal(), false));
            Action(d, Agilent.SA.Measurements.NameStrings.MAMToList, () => SignalListDataHandler.AddSignal(MetersFreq().Value, DataDictionary.SafeGet<IAmplitudeParameterArray>("MAMDetValue")[0].Value));
            Action(d, Agilent.SA.Measurements.NameStrings.MetersToList, () => SignalListDataHandler.AddSignal(MetersFreq().Value, TraceValueAt(0, MetersFreq().Value)));
            Action(d, Agilent.SA.Measurements.NameStrings.MetersToSignal, () => {
                int i = SelectedSignal();
                if (i >= 0) d.SafeGet<SAListParameter<double>>("Signal List Amptd").Value[i] = TraceValueAt(0, MetersFreq().Value);
            });
            Action(d, "Signal To Meters", () => {
                int i = SelectedSignal();
                if (i >= 0) MetersFreq().Value = d.SafeGet<SAListParameter<double>>("Signal List NFrequency").Value[i];
            });
            Action(d, Agilent.SA.Measurements.NameStrings.SnapToMeters, () => MarkerToMeters(true));
            Action(d, NameStrings.SelectedMarkerZoom, () => Zoom("MarkerZoomNum", "MarkerAtFullZoom", 1));
            Action(d, NameStrings.MarkerZoomOut, () => Zoom("MarkerZoomNum", "MarkerAtFullZoom", -1));
            Action(d, "SelectedSignalZoom", () => Zoom("SignalZoomNum", "SignalAtFullZoom", 1));
            Action(d, "SignalZoomOut", () => Zoom("SignalZoomNum", "SignalAtFullZoom", -1));
            Action(d, "SelectedRangeToSA", () => {
                int r = d.SafeGet<IIntParameter>(NameStrings.SelectedRange).Value - 1;
                d.SafeGet<IFrequencyParameter>("Start Frequency").Value = _start[r].Value;
                d.SafeGet<IFrequencyParameter>("Stop Frequency").Value = _stop[r].Value;
            });
            Action(d, "UpdateDeltaLimits", UpdateMeters);
            MetersFreq().AfterValueChanged += (s, e) => UpdateMeters();
        }

        private static void Action(IDataDictionary d, string name, Action action) {
            d[name] = new ImmediateAction(name, action);
        }

        private IFrequencyParameter MetersFreq() { return DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency UI"); }

        private int SelectedSignal() { return DataDictionary.SafeGet<IIntParameter>("Selected Signal").Value - 1; }

        private void MarkSignals(Func<int, bool> which, bool mark) {
            SAListParameter<bool> marked = DataDictionary.SafeGet<SAListParameter<bool>>("Signal List Marked");
            for (int i = 0; i < marked.Value.Length; i++)
                if (which(i)) marked.Value[i] = mark;
        }

        /// <summary>The meters' frequency moves to the selected marker (or the marker to the meters).</summary>
        private void MarkerToMeters(bool toMeters) {
            int m = MarkerDataHandler.GetSelectedMarker() - 1;
            if (!MarkerDataHandler.GetMarkerState(m)) return;
            IDoubleParameterArray x = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            if (toMeters) MetersFreq().Value = x[m].Value; else x[m].Value = MetersFreq().Value;
        }

        private void Zoom(string level, string full, int step) {
            IIntParameter z = DataDictionary.SafeGet<IIntParameter>(level);
            z.Value = Math.Max(0, Math.Min(10, z.Value + step));
            DataDictionary.SafeGet<IBooleanParameter>(full).Value = z.Value == 0;
        }

        /// <summary>Trace 'to' takes trace 'from's points (and gives its own back for an exchange).</summary>
        private void CopyTrace(bool exchange) {
            int from = (int)DataDictionary.SafeGet<IEnumParameter>(NameStrings.FromTrace).Value;
            int to = (int)DataDictionary.SafeGet<IEnumParameter>(NameStrings.ToTrace).Value;
            SAListParameterArray<float> y = DataDictionary.SafeGet<SAListParameterArray<float>>(NameStrings.MinMaxDecimatedSpectrum);
            float[] a = y[from].Value.ToArray(), b = y[to].Value.ToArray();
            y[to].Value = new SAListValue<float>(a);
            if (exchange) y[from].Value = new SAListValue<float>(b);
            ResultDrawn = false;
        }

        /// <summary>The meters read each detector's level at the meters' frequency; the measure at
        /// marker values and their delta to the selected limit line follow.</summary>
        private void UpdateMeters() {
            IDataDictionary d = DataDictionary;
            double f = MetersFreq().Value;
            for (int i = 0; i < TRACE_NUM; i++) {
                double v = TraceValueAt(i, f);
                d.SafeGet<IAmplitudeParameterArray>("CurrDetectorPower")[i].Value = v;
                d.SafeGet<IAmplitudeParameterArray>(Names.CurrDetectorBarPower)[i].Value = v;
                IAmplitudeParameter max = d.SafeGet<IAmplitudeParameterArray>("MaxDetectorPower")[i];
                if (double.IsNaN(max.Value) || v > max.Value) max.Value = v;
                d.SafeGet<IAmplitudeParameterArray>("MAMDetValue")[i].Value = v;
                FreqScanLimit limit = LimitHandler[d.SafeGet<IIntParameterArray>("MAM Limit For Delta")[i].Value - 1];
                d.SafeGet<IRelativeAmplitudeParameterArray>("MAM Detector Delta")[i].Value = v - limit.LevelAt(f);
            }
            d.SafeGet<IFrequencyParameter>("MAMFrequency").Value = f;
            d.SafeGet<IBooleanParameter>("MAMReady").Value = true;
        }

        /// <summary>Each trace across the ranges that are on: at most DisplayPoints points, spread
        /// over the scan points of each range in proportion, read from the receiver noise level.</summary>
        private void ComputeResults() {
            IDataDictionary d = DataDictionary;
            _carrier = MetersFreq().Value;
            var x = new System.Collections.Generic.List<double>();
            FreqScanResultTraceHolder h = ResultTraceHolder;
            int total = Math.Max(1, h.TotalNumberOfPoints);
            for (int k = 0; h.RangeStartFreq != null && k < h.RangeStartFreq.Length; k++) {
                int n = Math.Max(2, (int)((long)DisplayPoints * h.RangePoints[k] / total));
                for (int i = 0; i < n; i++)
                    x.Add(h.RangeStartFreq[k] + (h.RangeStopFreq[k] - h.RangeStartFreq[k]) * i / (n - 1));
            }
            SAListParameterArray<double> tx = d.SafeGet<SAListParameterArray<double>>(NameStrings.MinMaxDecimatedTraceX);
            SAListParameterArray<float> ty = d.SafeGet<SAListParameterArray<float>>(NameStrings.MinMaxDecimatedSpectrum);
            for (int t = 0; t < TRACE_NUM; t++) {
                tx[t].Value = new SAListValue<double>(x);
                ty[t].Value = new SAListValue<float>(x.ConvertAll(f => (float)TraceValueAt(t, f)));
            }
            d.SafeGet<SAListParameter<double>>(NameStrings.TraceX).Value = new SAListValue<double>(x);
            if (x.Count > 0) {
                d.SafeGet<IFrequencyParameter>("Start Frequency").Value = x[0];
                d.SafeGet<IFrequencyParameter>("Stop Frequency").Value = x[x.Count - 1];
            }
            UpdateMeters();
            ResultsUpdated = true;
            ResultDrawn = false;
            MarkerPending = true;
        }

        private static T Table<T>(IDataDictionary d, string name, T array) {
            d[name] = array;
            return array;
        }

        /// <summary>A range preset: range 1 takes the band and its RBW, the other ranges turn off.</summary>
        private void Band(string name, double start, double stop, double rbw) {
            DataDictionary[name] = new ImmediateAction(name, new Action(() => {
                _start[0].Value = start;
                _stop[0].Value = stop;
                _rbw[0].Value = rbw;
                _state[0].Value = true;
                for (int i = 1; i < RANGE_NUM; i++)
                    _state[i].Value = false;
            }));
        }

        /// <summary>The auto rules of a range: the step is the RBW over the points per RBW, and
        /// the scan points are the steps that fit between start and stop.</summary>
        private void Couple(int range) {
            if (_stepAuto[range].Value)
                _step[range].Value = _rbw[range].Value / _pointsPerRbw[range].Value;
            if (_pointsAuto[range].Value)
                _points[range].Value = (int)Math.Floor(Math.Abs(_stop[range].Value - _start[range].Value) / _step[range].Value) + 1;
        }

        /// <summary>The level a trace (from 0) reads at a frequency: the carrier at the frequency the meters were tuned to
        /// when the scan began, over the receiver noise in the RBW of the range that holds the frequency, raised by that
        /// range's attenuation (EmiSignal); on the quasi-peak and average detectors (traces 2 and 3) the noise reads 3
        /// and 6 dB lower, the carrier the same.</summary>
        public double TraceValueAt(int trace, double frequency) {
            // In this stub the levels are computed, not measured as on the instrument: a carrier
            // at the frequency the meters held when the scan began, over a noise floor set by the
            // range's RBW and attenuation.
            if (trace >= TRACE_NUM) trace = FreqScanMarkerDataHandler.TraceIndex(trace);
            IRelativeAmplitudeParameterArray atten = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            for (int i = 0; i < RANGE_NUM; i++) {
                if (_state[i].Value && frequency >= _start[i].Value && frequency <= _stop[i].Value)
                    return EmiSignal.Level(frequency, _carrier, DataDictionary.SafeGet<IAmplitudeParameter>("ReferenceLevel").Value - 10,
                        -174 + 30 + 10 * Math.Log10(_rbw[i].Value) + 10 + atten[i].Value - 3 * trace,
                        Math.Max(_rbw[i].Value, (_stop[i].Value - _start[i].Value) / (DisplayPoints - 1)));
            }
            return double.NaN;
        }

        // The carrier's frequency: the meters' when the scan began.
        private double _carrier = 100e6;

        private void CountRanges() {
            int on = 0;
            for (int i = 0; i < RANGE_NUM; i++)
                if (_state[i].Value) on++;
            _rangesOn.Value = on;
        }
    }
}
