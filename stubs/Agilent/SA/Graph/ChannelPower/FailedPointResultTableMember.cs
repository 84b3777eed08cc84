// Stand-in for the host's row of the spectrum mask's failed point table: the texts of one point that fails the mask.
namespace Agilent.SA.Graph.ChannelPower {
    public struct FailedPointResultTableMember {
        public string FailedPointFreq;
        public string FailedPointPwr;
        public string FailedPointRelToMask;
    }
}
