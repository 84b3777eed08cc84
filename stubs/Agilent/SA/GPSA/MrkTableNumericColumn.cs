// Stand-in for the host framework's Agilent.SA.GPSA.MrkTableNumericColumn (not part of this product's source).
namespace Agilent.SA.GPSA {
    public class MrkTableNumericColumn {
    }
}
