// Stand-in for the host's 1xEV-DO reverse link parameter names: the data dictionary names of the
// predefined channels' and compensation settings, each the name a measurement stand-in holds it under.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public static class ParameterNames {
        public const string FreqCompensation = "FreqCompensation";
        public const string PhaseCompensation = "PhaseCompensation";
        public const string PilotRRIChan = "PilotRRIChan";
        public const string Sub23ACKDSCChan = "Sub23ACKDSCChan";
        public const string Sub23AuxPilotChan = "Sub23AuxPilotChan";
        public const string Sub23DataChan = "Sub23DataChan";
        public const string Sub23DRCChan = "Sub23DRCChan";
        public const string Sub23PilotChan = "Sub23PilotChan";
        public const string Sub23RRIChan = "Sub23RRIChan";
    }
}
