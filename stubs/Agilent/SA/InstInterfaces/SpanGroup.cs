// Stand-in for the host framework's Agilent.SA.InstInterfaces.SpanGroup (not part of this product's source).
namespace Agilent.SA.InstInterfaces {
    public class SpanGroup {
    }
}
