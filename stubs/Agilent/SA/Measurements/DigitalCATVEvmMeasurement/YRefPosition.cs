// Stand-in for the host's digital cable EVM Y reference position: where the Y reference sits on the graticule,
// in divisions from the top, under each name the result controls give it.
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement {
    public enum YRefPosition {
        L0Div = 0,
        L5Div = 5,
        L10Div = 10,
        Top = L0Div,
        Center = L5Div,
        Bottom = L10Div,
        top = L0Div,
        center = L5Div,
        bottom = L10Div,
    }
}
