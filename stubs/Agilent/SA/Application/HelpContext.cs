// Stand-in for the host's help topic numbers of the combined WLAN RF envelope X scale menu and the DVB-T2 PLP menus: one a key.
namespace Agilent.SA.Application {
    public enum HelpContext {
        X_Scale_RFEnv_Menu = 31560,
        X_Ref_Value_RFEnv,
        X_Scale_RFEnv,
        X_Ref_Position_RFEnv,
        X_Auto_Scaling_RFEnv,
        Measurements_EVMMeasurement_Setup_PLP = 33100,
        Measurements_EVMMeasurement_Setup_PLP_Code_Rate,
        Measurements_EVMMeasurement_Setup_PLP_FECBlockNumber,
        Measurements_EVMMeasurement_Setup_PLP_FECType,
        Measurements_EVMMeasurement_Setup_PLP_Modulation,
        Measurements_EVMMeasurement_Setup_PLP_NumberOfPLP,
        Measurements_EVMMeasurement_Setup_PLP_RotationStatus,
        Measurements_EVMMeasurement_Setup_PLP_TimeInterleaveLength,
    }
}
