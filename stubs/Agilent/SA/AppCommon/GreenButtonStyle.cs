// Stand-in for the host's GreenButtonStyle: how a green key is drawn (kept only).
namespace Agilent.SA.AppCommon {
    public enum GreenButtonStyle {
        Plain,
        RestoreModeDefaults,
        SteppedAction,
        Universal,
        OneButtonOnly,
        Button,
        InformationGreen,
        Normal,
        OneOfMany,
        ShortText,
        Standard,
        SingleLine,
        Available,
        Text,
        Green,
        Enumerated,
        NamedAction,
        SingleLabel,
        Default,
        Simple,
        Momentary,
        RoundWithEngraving,
        Dummy,
        Textual, Regular, OneLineStyle, }
}
