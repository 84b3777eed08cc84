// Stand-in for the host's TD-SCDMA EVM view choice: the result views of the screen. The view panel and the
// container name each view differently, and the marker handler names a view by its marker trace; each name of
// one view has one value.
namespace Agilent.SA.Measurements.TdEvm {
    public enum ViewSelect {
        IQPOLAR,
        ERROR,
        CDP,
        SUMMARY,
        NUMERIC,
        SQIQ,
        Polar = IQPOLAR,
        Quad = ERROR,
        Analysis = CDP,
        Summary = SUMMARY,
        Capdata = NUMERIC,
        WCDMAEVM = ERROR,
        QPSK = CDP,
        PowerVsTime = SUMMARY,
    }
}
