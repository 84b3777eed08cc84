// Stand-in for the host's ViewSelect of GMSK phase and frequency error: the screen's views.
namespace Agilent.SA.Measurements.GmskPfer {
    public enum ViewSelect {
        IQError,
        IQPolarGraph,
        DataBits,
        Envelope,
        Quad = IQError,
        IQPolarAndResults = IQPolarGraph,
    }
}
