/*
 * Soft-key panel with six register buttons and a display-in-trace toggle. The six buttons form a
 * one-of-N group bound to the import register number parameter, and pressing any of them returns
 * to the previous panel. While the panel is the active or previous context, it listens to the
 * current VSA measurement's data registers and restyles the buttons. Empty registers show the
 * saved empty text, and filled ones are highlighted with their measure date and time. The listener
 * is removed when the context goes inactive.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Agilent.SA.Vsa;

using Keysight.SA.Data;
using Agilent.SA.Types;

using Agilent.SA.Measurements.VSA;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.Commands;

namespace Agilent.SA.UI.VSA.SoftPanels
{
	[DesignerCategory("")]
	public class ImportRegPanel : SoftPanel {
		ApplicationView _appDisp;
		string _emptyStr;
		OneOfNButtonCollection _btnList;

		private System.ComponentModel.IContainer components = null;

		public ImportRegPanel(ApplicationView appDisp) {
			InitializeComponent();

			_appDisp = appDisp;
			// Captured before any register refresh overwrites the text, so that empty registers
			// can restore the designer value.
			_emptyStr = btnData1.SupplementalText;		// save scpi empty value 		
			// Setup the list
			_btnList = new OneOfNButtonCollection();
			_btnList.Add(btnData1);
			_btnList.Add(btnData2);
			_btnList.Add(btnData3);
			_btnList.Add(btnData4);
			_btnList.Add(btnData5);
			_btnList.Add(btnData6);
			// Values 1 to 6 follow the order the buttons were added, so list position i in
			// OnRegisterChange is both btnData(i+1) and register i.
			_btnList.SetOrder(new ValueType[] {1,2,3,4,5,6});
			_btnList.SelectedIntParam = _appDisp.DataDictionary[NameStringApp.ImportRegNum] as IIntParameter;

			this.OneOfNButtonList = _btnList;
			EventHandler handler =  new System.EventHandler(btnData_Click);
			foreach( OneOfNSelectionButton b in _btnList) {
				b.Click += handler;
			}

			btnDispTrc.SelectedBooleanParameter = _appDisp.DataDictionary[NameStringApp.DispInTrace] as IBooleanParameter;

			ActiveContext +=new EventHandler(OnActiveContext);
			ActivePreviousContext +=new EventHandler(OnActiveContext);

			InActiveContext += new EventHandler(OnInActiveContext);
			InActivePreviousContext += new EventHandler(OnInActiveContext);
		}

		void OnActiveContext(object sender, EventArgs e) {
			var meas = _appDisp.Application.CurrentMeasurement as IVsaMeasurementBase;
			if (meas == null) {
				return;
			}
			DataRegisters reg = meas.DataRegisters;
			reg.OnChange += new DataRegisters.ChangedHandler(OnRegisterChange);
			// Passing -1 refreshes every button so the panel matches the registers as soon as it
			// becomes active.
			OnRegisterChange(-1);
		}

		void OnInActiveContext(object sender, EventArgs e) {
			var meas = _appDisp.Application.CurrentMeasurement as IVsaMeasurementBase;
			if (meas == null) {
				return;
			}
			DataRegisters reg = meas.DataRegisters;
			// A new delegate compares equal to the one added earlier because it has the same
			// target and method, so this unsubscribes it.
			reg.OnChange -= new DataRegisters.ChangedHandler(OnRegisterChange);
		}

		void OnRegisterChange(int index0) {
			var meas = _appDisp.Application.CurrentMeasurement as IVsaMeasurementBase;
			if (meas == null) {
				return;
			}
			DataRegisters reg = meas.DataRegisters;

			// A negative index means all buttons; for example, index0 = 2 gives start 2 and end 3,
			// which updates only btnData3.
			int start = index0 < 0 ? 0 : index0;
			int end = index0 < 0 ? _btnList.Count : index0 + 1;
			for (int i = start; i < end; ++i) {
				OneOfNSelectionButton btn = _btnList[i] as OneOfNSelectionButton;
				if (reg[i].IsEmpty) {
					btn.ButtonStyle = ImmediateActionStyle.Normal;
					btn.SupplementalText = _emptyStr;
				} else {
					btn.ButtonStyle = ImmediateActionStyle.Highlight;
					DateTime time = reg[i].MeasureTime;
					btn.SupplementalText = "Last: " + time.ToShortDateString();
					btn.SupplementalText2 = time.ToShortTimeString();
				}
			}
		}

		void btnData_Click(object sender, EventArgs e) {
			// Each register button uses this handler, so choosing any register leaves this panel.
			_appDisp.PanelBase.Previous();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (!(components == null))) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportRegPanel));
			this.btnData1 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.btnData2 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.btnData3 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.btnData4 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.btnData5 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.btnData6 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
			this.btnDispTrc = new Agilent.SA.AppCommon.BinaryRotaryButton();
			this.SuspendLayout();
			// 
			// btnData1
			// 
			this.btnData1.BoolEnabled = false;
			this.btnData1.BoolValue = false;
			this.btnData1.BranchContextInfo = null;
			this.btnData1.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			this.btnData1.DataEnabled = false;
			this.btnData1.DataText = "DataText";
			this.btnData1.EnumEnabled = false;
			this.btnData1.EnumValue = null;
			this.btnData1.HelpContext = 30196;
			this.btnData1.Hint = "";
			resources.ApplyResources(this.btnData1, "btnData1");
			this.btnData1.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this.btnData1.Name = "btnData1";
			this.btnData1.SelectedBooleanParameter = null;
			this.btnData1.SelectedDataParameter = null;
			this.btnData1.SelectedEnumParameter = null;
			this.btnData1.SelectedKeyState = false;
			this.btnData1.SelectedStringParameter = null;
			this.btnData1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.btnData1.UserEnabled = false;
			// 
			// btnData2
			// 
			this.btnData2.BoolEnabled = false;
			this.btnData2.BoolValue = false;
			this.btnData2.BranchContextInfo = null;
			this.btnData2.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			this.btnData2.DataEnabled = false;
			this.btnData2.DataText = "DataText";
			this.btnData2.EnumEnabled = false;
			this.btnData2.EnumValue = null;
			this.btnData2.HelpContext = 30197;
			this.btnData2.Hint = "";
			resources.ApplyResources(this.btnData2, "btnData2");
			this.btnData2.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this.btnData2.Name = "btnData2";
			this.btnData2.Position = Agilent.SA.AppCommon.SoftKeyPosition.SoftKeyPosition_Button2;
			this.btnData2.SelectedBooleanParameter = null;
			this.btnData2.SelectedDataParameter = null;
			this.btnData2.SelectedEnumParameter = null;
			this.btnData2.SelectedKeyState = false;
			this.btnData2.SelectedStringParameter = null;
			this.btnData2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.btnData2.UserEnabled = false;
			// 
			// btnData3
			// 
			this.btnData3.BoolEnabled = false;
			this.btnData3.BoolValue = false;
			this.btnData3.BranchContextInfo = null;
			this.btnData3.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			this.btnData3.DataEnabled = false;
			this.btnData3.DataText = "DataText";
			this.btnData3.EnumEnabled = false;
			this.btnData3.EnumValue = null;
			this.btnData3.HelpContext = 30198;
			this.btnData3.Hint = "";
			resources.ApplyResources(this.btnData3, "btnData3");
			this.btnData3.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this.btnData3.Name = "btnData3";
			this.btnData3.Position = Agilent.SA.AppCommon.SoftKeyPosition.SoftKeyPosition_Button3;
			this.btnData3.SelectedBooleanParameter = null;
			this.btnData3.SelectedDataParameter = null;
			this.btnData3.SelectedEnumParameter = null;
			this.btnData3.SelectedKeyState = false;
			this.btnData3.SelectedStringParameter = null;
			this.btnData3.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.btnData3.UserEnabled = false;
			// 
			// btnData4
			// 
			this.btnData4.BoolEnabled = false;
			this.btnData4.BoolValue = false;
			this.btnData4.BranchContextInfo = null;
			this.btnData4.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			this.btnData4.DataEnabled = false;
			this.btnData4.DataText = "DataText";
			this.btnData4.EnumEnabled = false;
			this.btnData4.EnumValue = null;
			this.btnData4.HelpContext = 30199;
			this.btnData4.Hint = "";
			resources.ApplyResources(this.btnData4, "btnData4");
			this.btnData4.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this.btnData4.Name = "btnData4";
			this.btnData4.Position = Agilent.SA.AppCommon.SoftKeyPosition.SoftKeyPosition_Button4;
			this.btnData4.SelectedBooleanParameter = null;
			this.btnData4.SelectedDataParameter = null;
			this.btnData4.SelectedEnumParameter = null;
			this.btnData4.SelectedKeyState = false;
			this.btnData4.SelectedStringParameter = null;
			this.btnData4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.btnData4.UserEnabled = false;
			// 
			// btnData5
			// 
			this.btnData5.BoolEnabled = false;
			this.btnData5.BoolValue = false;
			this.btnData5.BranchContextInfo = null;
			this.btnData5.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			this.btnData5.DataEnabled = false;
			this.btnData5.DataText = "DataText";
			this.btnData5.EnumEnabled = false;
			this.btnData5.EnumValue = null;
			this.btnData5.HelpContext = 30200;
			this.btnData5.Hint = "";
			resources.ApplyResources(this.btnData5, "btnData5");
			this.btnData5.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this.btnData5.Name = "btnData5";
			this.btnData5.Position = Agilent.SA.AppCommon.SoftKeyPosition.SoftKeyPosition_Button5;
			this.btnData5.SelectedBooleanParameter = null;
			this.btnData5.SelectedDataParameter = null;
			this.btnData5.SelectedEnumParameter = null;
			this.btnData5.SelectedKeyState = false;
			this.btnData5.SelectedStringParameter = null;
			this.btnData5.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.btnData5.UserEnabled = false;
			// 
			// btnData6
			// 
			this.btnData6.BoolEnabled = false;
			this.btnData6.BoolValue = false;
			this.btnData6.BranchContextInfo = null;
			this.btnData6.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			this.btnData6.DataEnabled = false;
			this.btnData6.DataText = "DataText";
			this.btnData6.EnumEnabled = false;
			this.btnData6.EnumValue = null;
			this.btnData6.HelpContext = 30201;
			this.btnData6.Hint = "";
			resources.ApplyResources(this.btnData6, "btnData6");
			this.btnData6.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this.btnData6.Name = "btnData6";
			this.btnData6.Position = Agilent.SA.AppCommon.SoftKeyPosition.SoftKeyPosition_Button6;
			this.btnData6.SelectedBooleanParameter = null;
			this.btnData6.SelectedDataParameter = null;
			this.btnData6.SelectedEnumParameter = null;
			this.btnData6.SelectedKeyState = false;
			this.btnData6.SelectedStringParameter = null;
			this.btnData6.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.btnData6.UserEnabled = false;
			// 
			// btnDispTrc
			// 
			resources.ApplyResources(this.btnDispTrc, "btnDispTrc");
			this.btnDispTrc.BoolEnabled = false;
			this.btnDispTrc.BoolValue = false;
			this.btnDispTrc.BranchContextInfo = null;
			this.btnDispTrc.ButtonStyle = Agilent.SA.AppCommon.BinaryRotaryFunctionStyle.Normal;
			this.btnDispTrc.DataEnabled = false;
			this.btnDispTrc.DataText = "DataText";
			this.btnDispTrc.EnumEnabled = false;
			this.btnDispTrc.EnumValue = null;
			this.btnDispTrc.HelpContext = 30202;
			this.btnDispTrc.Hint = "";
			this.btnDispTrc.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Available;
			this.btnDispTrc.Name = "btnDispTrc";
			this.btnDispTrc.Position = Agilent.SA.AppCommon.SoftKeyPosition.SoftKeyPosition_Button7;
			this.btnDispTrc.RotaryNElements = null;
			this.btnDispTrc.SelectedBooleanParameter = null;
			this.btnDispTrc.SelectedDataParameter = null;
			this.btnDispTrc.SelectedEnumParameter = null;
			this.btnDispTrc.SelectedKeyState = false;
			this.btnDispTrc.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
			this.btnDispTrc.UserEnabled = false;
			this.btnDispTrc.UseVisualStyleBackColor = true;
			// 
			// ImportRegPanel
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnDispTrc);
			this.Controls.Add(this.btnData6);
			this.Controls.Add(this.btnData5);
			this.Controls.Add(this.btnData4);
			this.Controls.Add(this.btnData3);
			this.Controls.Add(this.btnData2);
			this.Controls.Add(this.btnData1);
			this.Name = "ImportRegPanel";
			this.ResumeLayout(false);
			this.HelpContext = 30195;
		}


		private OneOfNSelectionButton btnData1;
		private OneOfNSelectionButton btnData2;
		private OneOfNSelectionButton btnData3;
		private OneOfNSelectionButton btnData4;
		private OneOfNSelectionButton btnData5;
		private OneOfNSelectionButton btnData6;
		private BinaryRotaryButton btnDispTrc;
		#endregion
	}
}
