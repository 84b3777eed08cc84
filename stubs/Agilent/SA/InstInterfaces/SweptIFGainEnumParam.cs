// Stand-in for the host framework's Agilent.SA.InstInterfaces.SweptIFGainEnumParam (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public class SweptIFGainEnumParam {
    }
}
