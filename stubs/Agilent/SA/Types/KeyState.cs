// Stand-in for the host's KeyState: how a hard key was pressed, or the state of a key of the panel it opens, handed to that panel.
namespace Agilent.SA.Types {
    public enum KeyState {
        Default,
        FrontPanel,
        PRESSED_1,
        PRESSED_3,
        Disabled,
        Show,
        Visible,
        Off,
        Normal,
        OnHwrd,
        Enabled,
        RF_Measurement,
        RF_MeasurementCalibration,
        RF_MeasurementCorrection,
        Source,
        Hidden,
        Hide,
        InputFocus,
        Up,
        ShowAllGrey,
        On,
        Invisible,
        Active,
        Inactive,
    }
}
