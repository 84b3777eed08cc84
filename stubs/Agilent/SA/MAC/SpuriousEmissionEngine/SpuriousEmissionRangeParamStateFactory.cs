// Stand-in for the host's spurious emission range table settings: the number of ranges the table holds.
namespace Agilent.SA.MAC.SpuriousEmissionEngine {
    public static class SpuriousEmissionRangeParamStateFactory {
        public const int c_NumberOfRanges = 20;
    }
}
