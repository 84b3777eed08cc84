// Stand-in for the VSA LTE library's allocation list: its allocations by slot (20 slots a frame).
namespace Agilent.Vsa.LTE {
    public class _LteAllocations : LteList<_LteAllocation> {
        public const int Slots = 20;

        public bool IsPUSCH { get; set; }
        public bool IsPUCCH { get; set; }

        /// <summary>
        /// The nearest slot that no allocation holds, searched from the selected allocation's slot
        /// upwards and/or downwards; -1 when there is none.
        /// </summary>
        public int NextUnusedSlot(bool up, bool down) {
            int from = Count > 0 && SelectedIndex >= 0 && SelectedIndex < Count ? Item(SelectedIndex).Slot : 0;
            for (int step = Count > 0 ? 1 : 0; step < Slots; step++) {
                if (up && from + step < Slots && !Used(from + step)) return from + step;
                if (down && from - step >= 0 && !Used(from - step)) return from - step;
            }
            return -1;
        }

        private bool Used(int slot) {
            for (int i = 0; i < Count; i++)
                if (Item(i).Slot == slot) return true;
            return false;
        }
    }
}
