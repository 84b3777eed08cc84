// Stand-in for the engine's external LO controller as a noise figure measurement holds it: which LO the next device selection sets.
namespace Agilent.SA.Measurements.NoiseFigure {
    public interface INoiseFigureExtLOController {
        bool SelectingDUTLO { get; set; }
        bool SelectingSysLO { get; set; }
    }
}
