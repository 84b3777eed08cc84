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

        public FreqScanMarkerDataHandler MarkerDataHandler { get; private set; }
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
            Enum(d, NameStrings.FromTrace, TraceWOAll.Trace1);
            Enum(d, NameStrings.ToTrace, TraceWOAll.Trace2);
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
            MarkerDataHandler = new FreqScanMarkerDataHandler(d, TraceValueAt) { XStart = _start[0].Value, XStop = _stop[0].Value };
            RememberPresets(d);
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

        /// <summary>The level a trace (from 0) reads at a frequency: the receiver noise in the RBW of the
        /// range that holds the frequency, raised by that range's attenuation; the quasi-peak and average
        /// detectors (traces 2 and 3) read 3 and 6 dB lower.</summary>
        public double TraceValueAt(int trace, double frequency) {
            IRelativeAmplitudeParameterArray atten = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(NameStrings.RangeAtten);
            for (int i = 0; i < RANGE_NUM; i++) {
                if (_state[i].Value && frequency >= _start[i].Value && frequency <= _stop[i].Value)
                    return -174 + 30 + 10 * Math.Log10(_rbw[i].Value) + 10 + atten[i].Value - 3 * trace;
            }
            return double.NaN;
        }

        private void CountRanges() {
            int on = 0;
            for (int i = 0; i < RANGE_NUM; i++)
                if (_state[i].Value) on++;
            _rangesOn.Value = on;
        }
    }
}
