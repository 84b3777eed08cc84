// Stand-in for the host's EDGE EVM polar view metrics: EVM, magnitude and phase errors, frequency error, offsets, modulation and TSC.
using System.Windows.Forms;

namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class ConstellationMetricsEdgeEvm : ItemMetricsDisplay {
        public ConstellationMetricsEdgeEvm() {
            ValueEvmRmsAvg = Item("EVM RMS", "%");
            ValueEvmRmsMax = Item("EVM RMS max", "%");
            ValueEvmPeakAvg = Item("EVM Peak", "%");
            ValueEvmPeakMax = Item("EVM Peak max", "%");
            ValuePeakEvmSymbolLocation = Item("Peak EVM", "");
            Value95PercentEvm = Item("95th pct EVM", "%");
            ValueMagError = Item("Mag Error", "%");
            ValuePhaseErrRmsAvg = Item("Phase Error RMS", "deg");
            ValuePhaseErrRmsMax = Item("Phase Error RMS max", "deg");
            ValuePhaseErrPeakAvg = Item("Phase Error Peak", "deg");
            ValuePhaseErrPeakMax = Item("Phase Error Peak max", "deg");
            ValuePeakPhaseErrSymbolLocation = Item("Peak Phase Error", "");
            ValueFreqError = Item("Freq Error", "Hz");
            ValueIqOriginOffset = Item("IQ Origin Offset", "dB");
            ValueAmplitudeDroop = Item("Amplitude Droop", "dB");
            ValueModScheme = Item("Modulation", "");
            ValueTsc = Item("TSC", "");
            ValueT0Offset = Item("T0 Offset", "");
            ValueAmPmOffset = Item("AM/PM Offset", "");
            FailIndEvmRms = Fail();
            FailIndEvmPeak = Fail();
            FailIndEvm95Tile = Fail();
            FailIndFreqErr = Fail();
            FailIndIqOffset = Fail();
            FailIndPhaseErrRms = Fail();
            FailIndPhaseErrPeak = Fail();
        }

        public TextDisplay ValueEvmRmsAvg { get; private set; }
        public TextDisplay ValueEvmRmsMax { get; private set; }
        public TextDisplay ValueEvmPeakAvg { get; private set; }
        public TextDisplay ValueEvmPeakMax { get; private set; }
        public TextDisplay ValuePeakEvmSymbolLocation { get; private set; }
        public TextDisplay Value95PercentEvm { get; private set; }
        public TextDisplay ValueMagError { get; private set; }
        public TextDisplay ValuePhaseErrRmsAvg { get; private set; }
        public TextDisplay ValuePhaseErrRmsMax { get; private set; }
        public TextDisplay ValuePhaseErrPeakAvg { get; private set; }
        public TextDisplay ValuePhaseErrPeakMax { get; private set; }
        public TextDisplay ValuePeakPhaseErrSymbolLocation { get; private set; }
        public TextDisplay ValueFreqError { get; private set; }
        public TextDisplay ValueIqOriginOffset { get; private set; }
        public TextDisplay ValueAmplitudeDroop { get; private set; }
        public TextDisplay ValueModScheme { get; private set; }
        public TextDisplay ValueTsc { get; private set; }
        public TextDisplay ValueT0Offset { get; private set; }
        public TextDisplay ValueAmPmOffset { get; private set; }
        public SimpleTextDisplay FailIndEvmRms { get; private set; }
        public SimpleTextDisplay FailIndEvmPeak { get; private set; }
        public SimpleTextDisplay FailIndEvm95Tile { get; private set; }
        public SimpleTextDisplay FailIndFreqErr { get; private set; }
        public SimpleTextDisplay FailIndIqOffset { get; private set; }
        public SimpleTextDisplay FailIndPhaseErrRms { get; private set; }
        public SimpleTextDisplay FailIndPhaseErrPeak { get; private set; }
    }
}
