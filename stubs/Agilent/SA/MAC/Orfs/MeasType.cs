// Stand-in for the host's ORFS measurement type: which spectrum parts are measured.
namespace Agilent.SA.MAC.Orfs {
    public enum MeasType {
        Modulation,
        Switching,
        ModAndSwitch,
        Mod,
        FullFrameMod,
        Swept,
        SingleOffset,
        BothOffset,
        BurstPow,
        BurstSw,
        ExpectedVsSwitching,
        FullFrameModFast,
        ModAndSwitchSplit1Into2,
        ModSw,
        ModTrans,
        MonotonicRampBurst,
        Mst,
        MstWithModSwConfg,
        NormalBurst,
        OffsetList,
        PowerTime,
        SwModMod,
        TimeMask,
        Trans,
        Z75OhmsOffset,
        Z9kHzOffset,
        /// <summary>The screen's names of the types the Meas Type menu writes (the switching envelope is the
        /// result trace of the switching index).</summary>
        ModOnly = Modulation,
        Transient = Switching,
        SwitchingOnly = Switching,
        ModAndSw = ModAndSwitch,
    }
}
