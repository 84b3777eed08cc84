// Stand-in for the host's Export Data panel: a panel with keys of its own, a one-of-N group of data
// kinds (with the amplitude correction key), and Save As, which a derived panel handles.
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;

namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public class ExportDataBasePanel : SoftPanel {
        protected readonly ArrayList m_oneOfNList = new ArrayList();
        protected OneOfNSelectionBranchButton m_ampcorSelectBranchBtn = new OneOfNSelectionBranchButton();
        protected ImmediateActionButton m_saveAs = new ImmediateActionButton();
        /// <summary>The input corrections key, hidden unless a derived panel shows it.</summary>
        public OneOfNSelectionButton InputCorrectionButton { get; } = new OneOfNSelectionButton { LabelText1 = "Input Corrections", Visible = false };
        protected SoftKey m_selectedButton;
        protected string m_selectedButtonText;
        protected DataFileType m_dataFileType;
        protected int m_measResHelpContext;
        /// <summary>Help contexts of the measurement results key, by the measurement's SCPI name.</summary>
        protected System.Collections.Generic.Dictionary<string, int> _measResultKeyHelpContextDic = new System.Collections.Generic.Dictionary<string, int>();
        protected ISaveRecallService m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

        public ExportDataBasePanel(IDataDictionary data) : base(data) {
            m_ampcorSelectBranchBtn.LabelText1 = "Amplitude Correction";
            m_saveAs.LabelText1 = "Save As...";
            m_selectedButton = m_ampcorSelectBranchBtn;
            m_oneOfNList.Add(m_ampcorSelectBranchBtn);
            Controls.Add(m_ampcorSelectBranchBtn);
            Controls.Add(m_saveAs);
            Controls.Add(InputCorrectionButton);
            m_saveAs.Click += (s, e) => OnClickSaveAs(s, e);
        }

        /// <summary>Save As: exports the chosen data.</summary>
        protected virtual void OnClickSaveAs(object sender, EventArgs e) {
        }
    }
}
