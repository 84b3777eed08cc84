// Stand-in for the host's DVB-T/H EVM channel bandwidth, by its MHz.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum RadioBW {
        BW_5MHz = 5, BW_6MHz = 6, BW_7MHz = 7,
    }
}
