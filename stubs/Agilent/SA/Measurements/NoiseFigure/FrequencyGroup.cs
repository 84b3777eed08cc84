// Stand-in for the host framework's Agilent.SA.Measurements.NoiseFigure.FrequencyGroup (not part of this product's source).
namespace Agilent.SA.Measurements.NoiseFigure {
    public class FrequencyGroup {
    }
}
