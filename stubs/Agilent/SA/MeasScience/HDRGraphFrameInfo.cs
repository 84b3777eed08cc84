// Stand-in for the host's high dynamic range graph frame description: named by a using alias of the SEM screen; no member is called.
namespace Agilent.SA.MeasScience {
    public class HDRGraphFrameInfo {
    }
}
