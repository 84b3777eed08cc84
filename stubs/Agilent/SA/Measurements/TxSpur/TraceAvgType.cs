// Stand-in for the host's Tx band spur trace averaging: averaged or max hold trace, or chosen by the measurement type.
namespace Agilent.SA.Measurements.TxSpur {
    public enum TraceAvgType { Auto, Average, MaxHold }
}
