// Stand-in for the host framework's Agilent.SA.InstInterfaces.IRelativeAmplitudeParameterArray (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public interface IRelativeAmplitudeParameterArray {
    }
}
