// Stand-in for the host's IMarkerView: one VSA marker as the marker table and panels see it.
namespace Agilent.SA.Measurements.VSA {
    public delegate void MarkerUpdateHandler(int index0);

    public interface IMarkerView {
        /// <summary>Raised when the marker's readout changes, and when it moves.</summary>
        event MarkerUpdateHandler OnUpdateMarker;
        event MarkerUpdateHandler OnUpdateMarkerPosition;
        bool IsVisible { get; }
        bool IsRelative { get; }
        bool IsXDataUnits { get; }
        bool IsYImag { get; }
        bool IsZ { get; }
        bool IsCountValid { get; }
        /// <summary>Whether the marker counts frequency.</summary>
        bool CountValue { get; }
        double CountResult { get; }
        MarkerMode ModeValue { get; }
        int RefValue { get; }
        int TraceNumValue { get; }
        TraceViewBase Trace { get; }
        MarkerBandType CalcBandTypeValue { get; }
        double BandSpanValue { get; }
        double XRelative { get; }
        double XDataResolution { get; }
        string XUnit { get; }
        double YRelative { get; }
        double YImagRelative { get; }
        string YRelativeUnit { get; }
        double ZRelative { get; }
        double ZResolution { get; }
        string ZUnit { get; }
    }
}
