// Stand-in helper of the engine's peak search: a peak must rise by the excursion and stand above the threshold.
namespace Agilent.SA.GPSA {
    public class PeakCriteria {
        public double Excursion { get; set; }
        public double Threshold { get; set; } = double.NegativeInfinity;
    }
}
