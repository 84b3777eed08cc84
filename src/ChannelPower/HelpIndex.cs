namespace Agilent.SA.Measurements.ChannelPower
{
    /// <summary>
    /// Help topics of the channel power setup keys (the keys' HelpContext).
    /// </summary>
    public enum HelpIndex
    {
        None = 0,
        MeasSetupMenu = 6000,
        AverageModeButton,
        AverageModeAverageState,
        IntegBwButton,
        PsdUnitMenu,
        IFGainMain,
        IFGainAuto,
        IFGainManual,
        PhaseNoiseOptionMainMenu,
        PhaseNoiseOptionCloseInOptimization,
        ChannelPowerMeasPresetSoftkey,
    }
}
