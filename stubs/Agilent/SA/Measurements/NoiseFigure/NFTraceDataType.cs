// Stand-in for the noise figure engine's NFTraceDataType enum: the result a trace shows.
namespace Agilent.SA.Measurements.NoiseFigure {
    public enum NFTraceDataType {
        NoiseFigure,
        NoiseFactor,
        Gain,
        YFactor,
        TEffective,
        PHot,
        PCold,
        Factor,
        Factor_Linear,
        TEFF,
        NFT_NOISE_FIGURE,
        NFT_NOISE_FACTOR,
        NFT_GAIN,
        NFT_Y_FACTOR,
        NFT_T_EFFECTIVE,
        NFT_PHOT,
        NFT_PCOLD,
        noiseFigure,
        noiseFactor,
        gain,
        yFactor,
        tEffective,
        pHot,
        pCold,
    }
}
