// Stand-in for the digital demodulation engine's CpmIndexUI enum: the CPM modulation index pairs.
namespace Agilent.SA.Measurements.DemodDig {
    public enum CpmIndexUI {
        Auto,
        TwelveSixteenthsAndThirteenSixteenths,
        SevenSixteenthsAndTenSixteenths,
        SixSixteenthsAndSevenSixteenths,
        FiveSixteenthsAndSixSixteenths,
        FourSixteenthsAndFiveSixteenths,
        MinimumShiftKeying,
        HCPM,
    }
}
