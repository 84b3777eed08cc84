// Stand-in for the host's help topic numbers of the trigger panels.
namespace Agilent.SA.Measurements {
    public enum HLP {
        TriggerBranch_FreeRun,
        TriggerBranch_Line,
        TriggerBranch_RFBurst,
        TriggerBranch_TestTriggerBNC,
        TriggerBranch_Trig2InBNC,
        TriggerBranch_Video,
        TriggerPanelPhysics,
    }
}
