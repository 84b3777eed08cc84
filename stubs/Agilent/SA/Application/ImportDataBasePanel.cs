// Stand-in for the host's Import Data panel: a panel with keys of its own, a one-of-N group of data
// kinds (with the amplitude correction key), and Open, which a derived panel handles.
using System;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;

namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public class ImportDataBasePanel : SoftPanel {
        protected readonly ArrayList m_oneOfNList = new ArrayList();
        protected OneOfNSelectionBranchButton m_ampcorSelectBranchBtn = new OneOfNSelectionBranchButton();
        protected ImmediateActionButton m_open = new ImmediateActionButton();
        /// <summary>The input corrections key, hidden unless a derived panel shows it.</summary>
        public OneOfNSelectionButton InputCorrectionButton { get; } = new OneOfNSelectionButton { LabelText1 = "Input Corrections", Visible = false };
        protected SoftKey m_selectedButton;
        protected string m_selectedButtonText;
        protected DataFileType m_dataFileType;
        protected ISaveRecallService m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

        public ImportDataBasePanel(IDataDictionary data) : base(data) {
            m_ampcorSelectBranchBtn.LabelText1 = "Amplitude Correction";
            m_open.LabelText1 = "Open...";
            m_selectedButton = m_ampcorSelectBranchBtn;
            m_oneOfNList.Add(m_ampcorSelectBranchBtn);
            Controls.Add(m_ampcorSelectBranchBtn);
            Controls.Add(m_open);
            Controls.Add(InputCorrectionButton);
            m_open.Click += (s, e) => OnClickOpen(s, e);
        }

        /// <summary>Open: imports the chosen data.</summary>
        protected virtual void OnClickOpen(object sender, EventArgs e) {
        }
    }
}
