// Stand-in for the host framework's Agilent.SA.Application.OneOfNInfoList (not part of this product's source).
namespace Agilent.SA.Application {
    public class OneOfNInfoList {
    }
}
