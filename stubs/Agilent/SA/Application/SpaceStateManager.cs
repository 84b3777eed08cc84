// Stand-in for the host's SpaceStateManager, the application's keeper of mode states (named by the mode setup panel, no member used).
namespace Agilent.SA.Application {
    public static class SpaceStateManager {
    }
}
