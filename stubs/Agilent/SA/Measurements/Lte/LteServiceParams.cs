// Stand-in for the host's LTE service parameter names (each the dictionary name).
namespace Agilent.SA.Measurements.Lte {
    public static class LteServiceParams {
        public const string LteAdvEvmSelectedComponentCarrier = "LteAdvEvmSelectedComponentCarrier";
    }
}
