// Stand-in for what the host's Save Sequence and Recall Sequence panels share: a panel with keys of its own, a one-of-N group
// of sequence kinds (the source sequence; a derived panel adds its own keys after it) and the key that saves or opens the
// chosen sequences (a derived panel handles it).
using System;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;

namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public abstract class SequenceFilePanel : SoftPanel {
        private readonly OneOfNSelectionButton _sourceSequence = new OneOfNSelectionButton();
        private readonly ImmediateActionButton _open = new ImmediateActionButton();
        protected readonly ArrayList m_oneOfNList = new ArrayList();
        protected SoftKey m_selectedButton;
        protected DataFileType m_dataFileType;
        protected ISaveRecallService m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

        protected SequenceFilePanel(string title, string fileKeyLabel) {
            Title = title;
            _sourceSequence.LabelText1 = "Source";
            _sourceSequence.LabelText2 = "Sequence";
            _open.LabelText1 = fileKeyLabel;
            m_oneOfNList.Add(_sourceSequence);
            m_selectedButton = _sourceSequence;
            _sourceSequence.Click += (s, e) => m_selectedButton = _sourceSequence;
            _open.Click += (s, e) => {
                UpdateButtonState();
                OnClickOpen(s, e);
            };
            Controls.Add(_sourceSequence);
            Controls.Add(_open);
        }

        /// <summary>Marks the selected key of the one-of-N group as the selected one, the others not.</summary>
        protected void UpdateButtonState() {
            foreach (object key in m_oneOfNList) {
                SoftKey softKey = key as SoftKey;
                if (softKey != null) softKey.SelectedKeyState = softKey == m_selectedButton;
            }
        }

        /// <summary>Saves or opens the sequence of the first key (the first flag, as the derived panels pass it).</summary>
        protected abstract void TransferSequence();

        /// <summary>Save As / Open: transfers the chosen sequence, and goes back to the panel before.</summary>
        protected virtual void OnClickOpen(object sender, EventArgs e) {
            if (m_saveRecallService != null) TransferSequence();
            SoftPanelContainer container = ParentControl as SoftPanelContainer;
            if (container != null) container.Previous();
        }
    }
}
