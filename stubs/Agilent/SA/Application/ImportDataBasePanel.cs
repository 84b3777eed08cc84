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
        protected OneOfNButtonCollection m_oneOfNList = new OneOfNButtonCollection();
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

        /// <summary>The text of the chosen data kind, which the file panels show.</summary>
        public virtual string SelectedButtonText { get { return m_selectedButtonText; } set { m_selectedButtonText = value; } }

        /// <summary>Works out the chosen data kind's text and file type; a derived panel does it for its keys.</summary>
        protected virtual void UpdateSelectedButtonText() { }

        /// <summary>The amplitude correction chosen (the system's AmpcorSelected; 9 is the MPA adapter's correction) and the MPA adapter's correction chosen.</summary>
        protected Keysight.SA.Data.IIntParameter _corrRecall = InstrumentServiceProvider.GetService<ISystemDataService>()["AmpcorSelected"] as Keysight.SA.Data.IIntParameter;
        protected Keysight.SA.Data.IIntParameter _mpaCorrRecall = InstrumentServiceProvider.GetService<ISystemDataService>()["MPAdapterAmpcorRecallSelection"] as Keysight.SA.Data.IIntParameter;

        /// <summary>The kind of correction chosen: the MPA adapter's (slot 9) or an amplitude correction.</summary>
        protected DataContainerType GetInputCorrectionType() {
            return _corrRecall.Value == 9 ? DataContainerType.MPAmplitudeCorrection : DataContainerType.AmplitudeCorrection;
        }

        /// <summary>The number of the correction chosen, of its kind.</summary>
        protected int GetInputCorrectionId() {
            return _corrRecall.Value == 9 ? _mpaCorrRecall.Value : _corrRecall.Value;
        }

        /// <summary>The Open key.</summary>
        public ImmediateActionButton OpenButton { get { return m_open; } }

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
    }
}
