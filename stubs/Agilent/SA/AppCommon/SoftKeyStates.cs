// Stand-in for the host's SoftKeyStates: the lit / pressed state flags of a key.
namespace Agilent.SA.AppCommon {
    [System.Flags]
    public enum SoftKeyStates {
        None = 0,
        Active = 1,
        Checked = 2,
        Enabled = 4,
        Enabled_Lit = 8,
        Enabled_NotLit = 16,
        Highlighted = 32,
        InEffect = 64,
        KeyDown = 128,
        KeyOn = 256,
        KeyUp = 512,
        Normal = 1024,
        NormalOn = 2048,
        NormalState = 4096,
        NotHighlighted = 8192,
        Off = 16384,
        On = 32768,
        Pressed = 65536,
        Pushed = 131072,
        RadioChecked = 262144,
        Selected = 524288,
        SelectedEntryLeft = 1048576,
        Standard = 2097152,
        Unselected = 4194304,
        VSelected = 8388608,
        activeCurrent = 16777216,
        normal = 33554432,
        Inactive = 67108864,
        Invisible = 134217728,
        Available = 268435456,
        LeftState = 536870912,
        NOT_SELECTED = 1073741824
    }
}
