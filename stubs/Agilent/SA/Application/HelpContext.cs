// Stand-in for the host's help topic numbers of the combined WLAN RF envelope X scale menu: one a key.
namespace Agilent.SA.Application {
    public enum HelpContext {
        X_Scale_RFEnv_Menu = 31560,
        X_Ref_Value_RFEnv,
        X_Scale_RFEnv,
        X_Ref_Position_RFEnv,
        X_Auto_Scaling_RFEnv,
    }
}
