// Stand-in for the host's ISDB-T EVM help topics of the Meas Setup menus.
namespace Agilent.SA.Measurements.ISDBTEvmMeasurement {
    public enum ContextIDs {
        Menu_EVMMeasSetup = 40100, Menu_AvgHoldNum, Menu_AvgMode, Menu_MeasPreset, Menu_NumDemodSymbols, Menu_EqualizationFlag, Menu_AutoDetect,
        Menu_EVMMeasSetupAdvanced, Menu_MirrorSpecFlag, Menu_ClockRate, Menu_FFTStartPos, Menu_PhNoiseOptSetting, Menu_OutofBandFilteringFlag,
        Menu_IFGain, Menu_IfGainAuto, Menu_IfGainHi,
    }
}
