// Stand-in for the host's input/output helper: what the instrument's hardware offers (from the system platform database) and its
// instrument-wide input settings (from the system data service).
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Utils {
    public static class IoUtils {
        private static ISystemDataService SystemData {
            get { return InstrumentServiceProvider.GetService<ISystemDataService>(); }
        }

        private static bool Has(string feature) {
            ISystemDataService s = SystemData;
            return s != null && (s["PlatformDatabase"] as Hashtable).SafeGet<bool>(feature);
        }

        /// <summary>Whether the front end's automatic gain is fitted.</summary>
        public static bool AutoFeGainAvailable() { return Has("AutoFeGainAvailable"); }
        public static bool RFInputPowerRangingAvailable { get { return Has("RFInputPowerRangingAvailable"); } }
        /// <summary>Whether the multiport adapter is licensed: never (licence checks stay in force).</summary>
        public static bool MPAdapterIsLicensed { get { return false; } }
        public static bool AttenIsAvailable { get { return Has("AttenuatorAvailable"); } }
        public static bool IsSteppedBucketsAvailable { get { return Has("SteppedBucketsAvailable"); } }
        public static bool IsFrequencyCountAvailable { get { return Has("FrequencyCounterAvailable"); } }
        public static bool IsLOCanSweep { get { return Has("LOCanSweep"); } }
        public static bool IFGainIsAvailable { get { return Has("IFGainAvailable"); } }
        public static bool SyncPXIeSupported { get { return Has("SyncPXIeSupported"); } }
        public static bool HwRxCFreqAndPwrRangeSettable() { return Has("RxCFreqAndPwrRangeSettable"); }

        /// <summary>The dB to add to 10 log10 of a squared voltage to give dBm into the input's impedance (50 ohms).</summary>
        public static double GetVoltsSqToDbmForInput() {
            return 10 * System.Math.Log10(1000.0 / 50);
        }

        /// <summary>The baseband I/Q inputs' reference impedance in ohms (the input's 50 ohms).</summary>
        public static double BbiqRefImpedanceValue { get { return 50.0; } }


        /// <summary>The instrument's signal input selection (RF, external mixer, baseband I/Q ...).</summary>
        public static IEnumParameter InputPort {
            get { return (IEnumParameter)SystemData["Input Port"]; }
        }

        /// <summary>The selected signal input, read from the instrument's input port setting (RF when it holds none).</summary>
        public static SignalInput InputPortValue {
            get {
                IEnumParameter port = InputPort;
                return port != null && port.Value is SignalInput ? (SignalInput)port.Value : SignalInput.RF;
            }
        }

        public static bool FeGainAvailable() { return Has("FrontEndGainAvailable"); }

        public static bool ZeroSpanAvailable() { return Has("ZeroSpanAvailable"); }

        /// <summary>The baseband I/Q input selection, shared by the whole instrument.</summary>
        public static IEnumParameter BbiqSignalInput {
            get { return (IEnumParameter)SystemData["BBIQ SignalInput"]; }
        }

        public static Types.BbiqSignalInput BbiqSignalInputValue {
            get { return (Types.BbiqSignalInput)BbiqSignalInput.Value; }
        }
    }
}
