// Stand-in for the host's DVB-T/H EVM channel bandwidth: each value is the bandwidth in Hz (the graphs divide by it and
// compare it with 6e6); 8 MHz is the bandwidth the others are not.
namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement {
    public enum RadioBW {
        BW_5MHz = 5000000, BW_6MHz = 6000000, BW_7MHz = 7000000, BW_8MHz = 8000000,
    }
}
