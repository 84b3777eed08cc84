// Stand-in for the host's TD-SCDMA mode setup choices: the analysis time slot of the 5 ms subframe and the
// fixed reference channel.
namespace Agilent.SA.Types {
    public static class StateFactoryTdscdmaModeSetup {
        public enum EnumAnalysisTimeSlot {
            Ts0,
            Ts1,
            Ts2,
            Ts3,
            Ts4,
            Ts5,
            Ts6,
            Ts7,
            Ts8,
            Slot0 = Ts0,
            Slot1 = Ts1,
            Slot2 = Ts2,
            Slot3 = Ts3,
            Slot4 = Ts4,
            Slot5 = Ts5,
            Slot6 = Ts6,
            Slot7 = Ts7,
            Slot8 = Ts8,
        }

        public enum EnumFixedReferenceChannel {
            None,
            FRC1,
            FRC2,
            FRC3,
        }
    }
}
