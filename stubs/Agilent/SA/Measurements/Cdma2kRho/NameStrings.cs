// Stand-in for the host's cdma2000 rho name catalog: the graph names and the marker settings' data dictionary names.
namespace Agilent.SA.Measurements.Cdma2kRho {
    public static class NameStrings {
        public const string FakeMarkerTrace = CodeDomainCdma2k.NameStrings.FakeMarkerTrace;
        public const string IsAnyMarkerOn = CodeDomainCdma2k.NameStrings.IsAnyMarkerOn;
        public const string MarkerAbsXPosition = CodeDomainCdma2k.NameStrings.MarkerAbsXPosition;
        public const string GraphCodeDomainPower = CodeDomainCdma2k.NameStrings.GraphCodeDomainPower;
        public const string GraphCompositeMagError = CodeDomainCdma2k.NameStrings.GraphCompositeMagError;
        public const string GraphCompositePhaseError = CodeDomainCdma2k.NameStrings.GraphCompositePhaseError;
        public const string GraphCompostieEvm = CodeDomainCdma2k.NameStrings.GraphCompostieEvm;
        public const string GraphIqMeasuredPolar = CodeDomainCdma2k.NameStrings.GraphIqMeasuredPolar;
        public const string GraphSlotEvm = CodeDomainCdma2k.NameStrings.GraphSlotEvm;
        public const string GraphSlotFreqError = CodeDomainCdma2k.NameStrings.GraphSlotFreqError;
        public const string GraphSlotPeakCde = CodeDomainCdma2k.NameStrings.GraphSlotPeakCde;
    }
}
