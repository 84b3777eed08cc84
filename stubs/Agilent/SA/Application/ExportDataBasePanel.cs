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
        protected readonly OneOfNButtonCollection m_oneOfNList = new OneOfNButtonCollection();
        protected OneOfNSelectionBranchButton m_ampcorSelectBranchBtn = new OneOfNSelectionBranchButton();
        protected ImmediateActionButton m_saveAs = new ImmediateActionButton();
        protected SoftKey m_selectedButton;
        protected string m_selectedButtonText;
        protected Agilent.SA.Types.DataFileType m_dataFileType;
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
            m_saveAs.Click += (s, e) => OnClickSaveAs(s, e);
        }

        /// <summary>The label of the chosen data kind, as the panel shows it.</summary>
        public virtual string SelectedButtonText {
            get { return m_selectedButtonText; }
            set { m_selectedButtonText = value; }
        }

        /// <summary>Makes the key the chosen one of the group: it is lit, the others are not.</summary>
        protected void UpdateSelection(SoftKey key) {
            m_selectedButton = key;
            UpdateButtonState();
        }

        /// <summary>Lights the chosen key of the group and no other.</summary>
        protected void UpdateButtonState() {
            foreach (object o in m_oneOfNList) {
                SoftKey k = o as SoftKey;
                if (k != null) k.KeyState = k == m_selectedButton ? SoftKeyStates.On : SoftKeyStates.Off;
            }
        }

        /// <summary>The amplitude correction the correction key's menu chose: the number its supplemental text ends with (1 when none).</summary>
        protected int GetInputCorrectionId() {
            string t = m_ampcorSelectBranchBtn.SupplementalText ?? "";
            int i = t.Length;
            while (i > 0 && char.IsDigit(t[i - 1])) i--;
            return i < t.Length ? int.Parse(t.Substring(i), System.Globalization.CultureInfo.InvariantCulture) : 1;
        }

        /// <summary>Save As: exports the chosen data.</summary>
        protected virtual void OnClickSaveAs(object sender, EventArgs e) {
        }
    }
}
