// Stand-in for the host's W-CDMA code domain base station sync types: the six kinds, the other names of each
// (as the panels and the container name them) after them.
namespace Agilent.SA.Measurements.CodeDomainWcdma {
    public enum DemodSyncTypeBs {
        Cpich,
        Sch,
        SymbolBased,
        Antenna2Cpich,
        TstdSchAntenna1,
        TstdSchAntenna2,
        CPICH = Cpich,
        Ch0TxDiversityOff = Cpich,
        SCH = Sch,
        SchannelTstdOff = Sch,
        SymbolBase = SymbolBased,
        Antenna2CPICH = Antenna2Cpich,
        Ch1TxDiversityOn = Antenna2Cpich,
        Antenna1TSTDSCH = TstdSchAntenna1,
        SchannelTstdOn = TstdSchAntenna1,
        Antenna2TSTDSCH = TstdSchAntenna2,
        SchannelTstdOnCh1 = TstdSchAntenna2,
    }
}
