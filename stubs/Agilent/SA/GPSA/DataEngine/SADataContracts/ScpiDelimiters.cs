// Stand-in for the host's GPSA data engine SCPI delimiters (named by an alias of the GPSA export panel; no member is read).
namespace Agilent.SA.GPSA.DataEngine.SADataContracts {
    public static class ScpiDelimiters {
    }
}
