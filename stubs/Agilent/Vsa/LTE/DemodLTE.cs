// Stand-in for the VSA LTE library's demodulation description: the users and allocations its editors add and delete.
namespace Agilent.Vsa.LTE {
    public class DemodLTE : _DemodLTE {
        public int UserCount { get; set; } = 1;
        public int AllocationCount { get; set; } = 1;
    }
}
