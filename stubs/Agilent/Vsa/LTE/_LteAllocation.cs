// Stand-in for the VSA LTE library's allocation: its slot, resource blocks, modulation and power boost.
namespace Agilent.Vsa.LTE {
    public class _LteAllocation : LteObject {
        private int _rbStart, _rbEnd = 9;

        public bool IsPUSCH { get; set; }
        public bool IsPUCCH { get; set; }
        public int Slot { get; set; }
        public int RBStart { get { return _rbStart; } set { _rbStart = value; Changed("RBStart"); } }
        public int RBEnd { get { return _rbEnd; } set { _rbEnd = value; Changed("RBEnd"); } }
        public LteModFmt ModType { get; set; }
        public double PowerBoost { get; set; }
    }
}
