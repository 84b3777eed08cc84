// Stand-in for the host's cdma2000 code domain marker traces: code domain power and error, symbol and
// chip power, the magnitude, phase and EVM error traces and the I/Q polar trace (with the other names
// the views and panels give each).
namespace Agilent.SA.Measurements.CodeDomainCdma2k {
    public enum MarkerTrace {
        CodeDomainPower,
        CodeDomainError,
        SymbolPower,
        ChipPower,
        MagError,
        PhaseError,
        Evm,
        IqPolar,
        SymbolPowerAverage,
        CodePower = CodeDomainPower,
        Power = CodeDomainPower,
        TraceCDPwr = CodeDomainPower,
        CdpWith3GppWidth = CodeDomainPower,
        CodeError = CodeDomainError,
        Error = CodeDomainError,
        TraceCDError = CodeDomainError,
        CdeWith3GppWidth = CodeDomainError,
        Symbol_Power = SymbolPower,
        Chip_Power = ChipPower,
        Mag_Error = MagError,
        MagnitudeError = MagError,
        Phase_Error = PhaseError,
        EVM = Evm,
        Polar = IqPolar,
    }
}
