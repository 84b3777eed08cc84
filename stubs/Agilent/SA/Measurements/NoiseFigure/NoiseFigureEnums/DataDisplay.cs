// Stand-in for the noise figure engine's DataDisplay enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum DataDisplay {
        ActiveOnly,
        DataAndReference,
        DataOnly,
        Memory,
        MemoryOnly,
        ReferenceOnly,
        ReferenceOverlay,
        Trace,
        TraceAndMemory,
        TraceOnly,
        TracePlusMemory,
    }
}
