// Stand-in for the host's ActiveOneOfNSelectionStyle: how an active one-of-N key is drawn (kept only).
namespace Agilent.SA.AppCommon {
    public enum ActiveOneOfNSelectionStyle {
        BoldSwitch,
        OneOfN,
        Active,
        Normal,
        Fixed,
        HiddenLabel,
        NormalOneOfN,
        Numeric,
        Menu,
        OnOff,
        TwoLineLabel,
    }
}
