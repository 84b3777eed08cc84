// Stand-in for the host framework's Agilent.Vsa.LTE.LteLinkType (not part of this product's source).
namespace Agilent.Vsa.LTE {
    public class LteLinkType {
    }
}
