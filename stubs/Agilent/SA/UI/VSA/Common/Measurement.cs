// Stand-in for the host's VSA acquisition engine, under the name the VSA soft panels (namespace Agilent.SA.UI.VSA.Common) give it: the engine of Agilent.SA.Measurements.VSA.Measurement.
namespace Agilent.SA.UI.VSA.Common {
    public class Measurement : Agilent.SA.Measurements.VSA.Measurement {
    }
}
