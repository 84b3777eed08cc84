// Stand-in for the host's kinds of engine data members (named by the power vs time graphs, which take nothing from them).
namespace Agilent.SA.GpsaEngine.DataMembers {
    public enum MemberType {
        Parameter,
        Result,
    }
}
