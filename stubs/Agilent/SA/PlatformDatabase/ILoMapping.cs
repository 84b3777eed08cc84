// Stand-in for the host's LO mapping of the platform database (the stand-in analyzer has none).
namespace Agilent.SA.PlatformDatabase {
    public interface ILoMapping {
    }
}
