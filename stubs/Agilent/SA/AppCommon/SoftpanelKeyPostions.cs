// Stand-in for the host's soft key places on a panel (a key's Position): the top, centre and bottom of the six.
namespace Agilent.SA.AppCommon {
    public enum SoftpanelKeyPostions {
        Top = 0,
        Center = 2,
        Bottom = 5,
    }
}
