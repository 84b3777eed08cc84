// Stand-in for the noise figure engine's frequency resolve rule: one frequency of a converter from the other two.
namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IFreqResolveRule {
        double Resolve(double frequency, double other, object[] parameters);
    }
}
