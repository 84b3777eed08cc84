// Stand-in for the engine's IF path choices (the "IFPathSelection" value): the narrow default path or a wide path.
namespace Agilent.SA.Measurements {
    public enum IFPath {
        Narrow,
        Wide
    }
}
