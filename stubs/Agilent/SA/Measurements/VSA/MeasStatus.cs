// Stand-in for the host's VSA measurement operation status: whether the measurement is measuring, and its last message.
namespace Agilent.SA.Measurements.VSA {
    public class MeasStatus {
        public bool IsMeasuring { get; set; }
        public string Message { get; set; }
    }
}
