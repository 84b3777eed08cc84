// Stand-in for the host's Themes enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum Themes {
        Normal,
        Default,
        Bubblegum,
        Dark,
        Classic,
        Highlighter,
        Light,
        Black,
        Outdoors,
        Print,
        DarkInverted,
        OutdoorsChanged,
        cDefault,
        UserPreferred,
        Medium,
        Display,
        FlatTheme_Normal,
        FlatTheme_Reverse,
        FlatThemeMono_Reverse,
        ThreeDTheme_Normal,
        ThreeDTheme_Reverse,
        ThreeDThemeMono_Reverse
    }
}
