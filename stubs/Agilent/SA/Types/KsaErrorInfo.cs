// Stand-in for the host's KsaErrorInfo: an instrument error's details (the presentation names the type only).
namespace Agilent.SA.Types {
    public class KsaErrorInfo {
    }
}
