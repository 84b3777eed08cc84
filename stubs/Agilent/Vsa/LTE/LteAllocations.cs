// Stand-in for the VSA LTE library's allocation list class (the object behind _LteAllocations).
namespace Agilent.Vsa.LTE {
    public class LteAllocations : _LteAllocations {
    }
}
