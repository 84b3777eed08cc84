// Stand-in for the host's cdma2000 code domain display names: the settings' data dictionary names and the graph
// names that a graph's scale settings are named after (a scale name followed by the graph's name).
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public static class DisplayNameStrings {
        public const string BaseCodeLength = "BaseCodeLength";
        public const string BaseCodeLengthFP = "BaseCodeLengthFP";
        public const string ChipPowerComposite = "ChipPowerComposite";
        public const string CodeDomainError = "CodeDomainError";
        public const string CodeDomainPower1 = "CodeDomainPower1";
        public const string CodeDomainPower2 = "CodeDomainPower2";
        public const string CodeDomainPower3 = "CodeDomainPower3";
        public const string CodeDomainPower4 = "CodeDomainPower4";
        public const string CodeOrder = "CodeOrder";
        public const string CodeSpan = "CodeSpan";
        public const string ConsolidatedMarker = "ConsolidatedMarker";
        public const string EvmInSymbol = "EvmInSymbol";
        public const string MagErrorInSymbol = "MagErrorInSymbol";
        public const string PhaseErrorInSymbol = "PhaseErrorInSymbol";
        public const string StartCodeNumber = "StartCodeNumber";
        public const string StopCodeNumber = "StopCodeNumber";
        public const string SymbolPower1 = "SymbolPower1";
        public const string SymbolPower2 = "SymbolPower2";
        public const string XScaleAuto = "XScaleAuto";
        public const string XScaleDiv = "XScaleDiv";
        public const string XScaleRef = "XScaleRef";
        public const string XScaleRefPos = "XScaleRefPos";
        public const string YScaleAuto = "YScaleAuto";
        public const string YScaleDiv = "YScaleDiv";
        public const string YScaleRef = "YScaleRef";
        public const string YScaleRefPos = "YScaleRefPos";
    }
}
