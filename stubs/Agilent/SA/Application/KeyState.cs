// Stand-in for the host's KeyState: how a hard key was pressed, handed to the panels it opens.
namespace Agilent.SA.Application {
    public enum KeyState {
        Default,
        FrontPanel,
        PRESSED_1,
        PRESSED_3,
        Normal,
        Hide,
    }
}
