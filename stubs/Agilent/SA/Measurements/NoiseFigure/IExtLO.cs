// Stand-in for the engine's external LO (a signal generator the analyzer drives): its connection settings.
namespace Agilent.SA.Measurements.NoiseFigure {
    public interface IExtLO {
        ExtLOParameterGroup ParameterGroup { get; }
    }

    /// <summary>The connection settings of an external LO: its address and whether the last connection held.</summary>
    public class ExtLOParameterGroup {
        public string Address { get; set; } = string.Empty;
        public bool ConnectionValid { get; set; }
    }
}
