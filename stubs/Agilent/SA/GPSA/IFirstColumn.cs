// Stand-in for the host framework's Agilent.SA.GPSA.IFirstColumn (not part of this product's source).
namespace Agilent.SA.GPSA {
    public interface IFirstColumn {
    }
}
