// Stand-in for the host's Position: named slots for ISoftKeyInfo.Position, counted from the top of a panel page.
namespace Agilent.SA.Application {
    public static class Position {
        public const int Top1 = 0;
        public const int Top6 = 5;
    }
}
