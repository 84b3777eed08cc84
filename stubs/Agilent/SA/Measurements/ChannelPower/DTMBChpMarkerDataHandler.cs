// Stand-in for the host's marker data of the DTMB channel power screen: the digital video one.
namespace Agilent.SA.Measurements.ChannelPower {
    public class DTMBChpMarkerDataHandler : DigitalVideoChpMarkerDataHandler {
        public DTMBChpMarkerDataHandler(DigitalVideoChpMeasurement meas) : base(meas) {
        }
    }
}
