// Stand-in for the host's row of the power vs time region table.
namespace Agilent.SA.Graph {
    public struct PvTNumericResultTableMember {
        public string RegionName;
        public bool EnableState;
        public double AvgPwrAbs;
        public double AvgPwrRel;
        public double MaxPkPwrAbs;
        public double MaxPkPwrRel;
        public double MinPkPwrAbs;
        public double MinPkPwrRel;
        public double RelToUpperLimit;
        public double RelToLowerLimit;
    }
}
