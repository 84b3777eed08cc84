// Stand-in for the host's help-context numbers of the LXI keys (Help.HIDC_*); HIDC_NULL means no help topic.
namespace Agilent.SA.Application {
    public static class Help {
        public const int HIDC_NULL = 0;
        public const int HIDC_SE_LXI_ALARM = 5501;
        public const int HIDC_SE_LXI_ALARM_DISABLE_ALL = 5502;
        public const int HIDC_SE_LXI_DATETIMESETUP = 5503;
        public const int HIDC_SE_LXI_TRIGGER_ALARM = 5504;
        public const int HIDC_SE_LXI_TRIGGER_LANEVENT_DISABLE_ALL = 5505;
    }
}
