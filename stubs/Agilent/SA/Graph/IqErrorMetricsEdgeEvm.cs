// Stand-in for the host's EDGE EVM I/Q error view metrics: EVM, magnitude and phase errors, frequency error and offsets.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class IqErrorMetricsEdgeEvm : ItemMetricsDisplay {
        public IqErrorMetricsEdgeEvm() {
            ValueEvmRmsAvg = Item("EVM RMS", "%");
            ValueEvmRmsMax = Item("EVM RMS max", "%");
            ValueEvmPeakAvg = Item("EVM Peak", "%");
            ValueEvmPeakMax = Item("EVM Peak max", "%");
            ValuePeakEvmSymbolLocation = Item("Peak EVM", "");
            Value95PercentEvm = Item("95th pct EVM", "%");
            ValueMagError = Item("Mag Error", "%");
            ValuePhaseError = Item("Phase Error", "deg");
            ValueFreqError = Item("Freq Error", "Hz");
            ValueIqOriginOffset = Item("IQ Origin Offset", "dB");
            ValueAmplitudeDroop = Item("Amplitude Droop", "dB");
            ValueT0Offset = Item("T0 Offset", "");
            ValueAmPmOffset = Item("AM/PM Offset", "");
            FailIndEvmRms = Fail();
            FailIndEvmPeak = Fail();
            FailIndEvm95Tile = Fail();
            FailIndFreqErr = Fail();
            FailIndIqOffset = Fail();
        }

        public TextDisplay ValueEvmRmsAvg { get; private set; }
        public TextDisplay ValueEvmRmsMax { get; private set; }
        public TextDisplay ValueEvmPeakAvg { get; private set; }
        public TextDisplay ValueEvmPeakMax { get; private set; }
        public TextDisplay ValuePeakEvmSymbolLocation { get; private set; }
        public TextDisplay Value95PercentEvm { get; private set; }
        public TextDisplay ValueMagError { get; private set; }
        public TextDisplay ValuePhaseError { get; private set; }
        public TextDisplay ValueFreqError { get; private set; }
        public TextDisplay ValueIqOriginOffset { get; private set; }
        public TextDisplay ValueAmplitudeDroop { get; private set; }
        public TextDisplay ValueT0Offset { get; private set; }
        public TextDisplay ValueAmPmOffset { get; private set; }
        public SimpleTextDisplay FailIndEvmRms { get; private set; }
        public SimpleTextDisplay FailIndEvmPeak { get; private set; }
        public SimpleTextDisplay FailIndEvm95Tile { get; private set; }
        public SimpleTextDisplay FailIndFreqErr { get; private set; }
        public SimpleTextDisplay FailIndIqOffset { get; private set; }
    }
}
