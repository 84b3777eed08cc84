// Stand-in for the host's combined WLAN transmit power results: output power and peak PSD of each of 12 bursts,
// their average and maximum, each a value item with a fail flag beside it.
namespace Agilent.SA.Graph {
    [System.ComponentModel.DesignerCategory("")]
    public class CWlanTxPowerResultMetrics : ItemMetricsDisplay {
        public CWlanTxPowerResultMetrics() {
            ValueOut1 = Item("Output Power 1", "dBm");
            FailIndOut1 = Fail();
            ValuePeak1 = Item("Peak PSD 1", "dBm/MHz");
            FailIndPeak1 = Fail();
            ValueOut2 = Item("Output Power 2", "dBm");
            FailIndOut2 = Fail();
            ValuePeak2 = Item("Peak PSD 2", "dBm/MHz");
            FailIndPeak2 = Fail();
            ValueOut3 = Item("Output Power 3", "dBm");
            FailIndOut3 = Fail();
            ValuePeak3 = Item("Peak PSD 3", "dBm/MHz");
            FailIndPeak3 = Fail();
            ValueOut4 = Item("Output Power 4", "dBm");
            FailIndOut4 = Fail();
            ValuePeak4 = Item("Peak PSD 4", "dBm/MHz");
            FailIndPeak4 = Fail();
            ValueOut5 = Item("Output Power 5", "dBm");
            FailIndOut5 = Fail();
            ValuePeak5 = Item("Peak PSD 5", "dBm/MHz");
            FailIndPeak5 = Fail();
            ValueOut6 = Item("Output Power 6", "dBm");
            FailIndOut6 = Fail();
            ValuePeak6 = Item("Peak PSD 6", "dBm/MHz");
            FailIndPeak6 = Fail();
            ValueOut7 = Item("Output Power 7", "dBm");
            FailIndOut7 = Fail();
            ValuePeak7 = Item("Peak PSD 7", "dBm/MHz");
            FailIndPeak7 = Fail();
            ValueOut8 = Item("Output Power 8", "dBm");
            FailIndOut8 = Fail();
            ValuePeak8 = Item("Peak PSD 8", "dBm/MHz");
            FailIndPeak8 = Fail();
            ValueOut9 = Item("Output Power 9", "dBm");
            FailIndOut9 = Fail();
            ValuePeak9 = Item("Peak PSD 9", "dBm/MHz");
            FailIndPeak9 = Fail();
            ValueOut10 = Item("Output Power 10", "dBm");
            FailIndOut10 = Fail();
            ValuePeak10 = Item("Peak PSD 10", "dBm/MHz");
            FailIndPeak10 = Fail();
            ValueOut11 = Item("Output Power 11", "dBm");
            FailIndOut11 = Fail();
            ValuePeak11 = Item("Peak PSD 11", "dBm/MHz");
            FailIndPeak11 = Fail();
            ValueOut12 = Item("Output Power 12", "dBm");
            FailIndOut12 = Fail();
            ValuePeak12 = Item("Peak PSD 12", "dBm/MHz");
            FailIndPeak12 = Fail();
            ValueAvgOut = Item("Average Output Power", "dBm");
            FailIndAvgOut = Fail();
            ValueAvgPeak = Item("Average Peak PSD", "dBm/MHz");
            FailIndAvgPeak = Fail();
            ValueMaxOut = Item("Maximum Output Power", "dBm");
            FailIndMaxOut = Fail();
            ValueMaxPeak = Item("Maximum Peak PSD", "dBm/MHz");
            FailIndMaxPeak = Fail();
        }

        public TextDisplay ValueOut1 { get; private set; }
        public TextDisplay ValuePeak1 { get; private set; }
        public TextDisplay ValueOut2 { get; private set; }
        public TextDisplay ValuePeak2 { get; private set; }
        public TextDisplay ValueOut3 { get; private set; }
        public TextDisplay ValuePeak3 { get; private set; }
        public TextDisplay ValueOut4 { get; private set; }
        public TextDisplay ValuePeak4 { get; private set; }
        public TextDisplay ValueOut5 { get; private set; }
        public TextDisplay ValuePeak5 { get; private set; }
        public TextDisplay ValueOut6 { get; private set; }
        public TextDisplay ValuePeak6 { get; private set; }
        public TextDisplay ValueOut7 { get; private set; }
        public TextDisplay ValuePeak7 { get; private set; }
        public TextDisplay ValueOut8 { get; private set; }
        public TextDisplay ValuePeak8 { get; private set; }
        public TextDisplay ValueOut9 { get; private set; }
        public TextDisplay ValuePeak9 { get; private set; }
        public TextDisplay ValueOut10 { get; private set; }
        public TextDisplay ValuePeak10 { get; private set; }
        public TextDisplay ValueOut11 { get; private set; }
        public TextDisplay ValuePeak11 { get; private set; }
        public TextDisplay ValueOut12 { get; private set; }
        public TextDisplay ValuePeak12 { get; private set; }
        public TextDisplay ValueAvgOut { get; private set; }
        public TextDisplay ValueAvgPeak { get; private set; }
        public TextDisplay ValueMaxOut { get; private set; }
        public TextDisplay ValueMaxPeak { get; private set; }
        public SimpleTextDisplay FailIndOut1 { get; private set; }
        public SimpleTextDisplay FailIndPeak1 { get; private set; }
        public SimpleTextDisplay FailIndOut2 { get; private set; }
        public SimpleTextDisplay FailIndPeak2 { get; private set; }
        public SimpleTextDisplay FailIndOut3 { get; private set; }
        public SimpleTextDisplay FailIndPeak3 { get; private set; }
        public SimpleTextDisplay FailIndOut4 { get; private set; }
        public SimpleTextDisplay FailIndPeak4 { get; private set; }
        public SimpleTextDisplay FailIndOut5 { get; private set; }
        public SimpleTextDisplay FailIndPeak5 { get; private set; }
        public SimpleTextDisplay FailIndOut6 { get; private set; }
        public SimpleTextDisplay FailIndPeak6 { get; private set; }
        public SimpleTextDisplay FailIndOut7 { get; private set; }
        public SimpleTextDisplay FailIndPeak7 { get; private set; }
        public SimpleTextDisplay FailIndOut8 { get; private set; }
        public SimpleTextDisplay FailIndPeak8 { get; private set; }
        public SimpleTextDisplay FailIndOut9 { get; private set; }
        public SimpleTextDisplay FailIndPeak9 { get; private set; }
        public SimpleTextDisplay FailIndOut10 { get; private set; }
        public SimpleTextDisplay FailIndPeak10 { get; private set; }
        public SimpleTextDisplay FailIndOut11 { get; private set; }
        public SimpleTextDisplay FailIndPeak11 { get; private set; }
        public SimpleTextDisplay FailIndOut12 { get; private set; }
        public SimpleTextDisplay FailIndPeak12 { get; private set; }
        public SimpleTextDisplay FailIndAvgOut { get; private set; }
        public SimpleTextDisplay FailIndAvgPeak { get; private set; }
        public SimpleTextDisplay FailIndMaxOut { get; private set; }
        public SimpleTextDisplay FailIndMaxPeak { get; private set; }
    }
}
