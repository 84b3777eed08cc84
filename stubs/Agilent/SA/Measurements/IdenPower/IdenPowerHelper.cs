// Stand-in for the engine's iDEN power helper: the traces the OBW and ACP tests show their spectrum in (1 and 3,
// their summaries beside them in 2 and 4), and whether each test is on.
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.IdenPower {
    public static class IdenPowerHelper {
        public const int ObwTrc = 1;
        public const int AcpTrc = 3;

        public static bool AcpTestOn(IDataDictionary d) { return ((IBooleanParameter)d[NameStringPowerIden.TestAcp]).Value; }
        public static bool ObwTestOn(IDataDictionary d) { return ((IBooleanParameter)d[NameStringPowerIden.TestObw]).Value; }
    }
}
