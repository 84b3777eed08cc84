// Stand-in for the host WLAN demodulation engine's ViewSelect enum: the choices its parameter holds. The View/Display
// panels, the view containers and the scale menus name one view in several ways; those names are one value here.
namespace Agilent.SA.Measurements.WlanEvm {
    public enum ViewSelect {
        BurstInfo,
        DSSSIQErrorSingle,
        Demodulation_Bits,
        Demodulation_ByRecommendedPracticeTable,
        IQImpairment,
        Numeric,
        OFDMIQErrorSingle,
        OfdmPreamble,
        UnusedTone,
        UserInfo,
        // The single stream screen: polar graph, OFDM EVM (the OFDM quad view), I/Q Error (the DSSS quad view),
        // demod bits, numeric results, preamble frequency error, I/Q impairments, unused tone error, user info.
        IqPolar = OFDMIQErrorSingle, IQPolar = OFDMIQErrorSingle, Polar = OFDMIQErrorSingle,
        OFDMEVM = DSSSIQErrorSingle, ModQuad = DSSSIQErrorSingle, OFDMQuad = DSSSIQErrorSingle,
        IqError = Demodulation_Bits, IQerror = Demodulation_Bits, IQError = Demodulation_Bits,
        DemodBits = Demodulation_ByRecommendedPracticeTable,
        NumericResults = Numeric,
        HTSIG = BurstInfo,
        OFDMPFE = OfdmPreamble, PreFreqErr = OfdmPreamble, FrequencyError = OfdmPreamble,
        IQImp = IQImpairment, IqImpairment = IQImpairment, IQImpairments = IQImpairment,
        UnusedToneErrorView = UnusedTone, UnusedToneError = UnusedTone,
        UserInfoSummaryView = UserInfo, UserInfoSummary = UserInfo,
        // The MIMO screen's trace views, each as its panel, its container and its Y and X scale menus name it.
        FreqResp, FreqResponseAll = FreqResp, FrequencyResponseView = FreqResp, FrequencyResponse = FreqResp,
        EVMvsCarrier, EvmVsCarrierAll = EVMvsCarrier, EVMConstellationView = EVMvsCarrier, EvmVsCarrierStreams = EVMvsCarrier,
        EVMvsSymbol, EvmVsSymbolsAll = EVMvsSymbol, EVMVsSymbolView = EVMvsSymbol, EvmVsCarriers = EVMvsSymbol,
        EqImpResp, EqualizerImpulseAndResponseAll = EqImpResp, EqImpulseResponseView = EqImpResp, EqImpulse = EqImpResp,
        SpectrumFlatness, SpectralFlatnessAll = SpectrumFlatness, FlatnessView = SpectrumFlatness, EvmVsSymbolStreams = SpectrumFlatness,
        FFT_SEM, SpectralEmissionMask = FFT_SEM, FFTSEMView = FFT_SEM, ConstellationIq = FFT_SEM,
        ChannelMatrix, ChannelSummary, ConstellationOnePlusQ, EVM, EVMFreq,
        EvmVsSymbolChannels, Frontend, FrontendFreq, Impulse, PreCombiningEVM, RmsEvm, SpatialMap,
        SpectralEmissionMaskZoomIn, SpectralFlatnessLeftEdge, SpectralFlatnessRightEdge, StreamSummary,
        // The MIMO marker handler names those views its own way: the polar view with its EVM summary, the responses across
        // the receiver's frequency, all carriers, the equalizer's impulse response, the EVM per symbol and the flatness.
        BasicEvmSummary = IqPolar, TxVsFrequencyReceiver = FreqResp, AllCarriers = EVMvsCarrier, ImpulseResponse = EqImpResp,
        Equalizer = EqImpResp, EvmPerSymbol = EVMvsSymbol, Flatness = SpectrumFlatness,
    }
}
