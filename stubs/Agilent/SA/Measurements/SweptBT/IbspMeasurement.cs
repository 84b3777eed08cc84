// Stand-in for the host's Bluetooth in-band spurious measurement (in the namespace the screen imports; a class in its own namespace would hide that namespace from the files that name its types through it): its data dictionary holds every setting and result the presentation reads.
// The signal and the 1 MHz band powers are the in-band emission stand-in's (a Bluetooth carrier on the chosen channel,
// its whole power 10 dB below the RF reference level), the bands centred on the channels;
// the in-band spurious rules are its own: each band two away from the carrier's against the near limit, further ones
// against the far limit, and the two bands beside the carrier's against the relative limit (dB below the carrier's band).
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.BluetoothEnums;
using Agilent.SA.Measurements.IbspMeasurement;
using Agilent.SA.Types;
using Keysight.SA.Data;
using static Agilent.SA.Measurements.GpsaParameters;
using LimitTestResult = Agilent.SA.Measurements.BluetoothEnums.LimitTestResult;

namespace Agilent.SA.Measurements.SweptBT {
    public class IbspMeasurement : IbemMeasurement.IbemMeasurement {
        public IbspMeasurement() {
            IDataDictionary d = DataDictionary;
            Put(d, new EnumValueParameter("MeasMethod", MeasureMethod.BurstSlotted));
            d[SAMParameterNameString.ViewSelect] = Enum(d, "ViewSelect", ViewSelect.Ibsp);
            Enum(d, "DetectType", DetectType.Average);
            Enum(d, "XRefPosition_RfEnv", XRefPositionRfEnv.Left);
            d["Average Mode"] = new ExpRepeatParameter("Average Mode", ExpRepeatParameter.ExpRepeat.Repet);
            Freq(d, "DisplaySpan", Value("Span"), 0, 6e9);
            Amp(d, "NearLimit", -20, -200, 100);
            Amp(d, "FarLimit", -40, -200, 100);
            Rel(d, "RelativeLimit", -20, -200, 100);
            Rel(d, "MaxNeg500kHzTxPower", 0, -1000, 1000);
            Rel(d, "MaxPos500kHzTxPower", 0, -1000, 1000);
            Enum(d, "Neg500kHzLimitTest", LimitTestResult.Pass);
            Enum(d, "Pos500kHzLimitTest", LimitTestResult.Pass);
            Double(d, "FftOverlapFactor", 1, 0.1, 10);
            Time(d, "SyncStep", 1e-6, 0, 1);
            Time(d, "TimeGuardDelay", 0, 0, 1);
            Time(d, "GuardStartTime", 0, 0, 1);
            Time(d, "FftStopTime", 1e-3, 0, 1);
            Time(d, "GuardPosition", 0, -1, 1);
            Time(d, "TimeOffset", 0, -1, 1);
            Time(d, "MeasTime", 0, 0, 1);
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", Markers, typeof(MarkerTrace), MarkerTrace.Spectrum);
            // The 1 MHz bands, each centred on a channel, from five channels below the carrier's to five above it.
            ((IFrequencyParameter)d["BandPowersStartFreq"]).Value = Value("Center Frequency") - 5.5e6;
            ((IFrequencyParameter)d["BandPowersStopFreq"]).Value = Value("Center Frequency") + 5.5e6;
            GpsaParameters.RememberPresets(d);
            Test();
            foreach (string name in new[] { "Center Frequency", "Span", "InfoBw", "ReferenceLevel_RF", "Sweep Points", "Sweep Time", "GateView", "BandPowersStartFreq", "BandPowersStopFreq", "NearLimit", "FarLimit", "RelativeLimit" })
                ((IDataObject)d[name]).AfterValueChanged += (s, e) => Test();
            ((IDataObject)d["Resolution Band Width"]).AfterValueChanged += (s, e) => Test();
        }

        public new IbspMarkerDataHandler MarkerDataHandler { get { return (IbspMarkerDataHandler)MarkerData; } }

        /// <summary>The in-band spurious markers, in place of the in-band emission's (a second handler would follow the same marker types again).</summary>
        protected override WlanIbspMeasurement.IbspMarkerDataHandler CreateMarkerDataHandler(IDataDictionary d) {
            return new IbspMarkerDataHandler(d, ValueAt, Range) { WritesMarkerLevel = true, DeltaXRelative = true };
        }

        /// <summary>Tests the measured band powers against the in-band spurious limits, after each measurement.</summary>
        private void Test() {
            IDataDictionary d = DataDictionary;
            ((IFrequencyParameter)d["DisplaySpan"]).Value = Value("Span");
            double[] powers = ((SAListParameter<double>)d["BandPowers"]).Value;
            int reference = (int)Value("TxRefIndex"), exceptions = 0;
            float[] limits = new float[powers.Length], tests = new float[powers.Length];
            for (int k = 0; k < powers.Length; k++) {
                int away = Math.Abs(k - reference);
                limits[k] = (float)(away == 0 ? powers[reference] : away == 1 ? powers[reference] + Value("RelativeLimit") : away == 2 ? Value("NearLimit") : Value("FarLimit"));
                tests[k] = away > 0 && powers[k] > limits[k] ? 0 : 1;
                if (tests[k] == 0) exceptions++;
            }
            ((SAListParameter<float>)d["LimitBandPowers"]).Value = limits;
            ((SAListParameter<float>)d["BandPowersLimitTest"]).Value = tests;
            string[] sides = { "Neg", "Pos" };
            for (int s = 0; s < 2; s++) {
                int k = reference + (s == 0 ? -1 : 1);
                bool inside = k >= 0 && k < powers.Length;
                ((IRelativeAmplitudeParameter)d["Max" + sides[s] + "500kHzTxPower"]).Value = inside ? powers[k] : double.NaN;
                ((IDataObject)d[sides[s] + "500kHzLimitTest"]).Value = inside && tests[k] == 0 ? LimitTestResult.Fail : LimitTestResult.Pass;
            }
            ((IIntParameter)d["MaxNumOfExceptions"]).Value = exceptions;
            ((IBooleanParameter)d["Calculate Climits Fail"]).Value = exceptions > 0;
            ResultsUpdated = true;
        }
    }
}
