// Stand-in for the host's TD-SCDMA EVM view choice: the result views of the screen.
namespace Agilent.SA.Measurements.TdEvm {
    public enum ViewSelect {
        Analysis,
        CDP,
        Capdata,
        ERROR,
        IQPOLAR,
        NUMERIC,
        Polar,
        PowerVsTime,
        QPSK,
        Quad,
        SQIQ,
        SUMMARY,
        Summary,
        WCDMAEVM,
    }
}
