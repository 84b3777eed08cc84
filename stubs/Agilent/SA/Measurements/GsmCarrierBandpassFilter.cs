// Stand-in for the host's GsmCarrierBandpassFilter: the GSM carrier bandpass filter choices.
namespace Agilent.SA.Measurements {
    public enum GsmCarrierBandpassFilter {
        Single,
        Multi,
    }
}
