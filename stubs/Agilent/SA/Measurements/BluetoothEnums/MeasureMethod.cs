// Stand-in for the host's Bluetooth measure methods: the ways the Bluetooth measurements (ACP, in-band spurious, in-band emission) acquire their signal.
namespace Agilent.SA.Measurements.BluetoothEnums {
    public enum MeasureMethod {
        Polar,
        Rf,
        RawIQ,
        SPECTRUM,
        Legacy,
        Parallel,
        BurstSlotted,
        Continuous,
        GFSK,
        Standard,
        ConductedIbem,
        Ibem,
        Ibwa,
        BurstSpectrum,
        Gated,
        GatedCW,
        Cont,
        Single,
        ConduceeFast,
        FreqHopping,
    }
}
