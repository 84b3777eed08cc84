// Stand-in for the host's WLAN help topic numbers of the demodulation panels: one number a topic (the help file is the host's).
namespace Agilent.SA.Measurements.WlanEvm {
    public static class HelpFileIndex {
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim = 46501;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_12 = 46502;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_18 = 46503;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_24 = 46504;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_36 = 46505;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_48 = 46506;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_54 = 46507;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_6 = 46508;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_9 = 46509;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_freq = 46510;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_iqoffs = 46511;
        public const int Wlanevm_Prog_Ref_Hid_softkeys_802_11a_lim_symb = 46512;
    }
}
