// Stand-in for the noise figure engine's SelectedFreqList enum: the choices its parameter holds.
namespace Agilent.SA.Measurements.NoiseFigure.NoiseFigureEnums {
    public enum SelectedFreqList {
        IFFreqList,
        LOFreqList,
        LOFrequencyList,
        RFFreqList,
        RFFrequencyList,
        SelectedIFList,
        SelectedLOList,
        SelectedRFList,
    }
}
