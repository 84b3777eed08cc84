// Stand-in for the host's ENVIRONMENT_VARIABLE: the names of the application's environment settings (none read here).
namespace Agilent.SA.Types {
    public enum ENVIRONMENT_VARIABLE {
    }
}
