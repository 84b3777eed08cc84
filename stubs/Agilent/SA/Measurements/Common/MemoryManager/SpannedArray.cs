// Stand-in for the host's measurement-side SpannedArray: the same array of samples as Agilent.Common.MemoryManager.SpannedArray, under the name the measurements' code gives it.
namespace Agilent.SA.Measurements.Common.MemoryManager {
    public class SpannedArray<T> : Agilent.Common.MemoryManager.SpannedArray<T> {
        public SpannedArray(int length) : base(length) {
        }

        public SpannedArray(T[] items) : base(items) {
        }
    }
}
