// Stand-in for the host's ORFS measurement method: multiple offsets, a single offset or a swept spectrum.
namespace Agilent.SA.MAC.Orfs {
    public enum MeasMethod {
        MultiOffset,
        SingleOffset,
        Swept,
        BasebandDemod,
        FastMod,
        FastSwitch,
        ModulationVectorError,
        OffsetSweeping,
        OneToThree,
        OneToTwo,
        Sllr,
        SpecAnSingleOffset,
        SpecAnSwept,
        SwitchingPower,
    }
}
