// Stand-in for the host's Export Data panel: a panel with keys of its own, a one-of-N group of data
// kinds (with the amplitude correction key), and Save As, which a derived panel handles.
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;

namespace Agilent.SA.Application {
    [System.ComponentModel.DesignerCategory("")]
    public class ExportDataBasePanel : SoftPanel {
        protected OneOfNButtonCollection m_oneOfNList = new OneOfNButtonCollection();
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

        /// <summary>Makes the key the data kind chosen, and shows it selected.</summary>
        protected void UpdateSelection(SoftKey button) {
            m_selectedButton = button;
            UpdateButtonState();
        }

        /// <summary>Save As: exports the chosen data.</summary>
        protected virtual void OnClickSaveAs(object sender, EventArgs e) {
        }

        /// <summary>The text of the chosen data kind, which the file panels show.</summary>
        public virtual string SelectedButtonText { get { return m_selectedButtonText; } set { m_selectedButtonText = value; } }

        /// <summary>The amplitude correction chosen (the system's AmpcorSelected; 9 is the MPA adapter's correction) and the MPA adapter's correction chosen.</summary>
        protected Keysight.SA.Data.IIntParameter _corrSave = InstrumentServiceProvider.GetService<ISystemDataService>()["AmpcorSelected"] as Keysight.SA.Data.IIntParameter;
        protected Keysight.SA.Data.IIntParameter _mpaCorrSave = InstrumentServiceProvider.GetService<ISystemDataService>()["MPAdapterAmpcorSaveSelection"] as Keysight.SA.Data.IIntParameter;

        /// <summary>The kind of correction chosen: the MPA adapter's (slot 9) or an amplitude correction.</summary>
        protected DataContainerType GetInputCorrectionType() {
            return _corrSave.Value == 9 ? DataContainerType.MPAmplitudeCorrection : DataContainerType.AmplitudeCorrection;
        }

        /// <summary>The number of the correction chosen, of its kind.</summary>
        protected int GetInputCorrectionId() {
            return _corrSave.Value == 9 ? _mpaCorrSave.Value : _corrSave.Value;
        }

        /// <summary>Lights the chosen data kind's key and darkens the others of the group.</summary>
        protected void UpdateButtonState() {
            foreach (object o in m_oneOfNList) {
                SoftKey key = o as SoftKey;
                if (key == null) continue;
                key.SelectedKeyState = key == m_selectedButton;
                key.KeyState = key.SelectedKeyState ? SoftKeyStates.Selected : SoftKeyStates.Unselected;
            }
        }
    }
}
