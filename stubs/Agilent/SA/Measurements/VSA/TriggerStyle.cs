// Stand-in for the host's VSA trigger style enum: what starts an acquisition.
namespace Agilent.SA.Measurements.VSA {
    public enum TriggerStyle {
        Free,
        Video,
        External,
        Channel,
        ProtocolEvent,
        ProtChanDetection,
        ProtFrameAligned,
        Normal,
        Env,
        ChannelPower,
        FreeRun = Free,
        Ext1 = External,
    }
}
