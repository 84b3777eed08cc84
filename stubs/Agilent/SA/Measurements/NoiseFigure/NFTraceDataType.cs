// Stand-in for the noise figure engine's NFTraceDataType enum: the result a trace shows (each result's other spellings name the same value).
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
        NFT_NOISE_FIGURE = NoiseFigure,
        NFT_NOISE_FACTOR = NoiseFactor,
        NFT_GAIN = Gain,
        NFT_Y_FACTOR = YFactor,
        NFT_T_EFFECTIVE = TEffective,
        NFT_PHOT = PHot,
        NFT_PCOLD = PCold,
        noiseFigure = NoiseFigure,
        noiseFactor = NoiseFactor,
        gain = Gain,
        yFactor = YFactor,
        tEffective = TEffective,
        pHot = PHot,
        pCold = PCold,
    }
}
