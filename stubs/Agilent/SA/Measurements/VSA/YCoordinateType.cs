// Stand-in for the host's VSA trace format enum: the Y coordinate a trace shows its data in.
namespace Agilent.SA.Measurements.VSA {
    public enum YCoordinateType {
        LogMagnitude,
        LinearMagnitude,
        LogMagnitudeLinearFrequency,
        Real,
        Imag,
        WrapPhase,
        Phase,
        GroupDelay,
        IQ,
        Constellation,
        EyeDiagramI,
        EyeDiagramQ,
        Trellis,
        Table,
        EyeDiagram,
        EyeQuad,
        LinMag,
        LogMag,
        LogMagLin,
        Vectors
    }
}
