// Stand-in for the host's TD-SCDMA power vs time table row: a slot's name, average power and width.
namespace Agilent.SA.Graph {
    public struct PvTNumericResultTableMemberTDSCDMA {
        public string SlotName;
        public double AvgPwrAbs;
        public double SlotWidth;
    }
}
