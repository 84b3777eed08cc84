// Stand-in for the host's RF input choice: the input port a scan range measures on.
namespace Agilent.SA.Types {
    public enum RFInput {
        Input1,
        Input2,
        Input1MR,
        Input50,
    }
}
