// Stand-in for the host's TD-LTE power vs time table row: a slot's or subframe's name, average power and width.
namespace Agilent.SA.Graph {
    public struct PvTNumericResultTableMemberTddLte {
        public string SlotName;
        public double AvgPwrAbs;
        public double SlotWidth;
    }
}
