// Stand-in for the host's DVB-T/H EVM I/Q mismatch estimation.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum enumIQMismatchEstType {
        Std, Fast, TwoPart,
    }
}
