// Stand-in for the host's measurement-side SpannedArray: the same array of samples as Agilent.Common.MemoryManager.SpannedArray,
// under the name the measurements' code gives it; each converts to the other and both share one block of values.
using System.Collections;
using System.Collections.Generic;

namespace Agilent.SA.Measurements.Common.MemoryManager {
    /// <summary>
    /// Forwards every member but Dispose to a wrapped Agilent.Common.MemoryManager.SpannedArray;
    /// the implicit conversions unwrap or rewrap that one array, so both share values, null giving
    /// null.
    /// </summary>
    public class SpannedArray<T> : IEnumerable<T> {
        private readonly Agilent.Common.MemoryManager.SpannedArray<T> _values;

        public SpannedArray(int length) : this(new Agilent.Common.MemoryManager.SpannedArray<T>(length)) {
        }

        public SpannedArray(T[] items) : this(new Agilent.Common.MemoryManager.SpannedArray<T>(items)) {
        }

        private SpannedArray(Agilent.Common.MemoryManager.SpannedArray<T> values) {
            _values = values;
        }

        public static implicit operator Agilent.Common.MemoryManager.SpannedArray<T>(SpannedArray<T> a) {
            return a == null ? null : a._values;
        }

        public static implicit operator SpannedArray<T>(Agilent.Common.MemoryManager.SpannedArray<T> a) {
            return a == null ? null : new SpannedArray<T>(a);
        }

        public int Length { get { return _values.Length; } }
        public int Count { get { return _values.Count; } }
        public T this[int index] { get { return _values[index]; } set { _values[index] = value; } }
        public T[] Array { get { return _values.Array; } }
        public void Resize(int length) { _values.Resize(length); }
        public void Clear() { _values.Clear(); }
        public T[] ToArray() { return _values.ToArray(); }
        public void Dispose() { }
        public IEnumerator<T> GetEnumerator() { return _values.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return _values.GetEnumerator(); }
    }
}
