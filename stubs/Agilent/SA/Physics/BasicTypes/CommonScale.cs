// Stand-in for the host's common scale conversions: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.Physics.BasicTypes {
    public class CommonScale {
    }
}
