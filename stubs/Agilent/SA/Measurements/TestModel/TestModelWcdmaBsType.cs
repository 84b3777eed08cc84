// Stand-in for the host's W-CDMA base station test models that set the symbol boundary: automatic, custom, or one
// of the channel configurations of test models 1 to 6.
namespace Agilent.SA.Measurements.TestModel {
    public enum TestModelWcdmaBsType {
        Auto,
        Custom,
        W16DpcchAndWSccpch,
        W32DpcchAndWSccpch,
        W64DpcchAndWSccpch,
        W4DpcchAndWSccpch,
        W8DpcchAndWSccpch,
        W2wSccpch,
        W16Dpch2AndWSccpch,
        W32Dpch2AndWSccpch,
        W4Dpch2AndWSccpch,
        W8Dpch2AndWSccpch,
        W12Cpich,
        W2Cpich,
        W2HspdschW6Dpch,
        W4HspdschW14Dpch,
        W8HspdschWDpch30,
        W4HspdschWDpch4,
        Tm6W8HspdschWDpch30,
        Tm6W4HspdschWDpch4,
    }
}
