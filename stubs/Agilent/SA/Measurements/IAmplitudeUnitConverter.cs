// Stand-in for the host's amplitude unit converter: a level (dBm) as text in the screen's Y axis unit.
namespace Agilent.SA.Measurements {
    public interface IAmplitudeUnitConverter {
        double Value { get; set; }
        string FormattedValue { get; }
    }
}
