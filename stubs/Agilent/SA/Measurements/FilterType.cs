// Stand-in for the host's FilterType enum: the shape of the resolution bandwidth filter.
namespace Agilent.SA.Measurements {
    public enum FilterType {
        Gaussian,
        Flattop,
        ChannelFilter,
        Normal,
        RaisedCosine,
        GaussianType = Gaussian,
        FlattopType = Flattop,
        Flat = Flattop,
        FlatTop = Flattop,
    }
}
