// Stand-in for the host's signal list annotation of the EMI graphs: the signals of the signal list
// (frequency and level each), which of them are shown on the trace and which one is selected; the
// graph that holds it draws a mark at each shown signal.
namespace Agilent.SA.Graph {
    public class SignalListAnnotation {
        /// <summary>The most signals a list holds.</summary>
        public const int MaxSignals = 1000;

        public int NumSignals { get; set; }
        /// <summary>The selected signal, from 0; -1 for none.</summary>
        public int SelectedSignal { get; set; } = -1;
        public PointD[] Signals { get; } = new PointD[MaxSignals];
        public bool[] ShowAnnot { get; } = new bool[MaxSignals];
    }
}
