// Stand-in for the host's 1xEV-DO name catalog of the reverse link code domain's display settings: the data dictionary names,
// each the name under which a measurement stand-in holds it.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public static class RLNameStringDisplay {
        public const string ChipPower = "ChipPower";
        public const string ChipPowerComposite = "ChipPowerComposite";
        public const string CodeDomainError = "CodeDomainError";
        public const string CodeDomainPower1 = "CodeDomainPower1";
        public const string CodeDomainPower2 = "CodeDomainPower2";
        public const string CodeDomainPower3 = "CodeDomainPower3";
        public const string CodeDomainPower4 = "CodeDomainPower4";
        public const string ConsolidatedMarker = "ConsolidatedMarker";
        public const string EvmInSymbol = "EvmInSymbol";
        public const string GraphCodeDomainError = "GraphCodeDomainError";
        public const string GraphCodeDomainPower = "GraphCodeDomainPower";
        public const string GraphIqPolar = "GraphIqPolar";
        public const string GraphSymbolEvm = "GraphSymbolEvm";
        public const string GraphSymbolMagError = "GraphSymbolMagError";
        public const string GraphSymbolPhaseError = "GraphSymbolPhaseError";
        public const string GraphSymbolPower = "GraphSymbolPower";
        public const string MagErrorInSymbol = "MagErrorInSymbol";
        public const string PhaseErrorInSymbol = "PhaseErrorInSymbol";
        public const string SymbolPower1 = "SymbolPower1";
        public const string SymbolPower2 = "SymbolPower2";
        public const string XScaleAuto = "XScaleAuto";
        public const string XScaleAutoChangeable = "XScaleAutoChangeable";
        public const string XScaleDiv = "XScaleDiv";
        public const string XScaleRef = "XScaleRef";
        public const string XScaleRefPos = "XScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";
        public const string YScaleAutoChangeable = "YScaleAutoChangeable";
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
    }
}
