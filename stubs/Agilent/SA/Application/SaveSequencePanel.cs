// Stand-in for the host's Save Sequence panel: the sequence file panel whose Save As... exports the chosen sequences.
namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public class SaveSequencePanel : SequenceFilePanel {
        public SaveSequencePanel() : base("Save Sequence", "Save As...") {
        }

        protected override void TransferSequence() {
            m_saveRecallService.ExportSequenceToFile(true, false);
        }
    }
}
