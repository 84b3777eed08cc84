// Stand-in for the host's GsmBtsType: the GSM base station classes.
namespace Agilent.SA.Types {
    public enum GsmBtsType {
        Bts, Macro, MacroHigh, MacroLow, MacroMid, MacroSuper, Micro, Mini, PBts, Pico,
    }
}
