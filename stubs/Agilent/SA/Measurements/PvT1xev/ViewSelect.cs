// Stand-in for the host's 1xEV-DO power vs time views: the view switch's choices, one value a view. The View/Display
// menu names the burst, its rise and fall and its regions A to E; the screen, the envelope graph and the marker menu
// name the same seven views their own ways (the screen's six envelope names and the marker menu's five region names
// are the burst and regions A to E in order).
namespace Agilent.SA.Measurements.PvT1xev {
    public enum ViewSelect {
        BurstRfEnv_Stacked,
        BurstRiseFall,
        BurstRfEnvelope_RegionA,
        BurstRfEnvelope_RegionB,
        BurstRfEnvelope_RegionC,
        BurstRfEnvelope_RegionD,
        BurstRfEnvelope_RegionE,
        RfEnvelope = BurstRfEnv_Stacked,
        RfEnv = BurstRfEnv_Stacked,
        RFEnvelope = BurstRfEnv_Stacked,
        RiseAndFall = BurstRiseFall,
        dBRFEnv_With_Rise = BurstRiseFall,
        PreRegion = BurstRfEnvelope_RegionA,
        RampUpRegion = BurstRfEnvelope_RegionB,
        FlatRegion = BurstRfEnvelope_RegionC,
        RampDownRegion = BurstRfEnvelope_RegionD,
        PostRegion = BurstRfEnvelope_RegionE,
        PowerVsTime = BurstRfEnvelope_RegionA,
        EvmPk = BurstRfEnvelope_RegionB,
        EvmRms = BurstRfEnvelope_RegionC,
        MagPk = BurstRfEnvelope_RegionD,
        MagError = BurstRfEnvelope_RegionE,
        RISE = BurstRfEnvelope_RegionA,
        FALL = BurstRfEnvelope_RegionB,
        RISE_REGION = BurstRfEnvelope_RegionC,
        FALL_REGION = BurstRfEnvelope_RegionD,
        RFEnvelopeRegion = BurstRfEnvelope_RegionE,
    }
}
