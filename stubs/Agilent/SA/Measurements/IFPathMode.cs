// Stand-in for the engine's IF path bandwidth choices (the "IFPathMode" value): one member a path width.
namespace Agilent.SA.Measurements {
    public enum IFPathMode {
        BandWidth10MHZ,
        BandWidth25MHZ,
        BandWidth40MHZ,
        BandWidth140MHZ,
        BandWidth160MHZ,
        BandWidth255MHZ,
        BandWidth510MHZ,
        BandWidth1GHZ
    }
}
