// Stand-in for the host's marker data of the ISDBT channel power screen: the digital video one.
namespace Agilent.SA.Measurements.ChannelPower {
    public class ISDBTChpMarkerDataHandler : DigitalVideoChpMarkerDataHandler {
        public ISDBTChpMarkerDataHandler(DigitalVideoChpMeasurement meas) : base(meas) {
        }
    }
}
