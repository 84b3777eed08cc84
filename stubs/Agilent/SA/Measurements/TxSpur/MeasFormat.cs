// Stand-in for the host's GSM/EDGE measurement format: which of the two radio formats a measurement runs in (GSM is spelt several ways by the code).
namespace Agilent.SA.Measurements.TxSpur {
    public enum MeasFormat {
        Gsm,
        Edge,
        GSM = Gsm,
        gsm = Gsm,
        TNG = Gsm,
    }
}
