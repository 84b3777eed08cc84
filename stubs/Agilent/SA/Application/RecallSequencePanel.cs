// Stand-in for the host's Recall Sequence panel: the sequence file panel whose Open... imports the chosen sequences.
namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public class RecallSequencePanel : SequenceFilePanel {
        public RecallSequencePanel() : base("Recall Sequence", "Open...") {
        }

        protected override void TransferSequence() {
            m_saveRecallService.ImportSequenceFromFile(true, false);
        }
    }
}
