// Stand-in for the host's timing measurement view types: the one result view it has.
namespace Agilent.SA.Measurements.EtcTiming.Enums {
    public enum ViewType { Timing }
}
