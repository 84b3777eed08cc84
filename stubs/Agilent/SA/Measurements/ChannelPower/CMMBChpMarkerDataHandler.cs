// Stand-in for the host's marker data of the CMMB channel power screen: the digital video one.
namespace Agilent.SA.Measurements.ChannelPower {
    public class CMMBChpMarkerDataHandler : DigitalVideoChpMarkerDataHandler {
        public CMMBChpMarkerDataHandler(DigitalVideoChpMeasurement meas) : base(meas) {
        }
    }
}
