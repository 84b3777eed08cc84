// Stand-in for the engine's termination provider of the noise figure measurement: the signal analysis one (SOAppsTerminationProvider).
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.NoiseFigure {
    public class NoiseFigureTerminations : SOAppsTerminationProvider {
        public NoiseFigureTerminations(IDataDictionary data) : base(data) {
        }
    }
}
