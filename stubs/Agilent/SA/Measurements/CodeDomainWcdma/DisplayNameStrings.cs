// Stand-in for the host's W-CDMA code domain display name catalog: the data dictionary names of the
// graphs' scale settings and result traces (a graph's name joined with a setting's).
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    /// <summary>
    /// Gives each graph, scale setting and trace name as a string constant, each spelled exactly
    /// like the constant's own name.
    /// </summary>
    public static class DisplayNameStrings {
        public const string ChipPowerComposite = "ChipPowerComposite";
        public const string CodeDomainComposite = "CodeDomainComposite";
        public const string CodeDomainCompositeSymbolRate = "CodeDomainCompositeSymbolRate";
        public const string CodeDomainError = "CodeDomainError";
        public const string CodeDomainPower1 = "CodeDomainPower1";
        public const string CodeDomainPower2 = "CodeDomainPower2";
        public const string CodeDomainPower3 = "CodeDomainPower3";
        public const string CodeDomainPower4 = "CodeDomainPower4";
        public const string CodeSpan = "CodeSpan";
        public const string EvmInSymbol = "EvmInSymbol";
        public const string Expand = "Expand";
        public const string MagErrorInSymbol = "MagErrorInSymbol";
        public const string PhaseErrorInSymbol = "PhaseErrorInSymbol";
        public const string StartCodeNumber = "StartCodeNumber";
        public const string StopCodeNumber = "StopCodeNumber";
        public const string SymbolPower1 = "SymbolPower1";
        public const string SymbolPower2 = "SymbolPower2";
        public const string SymbolPower3 = "SymbolPower3";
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
