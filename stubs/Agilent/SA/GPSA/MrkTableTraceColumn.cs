// Stand-in for the host framework's Agilent.SA.GPSA.MrkTableTraceColumn (not part of this product's source).
namespace Agilent.SA.GPSA {
    public class MrkTableTraceColumn {
    }
}
