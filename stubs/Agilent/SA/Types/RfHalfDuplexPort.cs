// Stand-in for the host's instrument setting RfHalfDuplexPort: the choices its parameter holds.
namespace Agilent.SA.Types {
    public enum RfHalfDuplexPort {
        RF3IO,
        RF4IO,
        RfHalfDuplexPort3,
        RfHalfDuplexPort4,
    }
}
