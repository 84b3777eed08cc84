// Stand-in for the host's IMarkerViewList: the measurement's markers (0-based) and the selected one.
namespace Agilent.SA.Measurements.VSA {
    public interface IMarkerViewList {
        IMarkerView this[int index0] { get; }
        int Length { get; }
        int SelectedMarkerValue { get; }
    }
}
