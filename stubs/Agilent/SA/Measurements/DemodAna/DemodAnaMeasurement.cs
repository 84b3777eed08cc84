// Stand-in for the engine's analog demodulation (VSA) measurement: a VSA measurement whose dictionary
// also holds the demodulation settings the analog demod screen and panels read (demod type, AM units,
// auto carrier frequency and phase, view preset).
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using static Agilent.SA.Measurements.GpsaParameters;

namespace Agilent.SA.Measurements.DemodAna {
    public class DemodAnaMeasurement : VsaMeasurementBase {
        /// <summary>The display presets, numbered as the screen's view presets.</summary>
        public enum PresetViewType { Default, DemodAndTime }

        public DemodAnaMeasurement() : base("Analog Demod") {
            IDataDictionary d = DataDictionary;
            Enum(d, NameStringAnDemod.PresetView, PresetViewType.Default);
            Enum(d, NameStringAnDemod.DemodType, AnalogDemodType.AM);
            Enum(d, NameStringAnDemod.AMUnits, AMDemodUnitType.Percent);
            Bool(d, NameStringAnDemod.AutoFreq, true);
            Bool(d, NameStringAnDemod.AutoPhase, true);
            RememberPresets();
        }
    }
}
