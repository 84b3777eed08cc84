// Stand-in for the host's DTMB EVM measurement: its data dictionary holds the settings the presentation's
// DTMB panels read (averaging, demodulation setup, the shown view and window, the X and Y scale of each
// trace), under the digital video mode's dictionary.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement {
    /// <summary>A window of a multi-window view, by its position (first = 0).</summary>
    public enum WindowPosition {
        First,
        Second,
        Third,
        Fourth,
    }

    public class DTMBEvmMeasurement : MeasurementBase {
        public DTMBEvmMeasurement() : base("DTMB EVM") {
            DataDictionary d = (DataDictionary)DataDictionary;
            d.Parent = new DataDictionary("DigitalVideo");
            GpsaParameters.Bool(d, "Average State", true);
            GpsaParameters.Int(d, "Average Number", 10, 1, 10000);
            GpsaParameters.Enum(d, "Average Mode", ExpRepeatParameter.ExpRepeat.Repeat);
            GpsaParameters.Enum(d, "Mode", DTMBModeParamStateFactory.enumMode.DTMB);
            GpsaParameters.Enum(d, "Header Type", DTMBModeParamStateFactory.enumHeaderType.C420);
            GpsaParameters.Enum(d, "EVMRef", EVMRefEnum.RMS);
            GpsaParameters.Enum(d, "SIRef", EVMRefEnum.RMS);
            GpsaParameters.Enum(d, "Accuracy", AccuracyEnum.Normal);
            GpsaParameters.Int(d, "Phase Noise Opt", 0, 0, 2);
            GpsaParameters.Int(d, "NumDemodSymbols", 10, 1, 200);
            foreach (string flag in new[] { "MERLimitState", "EqualizationFlag", "PNPhaseChangeFlag", "SymbolRateState",
                "OutofBandFilteringFlag", "MirrorSpecFlag", "IFGainAuto", "IFGain" })
                GpsaParameters.Bool(d, flag, flag == "EqualizationFlag" || flag == "IFGainAuto");
            GpsaParameters.Enum(d, "DispViewType", ViewType.EVM);
            // The window of each multi-window view that has the focus, by position (the views read it as their own window enum).
            GpsaParameters.Enum(d, "WindowFocus_IQ", WindowPosition.First);
            GpsaParameters.Enum(d, "WindowFocus_FR", WindowPosition.First);
            GpsaParameters.Enum(d, "WindowFocus_SF", WindowPosition.First);
            GpsaParameters.Enum(d, "XScaleType", XScaleType.SubCarr);
            GpsaParameters.Enum(d, "YScaleType", ScaleType.Log);
            GpsaParameters.Int(d, "SelectedMarker", 1, 1, 12);
            // The X scale of each trace: reference value, per division, reference position, auto scaling.
            foreach (string trace in new[] { "AmpVsSubcarr", "MERVsSubcarr", "PhaseVsSubcarr", "GDVsSubcarr" }) {
                GpsaParameters.Double(d, "XRefValue" + trace, 0, -10000, 10000);
                GpsaParameters.Double(d, "XScaleDiv" + trace, 378, 1, 10000);
                GpsaParameters.Enum(d, "XRefPosition" + trace, XRefPosition.Left);
                GpsaParameters.Bool(d, "XAutoScaling" + trace, true);
            }
            GpsaParameters.Freq(d, "XRefValueMERVsFreq", -3.78e6, -1e9, 1e9);
            GpsaParameters.Freq(d, "XScaleDivMERVsFreq", 756e3, 1, 1e9);
            GpsaParameters.Freq(d, "XRefValueSpectrum", -4e6, -1e9, 1e9);
            GpsaParameters.Freq(d, "XScaleDivSpectrum", 800e3, 1, 1e9);
            GpsaParameters.Enum(d, "XRefPositionSpectrum", XRefPosition.Left);
            GpsaParameters.Bool(d, "XAutoScalingSpectrum", true);
            GpsaParameters.Time(d, "XRefValueErrVsTime", 0, -1, 1);
            GpsaParameters.Time(d, "XScaleDivErrVsTime", 5.55e-6, 1e-9, 1);
            GpsaParameters.Enum(d, "XRefPositionErrVsTime", XRefPosition.Left);
            GpsaParameters.Bool(d, "XAutoScalingErrVsTime", true);
            // The Y scale of each trace.
            foreach (string trace in new[] { "LogAMPVsSubcarr", "LogMERVsSubcarr", "LinEVMVsSubcarr", "LinPhaseVsSubcarr",
                "LinGDVsSubcarr", "LogAMPVsTime", "LogSpectrum" }) {
                GpsaParameters.Double(d, "YRefValue" + trace, trace.StartsWith("Lin") ? 0 : 10, -1000, 1000);
                GpsaParameters.Double(d, "YScaleDiv" + trace, 10, 0.01, 100);
                GpsaParameters.Enum(d, "YRefPosition" + trace, YRefPosition.Top);
                GpsaParameters.Bool(d, "YAutoScaling" + trace, true);
            }
            d["MarkerTraceEnum"] = new EnumParameterArray("MarkerTraceEnum", 12, typeof(MarkerTrace), MarkerTrace.IqPolarTrace);
            RememberPresets();
        }
    }
}
