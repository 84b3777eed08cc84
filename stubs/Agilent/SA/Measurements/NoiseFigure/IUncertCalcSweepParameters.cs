// Stand-in for the engine's sweep of the noise figure uncertainty calculator: the input swept, its range and points.
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IUncertCalcSweepParameters {
        IEnumParameter SweepParamType { get; }
        IDoubleParameter Lower { get; }
        IDoubleParameter Upper { get; }
        IIntParameter Points { get; }
    }
}
