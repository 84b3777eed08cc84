// Stand-in for the host's ACP (adjacent channel power) measurement: a swept measurement across
// the ACP span that integrates the carriers' powers around the center and the lower and upper
// powers of each offset pair from its own trace, relative to the total carrier power, and tests
// them against the offsets' limits. Each change of a setting sweeps and measures again.
using System;
using System.Collections.Generic;
using Agilent.SA.Measurements.ChannelPower;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Acpr {
    public class AcprMeasurement : ChpMeasurementBase {
        public const int TRACE_NUM = 3;
        public const int MARKER_NUM = 12;
        public const int OFFSET_NUM = 6;
        public const int CARRIER_NUM = 12;
        /// <summary>The device-indexed arrays hold an entry a RadioDevice (MS, BTS, BS).</summary>
        public const int DEVICE_NUM = 3;

        private readonly AcpResultsHolder _results = new AcpResultsHolder();

        public AcprMeasurement() : this(MeasMode.Spectrum) {
        }

        public AcprMeasurement(MeasMode mode) : base(mode, 30e6, 3.84e6) {
            IDataDictionary d = DataDictionary;
            GpsaParameters.Enum(d, "AcpMeasurementMethod", Agilent.SA.MAC.AclrEnum.MeasurementMethod.Ibw);
            GpsaParameters.Enum(d, "AcpMeasurementType", MeasurementType.TotalPwrRef);
            GpsaParameters.Bool(d, "AcpLimitTest", false);
            GpsaParameters.Bool(d, "AcpLimitTestResult", true);
            GpsaParameters.Bool(d, "AcpBarGraph", true);
            GpsaParameters.Bool(d, "AcpNoiseCorrection", false);
            GpsaParameters.Int(d, "AcpCarrierResult", 1, 1, CARRIER_NUM);
            GpsaParameters.Enum(d, "AcpOffsetType", AcprMiscParamStateFactory.OffsetType.Center);
            GpsaParameters.Int(d, "AcpSelectedTrace", 1, 1, TRACE_NUM);
            GpsaParameters.Enum(d, "AcpSelectedOffset", Offset.OffsetA);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, MARKER_NUM);
            GpsaParameters.Freq(d, "MeasSpan", 30e6, 0, GpsaParameters.MaxFrequency);
            GpsaParameters.Freq(d, "MeasCenterFrequency", 1e9, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            GpsaParameters.Amp(d, "UnitConversionForYAxisUnit", 0, -1000, 1000);
            d["AcpTraceUpdateArray"] = new BooleanParameterArray("AcpTraceUpdateArray", TRACE_NUM, true);
            d["AcpTraceVisibleArray"] = new BooleanParameterArray("AcpTraceVisibleArray", TRACE_NUM, true);
            d["MarkerTypeEnum"] = new EnumParameterArray("MarkerTypeEnum", MARKER_NUM, typeof(MarkerDepInfos.MarkerType), MarkerDepInfos.MarkerType.Off);
            GpsaParameters.Enum(d, "AcpSelectedInnerOffset", Offset.OffsetA);
            GpsaParameters.Int(d, "AcpSelectedCarrier", 1, 1, CARRIER_NUM);
            GpsaParameters.Enum(d, "AcpFilterBandwidth", FilterBW.ThreeDB);
            GpsaParameters.Enum(d, "AcpAutoSweepTimeRules", AutoSweepTimeRulesSelection.Normal);
            GpsaParameters.Enum(d, "PowerResultSelection", McPowerResultsSelection.TotalCarrierPower);
            GpsaParameters.Enum(d, "MsrPowerResultSelection", PowerResultsSelection.Total);
            GpsaParameters.Enum(d, "FpowRbwMode", FpowRbwMode.Auto);
            GpsaParameters.Double(d, "FpowIfGainOffset", 0, -100, 100);
            GpsaParameters.Bool(d, "AcpResetMeasMethod", false);
            GpsaParameters.Bool(d, "AcpAutoScaling", true);
            GpsaParameters.Bool(d, "XAutoScaling", true);
            d["AcpTraceTypeArray"] = new EnumParameterArray("AcpTraceTypeArray", TRACE_NUM, typeof(TraceType), TraceType.ClearWrite);
            d["ZeroSpanTrace"] = new SAListParameter<float>("ZeroSpanTrace");
            d["ZeroSpanSyncTrace"] = new SAListParameter<float>("ZeroSpanSyncTrace");
            // By radio device (MS, BTS): the carriers' count, the reference carrier and its frequency, the power references.
            d["AcpNumberOfCarriers"] = new IntParameterArray("AcpNumberOfCarriers", DEVICE_NUM, 1, 1, CARRIER_NUM);
            d["AcpReferenceCarrierArray"] = new IntParameterArray("AcpReferenceCarrierArray", DEVICE_NUM, 1, 1, CARRIER_NUM);
            d["CarrierIndex"] = new IntParameterArray("CarrierIndex", DEVICE_NUM, 1, 1, CARRIER_NUM);
            d["AcpReferenceCarrierModeArray"] = new BooleanParameterArray("AcpReferenceCarrierModeArray", DEVICE_NUM, true);
            d["AcpReferenceCarrierFrequencyArray"] = new FrequencyParameterArray("AcpReferenceCarrierFrequencyArray", DEVICE_NUM, 1e9, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            d["AcpReferenceCarrierFrequencyUiArray"] = new FrequencyParameterArray("AcpReferenceCarrierFrequencyUiArray", DEVICE_NUM, 1e9, GpsaParameters.MinFrequency, GpsaParameters.MaxFrequency);
            d["AcpReferenceCarrierFrequencyStateArray"] = new BooleanParameterArray("AcpReferenceCarrierFrequencyStateArray", DEVICE_NUM, true);
            d["AcpPowerReferenceArray"] = new AmplitudeParameterArray("AcpPowerReferenceArray", DEVICE_NUM, 0, -200, 100);
            d["AcpPsdReferenceArray"] = new DoubleParameterArray("AcpPsdReferenceArray", DEVICE_NUM, -60, -300, 100);
            d["AcpPowerReferenceModeArray"] = new BooleanParameterArray("AcpPowerReferenceModeArray", DEVICE_NUM, true);
            d["AcpOffsetFreqDefineArray"] = new EnumParameterArray("AcpOffsetFreqDefineArray", DEVICE_NUM, typeof(OffsetFreqDefineType), OffsetFreqDefineType.TableCenterToMeasBWCenter);
            d["PowerReferenceType"] = new EnumParameterArray<PowerRefTypeStateFactory.PowerRefType>("PowerReferenceType", DEVICE_NUM, PowerRefTypeStateFactory.PowerRefType.Carrier);
            foreach (string set in new[] { "BS", "MS" }) {
                // The carriers of each set: spacing, noise bandwidth, method, RRC alpha, power present, coupling.
                d["AcpCarrierSpacingArray_" + set] = new FrequencyParameterArray("AcpCarrierSpacingArray_" + set, CARRIER_NUM, 5e6, 0, 1e9);
                d["AcpCarrierMeasurementNoiseBandwidthArray_" + set] = new FrequencyParameterArray("AcpCarrierMeasurementNoiseBandwidthArray_" + set, CARRIER_NUM, 3.84e6, 100, 1e9);
                d["AcpCarrierMethodArray_" + set] = new EnumParameterArray("AcpCarrierMethodArray_" + set, CARRIER_NUM, typeof(CarrierMethod), CarrierMethod.IntegratedBw);
                d["AcpCarrierFilterAlphaArray_" + set] = new DoubleParameterArray("AcpCarrierFilterAlphaArray_" + set, CARRIER_NUM, 0.22, 0.01, 1);
                d["AcpCarrierPowerPresentArray" + set] = new EnumParameterArray("AcpCarrierPowerPresentArray" + set, CARRIER_NUM, typeof(YesNoType), YesNoType.Yes);
                d["AcpCarrierCouplingArray" + set] = new BooleanParameterArray("AcpCarrierCouplingArray" + set, CARRIER_NUM, true);
                // The offsets of each set: frequency, integration bandwidth, on/off, side, method, filter alpha, limits and fail condition.
                d["AcpOffsetFrequencyArray_" + set] = new FrequencyParameterArray("AcpOffsetFrequencyArray_" + set, OFFSET_NUM, 0, 0, 1e9);
                d["AcpOffsetIntegrationBandwidthArray_" + set] = new FrequencyParameterArray("AcpOffsetIntegrationBandwidthArray_" + set, OFFSET_NUM, 3.84e6, 100, 1e9);
                d["AcpOffsetFrequencyStateArray" + set] = new BooleanParameterArray("AcpOffsetFrequencyStateArray" + set, OFFSET_NUM, false);
                d["AcpOffsetSideArray" + set] = new EnumParameterArray("AcpOffsetSideArray" + set, OFFSET_NUM, typeof(OffsetSideSelection), OffsetSideSelection.Both);
                d["AcpOffsetMethodArray" + set] = new BooleanParameterArray("AcpOffsetMethodArray" + set, OFFSET_NUM, false);
                d["AcpOffsetMethodArray" + set + "_UI"] = new EnumParameterArray("AcpOffsetMethodArray" + set + "_UI", OFFSET_NUM, typeof(OffsetMethod), OffsetMethod.IntegrationBw);
                d["AcpOffsetFilterAlphaArray" + set] = new DoubleParameterArray("AcpOffsetFilterAlphaArray" + set, OFFSET_NUM, 0.22, 0.01, 1);
                d["AcpOffsetCarrierRelativeLimitArray" + set] = new RelativeAmplitudeParameterArray("AcpOffsetCarrierRelativeLimitArray" + set, OFFSET_NUM, -45, -200, 200);
                d["AcpOffsetAbsoluteLimitArray" + set] = new AmplitudeParameterArray("AcpOffsetAbsoluteLimitArray" + set, OFFSET_NUM, 0, -200, 100);
                d["AcpOffsetPsdRelativeLimitArray" + set] = new RelativeAmplitudeParameterArray("AcpOffsetPsdRelativeLimitArray" + set, OFFSET_NUM, -45, -200, 200);
                d["AcpOffsetFailConditionArray" + set] = new EnumParameterArray("AcpOffsetFailConditionArray" + set, OFFSET_NUM, typeof(FailCondition), FailCondition.Relative);
                d["AcpInnerOffsetPowerRefTypeArray" + set] = new EnumParameterArray("AcpInnerOffsetPowerRefTypeArray" + set, OFFSET_NUM, typeof(OffsetPowerRefType), OffsetPowerRefType.Carrier);
                d["AcpInnerOffsetAutoPowerRefTypeArray" + set] = new BooleanParameterArray("AcpInnerOffsetAutoPowerRefTypeArray" + set, OFFSET_NUM, true);
                GpsaParameters.SetEach((IParameterArray)d["AcpOffsetFrequencyArray_" + set], 5e6, 10e6, 15e6, 20e6, 25e6, 30e6);
                GpsaParameters.SetEach((IParameterArray)d["AcpOffsetFrequencyStateArray" + set], true, true);
            }
            // DTMB: the device type and radio bandwidth of the mode, and whether the first and second adjacent offsets pass.
            if (mode == MeasMode.Dtmb) {
                GpsaParameters.Enum(d, "Device Type", DTMBModeParamStateFactory.enumDeviceType.Common);
                GpsaParameters.Enum(d, "Radio BW", DTMBModeParamStateFactory.enumRadioBW.BW8MHZ);
                GpsaParameters.Bool(d, "First Adjacent Pass/Fail Limit", true);
                GpsaParameters.Bool(d, "Second Adjacent Pass/Fail Limit", true);
            }
            // CMMB: the radio bandwidth and device type of the mode.
            if (mode == MeasMode.Cmmb) {
                GpsaParameters.Enum(d, "Device Type", CMMBModeParamStateFactory.enumDeviceType.Handset);
                GpsaParameters.Enum(d, "Radio BW", CMMBModeParamStateFactory.enumRadioBW.BW8000kHz);
            }
            // The trace arrays' elements are keyed by their trace index, which the graph reads back.
            foreach (string name in new[] { "AcpTraceUpdateArray", "AcpTraceVisibleArray" })
                for (int i = 0; i < TRACE_NUM; i++) ((BooleanParameterArray)d[name])[i].Key = i.ToString();
            Engine.Signal = Carrier;
            Start();
            // The carriers' and offsets' settings are arrays: a change of any element measures again too.
            foreach (string name in new List<string>(((DataDictionary)d).Names))
                if (name.StartsWith("Acp", StringComparison.Ordinal) && d[name] is IParameterArray)
                    foreach (IParameter element in (IParameterArray)d[name]) element.AfterValueChanged += (s, e) => Compute();
            MarkerDataHandler = new AcprMarkerDataHandler(this);
        }

        /// <summary>The measurement of the mode named modeName (the name of its dictionary's parent, the mode's own).</summary>
        public AcprMeasurement(MeasMode mode, string modeName) : this(mode) {
            ((DataDictionary)DataDictionary).Parent = new DataDictionary(modeName);
        }

        public MeasMode MeasurementMode { get { return (MeasMode)((IDataObject)DataDictionary["MeasMode"]).Value; } }
        public IAcpResultsHolder AcpResults { get { return _results; } }
        public IXYPairResultTraceHolder[] TraceResults { get; private set; } = new IXYPairResultTraceHolder[0];
        public BarDataResult BarDataResult { get; } = new BarDataResult();
        public AcprMarkerDataHandler MarkerDataHandler { get; private set; }
        /// <summary>Whether the carriers' power reference is chosen from a list of reference types (the multi-carrier modes) rather than a carrier.</summary>
        public bool UsePowerReferenceTypeEnum { get; set; }
        /// <summary>Whether the mode measures non-contiguous carriers (inner offsets between carrier blocks).</summary>
        public bool SupportNonContiguous { get; set; }
        public ZeroSpanTraceHolder ZeroSpanTrace { get { return ZeroSpanTraceHolder; } }
        /// <summary>The carrier information of a multi-carrier measurement (an IMcAcpCarrierInfoCollection), else null.</summary>
        public object GetCarrierInfoCollectionRef() { return this as IMcAcpCarrierInfoCollection; }
        /// <summary>Whether a result has been measured.</summary>
        public bool MeasResultReady { get { return _results.CarrierResults != null; } }
        /// <summary>The reference carriers of the lower and the upper offsets.</summary>
        public AcpSingleRefCarrierResult LeftmostRefResult { get; protected set; } = new AcpSingleRefCarrierResult();
        public AcpSingleRefCarrierResult RightmostRefResult { get; protected set; } = new AcpSingleRefCarrierResult();
        /// <summary>The reference power (dBm).</summary>
        public double ReferencePower { get; protected set; } = double.NaN;
        /// <summary>The remote results: the left and right reference powers, their densities (in the PSD unit), the total carrier power.</summary>
        public double[] ScpiRes1 { get; protected set; } = { double.NaN, double.NaN, double.NaN, double.NaN, double.NaN };

        public IEnumParameter MeasurementMethod { get { return (IEnumParameter)DataDictionary["AcpMeasurementMethod"]; } }
        public IEnumParameter MeasType { get { return (IEnumParameter)DataDictionary["AcpMeasurementType"]; } }
        public IBooleanParameter LimitTest { get { return (IBooleanParameter)DataDictionary["AcpLimitTest"]; } }
        public IBooleanParameter LimitTestResult { get { return (IBooleanParameter)DataDictionary["AcpLimitTestResult"]; } }
        public IBooleanParameter BarGraph { get { return (IBooleanParameter)DataDictionary["AcpBarGraph"]; } }
        public IIntParameter SelectedMarker { get { return (IIntParameter)DataDictionary["SelectedMarker"]; } }
        public IDoubleParameterArray MarkerXValueArray { get { return (IDoubleParameterArray)DataDictionary["MarkerXValue"]; } }
        public IEnumParameterArray MarkerTypeArray { get { return (IEnumParameterArray)DataDictionary["MarkerTypeEnum"]; } }
        public IDoubleParameterArray MarkerXIndexArray { get { return (IDoubleParameterArray)DataDictionary["MarkerXPosition"]; } }

        /// <summary>Whether carrier index (from 0) has a measured power.</summary>
        public bool IndexedCarrierPwrPresent(int index) {
            return _results.CarrierResults != null && index < _results.CarrierResults.Length && !double.IsNaN(_results.CarrierResults[index].ResultPower);
        }

        protected override bool IsResult(string name) {
            return base.IsResult(name) || name == "AcpLimitTestResult" || name == "MeasSpan" || name == "MeasCenterFrequency"
                || name == "MarkerYValue" || name == "MarkerXValue" || name.EndsWith("Pass/Fail Limit", StringComparison.Ordinal)
                // the view's scratch value for converting the results to the Y axis unit
                || name == "UnitConversionForYAxisUnit";
        }

        /// <summary>The carriers' and offsets' powers from the swept trace (dBm a point, from start across span).</summary>
        protected override void ComputeResults(double[] dbm, double start, double span) {
            base.ComputeResults(dbm, start, span);
            IDataDictionary d = DataDictionary;
            double center = ((IFrequencyParameter)d["Center Frequency"]).Value;
            double integ = ((IFrequencyParameter)d["Integ BW"]).Value;
            ((IFrequencyParameter)d["MeasCenterFrequency"]).Value = center;
            ((IFrequencyParameter)d["MeasSpan"]).Value = span;
            string set = (Agilent.SA.Types.RadioDevice)((IDataObject)d["Radio Device"]).Value == Agilent.SA.Types.RadioDevice.Ms ? "MS" : "BS";
            IDoubleParameterArray freqs = (IDoubleParameterArray)d["AcpOffsetFrequencyArray_" + set];
            IDoubleParameterArray bws = (IDoubleParameterArray)d["AcpOffsetIntegrationBandwidthArray_" + set];
            IBooleanParameterArray states = (IBooleanParameterArray)d["AcpOffsetFrequencyStateArray" + set];
            IDoubleParameterArray limits = (IDoubleParameterArray)d["AcpOffsetCarrierRelativeLimitArray" + set];

            double carrier = BandPower(dbm, start, span, center - integ / 2, center + integ / 2);
            var carriers = new ICarrierResultsHolder[] { new AcpResultsHolder.Carrier { ResultPower = carrier, IntegBW = integ, PsdInDbmPerHz = carrier - 10 * Math.Log10(integ) } };
            var offsets = new List<IOffsetResultsHolder>();
            var powers = new List<double> { carrier };
            bool pass = true;
            BarDataResult.BarDataCollection.Clear();
            AddBar(0, center, integ, carrier, false, 0);
            for (int i = 0; i < OFFSET_NUM; i++) {
                if (!states[i].Value) continue;
                double f = freqs[i].Value, bw = bws[i].Value;
                double lower = BandPower(dbm, start, span, center - f - bw / 2, center - f + bw / 2);
                double upper = BandPower(dbm, start, span, center + f - bw / 2, center + f + bw / 2);
                double density = 10 * Math.Log10(bw);
                offsets.Add(new AcpResultsHolder.OffsetPair {
                    Offset = (Offset)i, LowerRefPowerDBm = carrier, UpperRefPowerDBm = carrier,
                    LowerRefPsdDBmPerHz = carrier - 10 * Math.Log10(integ), UpperRefPsdDBmPerHz = carrier - 10 * Math.Log10(integ),
                    LowerTestPass = !(lower - carrier > limits[i].Value), UpperTestPass = !(upper - carrier > limits[i].Value),
                    OffsetFrequency = f, IntegBw = bw,
                    LowerDBm = lower, UpperDBm = upper, LowerDBc = lower - carrier, UpperDBc = upper - carrier,
                    LowerAbsPsd = lower - density, UpperAbsPsd = upper - density,
                    LowerRelPsdInDB = lower - carrier, UpperRelPsdInDB = upper - carrier,
                });
                if (lower - carrier > limits[i].Value || upper - carrier > limits[i].Value) pass = false;
                powers.Add(lower);
                powers.Add(upper);
                AddBar(powers.Count - 2, center - f, bw, lower, LimitTest.Value, carrier + limits[i].Value);
                AddBar(powers.Count - 1, center + f, bw, upper, LimitTest.Value, carrier + limits[i].Value);
            }
            _results.CarrierResults = carriers;
            _results.OffsetResults = offsets.ToArray();
            _results.InnerOffsetResults = new IOffsetResultsHolder[0];
            _results.OffsetResultsForDTMB = offsets.ConvertAll(o => (IDTMBOffsetResultsHolder)new AcpResultsHolder.DtmbOffset(o)).ToArray();
            _results.TotalCarrierPower = carrier;
            _results.TotalCarrierWidth = integ;
            _results.PsdReference = carrier - 10 * Math.Log10(integ);
            _results.AllPowerResults = powers.ToArray();
            ReferencePower = carrier;
            double psd = carrier - 10 * Math.Log10(integ) + ((Agilent.SA.Types.PowerSpectralDensityUnit)((IDataObject)d["PSD Unit"]).Value == Agilent.SA.Types.PowerSpectralDensityUnit.PerHz ? 0 : 60);
            ScpiRes1 = new[] { carrier, carrier, psd, psd, carrier };
            TraceResults = new IXYPairResultTraceHolder[] { new TracePoints(dbm.Length) };
            LimitTestResult.Value = pass;
            for (int i = 0; i < 2; i++) {
                IBooleanParameter adjacent = d.Contains(i == 0 ? "First Adjacent Pass/Fail Limit" : "Second Adjacent Pass/Fail Limit")
                    ? (IBooleanParameter)d[i == 0 ? "First Adjacent Pass/Fail Limit" : "Second Adjacent Pass/Fail Limit"] : null;
                if (adjacent != null) adjacent.Value = i >= offsets.Count || Math.Max(offsets[i].LowerDBc, offsets[i].UpperDBc) <= limits[i].Value;
            }
            _results.IsDataReady = true;
            _results.IsEntireDataReady = true;
        }

        private void AddBar(int index, double x, double bw, double power, bool limit, double limitValue) {
            BarDataResult.BarDataCollection[index] = new ResultBarDataHolder {
                Index = index, xPosition = x, IntegBw = bw, LimitEnable = limit, LimitValue = limitValue, ReadoutValue = power, MarginPercent = 10,
            };
        }

        private class TracePoints : IXYPairResultTraceHolder {
            public TracePoints(int n) { NumberOfPoints = n; ValidNumberOfPoints = n; }
            public int NumberOfPoints { get; private set; }
            public int ValidNumberOfPoints { get; private set; }
        }
    }
}
