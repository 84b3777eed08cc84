// Stand-in for the host's DVB-T/H EVM hierarchy alpha.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumAlpha {
        Alpha1, Alpha2, Alpha4,
        ALPHA_1 = Alpha1, ALPHA_2 = Alpha2, ALPHA_4 = Alpha4,
    }
}
