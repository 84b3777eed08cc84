// Stand-in for the host's key position of a soft key info: the slot on its panel page, given as a number or as a SoftKeyPosition (Key1 is the first slot).
using System;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Application {
    public struct SoftKeyInfoPosition {
        private readonly int _slot;
        private readonly SoftKeyPosition? _named;

        private SoftKeyInfoPosition(int slot) { _slot = slot; _named = null; }
        private SoftKeyInfoPosition(int slot, SoftKeyPosition named) { _slot = slot; _named = named; }

        public static implicit operator int(SoftKeyInfoPosition p) { return p._slot; }
        public static implicit operator SoftKeyInfoPosition(int slot) { return new SoftKeyInfoPosition(slot); }

        /// <summary>The slot a named position stands for: the number its name ends with, counted from 1; -1 (placed by order) for a name without one.</summary>
        public static implicit operator SoftKeyInfoPosition(SoftKeyPosition position) {
            string name = position.ToString();
            int end = name.Length;
            while (end > 0 && char.IsDigit(name[end - 1])) end--;
            int n;
            return new SoftKeyInfoPosition(end < name.Length && int.TryParse(name.Substring(end), out n) ? n - 1 : -1, position);
        }

        /// <summary>The named position it was given as; a numbered slot reads as the member of that number.</summary>
        public static implicit operator SoftKeyPosition(SoftKeyInfoPosition p) {
            return p._named ?? (SoftKeyPosition)p._slot;
        }

        public override string ToString() { return _slot.ToString(); }
    }
}
