// Stand-in for the host's ORFS measurement method: multiple offsets, a single offset or a swept spectrum.
namespace Agilent.SA.MAC.Orfs {
    public enum MeasMethod {
        MultiOffset,
        SingleOffset,
        Swept,
        FastMod,
        FastSwitch,
        ModulationVectorError,
        OffsetSweeping,
        OneToThree,
        OneToTwo,
        Sllr,
        SwitchingPower,
        /// <summary>The screen's names of the methods the Meas Method menu writes: multiple offsets by baseband demodulation, a single offset or a swept spectrum by the spectrum analyzer.</summary>
        BasebandDemod = MultiOffset,
        SpecAnSingleOffset = SingleOffset,
        SpecAnSwept = Swept,
    }
}
