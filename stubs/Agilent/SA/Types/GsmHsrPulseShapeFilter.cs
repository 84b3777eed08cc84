// Stand-in for the host's GsmHsrPulseShapeFilter: the pulse shape filter of a GSM higher symbol rate burst.
namespace Agilent.SA.Types {
    public enum GsmHsrPulseShapeFilter {
        Wide, HSR,
    }
}
