// Stand-in for the host's help topics of the ACP soft keys.
namespace Agilent.SA.MeasCore.ContextHelpMap {
    public static class ContextHelpDictionaryAcpr {
        public enum ContextID {
            ACP_CARR_SETUP,
            ACP_CUSTOM_CARRIERS,
            ACP_NUM_CARR,
            ACP_PWR_REF_METHOD,
            ACP_REFCARRIERFREQ,
            ACP_REFCARRIERNUM,
            ACP_SEL_PWR_REF_MANUAL_PANEL,
            ACP_SEL_PWR_REF_METHOD,
        }
    }
}
