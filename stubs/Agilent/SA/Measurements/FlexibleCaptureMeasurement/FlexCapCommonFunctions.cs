// Stand-in for the host's flexible capture helpers: what the hardware offers for the sequence's ports and switches (from the
// platform database), the options (never licensed), the acquisition and analysis step being inserted or deleted, and the
// settings of the flexible capture measurement that registers its dictionary here.
using System.Collections;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement {
    public static class FlexCapCommonFunctions {
        /// <summary>The flexible capture measurement's dictionary (set by the measurement).</summary>
        public static IDataDictionary Data { get; set; }

        /// <summary>Set while an acquisition or analysis step is being inserted or deleted, and which one.</summary>
        public static bool InsertDelActivity { get; set; }
        public static int InsertDelAcquisition { get; set; }
        public static int InsertDelAnalysisStep { get; set; }

        private static bool Has(string feature) {
            ISystemDataService s = InstrumentServiceProvider.GetService<ISystemDataService>();
            return s != null && (s["PlatformDatabase"] as Hashtable).SafeGet<bool>(feature);
        }

        public static bool isAcqInputPortSwitchAvailable() { return Has("ListSeqInputPortSwitch"); }
        public static bool CheckHalfDuplexPortAvailable() { return Has("HalfDuplexPort"); }
        public static bool CheckHighPowerHDPortAvailable() { return Has("HighPowerHalfDuplexPort"); }
        public static bool Check4FullDuplexPortAvailable() { return Has("FourFullDuplexPorts"); }
        public static bool CheckHighPowerFDPortAvailable() { return Has("HighPowerFullDuplexPort"); }
        public static bool CheckSwitchMimoAvailable(bool forOutput) { return Has(forOutput ? "SwitchMimoOutput" : "SwitchMimo"); }

        /// <summary>The sequence analyzer's ZigBee and Z-Wave options: never licensed (licence checks stay in force).</summary>
        public static bool isSeqAnZigBeeLicensed() { return false; }
        public static bool isSeqAnZWaveLicensed() { return false; }

        /// <summary>Whether an analysis step with these measurements (one bit each) can follow the radio standard: any
        /// measurement can follow a standard, and no standard leaves none to make.</summary>
        public static bool CheckMeasBitsAndRadioStandard(ListSequencerRadioStandard standard, int measBitmap) {
            return measBitmap != 0;
        }

        /// <summary>The analysis step of an acquisition counted over the whole sequence, each acquisition holding the
        /// number of analysis steps the measurement sets (one when it sets none).</summary>
        public static int ComputeAnalysisStepReference(int acquisition, int step) {
            IIntParameter steps = Data == null ? null : Data["List Seq Number of Analysis Steps"] as IIntParameter;
            int perAcquisition = steps == null || steps.Value < 1 ? 1 : steps.Value;
            return (acquisition - 1) * perAcquisition + step;
        }

        /// <summary>The radio band of the active acquisition (the first band when the measurement holds none).</summary>
        public static ListSequencerRadioBand GetRadioBand(int acquisition) {
            IEnumParameter band = Data == null ? null : Data["List Seq Acq Active Band"] as IEnumParameter;
            return band == null ? default(ListSequencerRadioBand) : (ListSequencerRadioBand)band.Value;
        }

        /// <summary>Makes sure the basic IQ data result shows the RF envelope: nothing to change without a measurement.</summary>
        public static void checkBasicIQDataRfEnvelope() {
        }
    }
}
