// Stand-in for the host framework's Agilent.SA.Measurements.ISynchronizedSADisplay (not part of this product's source).
namespace Agilent.SA.Measurements {
    public interface ISynchronizedSADisplay {
    }
}
