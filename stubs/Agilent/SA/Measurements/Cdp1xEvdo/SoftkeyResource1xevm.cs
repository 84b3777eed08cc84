// Stand-in for the host's label numbers of the 1xEV-DO reverse link code domain marker keys (the marker types, functions and peak searches): one a label.
namespace Agilent.SA.Measurements.Cdp1xEvdo {
    public enum SoftkeyResource1xevm {
        Off,
        Normal,
        Delta,
        Function,
        MarkerFunction,
        MarkerTo,
        Despread,
        Signal,
        Max,
        Max_Mkrs,
        MinimumSearch,
        NextLeft,
        NextLower,
        NextRight,
        PkToPkSearch,
    }
}
