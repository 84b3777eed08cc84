// Stand-in for the host's instrument event key styles (the LXI event panels cast them to a key style).
namespace Agilent.SA.AppCommon {
    public enum InstrEvtStyle {
        EVT_STYLE_BUTTON
    }
}
