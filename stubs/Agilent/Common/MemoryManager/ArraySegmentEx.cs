// Stand-in for the host's ArraySegmentEx<T>: a window (offset, count) on a block of values that a measurement fills.
using System;

namespace Agilent.Common.MemoryManager {
    public class ArraySegmentEx<T> {
        public ArraySegmentEx(T[] array, int offset, int count) {
            Array = array;
            Offset = offset;
            Count = count;
        }

        public T[] Array { get; private set; }
        public int Offset { get; private set; }
        public int Count { get; private set; }
    }
}
