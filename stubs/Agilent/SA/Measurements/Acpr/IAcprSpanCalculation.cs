// Stand-in for the engine's ACP span calculation: the span that takes in the carriers and every offset that is on.
namespace Agilent.SA.Measurements.Acpr {
    public interface IAcprSpanCalculation {
        double RequiredSpan();
    }
}
