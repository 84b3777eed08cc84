/*
 * Recall Sequence soft panel that adds two one-of-N keys, "Analyzer Sequence" and "Source and
 * Analyzer Sequence", on keys 2 and 3. Each key's click handler clears the selection state of
 * every other key in the shared m_oneOfNList, records itself as the selected button and sets the
 * list-sequence file type. Open reads the selection states at fixed list indices 0 to 2 and turns
 * them into two flags for the import call. It then returns the container to the previous panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Keysight.SA.Data;
using Keysight.SA.Parameters;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Services.Data;
using Agilent.SA.SaveRecall;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.ExecutionControl;
using Agilent.SA.Feature;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
	/// <summary>
	/// Class for recall sequence soft panel created with the soft key selection of RecallSequence.
	/// </summary>
	[DesignerCategory("")]
	public class FlexCapRecallSequencePanel: RecallSequencePanel
	{

		#region static
		private const string ANALYZER_SEQUENCES = "Analyzer Sequence";
		#endregion

		#region member data
		private OneOfNSelectionButton m_recallAnalyzerSeq;
		private OneOfNSelectionButton m_recallAnalyzerAndSourceSeq;
		private Container components;
		#endregion

		#region construction
		public FlexCapRecallSequencePanel()
		{
			InitializeComponent();

			// The keys are appended after any entries the base already placed in m_oneOfNList, so
			// the indices read in OnClickOpen depend on this order.
			m_oneOfNList.Add(m_recallAnalyzerSeq);
			m_oneOfNList.Add(m_recallAnalyzerAndSourceSeq);
			m_recallAnalyzerSeq.HelpContext = 3632;
			m_recallAnalyzerAndSourceSeq.HelpContext = 3633;
			base.HelpContext = 3630;

		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit dispose, not during
			// finalization.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates both buttons, sets their labels, help contexts and key positions, wires their
		/// Click handlers and adds them to Controls; the constructor must call this before it uses
		/// the fields.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_recallAnalyzerSeq = new OneOfNSelectionButton();
			this.m_recallAnalyzerAndSourceSeq = new OneOfNSelectionButton();

			// m_recallAnalyzerSeq
			this.m_recallAnalyzerSeq.BoolEnabled = false;
			this.m_recallAnalyzerSeq.BoolValue = false;
			this.m_recallAnalyzerSeq.BranchContextInfo = null;
			this.m_recallAnalyzerSeq.ButtonStyle = ImmediateActionStyle.HalfHeight;
			this.m_recallAnalyzerSeq.DataEnabled = false;
			this.m_recallAnalyzerSeq.DataText = "DataText";
			this.m_recallAnalyzerSeq.EnumEnabled = false;
			this.m_recallAnalyzerSeq.EnumValue = null;
			this.m_recallAnalyzerSeq.HelpContext = 3632;
			this.m_recallAnalyzerSeq.Hint = "";
			this.m_recallAnalyzerSeq.KeyState = SoftKeyStates.Normal;
			this.m_recallAnalyzerSeq.LabelText1 = "Analyzer";
			this.m_recallAnalyzerSeq.LabelText2 = "Sequence";
			this.m_recallAnalyzerSeq.Name = "m_recallAnalyzerSeq";
			this.m_recallAnalyzerSeq.SelectedBooleanParameter = null;
			this.m_recallAnalyzerSeq.SelectedDataParameter = null;
			this.m_recallAnalyzerSeq.SelectedEnumParameter = null;
			this.m_recallAnalyzerSeq.SelectedKeyState = false;
			this.m_recallAnalyzerSeq.SelectedStringParameter = null;
			this.m_recallAnalyzerSeq.Text = "ImmActBtnRecallAnalyzerSequence";
			this.m_recallAnalyzerSeq.TextAlignment = ContentAlignment.MiddleRight;
			this.m_recallAnalyzerSeq.UserEnabled = false;
			this.m_recallAnalyzerSeq.Visible = true;
			this.m_recallAnalyzerSeq.Position = SoftKeyPosition.Key2;
			this.m_recallAnalyzerSeq.Click += new System.EventHandler(this.OnClickAnalyzerSequence);

			// m_recallAnalyzerAndSourceSeq
			this.m_recallAnalyzerAndSourceSeq.BoolEnabled = false;
			this.m_recallAnalyzerAndSourceSeq.BoolValue = false;
			this.m_recallAnalyzerAndSourceSeq.BranchContextInfo = null;
			this.m_recallAnalyzerAndSourceSeq.ButtonStyle = ImmediateActionStyle.ThreeLine;
			this.m_recallAnalyzerAndSourceSeq.DataEnabled = false;
			this.m_recallAnalyzerAndSourceSeq.DataText = "DataText";
			this.m_recallAnalyzerAndSourceSeq.EnumEnabled = false;
			this.m_recallAnalyzerAndSourceSeq.EnumValue = null;
			this.m_recallAnalyzerAndSourceSeq.HelpContext = 3633;
			this.m_recallAnalyzerAndSourceSeq.Hint = "";
			this.m_recallAnalyzerAndSourceSeq.KeyState = SoftKeyStates.Normal;
			this.m_recallAnalyzerAndSourceSeq.LabelText1 = "Source and";
			this.m_recallAnalyzerAndSourceSeq.LabelText2 = "Analyzer";
			this.m_recallAnalyzerAndSourceSeq.LabelText3 = "Sequence";
			this.m_recallAnalyzerAndSourceSeq.Name = "m_recallAnalyzerAndSourceSeq";
			this.m_recallAnalyzerAndSourceSeq.SelectedBooleanParameter = null;
			this.m_recallAnalyzerAndSourceSeq.SelectedDataParameter = null;
			this.m_recallAnalyzerAndSourceSeq.SelectedEnumParameter = null;
			this.m_recallAnalyzerAndSourceSeq.SelectedKeyState = false;
			this.m_recallAnalyzerAndSourceSeq.SelectedStringParameter = null;
			this.m_recallAnalyzerAndSourceSeq.Text = "ImmActBtnRecallAnalyzerAndSourceSequence";
			this.m_recallAnalyzerAndSourceSeq.TextAlignment = ContentAlignment.MiddleRight;
			this.m_recallAnalyzerAndSourceSeq.UserEnabled = false;
			this.m_recallAnalyzerAndSourceSeq.Visible = true;
			this.m_recallAnalyzerAndSourceSeq.Position = SoftKeyPosition.Key3;
			this.m_recallAnalyzerAndSourceSeq.Click += new System.EventHandler(this.OnClickAnalyzerAndSourceSequence);

			// RecallSequencePanel
			this.Controls.Add(this.m_recallAnalyzerSeq);
			this.Controls.Add(this.m_recallAnalyzerAndSourceSeq);
			this.Name = "RecallSequencePanel";
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region methods

		protected override void OnClickOpen(object sender, EventArgs e)
		{
			// If in help mode, we don't want to actually open the file.  We need to leave the file dialog up
			// so that it can be captured for help in Presentation.Application.
			if (AppHelpProvider.State)
				return;

			// The import result is stored here but does not affect the navigation that follows.
			bool bRet = false;
			if (m_saveRecallService != null)
			{
				bool bAnalyzerSequence = false;
				bool bSourceSequence = false;

				// The keys are picked by list position, not by field, so what each index holds
				// depends on the order set in the base class and the constructor.
				SoftKey sk_recallAnalyzerSequence = m_oneOfNList[1] as SoftKey;
				SoftKey sk_recallSourceSequence = m_oneOfNList[0] as SoftKey;
				SoftKey sk_recallSourceAndAnalyzerSequence = m_oneOfNList[2] as SoftKey;

				// Worked case: if only the key at index 2 is selected, both conditions hold and
				// both flags are passed as true; if only index 0 is selected, only
				// bAnalyzerSequence is true.
				if (sk_recallSourceSequence.SelectedKeyState || sk_recallSourceAndAnalyzerSequence.SelectedKeyState)
				{
					bAnalyzerSequence = true;
				}

				if (sk_recallAnalyzerSequence.SelectedKeyState || sk_recallSourceAndAnalyzerSequence.SelectedKeyState)
				{
					bSourceSequence = true;
				}
				bRet = m_saveRecallService.ImportSequenceFromFile(bAnalyzerSequence, bSourceSequence);
			}
			// The panel steps back whether or not the import ran, including when there is no
			// save/recall service.
			SoftPanelContainer panelCont = ParentControl as SoftPanelContainer;
			if (panelCont != null)
			{
				panelCont.Previous();
			}
		}

        /// <summary>
        /// The handler clears only the other keys; it does not set this key's own SelectedKeyState.
        /// </summary>
        private void OnClickAnalyzerSequence(object sender, EventArgs e)
		{
			for (int i = 0; i < m_oneOfNList.Count; i++)
			{
				SoftKey b = m_oneOfNList[i] as SoftKey;
				if (b != null && !b.Equals(m_recallAnalyzerSeq))
				{
					b.SelectedKeyState = false;
					b.KeyState = SoftKeyStates.Normal;
				}
			}
			m_selectedButton = m_recallAnalyzerSeq;
			m_dataFileType = DataFileType.ListSequenceFile;
		}

        /// <summary>
        /// Both sequence keys set the same ListSequenceFile type, so the choice between them is
        /// recorded only through m_selectedButton and the key states.
        /// </summary>
        private void OnClickAnalyzerAndSourceSequence(object sender, EventArgs e)
		{
			for (int i = 0; i < m_oneOfNList.Count; i++)
			{
				SoftKey b = m_oneOfNList[i] as SoftKey;
				if (b != null && !b.Equals(m_recallAnalyzerAndSourceSeq))
				{
					b.SelectedKeyState = false;
					b.KeyState = SoftKeyStates.Normal;
				}
			}
			m_selectedButton = m_recallAnalyzerAndSourceSeq;
			m_dataFileType = DataFileType.ListSequenceFile;
		}

		#endregion
	}
}
