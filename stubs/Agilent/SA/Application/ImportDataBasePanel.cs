// Stand-in for the host's Import Data panel: a panel with keys of its own, a one-of-N group of data
// kinds (with the amplitude correction key), and Open, which a derived panel handles.
using System;
using System.Collections;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;

namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public class ImportDataBasePanel : SoftPanel {
        protected readonly OneOfNButtonCollection m_oneOfNList = new OneOfNButtonCollection();
        protected OneOfNSelectionBranchButton m_ampcorSelectBranchBtn = new OneOfNSelectionBranchButton();
        protected ImmediateActionButton m_open = new ImmediateActionButton();
        protected SoftKey m_selectedButton;
        protected string m_selectedButtonText;
        protected Agilent.SA.Types.DataFileType m_dataFileType;
        protected ISaveRecallService m_saveRecallService = InstrumentServiceProvider.GetService<ISaveRecallService>();

        public ImportDataBasePanel(IDataDictionary data) : base(data) {
            m_ampcorSelectBranchBtn.LabelText1 = "Amplitude Correction";
            m_open.LabelText1 = "Open...";
            m_selectedButton = m_ampcorSelectBranchBtn;
            m_oneOfNList.Add(m_ampcorSelectBranchBtn);
            Controls.Add(m_ampcorSelectBranchBtn);
            Controls.Add(m_open);
            m_open.Click += (s, e) => OnClickOpen(s, e);
        }

        /// <summary>The Open key.</summary>
        public ImmediateActionButton OpenButton { get { return m_open; } }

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

        /// <summary>Open: imports the chosen data.</summary>
        protected virtual void OnClickOpen(object sender, EventArgs e) {
        }
    }
}
