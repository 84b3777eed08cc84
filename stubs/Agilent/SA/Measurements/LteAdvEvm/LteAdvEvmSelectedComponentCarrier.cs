// Stand-in for the host's LTE-Advanced selected component carrier enum (named as the carriers show in titles).
namespace Agilent.SA.Measurements.LteAdvEvm {
    public enum LteAdvEvmSelectedComponentCarrier {
        CC0,
        CC1,
        CC2,
        CC3,
        CC4,
    }
}
