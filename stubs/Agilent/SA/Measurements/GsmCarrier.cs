// Stand-in for the host's GSM carrier kind (the "Carrier" value): a burst carrier or a continuous one.
namespace Agilent.SA.Measurements {
    public enum GsmCarrier {
        Burst,
        Continuous
    }
}
