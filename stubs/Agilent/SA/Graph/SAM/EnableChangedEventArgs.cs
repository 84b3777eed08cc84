// Stand-in for the host's summary (SAM) enable change data: the table row (1 for the first result) whose switch changed.
using System;

namespace Agilent.SA.Graph.SAM {
    public class EnableChangedEventArgs : EventArgs {
        public EnableChangedEventArgs(int rowNum) {
            RowNum = rowNum;
        }

        public int RowNum { get; private set; }
    }
}
