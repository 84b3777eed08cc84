// Stand-in for the host's PreampBand enum: the choices the code names.
namespace Agilent.SA.Types {
    public enum PreampBand {
        LowBand,
        FullBand,
        Low,
        PreampBandHigh,
        PreampBandLow,
        BandFull,
        BandLow,
        Full,
        High,
        HighBand,
    }
}
