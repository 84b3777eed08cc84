// Stand-in for the engine's iDEN demodulation display presets.
namespace Agilent.SA.Measurements.Model.VSA {
    public enum IdenDemodPresetViewEnum {
        Standard,
        EvmQuad,
        EvmSym,
        PvTRiseFall,
        WiDENPvT,
        StdView = Standard,
        EvmQuadView = EvmQuad,
        EvmSymView = EvmSym,
        PvtView = PvTRiseFall,
        widenPvtView = WiDENPvT,
    }
}
