// Stand-in for the host's W-CDMA code domain DemodSyncTypeBs choices.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum DemodSyncTypeBs {
        Antenna1TSTDSCH,
        Antenna2CPICH,
        Antenna2Cpich,
        Antenna2TSTDSCH,
        CPICH,
        Ch0TxDiversityOff,
        Ch1TxDiversityOn,
        Cpich,
        SCH,
        Sch,
        SchannelTstdOff,
        SchannelTstdOn,
        SchannelTstdOnCh1,
        SymbolBase,
        SymbolBased,
        TstdSchAntenna1,
        TstdSchAntenna2,
    }
}
