// Stand-in for the host's filter type of a measured range: the shape of its resolution bandwidth filter.
namespace Agilent.SA.Measurements {
    public enum FilterType {
        Gaussian,
        Flattop,
    }
}
