// Stand-in for the engine's y reference positions of the complex spectrum graphs.
namespace Agilent.SA.Measurements {
    public enum YRefPositionEnum {
        Top,
        Center,
        Bottom,
    }
}
