// Stand-in for the host's 1xEV-DO forward link code domain marker traces: the code domain power and error, the I/Q symbol polar, the slot power and the chip power traces (the spellings the panels use for each).
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum MarkerTrace {
        CdpError,
        CdeError,
        IQPolar,
        SlotPower,
        ChipPower,
        CdePower = CdpError,
        CdeVsLc = CdeError,
        Polar = IQPolar,
    }
}
