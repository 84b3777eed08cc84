using System;

using System.Windows.Forms;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public partial class ScanTableSetupControl : Agilent.SA.Application.Controls.ResultControl
	{
	private void InitializeComponent()
	{
		this.m_R2StepUnitLbl = new System.Windows.Forms.Label();
		this.m_R1MeasTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R2RBWUnitLbl = new System.Windows.Forms.Label();
		this.m_R1RBWUnitLbl = new System.Windows.Forms.Label();
		this.m_IntPreampLabel1 = new System.Windows.Forms.Label();
		this.m_R5ScanPointsUnitLbl = new System.Windows.Forms.Label();
		this.m_R5ScanTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R4ScanPointsUnitLbl = new System.Windows.Forms.Label();
		this.m_R4ScanTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R3ScanPointsUnitLbl = new System.Windows.Forms.Label();
		this.m_R3ScanTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R2ScanPointsUnitLbl = new System.Windows.Forms.Label();
		this.m_R2ScanTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R1ScanPointsUnitLbl = new System.Windows.Forms.Label();
		this.m_R1ScanTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R5AttenUnitLbl = new System.Windows.Forms.Label();
		this.m_R1AttenUnitLbl = new System.Windows.Forms.Label();
		this.m_R2AttenUnitLbl = new System.Windows.Forms.Label();
		this.m_R3AttenUnitLbl = new System.Windows.Forms.Label();
		this.m_R4AttenUnitLbl = new System.Windows.Forms.Label();
		this.m_R5RBWUnitLbl = new System.Windows.Forms.Label();
		this.m_R5StepUnitLbl = new System.Windows.Forms.Label();
		this.m_R5MeasTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R4MeasTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R4StepUnitLbl = new System.Windows.Forms.Label();
		this.m_R4RBWUnitLbl = new System.Windows.Forms.Label();
		this.m_R3RBWUnitLbl = new System.Windows.Forms.Label();
		this.m_R2ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R2ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R2StepAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R1StopUnitLbl = new System.Windows.Forms.Label();
		this.m_R5StopUnitLbl = new System.Windows.Forms.Label();
		this.m_R5StartUnitLbl = new System.Windows.Forms.Label();
		this.m_R2StopUnitLbl = new System.Windows.Forms.Label();
		this.m_R3StopUnitLbl = new System.Windows.Forms.Label();
		this.m_R4StopUnitLbl = new System.Windows.Forms.Label();
		this.m_StopLabel1 = new System.Windows.Forms.Label();
		this.m_R1StopTxtBox = new System.Windows.Forms.TextBox();
		this.m_AutoStepRulesLabel1 = new System.Windows.Forms.Label();
		this.m_AttenLabel1 = new System.Windows.Forms.Label();
		this.m_R1AttenTxtBox = new System.Windows.Forms.TextBox();
		this.m_R1StartUnitLbl = new System.Windows.Forms.Label();
		this.m_R1StartTxtBox = new System.Windows.Forms.TextBox();
		this.m_StartLabel1 = new System.Windows.Forms.Label();
		this.m_RBWLabel1 = new System.Windows.Forms.Label();
		this.m_R1RBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_scanTimeLbl1 = new System.Windows.Forms.Label();
		this.m_scanPointsLbl1 = new System.Windows.Forms.Label();
		this.m_measTimeLbl1 = new System.Windows.Forms.Label();
		this.m_stepSizeLbl1 = new System.Windows.Forms.Label();
		this.m_R1StepUnitLbl = new System.Windows.Forms.Label();
		this.m_R1IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R1InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_RFInputLabel1 = new System.Windows.Forms.Label();
		this.m_R1ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R1ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R1MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R1StepAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R1RBWAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R2StopTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2AttenTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2StartUnitLbl = new System.Windows.Forms.Label();
		this.m_R2StartTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2RBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2StepTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2MeasTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R2IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R2InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R2MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R2RBWAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R3StopTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3AttenTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3StartUnitLbl = new System.Windows.Forms.Label();
		this.m_R3StartTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3RBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3StepUnitLbl = new System.Windows.Forms.Label();
		this.m_R3MeasTimeUnitLbl = new System.Windows.Forms.Label();
		this.m_R3IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R3InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R3ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R3ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R3MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R3StepAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R3RBWAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R4StopTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4AttenTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4StartUnitLbl = new System.Windows.Forms.Label();
		this.m_R4StartTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4RBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R4InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R4ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R4ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R4MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R4StepAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R4RBWAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R5StopTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5AttenTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5StartTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5RBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R5InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R5ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R5ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R5MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R5StepAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_R5RBWAutoChkBox = new System.Windows.Forms.CheckBox();
		this.m_Range1ChkBox = new System.Windows.Forms.CheckBox();
		this.m_Range2ChkBox = new System.Windows.Forms.CheckBox();
		this.m_Range3ChkBox = new System.Windows.Forms.CheckBox();
		this.m_Range4ChkBox = new System.Windows.Forms.CheckBox();
		this.m_Range5ChkBox = new System.Windows.Forms.CheckBox();
		this.m_R1StepTxtBox = new System.Windows.Forms.TextBox();
		this.m_R1MeasTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2MeasTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3StepTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3MeasTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4StepTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4MeasTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5StepTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5MeasTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5ScanTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5ScanPointsTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4ScanTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4ScanPointsTxtBox = new System.Windows.Forms.TextBox();
		this.m_R1ScanPointsTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3ScanTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3ScanPointsTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2ScanTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2ScanPointsTxtBox = new System.Windows.Forms.TextBox();
		this.m_R1ScanTimeTxtBox = new System.Windows.Forms.TextBox();
		this.m_R1PPRBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2PPRBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R2LogPTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3PPRBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R3LogPTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4PPRBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R4LogPTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5PPRBWTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5LogPTxtBox = new System.Windows.Forms.TextBox();
		this.m_R5AutoRulesPanel = new System.Windows.Forms.Panel();
		this.m_R5PPRBWRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R5LogPRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R4AutoRulesPanel = new System.Windows.Forms.Panel();
		this.m_R4PPRBWRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R4LogPRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R3AutoRulesPanel = new System.Windows.Forms.Panel();
		this.m_R3PPRBWRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R3LogPRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R2AutoRulesPanel = new System.Windows.Forms.Panel();
		this.m_R2PPRBWRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R2LogPRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R1AutoRulesPanel = new System.Windows.Forms.Panel();
		this.m_R1LogPRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R1PPRBWRdBtn = new System.Windows.Forms.RadioButton();
		this.m_R1LogPTxtBox = new System.Windows.Forms.TextBox();
		this.Range1_5Group = new System.Windows.Forms.GroupBox();
		this.m_R5AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R4AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R3AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R2AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R1AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R5AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R4AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R3AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R2AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_R1AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
		this.m_AutorangeLabel1 = new System.Windows.Forms.Label();
		this.m_AutoPreampLabel1 = new System.Windows.Forms.Label();
		this.m_R5AutoRulesPanel.SuspendLayout();
		this.m_R4AutoRulesPanel.SuspendLayout();
		this.m_R3AutoRulesPanel.SuspendLayout();
		this.m_R2AutoRulesPanel.SuspendLayout();
		this.m_R1AutoRulesPanel.SuspendLayout();
		this.Range1_5Group.SuspendLayout();
		this.SuspendLayout();
		// 
		// _border
		// 
		this._border.Size = new System.Drawing.Size(848, 640);
		this._border.TabIndex = 1;
		this._border.TabStop = false;
		// 
		// m_R2StepUnitLbl
		// 
		this.m_R2StepUnitLbl.CausesValidation = false;
		this.m_R2StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2StepUnitLbl.Location = new System.Drawing.Point(339, 145);
		this.m_R2StepUnitLbl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
		this.m_R2StepUnitLbl.Name = "m_R2StepUnitLbl";
		this.m_R2StepUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R2StepUnitLbl.TabIndex = 209;
		this.m_R2StepUnitLbl.Text = "Hz";
		this.m_R2StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1MeasTimeUnitLbl
		// 
		this.m_R1MeasTimeUnitLbl.CausesValidation = false;
		this.m_R1MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1MeasTimeUnitLbl.Location = new System.Drawing.Point(187, 116);
		this.m_R1MeasTimeUnitLbl.Name = "m_R1MeasTimeUnitLbl";
		this.m_R1MeasTimeUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R1MeasTimeUnitLbl.TabIndex = 208;
		this.m_R1MeasTimeUnitLbl.Text = "s";
		this.m_R1MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R2RBWUnitLbl
		// 
		this.m_R2RBWUnitLbl.CausesValidation = false;
		this.m_R2RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2RBWUnitLbl.Location = new System.Drawing.Point(339, 90);
		this.m_R2RBWUnitLbl.Name = "m_R2RBWUnitLbl";
		this.m_R2RBWUnitLbl.Size = new System.Drawing.Size(43, 20);
		this.m_R2RBWUnitLbl.TabIndex = 207;
		this.m_R2RBWUnitLbl.Text = "Hz";
		this.m_R2RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1RBWUnitLbl
		// 
		this.m_R1RBWUnitLbl.CausesValidation = false;
		this.m_R1RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1RBWUnitLbl.Location = new System.Drawing.Point(187, 88);
		this.m_R1RBWUnitLbl.Name = "m_R1RBWUnitLbl";
		this.m_R1RBWUnitLbl.Size = new System.Drawing.Size(43, 20);
		this.m_R1RBWUnitLbl.TabIndex = 206;
		this.m_R1RBWUnitLbl.Text = "Hz";
		this.m_R1RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_IntPreampLabel1
		// 
		this.m_IntPreampLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_IntPreampLabel1.Location = new System.Drawing.Point(1, 324);
		this.m_IntPreampLabel1.Name = "m_IntPreampLabel1";
		this.m_IntPreampLabel1.Size = new System.Drawing.Size(67, 24);
		this.m_IntPreampLabel1.TabIndex = 205;
		this.m_IntPreampLabel1.Text = "Int Preamp";
		this.m_IntPreampLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R5ScanPointsUnitLbl
		// 
		this.m_R5ScanPointsUnitLbl.CausesValidation = false;
		this.m_R5ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5ScanPointsUnitLbl.Location = new System.Drawing.Point(795, 205);
		this.m_R5ScanPointsUnitLbl.Name = "m_R5ScanPointsUnitLbl";
		this.m_R5ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R5ScanPointsUnitLbl.TabIndex = 204;
		this.m_R5ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R5ScanPointsUnitLbl.Enabled = false;
		// 
		// m_R5ScanTimeUnitLbl
		// 
		this.m_R5ScanTimeUnitLbl.CausesValidation = false;
		this.m_R5ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5ScanTimeUnitLbl.Location = new System.Drawing.Point(795, 176);
		this.m_R5ScanTimeUnitLbl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
		this.m_R5ScanTimeUnitLbl.Name = "m_R5ScanTimeUnitLbl";
		this.m_R5ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R5ScanTimeUnitLbl.TabIndex = 203;
		this.m_R5ScanTimeUnitLbl.Text = "s";
		this.m_R5ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R5ScanTimeUnitLbl.Enabled = false;
		// 
		// m_R4ScanPointsUnitLbl
		// 
		this.m_R4ScanPointsUnitLbl.CausesValidation = false;
		this.m_R4ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4ScanPointsUnitLbl.Location = new System.Drawing.Point(643, 205);
		this.m_R4ScanPointsUnitLbl.Name = "m_R4ScanPointsUnitLbl";
		this.m_R4ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R4ScanPointsUnitLbl.TabIndex = 202;
		this.m_R4ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R4ScanPointsUnitLbl.Enabled = false;
		// 
		// m_R4ScanTimeUnitLbl
		// 
		this.m_R4ScanTimeUnitLbl.CausesValidation = false;
		this.m_R4ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4ScanTimeUnitLbl.Location = new System.Drawing.Point(643, 176);
		this.m_R4ScanTimeUnitLbl.Name = "m_R4ScanTimeUnitLbl";
		this.m_R4ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R4ScanTimeUnitLbl.TabIndex = 201;
		this.m_R4ScanTimeUnitLbl.Text = "s";
		this.m_R4ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R4ScanTimeUnitLbl.Enabled = false;
		// 
		// m_R3ScanPointsUnitLbl
		// 
		this.m_R3ScanPointsUnitLbl.CausesValidation = false;
		this.m_R3ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3ScanPointsUnitLbl.Location = new System.Drawing.Point(491, 205);
		this.m_R3ScanPointsUnitLbl.Name = "m_R3ScanPointsUnitLbl";
		this.m_R3ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R3ScanPointsUnitLbl.TabIndex = 200;
		this.m_R3ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R3ScanPointsUnitLbl.Enabled = false;
		// 
		// m_R3ScanTimeUnitLbl
		// 
		this.m_R3ScanTimeUnitLbl.CausesValidation = false;
		this.m_R3ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3ScanTimeUnitLbl.Location = new System.Drawing.Point(491, 176);
		this.m_R3ScanTimeUnitLbl.Name = "m_R3ScanTimeUnitLbl";
		this.m_R3ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R3ScanTimeUnitLbl.TabIndex = 199;
		this.m_R3ScanTimeUnitLbl.Text = "s";
		this.m_R3ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R3ScanTimeUnitLbl.Enabled = false;
		// 
		// m_R2ScanPointsUnitLbl
		// 
		this.m_R2ScanPointsUnitLbl.CausesValidation = false;
		this.m_R2ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2ScanPointsUnitLbl.Location = new System.Drawing.Point(339, 205);
		this.m_R2ScanPointsUnitLbl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
		this.m_R2ScanPointsUnitLbl.Name = "m_R2ScanPointsUnitLbl";
		this.m_R2ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R2ScanPointsUnitLbl.TabIndex = 198;
		this.m_R2ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R2ScanPointsUnitLbl.Enabled = false;
		// 
		// m_R2ScanTimeUnitLbl
		// 
		this.m_R2ScanTimeUnitLbl.CausesValidation = false;
		this.m_R2ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2ScanTimeUnitLbl.Location = new System.Drawing.Point(339, 176);
		this.m_R2ScanTimeUnitLbl.Name = "m_R2ScanTimeUnitLbl";
		this.m_R2ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R2ScanTimeUnitLbl.TabIndex = 197;
		this.m_R2ScanTimeUnitLbl.Text = "s";
		this.m_R2ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R2ScanTimeUnitLbl.Enabled = false;
		// 
		// m_R1ScanPointsUnitLbl
		// 
		this.m_R1ScanPointsUnitLbl.CausesValidation = false;
		this.m_R1ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1ScanPointsUnitLbl.Location = new System.Drawing.Point(187, 205);
		this.m_R1ScanPointsUnitLbl.Name = "m_R1ScanPointsUnitLbl";
		this.m_R1ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R1ScanPointsUnitLbl.TabIndex = 196;
		this.m_R1ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R1ScanPointsUnitLbl.Enabled = false;
		// 
		// m_R1ScanTimeUnitLbl
		// 
		this.m_R1ScanTimeUnitLbl.CausesValidation = false;
		this.m_R1ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1ScanTimeUnitLbl.Location = new System.Drawing.Point(187, 176);
		this.m_R1ScanTimeUnitLbl.Name = "m_R1ScanTimeUnitLbl";
		this.m_R1ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R1ScanTimeUnitLbl.TabIndex = 195;
		this.m_R1ScanTimeUnitLbl.Text = "s";
		this.m_R1ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_R1ScanTimeUnitLbl.Enabled = false;
		// 
		// m_R5AttenUnitLbl
		// 
		this.m_R5AttenUnitLbl.CausesValidation = false;
		this.m_R5AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5AttenUnitLbl.Location = new System.Drawing.Point(795, 296);
		this.m_R5AttenUnitLbl.Name = "m_R5AttenUnitLbl";
		this.m_R5AttenUnitLbl.Size = new System.Drawing.Size(28, 26);
		this.m_R5AttenUnitLbl.TabIndex = 194;
		this.m_R5AttenUnitLbl.Text = "dB";
		// 
		// m_R1AttenUnitLbl
		// 
		this.m_R1AttenUnitLbl.CausesValidation = false;
		this.m_R1AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1AttenUnitLbl.Location = new System.Drawing.Point(187, 296);
		this.m_R1AttenUnitLbl.Name = "m_R1AttenUnitLbl";
		this.m_R1AttenUnitLbl.Size = new System.Drawing.Size(28, 26);
		this.m_R1AttenUnitLbl.TabIndex = 193;
		this.m_R1AttenUnitLbl.Text = "dB";
		// 
		// m_R2AttenUnitLbl
		// 
		this.m_R2AttenUnitLbl.CausesValidation = false;
		this.m_R2AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2AttenUnitLbl.Location = new System.Drawing.Point(340, 296);
		this.m_R2AttenUnitLbl.Name = "m_R2AttenUnitLbl";
		this.m_R2AttenUnitLbl.Size = new System.Drawing.Size(28, 19);
		this.m_R2AttenUnitLbl.TabIndex = 192;
		this.m_R2AttenUnitLbl.Text = "dB";
		// 
		// m_R3AttenUnitLbl
		// 
		this.m_R3AttenUnitLbl.CausesValidation = false;
		this.m_R3AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3AttenUnitLbl.Location = new System.Drawing.Point(491, 296);
		this.m_R3AttenUnitLbl.Name = "m_R3AttenUnitLbl";
		this.m_R3AttenUnitLbl.Size = new System.Drawing.Size(28, 26);
		this.m_R3AttenUnitLbl.TabIndex = 191;
		this.m_R3AttenUnitLbl.Text = "dB";
		// 
		// m_R4AttenUnitLbl
		// 
		this.m_R4AttenUnitLbl.CausesValidation = false;
		this.m_R4AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4AttenUnitLbl.Location = new System.Drawing.Point(643, 296);
		this.m_R4AttenUnitLbl.Name = "m_R4AttenUnitLbl";
		this.m_R4AttenUnitLbl.Size = new System.Drawing.Size(28, 26);
		this.m_R4AttenUnitLbl.TabIndex = 190;
		this.m_R4AttenUnitLbl.Text = "dB";
		// 
		// m_R5RBWUnitLbl
		// 
		this.m_R5RBWUnitLbl.CausesValidation = false;
		this.m_R5RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5RBWUnitLbl.Location = new System.Drawing.Point(795, 90);
		this.m_R5RBWUnitLbl.Name = "m_R5RBWUnitLbl";
		this.m_R5RBWUnitLbl.Size = new System.Drawing.Size(33, 20);
		this.m_R5RBWUnitLbl.TabIndex = 189;
		this.m_R5RBWUnitLbl.Text = "Hz";
		this.m_R5RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R5StepUnitLbl
		// 
		this.m_R5StepUnitLbl.CausesValidation = false;
		this.m_R5StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5StepUnitLbl.Location = new System.Drawing.Point(795, 145);
		this.m_R5StepUnitLbl.Name = "m_R5StepUnitLbl";
		this.m_R5StepUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R5StepUnitLbl.TabIndex = 188;
		this.m_R5StepUnitLbl.Text = "Hz";
		this.m_R5StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R5MeasTimeUnitLbl
		// 
		this.m_R5MeasTimeUnitLbl.CausesValidation = false;
		this.m_R5MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5MeasTimeUnitLbl.Location = new System.Drawing.Point(795, 116);
		this.m_R5MeasTimeUnitLbl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
		this.m_R5MeasTimeUnitLbl.Name = "m_R5MeasTimeUnitLbl";
		this.m_R5MeasTimeUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R5MeasTimeUnitLbl.TabIndex = 187;
		this.m_R5MeasTimeUnitLbl.Text = "s";
		this.m_R5MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R4MeasTimeUnitLbl
		// 
		this.m_R4MeasTimeUnitLbl.CausesValidation = false;
		this.m_R4MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4MeasTimeUnitLbl.Location = new System.Drawing.Point(643, 116);
		this.m_R4MeasTimeUnitLbl.Name = "m_R4MeasTimeUnitLbl";
		this.m_R4MeasTimeUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R4MeasTimeUnitLbl.TabIndex = 186;
		this.m_R4MeasTimeUnitLbl.Text = "s";
		this.m_R4MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R4StepUnitLbl
		// 
		this.m_R4StepUnitLbl.CausesValidation = false;
		this.m_R4StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4StepUnitLbl.Location = new System.Drawing.Point(643, 145);
		this.m_R4StepUnitLbl.Name = "m_R4StepUnitLbl";
		this.m_R4StepUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R4StepUnitLbl.TabIndex = 185;
		this.m_R4StepUnitLbl.Text = "Hz";
		this.m_R4StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R4RBWUnitLbl
		// 
		this.m_R4RBWUnitLbl.CausesValidation = false;
		this.m_R4RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4RBWUnitLbl.Location = new System.Drawing.Point(644, 90);
		this.m_R4RBWUnitLbl.Name = "m_R4RBWUnitLbl";
		this.m_R4RBWUnitLbl.Size = new System.Drawing.Size(43, 20);
		this.m_R4RBWUnitLbl.TabIndex = 184;
		this.m_R4RBWUnitLbl.Text = "Hz";
		this.m_R4RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R3RBWUnitLbl
		// 
		this.m_R3RBWUnitLbl.CausesValidation = false;
		this.m_R3RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3RBWUnitLbl.Location = new System.Drawing.Point(491, 90);
		this.m_R3RBWUnitLbl.Name = "m_R3RBWUnitLbl";
		this.m_R3RBWUnitLbl.Size = new System.Drawing.Size(43, 20);
		this.m_R3RBWUnitLbl.TabIndex = 183;
		this.m_R3RBWUnitLbl.Text = "Hz";
		this.m_R3RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R2ScanTimeAutoChkBox
		// 
		this.m_R2ScanTimeAutoChkBox.AutoSize = true;
		this.m_R2ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R2ScanTimeAutoChkBox.Location = new System.Drawing.Point(221, 179);
		this.m_R2ScanTimeAutoChkBox.Name = "m_R2ScanTimeAutoChkBox";
		this.m_R2ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R2ScanTimeAutoChkBox.TabIndex = 25;
		this.m_R2ScanTimeAutoChkBox.Text = "(A)";
		this.m_R2ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R2ScanTimeAutoChkBox.Enabled = false;
		// 
		// m_R2ScanPointsAutoChkBox
		// 
		this.m_R2ScanPointsAutoChkBox.AutoSize = true;
		this.m_R2ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R2ScanPointsAutoChkBox.Location = new System.Drawing.Point(221, 208);
		this.m_R2ScanPointsAutoChkBox.Name = "m_R2ScanPointsAutoChkBox";
		this.m_R2ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R2ScanPointsAutoChkBox.TabIndex = 29;
		this.m_R2ScanPointsAutoChkBox.Text = "(A)";
		this.m_R2ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R2ScanPointsAutoChkBox.Enabled = false;
		// 
		// m_R2StepAutoChkBox
		// 
		this.m_R2StepAutoChkBox.AutoSize = true;
		this.m_R2StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R2StepAutoChkBox.Location = new System.Drawing.Point(221, 147);
		this.m_R2StepAutoChkBox.Name = "m_R2StepAutoChkBox";
		this.m_R2StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R2StepAutoChkBox.TabIndex = 28;
		this.m_R2StepAutoChkBox.Text = "(A)";
		this.m_R2StepAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R1StopUnitLbl
		// 
		this.m_R1StopUnitLbl.CausesValidation = false;
		this.m_R1StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1StopUnitLbl.Location = new System.Drawing.Point(187, 62);
		this.m_R1StopUnitLbl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
		this.m_R1StopUnitLbl.Name = "m_R1StopUnitLbl";
		this.m_R1StopUnitLbl.Size = new System.Drawing.Size(31, 20);
		this.m_R1StopUnitLbl.TabIndex = 182;
		this.m_R1StopUnitLbl.Text = "GHz";
		this.m_R1StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R5StopUnitLbl
		// 
		this.m_R5StopUnitLbl.CausesValidation = false;
		this.m_R5StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5StopUnitLbl.Location = new System.Drawing.Point(795, 62);
		this.m_R5StopUnitLbl.Name = "m_R5StopUnitLbl";
		this.m_R5StopUnitLbl.Size = new System.Drawing.Size(33, 20);
		this.m_R5StopUnitLbl.TabIndex = 181;
		this.m_R5StopUnitLbl.Text = "GHz";
		this.m_R5StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R5StartUnitLbl
		// 
		this.m_R5StartUnitLbl.CausesValidation = false;
		this.m_R5StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5StartUnitLbl.Location = new System.Drawing.Point(795, 36);
		this.m_R5StartUnitLbl.Name = "m_R5StartUnitLbl";
		this.m_R5StartUnitLbl.Size = new System.Drawing.Size(34, 20);
		this.m_R5StartUnitLbl.TabIndex = 180;
		this.m_R5StartUnitLbl.Text = "MHz";
		this.m_R5StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R2StopUnitLbl
		// 
		this.m_R2StopUnitLbl.CausesValidation = false;
		this.m_R2StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2StopUnitLbl.Location = new System.Drawing.Point(339, 62);
		this.m_R2StopUnitLbl.Name = "m_R2StopUnitLbl";
		this.m_R2StopUnitLbl.Size = new System.Drawing.Size(43, 20);
		this.m_R2StopUnitLbl.TabIndex = 179;
		this.m_R2StopUnitLbl.Text = "GHz";
		this.m_R2StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R3StopUnitLbl
		// 
		this.m_R3StopUnitLbl.CausesValidation = false;
		this.m_R3StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3StopUnitLbl.Location = new System.Drawing.Point(491, 62);
		this.m_R3StopUnitLbl.Name = "m_R3StopUnitLbl";
		this.m_R3StopUnitLbl.Size = new System.Drawing.Size(44, 20);
		this.m_R3StopUnitLbl.TabIndex = 178;
		this.m_R3StopUnitLbl.Text = "GHz";
		this.m_R3StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R4StopUnitLbl
		// 
		this.m_R4StopUnitLbl.CausesValidation = false;
		this.m_R4StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4StopUnitLbl.Location = new System.Drawing.Point(643, 62);
		this.m_R4StopUnitLbl.Name = "m_R4StopUnitLbl";
		this.m_R4StopUnitLbl.Size = new System.Drawing.Size(43, 20);
		this.m_R4StopUnitLbl.TabIndex = 177;
		this.m_R4StopUnitLbl.Text = "GHz";
		this.m_R4StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_StopLabel1
		// 
		this.m_StopLabel1.CausesValidation = false;
		this.m_StopLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_StopLabel1.Location = new System.Drawing.Point(1, 62);
		this.m_StopLabel1.Name = "m_StopLabel1";
		this.m_StopLabel1.Size = new System.Drawing.Size(40, 20);
		this.m_StopLabel1.Text = "Stop";
		this.m_StopLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1StopTxtBox
		// 
		this.m_R1StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1StopTxtBox.Location = new System.Drawing.Point(69, 61);
		this.m_R1StopTxtBox.Name = "m_R1StopTxtBox";
		this.m_R1StopTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R1StopTxtBox.TabIndex = 2;
		this.m_R1StopTxtBox.Text = "3.000000000";
		// 
		// m_AutoStepRulesLabel1
		// 
		this.m_AutoStepRulesLabel1.BackColor = System.Drawing.Color.Transparent;
		this.m_AutoStepRulesLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_AutoStepRulesLabel1.Location = new System.Drawing.Point(1, 237);
		this.m_AutoStepRulesLabel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
		this.m_AutoStepRulesLabel1.Name = "m_AutoStepRulesLabel1";
		this.m_AutoStepRulesLabel1.Size = new System.Drawing.Size(61, 40);
		this.m_AutoStepRulesLabel1.TabIndex = 16;
		this.m_AutoStepRulesLabel1.Text = "Auto Rules";
		this.m_AutoStepRulesLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_AttenLabel1
		// 
		this.m_AttenLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_AttenLabel1.Location = new System.Drawing.Point(1, 291);
		this.m_AttenLabel1.Name = "m_AttenLabel1";
		this.m_AttenLabel1.Size = new System.Drawing.Size(41, 26);
		this.m_AttenLabel1.TabIndex = 16;
		this.m_AttenLabel1.Text = "Atten";
		this.m_AttenLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1AttenTxtBox
		// 
		this.m_R1AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1AttenTxtBox.Location = new System.Drawing.Point(69, 296);
		this.m_R1AttenTxtBox.Name = "m_R1AttenTxtBox";
		this.m_R1AttenTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R1AttenTxtBox.TabIndex = 14;
		this.m_R1AttenTxtBox.Text = "0.00";
		// 
		// m_R1StartUnitLbl
		// 
		this.m_R1StartUnitLbl.CausesValidation = false;
		this.m_R1StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1StartUnitLbl.Location = new System.Drawing.Point(187, 36);
		this.m_R1StartUnitLbl.Name = "m_R1StartUnitLbl";
		this.m_R1StartUnitLbl.Size = new System.Drawing.Size(42, 20);
		this.m_R1StartUnitLbl.TabIndex = 176;
		this.m_R1StartUnitLbl.Text = "MHz";
		this.m_R1StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1StartTxtBox
		// 
		this.m_R1StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1StartTxtBox.Location = new System.Drawing.Point(69, 36);
		this.m_R1StartTxtBox.Name = "m_R1StartTxtBox";
		this.m_R1StartTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R1StartTxtBox.TabIndex = 1;
		this.m_R1StartTxtBox.Text = "10.000000";
		// 
		// m_StartLabel1
		// 
		this.m_StartLabel1.CausesValidation = false;
		this.m_StartLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_StartLabel1.Location = new System.Drawing.Point(1, 36);
		this.m_StartLabel1.Name = "m_StartLabel1";
		this.m_StartLabel1.Size = new System.Drawing.Size(40, 20);
		this.m_StartLabel1.TabIndex = 38;
		this.m_StartLabel1.Text = "Start";
		this.m_StartLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_RBWLabel1
		// 
		this.m_RBWLabel1.CausesValidation = false;
		this.m_RBWLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_RBWLabel1.Location = new System.Drawing.Point(1, 88);
		this.m_RBWLabel1.Name = "m_RBWLabel1";
		this.m_RBWLabel1.Size = new System.Drawing.Size(41, 20);
		this.m_RBWLabel1.TabIndex = 39;
		this.m_RBWLabel1.Text = "RBW";
		this.m_RBWLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1RBWTxtBox
		// 
		this.m_R1RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1RBWTxtBox.Location = new System.Drawing.Point(108, 88);
		this.m_R1RBWTxtBox.Name = "m_R1RBWTxtBox";
		this.m_R1RBWTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R1RBWTxtBox.TabIndex = 4;
		this.m_R1RBWTxtBox.Text = "120";
		// 
		// m_scanTimeLbl1
		// 
		this.m_scanTimeLbl1.CausesValidation = false;
		this.m_scanTimeLbl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_scanTimeLbl1.Location = new System.Drawing.Point(1, 176);
		this.m_scanTimeLbl1.Name = "m_scanTimeLbl1";
		this.m_scanTimeLbl1.Size = new System.Drawing.Size(76, 21);
		this.m_scanTimeLbl1.TabIndex = 175;
		this.m_scanTimeLbl1.Text = "Scan Time";
		this.m_scanTimeLbl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_scanTimeLbl1.Enabled = false;
		// 
		// m_scanPointsLbl1
		// 
		this.m_scanPointsLbl1.CausesValidation = false;
		this.m_scanPointsLbl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_scanPointsLbl1.Location = new System.Drawing.Point(1, 202);
		this.m_scanPointsLbl1.Name = "m_scanPointsLbl1";
		this.m_scanPointsLbl1.Size = new System.Drawing.Size(61, 27);
		this.m_scanPointsLbl1.TabIndex = 210;
		this.m_scanPointsLbl1.Text = "Scan Pts";
		this.m_scanPointsLbl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.m_scanPointsLbl1.Enabled = false;
		// 
		// m_measTimeLbl1
		// 
		this.m_measTimeLbl1.CausesValidation = false;
		this.m_measTimeLbl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_measTimeLbl1.Location = new System.Drawing.Point(1, 116);
		this.m_measTimeLbl1.Name = "m_measTimeLbl1";
		this.m_measTimeLbl1.Size = new System.Drawing.Size(69, 23);
		this.m_measTimeLbl1.TabIndex = 211;
		this.m_measTimeLbl1.Text = "Dwell Time";
		this.m_measTimeLbl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_stepSizeLbl1
		// 
		this.m_stepSizeLbl1.CausesValidation = false;
		this.m_stepSizeLbl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_stepSizeLbl1.Location = new System.Drawing.Point(1, 142);
		this.m_stepSizeLbl1.Name = "m_stepSizeLbl1";
		this.m_stepSizeLbl1.Size = new System.Drawing.Size(63, 21);
		this.m_stepSizeLbl1.TabIndex = 213;
		this.m_stepSizeLbl1.Text = "Step Size";
		this.m_stepSizeLbl1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1StepUnitLbl
		// 
		this.m_R1StepUnitLbl.CausesValidation = false;
		this.m_R1StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1StepUnitLbl.Location = new System.Drawing.Point(187, 145);
		this.m_R1StepUnitLbl.Name = "m_R1StepUnitLbl";
		this.m_R1StepUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R1StepUnitLbl.TabIndex = 174;
		this.m_R1StepUnitLbl.Text = "Hz";
		this.m_R1StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1IntpreampComboBox
		// 
		this.m_R1IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R1IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1IntpreampComboBox.Location = new System.Drawing.Point(69, 326);
		this.m_R1IntpreampComboBox.Name = "m_R1IntpreampComboBox";
		this.m_R1IntpreampComboBox.Parameter = null;
		this.m_R1IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R1IntpreampComboBox.TabIndex = 15;
		// 
		// m_R1InputComboBox
		// 
		this.m_R1InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R1InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1InputComboBox.Location = new System.Drawing.Point(69, 416);
		this.m_R1InputComboBox.Name = "m_R1InputComboBox";
		this.m_R1InputComboBox.Parameter = null;
		this.m_R1InputComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R1InputComboBox.TabIndex = 18;
		// 
		// m_RFInputLabel1
		// 
		this.m_RFInputLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_RFInputLabel1.Location = new System.Drawing.Point(1, 418);
		this.m_RFInputLabel1.Name = "m_RFInputLabel1";
		this.m_RFInputLabel1.Size = new System.Drawing.Size(61, 23);
		this.m_RFInputLabel1.TabIndex = 61;
		this.m_RFInputLabel1.Text = "RF Input";
		this.m_RFInputLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R1ScanTimeAutoChkBox
		// 
		this.m_R1ScanTimeAutoChkBox.AutoSize = true;
		this.m_R1ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R1ScanTimeAutoChkBox.Location = new System.Drawing.Point(69, 179);
		this.m_R1ScanTimeAutoChkBox.Name = "m_R1ScanTimeAutoChkBox";
		this.m_R1ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R1ScanTimeAutoChkBox.TabIndex = 6;
		this.m_R1ScanTimeAutoChkBox.Text = "(A)";
		this.m_R1ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R1ScanTimeAutoChkBox.Enabled = false;
		// 
		// m_R1ScanPointsAutoChkBox
		// 
		this.m_R1ScanPointsAutoChkBox.AutoSize = true;
		this.m_R1ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R1ScanPointsAutoChkBox.Location = new System.Drawing.Point(69, 208);
		this.m_R1ScanPointsAutoChkBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
		this.m_R1ScanPointsAutoChkBox.Name = "m_R1ScanPointsAutoChkBox";
		this.m_R1ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R1ScanPointsAutoChkBox.TabIndex = 10;
		this.m_R1ScanPointsAutoChkBox.Text = "(A)";
		this.m_R1ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R1ScanPointsAutoChkBox.Enabled = false;
		// 
		// m_R1MeasTimeAutoChkBox
		// 
		this.m_R1MeasTimeAutoChkBox.AutoSize = true;
		this.m_R1MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R1MeasTimeAutoChkBox.Location = new System.Drawing.Point(69, 119);
		this.m_R1MeasTimeAutoChkBox.Name = "m_R1MeasTimeAutoChkBox";
		this.m_R1MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R1MeasTimeAutoChkBox.TabIndex = 5;
		this.m_R1MeasTimeAutoChkBox.Text = "(A)";
		this.m_R1MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R1StepAutoChkBox
		// 
		this.m_R1StepAutoChkBox.AutoSize = true;
		this.m_R1StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R1StepAutoChkBox.Location = new System.Drawing.Point(69, 147);
		this.m_R1StepAutoChkBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
		this.m_R1StepAutoChkBox.Name = "m_R1StepAutoChkBox";
		this.m_R1StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R1StepAutoChkBox.TabIndex = 9;
		this.m_R1StepAutoChkBox.Text = "(A)";
		this.m_R1StepAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R1RBWAutoChkBox
		// 
		this.m_R1RBWAutoChkBox.AutoSize = true;
		this.m_R1RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R1RBWAutoChkBox.Location = new System.Drawing.Point(69, 91);
		this.m_R1RBWAutoChkBox.Name = "m_R1RBWAutoChkBox";
		this.m_R1RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R1RBWAutoChkBox.TabIndex = 3;
		this.m_R1RBWAutoChkBox.Text = "(A)";
		this.m_R1RBWAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R2StopTxtBox
		// 
		this.m_R2StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2StopTxtBox.Location = new System.Drawing.Point(221, 61);
		this.m_R2StopTxtBox.Name = "m_R2StopTxtBox";
		this.m_R2StopTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R2StopTxtBox.TabIndex = 21;
		this.m_R2StopTxtBox.Text = "3.000000000";
		// 
		// m_R2AttenTxtBox
		// 
		this.m_R2AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2AttenTxtBox.Location = new System.Drawing.Point(221, 296);
		this.m_R2AttenTxtBox.Name = "m_R2AttenTxtBox";
		this.m_R2AttenTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R2AttenTxtBox.TabIndex = 33;
		this.m_R2AttenTxtBox.Text = "0.00";
		// 
		// m_R2StartUnitLbl
		// 
		this.m_R2StartUnitLbl.CausesValidation = false;
		this.m_R2StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2StartUnitLbl.Location = new System.Drawing.Point(339, 36);
		this.m_R2StartUnitLbl.Name = "m_R2StartUnitLbl";
		this.m_R2StartUnitLbl.Size = new System.Drawing.Size(45, 20);
		this.m_R2StartUnitLbl.TabIndex = 173;
		this.m_R2StartUnitLbl.Text = "MHz";
		this.m_R2StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R2StartTxtBox
		// 
		this.m_R2StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2StartTxtBox.Location = new System.Drawing.Point(221, 36);
		this.m_R2StartTxtBox.Name = "m_R2StartTxtBox";
		this.m_R2StartTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R2StartTxtBox.TabIndex = 20;
		this.m_R2StartTxtBox.Text = "10.000000";
		// 
		// m_R2RBWTxtBox
		// 
		this.m_R2RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2RBWTxtBox.Location = new System.Drawing.Point(260, 88);
		this.m_R2RBWTxtBox.Name = "m_R2RBWTxtBox";
		this.m_R2RBWTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R2RBWTxtBox.TabIndex = 23;
		this.m_R2RBWTxtBox.Text = "120";
		// 
		// m_R2StepTxtBox
		// 
		this.m_R2StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2StepTxtBox.Location = new System.Drawing.Point(260, 144);
		this.m_R2StepTxtBox.Name = "m_R2StepTxtBox";
		this.m_R2StepTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R2StepTxtBox.TabIndex = 30;
		this.m_R2StepTxtBox.Text = "3.0000000";
		// 
		// m_R2MeasTimeUnitLbl
		// 
		this.m_R2MeasTimeUnitLbl.CausesValidation = false;
		this.m_R2MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2MeasTimeUnitLbl.Location = new System.Drawing.Point(339, 116);
		this.m_R2MeasTimeUnitLbl.Name = "m_R2MeasTimeUnitLbl";
		this.m_R2MeasTimeUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R2MeasTimeUnitLbl.TabIndex = 172;
		this.m_R2MeasTimeUnitLbl.Text = "s";
		this.m_R2MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R2IntpreampComboBox
		// 
		this.m_R2IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R2IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2IntpreampComboBox.Location = new System.Drawing.Point(221, 326);
		this.m_R2IntpreampComboBox.Name = "m_R2IntpreampComboBox";
		this.m_R2IntpreampComboBox.Parameter = null;
		this.m_R2IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R2IntpreampComboBox.TabIndex = 34;
		// 
		// m_R2InputComboBox
		// 
		this.m_R2InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R2InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2InputComboBox.Location = new System.Drawing.Point(221, 416);
		this.m_R2InputComboBox.Name = "m_R2InputComboBox";
		this.m_R2InputComboBox.Parameter = null;
		this.m_R2InputComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R2InputComboBox.TabIndex = 37;
		// 
		// m_R2MeasTimeAutoChkBox
		// 
		this.m_R2MeasTimeAutoChkBox.AutoSize = true;
		this.m_R2MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R2MeasTimeAutoChkBox.Location = new System.Drawing.Point(221, 119);
		this.m_R2MeasTimeAutoChkBox.Name = "m_R2MeasTimeAutoChkBox";
		this.m_R2MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R2MeasTimeAutoChkBox.TabIndex = 24;
		this.m_R2MeasTimeAutoChkBox.Text = "(A)";
		this.m_R2MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R2RBWAutoChkBox
		// 
		this.m_R2RBWAutoChkBox.AutoSize = true;
		this.m_R2RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R2RBWAutoChkBox.Location = new System.Drawing.Point(221, 91);
		this.m_R2RBWAutoChkBox.Name = "m_R2RBWAutoChkBox";
		this.m_R2RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R2RBWAutoChkBox.TabIndex = 22;
		this.m_R2RBWAutoChkBox.Text = "(A)";
		this.m_R2RBWAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R3StopTxtBox
		// 
		this.m_R3StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3StopTxtBox.Location = new System.Drawing.Point(373, 61);
		this.m_R3StopTxtBox.Name = "m_R3StopTxtBox";
		this.m_R3StopTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R3StopTxtBox.TabIndex = 40;
		this.m_R3StopTxtBox.Text = "3.000000000";
		// 
		// m_R3AttenTxtBox
		// 
		this.m_R3AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3AttenTxtBox.Location = new System.Drawing.Point(373, 296);
		this.m_R3AttenTxtBox.Name = "m_R3AttenTxtBox";
		this.m_R3AttenTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R3AttenTxtBox.TabIndex = 52;
		this.m_R3AttenTxtBox.Text = "0.00";
		// 
		// m_R3StartUnitLbl
		// 
		this.m_R3StartUnitLbl.CausesValidation = false;
		this.m_R3StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3StartUnitLbl.Location = new System.Drawing.Point(491, 36);
		this.m_R3StartUnitLbl.Name = "m_R3StartUnitLbl";
		this.m_R3StartUnitLbl.Size = new System.Drawing.Size(45, 20);
		this.m_R3StartUnitLbl.TabIndex = 171;
		this.m_R3StartUnitLbl.Text = "MHz";
		this.m_R3StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R3StartTxtBox
		// 
		this.m_R3StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3StartTxtBox.Location = new System.Drawing.Point(373, 36);
		this.m_R3StartTxtBox.Name = "m_R3StartTxtBox";
		this.m_R3StartTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R3StartTxtBox.TabIndex = 39;
		this.m_R3StartTxtBox.Text = "10.000000";
		// 
		// m_R3RBWTxtBox
		// 
		this.m_R3RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3RBWTxtBox.Location = new System.Drawing.Point(412, 88);
		this.m_R3RBWTxtBox.Name = "m_R3RBWTxtBox";
		this.m_R3RBWTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R3RBWTxtBox.TabIndex = 42;
		this.m_R3RBWTxtBox.Text = "120";
		// 
		// m_R3StepUnitLbl
		// 
		this.m_R3StepUnitLbl.CausesValidation = false;
		this.m_R3StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3StepUnitLbl.Location = new System.Drawing.Point(491, 145);
		this.m_R3StepUnitLbl.Name = "m_R3StepUnitLbl";
		this.m_R3StepUnitLbl.Size = new System.Drawing.Size(30, 20);
		this.m_R3StepUnitLbl.TabIndex = 170;
		this.m_R3StepUnitLbl.Text = "Hz";
		this.m_R3StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R3MeasTimeUnitLbl
		// 
		this.m_R3MeasTimeUnitLbl.CausesValidation = false;
		this.m_R3MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3MeasTimeUnitLbl.Location = new System.Drawing.Point(491, 116);
		this.m_R3MeasTimeUnitLbl.Name = "m_R3MeasTimeUnitLbl";
		this.m_R3MeasTimeUnitLbl.Size = new System.Drawing.Size(30, 26);
		this.m_R3MeasTimeUnitLbl.TabIndex = 169;
		this.m_R3MeasTimeUnitLbl.Text = "s";
		this.m_R3MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R3IntpreampComboBox
		// 
		this.m_R3IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R3IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3IntpreampComboBox.Location = new System.Drawing.Point(373, 326);
		this.m_R3IntpreampComboBox.Name = "m_R3IntpreampComboBox";
		this.m_R3IntpreampComboBox.Parameter = null;
		this.m_R3IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R3IntpreampComboBox.TabIndex = 53;
		// 
		// m_R3InputComboBox
		// 
		this.m_R3InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R3InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3InputComboBox.Location = new System.Drawing.Point(373, 416);
		this.m_R3InputComboBox.Name = "m_R3InputComboBox";
		this.m_R3InputComboBox.Parameter = null;
		this.m_R3InputComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R3InputComboBox.TabIndex = 56;
		// 
		// m_R3ScanTimeAutoChkBox
		// 
		this.m_R3ScanTimeAutoChkBox.AutoSize = true;
		this.m_R3ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R3ScanTimeAutoChkBox.Location = new System.Drawing.Point(373, 179);
		this.m_R3ScanTimeAutoChkBox.Name = "m_R3ScanTimeAutoChkBox";
		this.m_R3ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R3ScanTimeAutoChkBox.TabIndex = 44;
		this.m_R3ScanTimeAutoChkBox.Text = "(A)";
		this.m_R3ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R3ScanTimeAutoChkBox.Enabled = false;
		// 
		// m_R3ScanPointsAutoChkBox
		// 
		this.m_R3ScanPointsAutoChkBox.AutoSize = true;
		this.m_R3ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R3ScanPointsAutoChkBox.Location = new System.Drawing.Point(373, 208);
		this.m_R3ScanPointsAutoChkBox.Name = "m_R3ScanPointsAutoChkBox";
		this.m_R3ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R3ScanPointsAutoChkBox.TabIndex = 48;
		this.m_R3ScanPointsAutoChkBox.Text = "(A)";
		this.m_R3ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R3ScanPointsAutoChkBox.Enabled = false;
		// 
		// m_R3MeasTimeAutoChkBox
		// 
		this.m_R3MeasTimeAutoChkBox.AutoSize = true;
		this.m_R3MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R3MeasTimeAutoChkBox.Location = new System.Drawing.Point(373, 119);
		this.m_R3MeasTimeAutoChkBox.Name = "m_R3MeasTimeAutoChkBox";
		this.m_R3MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R3MeasTimeAutoChkBox.TabIndex = 43;
		this.m_R3MeasTimeAutoChkBox.Text = "(A)";
		this.m_R3MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R3StepAutoChkBox
		// 
		this.m_R3StepAutoChkBox.AutoSize = true;
		this.m_R3StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R3StepAutoChkBox.Location = new System.Drawing.Point(373, 147);
		this.m_R3StepAutoChkBox.Name = "m_R3StepAutoChkBox";
		this.m_R3StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R3StepAutoChkBox.TabIndex = 47;
		this.m_R3StepAutoChkBox.Text = "(A)";
		this.m_R3StepAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R3RBWAutoChkBox
		// 
		this.m_R3RBWAutoChkBox.AutoSize = true;
		this.m_R3RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R3RBWAutoChkBox.Location = new System.Drawing.Point(373, 91);
		this.m_R3RBWAutoChkBox.Name = "m_R3RBWAutoChkBox";
		this.m_R3RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R3RBWAutoChkBox.TabIndex = 41;
		this.m_R3RBWAutoChkBox.Text = "(A)";
		this.m_R3RBWAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R4StopTxtBox
		// 
		this.m_R4StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4StopTxtBox.Location = new System.Drawing.Point(525, 61);
		this.m_R4StopTxtBox.Name = "m_R4StopTxtBox";
		this.m_R4StopTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R4StopTxtBox.TabIndex = 59;
		this.m_R4StopTxtBox.Text = "3.000000000";
		// 
		// m_R4AttenTxtBox
		// 
		this.m_R4AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4AttenTxtBox.Location = new System.Drawing.Point(525, 296);
		this.m_R4AttenTxtBox.Name = "m_R4AttenTxtBox";
		this.m_R4AttenTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R4AttenTxtBox.TabIndex = 71;
		this.m_R4AttenTxtBox.Text = "0.00";
		// 
		// m_R4StartUnitLbl
		// 
		this.m_R4StartUnitLbl.CausesValidation = false;
		this.m_R4StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4StartUnitLbl.Location = new System.Drawing.Point(643, 36);
		this.m_R4StartUnitLbl.Name = "m_R4StartUnitLbl";
		this.m_R4StartUnitLbl.Size = new System.Drawing.Size(45, 20);
		this.m_R4StartUnitLbl.TabIndex = 168;
		this.m_R4StartUnitLbl.Text = "MHz";
		this.m_R4StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_R4StartTxtBox
		// 
		this.m_R4StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4StartTxtBox.Location = new System.Drawing.Point(525, 36);
		this.m_R4StartTxtBox.Name = "m_R4StartTxtBox";
		this.m_R4StartTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R4StartTxtBox.TabIndex = 58;
		this.m_R4StartTxtBox.Text = "10.000000";
		// 
		// m_R4RBWTxtBox
		// 
		this.m_R4RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4RBWTxtBox.Location = new System.Drawing.Point(564, 88);
		this.m_R4RBWTxtBox.Name = "m_R4RBWTxtBox";
		this.m_R4RBWTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R4RBWTxtBox.TabIndex = 61;
		this.m_R4RBWTxtBox.Text = "120";
		// 
		// m_R4IntpreampComboBox
		// 
		this.m_R4IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R4IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4IntpreampComboBox.Location = new System.Drawing.Point(525, 326);
		this.m_R4IntpreampComboBox.Name = "m_R4IntpreampComboBox";
		this.m_R4IntpreampComboBox.Parameter = null;
		this.m_R4IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R4IntpreampComboBox.TabIndex = 72;
		// 
		// m_R4InputComboBox
		// 
		this.m_R4InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R4InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4InputComboBox.Location = new System.Drawing.Point(525, 416);
		this.m_R4InputComboBox.Name = "m_R4InputComboBox";
		this.m_R4InputComboBox.Parameter = null;
		this.m_R4InputComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R4InputComboBox.TabIndex = 75;
		// 
		// m_R4ScanTimeAutoChkBox
		// 
		this.m_R4ScanTimeAutoChkBox.AutoSize = true;
		this.m_R4ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R4ScanTimeAutoChkBox.Location = new System.Drawing.Point(525, 179);
		this.m_R4ScanTimeAutoChkBox.Name = "m_R4ScanTimeAutoChkBox";
		this.m_R4ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R4ScanTimeAutoChkBox.TabIndex = 63;
		this.m_R4ScanTimeAutoChkBox.Text = "(A)";
		this.m_R4ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R4ScanTimeAutoChkBox.Enabled = false;
		// 
		// m_R4ScanPointsAutoChkBox
		// 
		this.m_R4ScanPointsAutoChkBox.AutoSize = true;
		this.m_R4ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R4ScanPointsAutoChkBox.Location = new System.Drawing.Point(525, 208);
		this.m_R4ScanPointsAutoChkBox.Name = "m_R4ScanPointsAutoChkBox";
		this.m_R4ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R4ScanPointsAutoChkBox.TabIndex = 67;
		this.m_R4ScanPointsAutoChkBox.Text = "(A)";
		this.m_R4ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R4ScanPointsAutoChkBox.Enabled = false;
		// 
		// m_R4MeasTimeAutoChkBox
		// 
		this.m_R4MeasTimeAutoChkBox.AutoSize = true;
		this.m_R4MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R4MeasTimeAutoChkBox.Location = new System.Drawing.Point(525, 119);
		this.m_R4MeasTimeAutoChkBox.Name = "m_R4MeasTimeAutoChkBox";
		this.m_R4MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R4MeasTimeAutoChkBox.TabIndex = 62;
		this.m_R4MeasTimeAutoChkBox.Text = "(A)";
		this.m_R4MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R4StepAutoChkBox
		// 
		this.m_R4StepAutoChkBox.AutoSize = true;
		this.m_R4StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R4StepAutoChkBox.Location = new System.Drawing.Point(525, 147);
		this.m_R4StepAutoChkBox.Name = "m_R4StepAutoChkBox";
		this.m_R4StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R4StepAutoChkBox.TabIndex = 66;
		this.m_R4StepAutoChkBox.Text = "(A)";
		this.m_R4StepAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R4RBWAutoChkBox
		// 
		this.m_R4RBWAutoChkBox.AutoSize = true;
		this.m_R4RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R4RBWAutoChkBox.Location = new System.Drawing.Point(525, 91);
		this.m_R4RBWAutoChkBox.Name = "m_R4RBWAutoChkBox";
		this.m_R4RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R4RBWAutoChkBox.TabIndex = 60;
		this.m_R4RBWAutoChkBox.Text = "(A)";
		this.m_R4RBWAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R5StopTxtBox
		// 
		this.m_R5StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5StopTxtBox.Location = new System.Drawing.Point(677, 61);
		this.m_R5StopTxtBox.Name = "m_R5StopTxtBox";
		this.m_R5StopTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R5StopTxtBox.TabIndex = 78;
		this.m_R5StopTxtBox.Text = "3.000000000";
		// 
		// m_R5AttenTxtBox
		// 
		this.m_R5AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5AttenTxtBox.Location = new System.Drawing.Point(677, 296);
		this.m_R5AttenTxtBox.Name = "m_R5AttenTxtBox";
		this.m_R5AttenTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R5AttenTxtBox.TabIndex = 90;
		this.m_R5AttenTxtBox.Text = "0.00";
		// 
		// m_R5StartTxtBox
		// 
		this.m_R5StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5StartTxtBox.Location = new System.Drawing.Point(677, 36);
		this.m_R5StartTxtBox.Name = "m_R5StartTxtBox";
		this.m_R5StartTxtBox.Size = new System.Drawing.Size(120, 21);
		this.m_R5StartTxtBox.TabIndex = 77;
		this.m_R5StartTxtBox.Text = "10.000000";
		// 
		// m_R5RBWTxtBox
		// 
		this.m_R5RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5RBWTxtBox.Location = new System.Drawing.Point(716, 88);
		this.m_R5RBWTxtBox.Name = "m_R5RBWTxtBox";
		this.m_R5RBWTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R5RBWTxtBox.TabIndex = 80;
		this.m_R5RBWTxtBox.Text = "120";
		// 
		// m_R5IntpreampComboBox
		// 
		this.m_R5IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R5IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5IntpreampComboBox.Location = new System.Drawing.Point(677, 326);
		this.m_R5IntpreampComboBox.Name = "m_R5IntpreampComboBox";
		this.m_R5IntpreampComboBox.Parameter = null;
		this.m_R5IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R5IntpreampComboBox.TabIndex = 91;
		// 
		// m_R5InputComboBox
		// 
		this.m_R5InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R5InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5InputComboBox.Location = new System.Drawing.Point(677, 416);
		this.m_R5InputComboBox.Name = "m_R5InputComboBox";
		this.m_R5InputComboBox.Parameter = null;
		this.m_R5InputComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R5InputComboBox.TabIndex = 94;
		// 
		// m_R5ScanTimeAutoChkBox
		// 
		this.m_R5ScanTimeAutoChkBox.AutoSize = true;
		this.m_R5ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R5ScanTimeAutoChkBox.Location = new System.Drawing.Point(677, 179);
		this.m_R5ScanTimeAutoChkBox.Name = "m_R5ScanTimeAutoChkBox";
		this.m_R5ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R5ScanTimeAutoChkBox.TabIndex = 82;
		this.m_R5ScanTimeAutoChkBox.Text = "(A)";
		this.m_R5ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R5ScanTimeAutoChkBox.Enabled = false;
		// 
		// m_R5ScanPointsAutoChkBox
		// 
		this.m_R5ScanPointsAutoChkBox.AutoSize = true;
		this.m_R5ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R5ScanPointsAutoChkBox.Location = new System.Drawing.Point(677, 208);
		this.m_R5ScanPointsAutoChkBox.Name = "m_R5ScanPointsAutoChkBox";
		this.m_R5ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R5ScanPointsAutoChkBox.TabIndex = 86;
		this.m_R5ScanPointsAutoChkBox.Text = "(A)";
		this.m_R5ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
		this.m_R5ScanPointsAutoChkBox.Enabled = false;
		// 
		// m_R5MeasTimeAutoChkBox
		// 
		this.m_R5MeasTimeAutoChkBox.AutoSize = true;
		this.m_R5MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R5MeasTimeAutoChkBox.Location = new System.Drawing.Point(677, 119);
		this.m_R5MeasTimeAutoChkBox.Name = "m_R5MeasTimeAutoChkBox";
		this.m_R5MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R5MeasTimeAutoChkBox.TabIndex = 81;
		this.m_R5MeasTimeAutoChkBox.Text = "(A)";
		this.m_R5MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R5StepAutoChkBox
		// 
		this.m_R5StepAutoChkBox.AutoSize = true;
		this.m_R5StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R5StepAutoChkBox.Location = new System.Drawing.Point(677, 147);
		this.m_R5StepAutoChkBox.Name = "m_R5StepAutoChkBox";
		this.m_R5StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R5StepAutoChkBox.TabIndex = 85;
		this.m_R5StepAutoChkBox.Text = "(A)";
		this.m_R5StepAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R5RBWAutoChkBox
		// 
		this.m_R5RBWAutoChkBox.AutoSize = true;
		this.m_R5RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
		this.m_R5RBWAutoChkBox.Location = new System.Drawing.Point(677, 91);
		this.m_R5RBWAutoChkBox.Name = "m_R5RBWAutoChkBox";
		this.m_R5RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
		this.m_R5RBWAutoChkBox.TabIndex = 79;
		this.m_R5RBWAutoChkBox.Text = "(A)";
		this.m_R5RBWAutoChkBox.UseVisualStyleBackColor = true;
		// 
		// m_Range1ChkBox
		// 
		this.m_Range1ChkBox.AutoSize = true;
		this.m_Range1ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.m_Range1ChkBox.Location = new System.Drawing.Point(69, 11);
		this.m_Range1ChkBox.Name = "m_Range1ChkBox";
		this.m_Range1ChkBox.Size = new System.Drawing.Size(96, 24);
		this.m_Range1ChkBox.TabIndex = 0;
		this.m_Range1ChkBox.Text = "Range 1";
		this.m_Range1ChkBox.UseVisualStyleBackColor = true;
		// 
		// m_Range2ChkBox
		// 
		this.m_Range2ChkBox.AutoSize = true;
		this.m_Range2ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.m_Range2ChkBox.Location = new System.Drawing.Point(221, 11);
		this.m_Range2ChkBox.Name = "m_Range2ChkBox";
		this.m_Range2ChkBox.Size = new System.Drawing.Size(96, 24);
		this.m_Range2ChkBox.TabIndex = 19;
		this.m_Range2ChkBox.Text = "Range 2";
		this.m_Range2ChkBox.UseVisualStyleBackColor = true;
		// 
		// m_Range3ChkBox
		// 
		this.m_Range3ChkBox.AutoSize = true;
		this.m_Range3ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.m_Range3ChkBox.Location = new System.Drawing.Point(373, 11);
		this.m_Range3ChkBox.Name = "m_Range3ChkBox";
		this.m_Range3ChkBox.Size = new System.Drawing.Size(96, 24);
		this.m_Range3ChkBox.TabIndex = 38;
		this.m_Range3ChkBox.Text = "Range 3";
		this.m_Range3ChkBox.UseVisualStyleBackColor = true;
		// 
		// m_Range4ChkBox
		// 
		this.m_Range4ChkBox.AutoSize = true;
		this.m_Range4ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.m_Range4ChkBox.Location = new System.Drawing.Point(525, 11);
		this.m_Range4ChkBox.Name = "m_Range4ChkBox";
		this.m_Range4ChkBox.Size = new System.Drawing.Size(96, 24);
		this.m_Range4ChkBox.TabIndex = 57;
		this.m_Range4ChkBox.Text = "Range 4";
		this.m_Range4ChkBox.UseVisualStyleBackColor = true;
		// 
		// m_Range5ChkBox
		// 
		this.m_Range5ChkBox.AutoSize = true;
		this.m_Range5ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.m_Range5ChkBox.Location = new System.Drawing.Point(677, 11);
		this.m_Range5ChkBox.Name = "m_Range5ChkBox";
		this.m_Range5ChkBox.Size = new System.Drawing.Size(96, 24);
		this.m_Range5ChkBox.TabIndex = 76;
		this.m_Range5ChkBox.Text = "Range 5";
		this.m_Range5ChkBox.UseVisualStyleBackColor = true;
		// 
		// m_R1StepTxtBox
		// 
		this.m_R1StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1StepTxtBox.Location = new System.Drawing.Point(108, 144);
		this.m_R1StepTxtBox.Name = "m_R1StepTxtBox";
		this.m_R1StepTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R1StepTxtBox.TabIndex = 11;
		this.m_R1StepTxtBox.Text = "3.0000000";
		// 
		// m_R1MeasTimeTxtBox
		// 
		this.m_R1MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1MeasTimeTxtBox.Location = new System.Drawing.Point(108, 116);
		this.m_R1MeasTimeTxtBox.Name = "m_R1MeasTimeTxtBox";
		this.m_R1MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R1MeasTimeTxtBox.TabIndex = 7;
		this.m_R1MeasTimeTxtBox.Text = "3.00";
		// 
		// m_R2MeasTimeTxtBox
		// 
		this.m_R2MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2MeasTimeTxtBox.Location = new System.Drawing.Point(260, 116);
		this.m_R2MeasTimeTxtBox.Name = "m_R2MeasTimeTxtBox";
		this.m_R2MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R2MeasTimeTxtBox.TabIndex = 26;
		this.m_R2MeasTimeTxtBox.Text = "3.00";
		// 
		// m_R3StepTxtBox
		// 
		this.m_R3StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3StepTxtBox.Location = new System.Drawing.Point(412, 144);
		this.m_R3StepTxtBox.Name = "m_R3StepTxtBox";
		this.m_R3StepTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R3StepTxtBox.TabIndex = 49;
		this.m_R3StepTxtBox.Text = "3.0000000";
		// 
		// m_R3MeasTimeTxtBox
		// 
		this.m_R3MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3MeasTimeTxtBox.Location = new System.Drawing.Point(412, 116);
		this.m_R3MeasTimeTxtBox.Name = "m_R3MeasTimeTxtBox";
		this.m_R3MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R3MeasTimeTxtBox.TabIndex = 45;
		this.m_R3MeasTimeTxtBox.Text = "3.00";
		// 
		// m_R4StepTxtBox
		// 
		this.m_R4StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4StepTxtBox.Location = new System.Drawing.Point(564, 144);
		this.m_R4StepTxtBox.Name = "m_R4StepTxtBox";
		this.m_R4StepTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R4StepTxtBox.TabIndex = 68;
		this.m_R4StepTxtBox.Text = "3.0000000";
		// 
		// m_R4MeasTimeTxtBox
		// 
		this.m_R4MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4MeasTimeTxtBox.Location = new System.Drawing.Point(564, 116);
		this.m_R4MeasTimeTxtBox.Name = "m_R4MeasTimeTxtBox";
		this.m_R4MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R4MeasTimeTxtBox.TabIndex = 64;
		this.m_R4MeasTimeTxtBox.Text = "3.00";
		// 
		// m_R5StepTxtBox
		// 
		this.m_R5StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5StepTxtBox.Location = new System.Drawing.Point(716, 144);
		this.m_R5StepTxtBox.Name = "m_R5StepTxtBox";
		this.m_R5StepTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R5StepTxtBox.TabIndex = 87;
		this.m_R5StepTxtBox.Text = "3.0000000";
		// 
		// m_R5MeasTimeTxtBox
		// 
		this.m_R5MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5MeasTimeTxtBox.Location = new System.Drawing.Point(716, 116);
		this.m_R5MeasTimeTxtBox.Name = "m_R5MeasTimeTxtBox";
		this.m_R5MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R5MeasTimeTxtBox.TabIndex = 83;
		this.m_R5MeasTimeTxtBox.Text = "3.00";
		// 
		// m_R5ScanTimeTxtBox
		// 
		this.m_R5ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5ScanTimeTxtBox.Location = new System.Drawing.Point(716, 176);
		this.m_R5ScanTimeTxtBox.Name = "m_R5ScanTimeTxtBox";
		this.m_R5ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R5ScanTimeTxtBox.TabIndex = 84;
		this.m_R5ScanTimeTxtBox.Text = "3.00";
		this.m_R5ScanTimeTxtBox.Enabled = false;
		// 
		// m_R5ScanPointsTxtBox
		// 
		this.m_R5ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5ScanPointsTxtBox.Location = new System.Drawing.Point(716, 204);
		this.m_R5ScanPointsTxtBox.Name = "m_R5ScanPointsTxtBox";
		this.m_R5ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R5ScanPointsTxtBox.TabIndex = 88;
		this.m_R5ScanPointsTxtBox.Text = "3.0000000";
		this.m_R5ScanPointsTxtBox.Enabled = false;
		// 
		// m_R4ScanTimeTxtBox
		// 
		this.m_R4ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4ScanTimeTxtBox.Location = new System.Drawing.Point(564, 176);
		this.m_R4ScanTimeTxtBox.Name = "m_R4ScanTimeTxtBox";
		this.m_R4ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R4ScanTimeTxtBox.TabIndex = 65;
		this.m_R4ScanTimeTxtBox.Text = "3.00";
		this.m_R4ScanTimeTxtBox.Enabled = false;
		// 
		// m_R4ScanPointsTxtBox
		// 
		this.m_R4ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4ScanPointsTxtBox.Location = new System.Drawing.Point(564, 204);
		this.m_R4ScanPointsTxtBox.Name = "m_R4ScanPointsTxtBox";
		this.m_R4ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R4ScanPointsTxtBox.TabIndex = 69;
		this.m_R4ScanPointsTxtBox.Text = "3.0000000";
		this.m_R4ScanPointsTxtBox.Enabled = false;
		// 
		// m_R1ScanPointsTxtBox
		// 
		this.m_R1ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1ScanPointsTxtBox.Location = new System.Drawing.Point(108, 204);
		this.m_R1ScanPointsTxtBox.Name = "m_R1ScanPointsTxtBox";
		this.m_R1ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R1ScanPointsTxtBox.TabIndex = 12;
		this.m_R1ScanPointsTxtBox.Text = "3.0000000";
		this.m_R1ScanPointsTxtBox.Enabled = false;
		// 
		// m_R3ScanTimeTxtBox
		// 
		this.m_R3ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3ScanTimeTxtBox.Location = new System.Drawing.Point(412, 176);
		this.m_R3ScanTimeTxtBox.Name = "m_R3ScanTimeTxtBox";
		this.m_R3ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R3ScanTimeTxtBox.TabIndex = 46;
		this.m_R3ScanTimeTxtBox.Text = "3.00";
		this.m_R3ScanTimeTxtBox.Enabled = false;
		// 
		// m_R3ScanPointsTxtBox
		// 
		this.m_R3ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3ScanPointsTxtBox.Location = new System.Drawing.Point(412, 204);
		this.m_R3ScanPointsTxtBox.Name = "m_R3ScanPointsTxtBox";
		this.m_R3ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R3ScanPointsTxtBox.TabIndex = 50;
		this.m_R3ScanPointsTxtBox.Text = "3.0000000";
		this.m_R3ScanPointsTxtBox.Enabled = false;
		// 
		// m_R2ScanTimeTxtBox
		// 
		this.m_R2ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2ScanTimeTxtBox.Location = new System.Drawing.Point(260, 176);
		this.m_R2ScanTimeTxtBox.Name = "m_R2ScanTimeTxtBox";
		this.m_R2ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R2ScanTimeTxtBox.TabIndex = 27;
		this.m_R2ScanTimeTxtBox.Text = "3.00";
		this.m_R2ScanTimeTxtBox.Enabled = false;
		// 
		// m_R2ScanPointsTxtBox
		// 
		this.m_R2ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2ScanPointsTxtBox.Location = new System.Drawing.Point(260, 204);
		this.m_R2ScanPointsTxtBox.Name = "m_R2ScanPointsTxtBox";
		this.m_R2ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R2ScanPointsTxtBox.TabIndex = 31;
		this.m_R2ScanPointsTxtBox.Text = "3.0000000";
		this.m_R2ScanPointsTxtBox.Enabled = false;
		// 
		// m_R1ScanTimeTxtBox
		// 
		this.m_R1ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1ScanTimeTxtBox.Location = new System.Drawing.Point(108, 176);
		this.m_R1ScanTimeTxtBox.Name = "m_R1ScanTimeTxtBox";
		this.m_R1ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
		this.m_R1ScanTimeTxtBox.TabIndex = 8;
		this.m_R1ScanTimeTxtBox.Text = "3.00";
		this.m_R1ScanTimeTxtBox.Enabled = false;
		// 
		// m_R1PPRBWTxtBox
		// 
		this.m_R1PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
		this.m_R1PPRBWTxtBox.Name = "m_R1PPRBWTxtBox";
		this.m_R1PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R1PPRBWTxtBox.TabIndex = 1;
		this.m_R1PPRBWTxtBox.Text = "3.00";
		// 
		// m_R2PPRBWTxtBox
		// 
		this.m_R2PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
		this.m_R2PPRBWTxtBox.Name = "m_R2PPRBWTxtBox";
		this.m_R2PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R2PPRBWTxtBox.TabIndex = 33;
		this.m_R2PPRBWTxtBox.Text = "3.00";
		// 
		// m_R2LogPTxtBox
		// 
		this.m_R2LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2LogPTxtBox.Location = new System.Drawing.Point(72, 26);
		this.m_R2LogPTxtBox.Name = "m_R2LogPTxtBox";
		this.m_R2LogPTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R2LogPTxtBox.TabIndex = 34;
		this.m_R2LogPTxtBox.Text = "3.00";
		// 
		// m_R3PPRBWTxtBox
		// 
		this.m_R3PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
		this.m_R3PPRBWTxtBox.Name = "m_R3PPRBWTxtBox";
		this.m_R3PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R3PPRBWTxtBox.TabIndex = 52;
		this.m_R3PPRBWTxtBox.Text = "3.00";
		// 
		// m_R3LogPTxtBox
		// 
		this.m_R3LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3LogPTxtBox.Location = new System.Drawing.Point(72, 26);
		this.m_R3LogPTxtBox.Name = "m_R3LogPTxtBox";
		this.m_R3LogPTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R3LogPTxtBox.TabIndex = 53;
		this.m_R3LogPTxtBox.Text = "3.00";
		// 
		// m_R4PPRBWTxtBox
		// 
		this.m_R4PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
		this.m_R4PPRBWTxtBox.Name = "m_R4PPRBWTxtBox";
		this.m_R4PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R4PPRBWTxtBox.TabIndex = 71;
		this.m_R4PPRBWTxtBox.Text = "3.00";
		// 
		// m_R4LogPTxtBox
		// 
		this.m_R4LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4LogPTxtBox.Location = new System.Drawing.Point(72, 26);
		this.m_R4LogPTxtBox.Name = "m_R4LogPTxtBox";
		this.m_R4LogPTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R4LogPTxtBox.TabIndex = 72;
		this.m_R4LogPTxtBox.Text = "3.00";
		// 
		// m_R5PPRBWTxtBox
		// 
		this.m_R5PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
		this.m_R5PPRBWTxtBox.Name = "m_R5PPRBWTxtBox";
		this.m_R5PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R5PPRBWTxtBox.TabIndex = 90;
		this.m_R5PPRBWTxtBox.Text = "3.00";
		// 
		// m_R5LogPTxtBox
		// 
		this.m_R5LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5LogPTxtBox.Location = new System.Drawing.Point(72, 26);
		this.m_R5LogPTxtBox.Name = "m_R5LogPTxtBox";
		this.m_R5LogPTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R5LogPTxtBox.TabIndex = 91;
		this.m_R5LogPTxtBox.Text = "3.00";
		// 
		// m_R5AutoRulesPanel
		// 
		this.m_R5AutoRulesPanel.Controls.Add(this.m_R5PPRBWTxtBox);
		this.m_R5AutoRulesPanel.Controls.Add(this.m_R5PPRBWRdBtn);
		this.m_R5AutoRulesPanel.Controls.Add(this.m_R5LogPRdBtn);
		this.m_R5AutoRulesPanel.Controls.Add(this.m_R5LogPTxtBox);
		this.m_R5AutoRulesPanel.Location = new System.Drawing.Point(673, 237);
		this.m_R5AutoRulesPanel.Name = "m_R5AutoRulesPanel";
		this.m_R5AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
		this.m_R5AutoRulesPanel.TabIndex = 89;
		// 
		// m_R5PPRBWRdBtn
		// 
		this.m_R5PPRBWRdBtn.AutoSize = true;
		this.m_R5PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
		this.m_R5PPRBWRdBtn.Name = "m_R5PPRBWRdBtn";
		this.m_R5PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
		this.m_R5PPRBWRdBtn.TabIndex = 0;
		this.m_R5PPRBWRdBtn.TabStop = true;
		this.m_R5PPRBWRdBtn.Text = "Pts/RBW";
		this.m_R5PPRBWRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R5LogPRdBtn
		// 
		this.m_R5LogPRdBtn.AutoSize = true;
		this.m_R5LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5LogPRdBtn.Location = new System.Drawing.Point(3, 25);
		this.m_R5LogPRdBtn.Name = "m_R5LogPRdBtn";
		this.m_R5LogPRdBtn.Size = new System.Drawing.Size(60, 19);
		this.m_R5LogPRdBtn.TabIndex = 1;
		this.m_R5LogPRdBtn.TabStop = true;
		this.m_R5LogPRdBtn.Text = "Log %";
		this.m_R5LogPRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R4AutoRulesPanel
		// 
		this.m_R4AutoRulesPanel.Controls.Add(this.m_R4PPRBWTxtBox);
		this.m_R4AutoRulesPanel.Controls.Add(this.m_R4PPRBWRdBtn);
		this.m_R4AutoRulesPanel.Controls.Add(this.m_R4LogPRdBtn);
		this.m_R4AutoRulesPanel.Controls.Add(this.m_R4LogPTxtBox);
		this.m_R4AutoRulesPanel.Location = new System.Drawing.Point(521, 237);
		this.m_R4AutoRulesPanel.Name = "m_R4AutoRulesPanel";
		this.m_R4AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
		this.m_R4AutoRulesPanel.TabIndex = 70;
		// 
		// m_R4PPRBWRdBtn
		// 
		this.m_R4PPRBWRdBtn.AutoSize = true;
		this.m_R4PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
		this.m_R4PPRBWRdBtn.Name = "m_R4PPRBWRdBtn";
		this.m_R4PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
		this.m_R4PPRBWRdBtn.TabIndex = 0;
		this.m_R4PPRBWRdBtn.TabStop = true;
		this.m_R4PPRBWRdBtn.Text = "Pts/RBW";
		this.m_R4PPRBWRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R4LogPRdBtn
		// 
		this.m_R4LogPRdBtn.AutoSize = true;
		this.m_R4LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4LogPRdBtn.Location = new System.Drawing.Point(3, 25);
		this.m_R4LogPRdBtn.Name = "m_R4LogPRdBtn";
		this.m_R4LogPRdBtn.Size = new System.Drawing.Size(60, 19);
		this.m_R4LogPRdBtn.TabIndex = 1;
		this.m_R4LogPRdBtn.TabStop = true;
		this.m_R4LogPRdBtn.Text = "Log %";
		this.m_R4LogPRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R3AutoRulesPanel
		// 
		this.m_R3AutoRulesPanel.BackColor = System.Drawing.Color.Transparent;
		this.m_R3AutoRulesPanel.Controls.Add(this.m_R3PPRBWTxtBox);
		this.m_R3AutoRulesPanel.Controls.Add(this.m_R3PPRBWRdBtn);
		this.m_R3AutoRulesPanel.Controls.Add(this.m_R3LogPTxtBox);
		this.m_R3AutoRulesPanel.Controls.Add(this.m_R3LogPRdBtn);
		this.m_R3AutoRulesPanel.Location = new System.Drawing.Point(369, 237);
		this.m_R3AutoRulesPanel.Name = "m_R3AutoRulesPanel";
		this.m_R3AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
		this.m_R3AutoRulesPanel.TabIndex = 51;
		// 
		// m_R3PPRBWRdBtn
		// 
		this.m_R3PPRBWRdBtn.AutoSize = true;
		this.m_R3PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
		this.m_R3PPRBWRdBtn.Name = "m_R3PPRBWRdBtn";
		this.m_R3PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
		this.m_R3PPRBWRdBtn.TabIndex = 0;
		this.m_R3PPRBWRdBtn.TabStop = true;
		this.m_R3PPRBWRdBtn.Text = "Pts/RBW";
		this.m_R3PPRBWRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R3LogPRdBtn
		// 
		this.m_R3LogPRdBtn.AutoSize = true;
		this.m_R3LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3LogPRdBtn.Location = new System.Drawing.Point(3, 25);
		this.m_R3LogPRdBtn.Name = "m_R3LogPRdBtn";
		this.m_R3LogPRdBtn.Size = new System.Drawing.Size(60, 19);
		this.m_R3LogPRdBtn.TabIndex = 1;
		this.m_R3LogPRdBtn.TabStop = true;
		this.m_R3LogPRdBtn.Text = "Log %";
		this.m_R3LogPRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R2AutoRulesPanel
		// 
		this.m_R2AutoRulesPanel.BackColor = System.Drawing.Color.Transparent;
		this.m_R2AutoRulesPanel.Controls.Add(this.m_R2PPRBWTxtBox);
		this.m_R2AutoRulesPanel.Controls.Add(this.m_R2PPRBWRdBtn);
		this.m_R2AutoRulesPanel.Controls.Add(this.m_R2LogPRdBtn);
		this.m_R2AutoRulesPanel.Controls.Add(this.m_R2LogPTxtBox);
		this.m_R2AutoRulesPanel.Location = new System.Drawing.Point(217, 237);
		this.m_R2AutoRulesPanel.Name = "m_R2AutoRulesPanel";
		this.m_R2AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
		this.m_R2AutoRulesPanel.TabIndex = 32;
		// 
		// m_R2PPRBWRdBtn
		// 
		this.m_R2PPRBWRdBtn.AutoSize = true;
		this.m_R2PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
		this.m_R2PPRBWRdBtn.Name = "m_R2PPRBWRdBtn";
		this.m_R2PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
		this.m_R2PPRBWRdBtn.TabIndex = 0;
		this.m_R2PPRBWRdBtn.TabStop = true;
		this.m_R2PPRBWRdBtn.Text = "Pts/RBW";
		this.m_R2PPRBWRdBtn.UseVisualStyleBackColor = true;
		this.m_R2PPRBWRdBtn.UseWaitCursor = true;
		// 
		// m_R2LogPRdBtn
		// 
		this.m_R2LogPRdBtn.AutoSize = true;
		this.m_R2LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2LogPRdBtn.Location = new System.Drawing.Point(3, 25);
		this.m_R2LogPRdBtn.Name = "m_R2LogPRdBtn";
		this.m_R2LogPRdBtn.Size = new System.Drawing.Size(60, 19);
		this.m_R2LogPRdBtn.TabIndex = 1;
		this.m_R2LogPRdBtn.TabStop = true;
		this.m_R2LogPRdBtn.Text = "Log %";
		this.m_R2LogPRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R1AutoRulesPanel
		// 
		this.m_R1AutoRulesPanel.BackColor = System.Drawing.Color.Transparent;
		this.m_R1AutoRulesPanel.Controls.Add(this.m_R1PPRBWTxtBox);
		this.m_R1AutoRulesPanel.Controls.Add(this.m_R1LogPRdBtn);
		this.m_R1AutoRulesPanel.Controls.Add(this.m_R1PPRBWRdBtn);
		this.m_R1AutoRulesPanel.Controls.Add(this.m_R1LogPTxtBox);
		this.m_R1AutoRulesPanel.Location = new System.Drawing.Point(65, 237);
		this.m_R1AutoRulesPanel.Name = "m_R1AutoRulesPanel";
		this.m_R1AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
		this.m_R1AutoRulesPanel.TabIndex = 13;
		// 
		// m_R1LogPRdBtn
		// 
		this.m_R1LogPRdBtn.AutoSize = true;
		this.m_R1LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1LogPRdBtn.Location = new System.Drawing.Point(3, 25);
		this.m_R1LogPRdBtn.Name = "m_R1LogPRdBtn";
		this.m_R1LogPRdBtn.Size = new System.Drawing.Size(60, 19);
		this.m_R1LogPRdBtn.TabIndex = 3;
		this.m_R1LogPRdBtn.TabStop = true;
		this.m_R1LogPRdBtn.Text = "Log %";
		this.m_R1LogPRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R1PPRBWRdBtn
		// 
		this.m_R1PPRBWRdBtn.AutoSize = true;
		this.m_R1PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
		this.m_R1PPRBWRdBtn.Name = "m_R1PPRBWRdBtn";
		this.m_R1PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
		this.m_R1PPRBWRdBtn.TabIndex = 0;
		this.m_R1PPRBWRdBtn.TabStop = true;
		this.m_R1PPRBWRdBtn.Text = "Pts/RBW";
		this.m_R1PPRBWRdBtn.UseVisualStyleBackColor = true;
		// 
		// m_R1LogPTxtBox
		// 
		this.m_R1LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1LogPTxtBox.Location = new System.Drawing.Point(72, 26);
		this.m_R1LogPTxtBox.Name = "m_R1LogPTxtBox";
		this.m_R1LogPTxtBox.Size = new System.Drawing.Size(52, 21);
		this.m_R1LogPTxtBox.TabIndex = 4;
		this.m_R1LogPTxtBox.Text = "3.00";
		// 
		// Range1_5Group
		// 
		this.Range1_5Group.Anchor = System.Windows.Forms.AnchorStyles.None;
		this.Range1_5Group.Controls.Add(this.m_R5AutoPreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R4AutoPreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R3AutoPreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R2AutoPreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R1AutoPreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R5AutorangeComboBox);
		this.Range1_5Group.Controls.Add(this.m_R4AutorangeComboBox);
		this.Range1_5Group.Controls.Add(this.m_R3AutorangeComboBox);
		this.Range1_5Group.Controls.Add(this.m_R2AutorangeComboBox);
		this.Range1_5Group.Controls.Add(this.m_R1AutorangeComboBox);
		this.Range1_5Group.Controls.Add(this.m_AutorangeLabel1);
		this.Range1_5Group.Controls.Add(this.m_AutoPreampLabel1);
		this.Range1_5Group.Controls.Add(this.m_R2AttenTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R1ScanTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R2ScanTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R3ScanTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R1ScanPointsTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R4ScanTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R5ScanPointsTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R5ScanTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R5StepAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R4StepAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R3StepAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R2StepAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R1StepAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R2AutoRulesPanel);
		this.Range1_5Group.Controls.Add(this.m_R2ScanPointsTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R3ScanPointsTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R4ScanPointsTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R5MeasTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R5StepTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R4MeasTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R4StepTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R3MeasTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R3StepTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R2MeasTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R1MeasTimeTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R1StepTxtBox);
		this.Range1_5Group.Controls.Add(this.m_Range5ChkBox);
		this.Range1_5Group.Controls.Add(this.m_Range4ChkBox);
		this.Range1_5Group.Controls.Add(this.m_Range3ChkBox);
		this.Range1_5Group.Controls.Add(this.m_Range2ChkBox);
		this.Range1_5Group.Controls.Add(this.m_Range1ChkBox);
		this.Range1_5Group.Controls.Add(this.m_R5RBWAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R5ScanPointsAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R5ScanTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R5InputComboBox);
		this.Range1_5Group.Controls.Add(this.m_R5IntpreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R5RBWTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R5StartTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R5AttenTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R5StopTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R4RBWAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R4ScanPointsAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R4ScanTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R4InputComboBox);
		this.Range1_5Group.Controls.Add(this.m_R4IntpreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R4RBWTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R4StartTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R4StartUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R4AttenTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R4StopTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R3RBWAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R3ScanPointsAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R3ScanTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R3InputComboBox);
		this.Range1_5Group.Controls.Add(this.m_R3IntpreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R3MeasTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R3StepUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R3RBWTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R3StartTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R3StartUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R3AttenTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R3StopTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R2RBWAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R2InputComboBox);
		this.Range1_5Group.Controls.Add(this.m_R2IntpreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R2MeasTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2StepTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R2RBWTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R2StartTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R2StartUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2StopTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R1RBWAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R1ScanTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_RFInputLabel1);
		this.Range1_5Group.Controls.Add(this.m_R1InputComboBox);
		this.Range1_5Group.Controls.Add(this.m_R1IntpreampComboBox);
		this.Range1_5Group.Controls.Add(this.m_R1StepUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R1RBWTxtBox);
		this.Range1_5Group.Controls.Add(this.m_RBWLabel1);
		this.Range1_5Group.Controls.Add(this.m_StartLabel1);
		this.Range1_5Group.Controls.Add(this.m_R1StartTxtBox);
		this.Range1_5Group.Controls.Add(this.m_R1StartUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R1AttenTxtBox);
		this.Range1_5Group.Controls.Add(this.m_AttenLabel1);
		this.Range1_5Group.Controls.Add(this.m_R1StopTxtBox);
		this.Range1_5Group.Controls.Add(this.m_StopLabel1);
		this.Range1_5Group.Controls.Add(this.m_R4StopUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R3StopUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2StopUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R5StartUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R5StopUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R1StopUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2ScanPointsAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R2ScanTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R3RBWUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R4RBWUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R4StepUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R4MeasTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R5MeasTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R5StepUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R5RBWUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R1ScanTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R1ScanPointsUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2ScanTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2ScanPointsUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R3ScanTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R3ScanPointsUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R4ScanTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R4ScanPointsUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R5ScanTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R5ScanPointsUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_IntPreampLabel1);
		this.Range1_5Group.Controls.Add(this.m_R1RBWUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2RBWUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R1MeasTimeUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2StepUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_scanPointsLbl1);
		this.Range1_5Group.Controls.Add(this.m_R1ScanPointsAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_stepSizeLbl1);
		this.Range1_5Group.Controls.Add(this.m_R1MeasTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R5MeasTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R4MeasTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R3MeasTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_R2MeasTimeAutoChkBox);
		this.Range1_5Group.Controls.Add(this.m_scanTimeLbl1);
		this.Range1_5Group.Controls.Add(this.m_measTimeLbl1);
		this.Range1_5Group.Controls.Add(this.m_R4AutoRulesPanel);
		this.Range1_5Group.Controls.Add(this.m_R5AutoRulesPanel);
		this.Range1_5Group.Controls.Add(this.m_R1AutoRulesPanel);
		this.Range1_5Group.Controls.Add(this.m_AutoStepRulesLabel1);
		this.Range1_5Group.Controls.Add(this.m_R5AttenUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R4AttenUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R2AttenUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R3AutoRulesPanel);
		this.Range1_5Group.Controls.Add(this.m_R3AttenUnitLbl);
		this.Range1_5Group.Controls.Add(this.m_R1AttenUnitLbl);
		this.Range1_5Group.Location = new System.Drawing.Point(3, 15);
		this.Range1_5Group.Name = "Range1_5Group";
		this.Range1_5Group.Size = new System.Drawing.Size(836, 603);
		this.Range1_5Group.TabIndex = 0;
		this.Range1_5Group.TabStop = false;
		this.Range1_5Group.Paint += new System.Windows.Forms.PaintEventHandler(this.Range1_5Group_Paint);
		// 
		// m_R5AutoPreampComboBox
		// 
		this.m_R5AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R5AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5AutoPreampComboBox.Location = new System.Drawing.Point(677, 386);
		this.m_R5AutoPreampComboBox.Name = "m_R5AutoPreampComboBox";
		this.m_R5AutoPreampComboBox.Parameter = null;
		this.m_R5AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R5AutoPreampComboBox.TabIndex = 93;
		// 
		// m_R4AutoPreampComboBox
		// 
		this.m_R4AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R4AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4AutoPreampComboBox.Location = new System.Drawing.Point(525, 386);
		this.m_R4AutoPreampComboBox.Name = "m_R4AutoPreampComboBox";
		this.m_R4AutoPreampComboBox.Parameter = null;
		this.m_R4AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R4AutoPreampComboBox.TabIndex = 74;
		// 
		// m_R3AutoPreampComboBox
		// 
		this.m_R3AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R3AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3AutoPreampComboBox.Location = new System.Drawing.Point(373, 386);
		this.m_R3AutoPreampComboBox.Name = "m_R3AutoPreampComboBox";
		this.m_R3AutoPreampComboBox.Parameter = null;
		this.m_R3AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R3AutoPreampComboBox.TabIndex = 55;
		// 
		// m_R2AutoPreampComboBox
		// 
		this.m_R2AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R2AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2AutoPreampComboBox.Location = new System.Drawing.Point(221, 386);
		this.m_R2AutoPreampComboBox.Name = "m_R2AutoPreampComboBox";
		this.m_R2AutoPreampComboBox.Parameter = null;
		this.m_R2AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R2AutoPreampComboBox.TabIndex = 36;
		// 
		// m_R1AutoPreampComboBox
		// 
		this.m_R1AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R1AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1AutoPreampComboBox.Location = new System.Drawing.Point(69, 386);
		this.m_R1AutoPreampComboBox.Name = "m_R1AutoPreampComboBox";
		this.m_R1AutoPreampComboBox.Parameter = null;
		this.m_R1AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R1AutoPreampComboBox.TabIndex = 17;
		// 
		// m_R5AutorangeComboBox
		// 
		this.m_R5AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R5AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R5AutorangeComboBox.Location = new System.Drawing.Point(677, 356);
		this.m_R5AutorangeComboBox.Name = "m_R5AutorangeComboBox";
		this.m_R5AutorangeComboBox.Parameter = null;
		this.m_R5AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R5AutorangeComboBox.TabIndex = 92;
		// 
		// m_R4AutorangeComboBox
		// 
		this.m_R4AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R4AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R4AutorangeComboBox.Location = new System.Drawing.Point(525, 356);
		this.m_R4AutorangeComboBox.Name = "m_R4AutorangeComboBox";
		this.m_R4AutorangeComboBox.Parameter = null;
		this.m_R4AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R4AutorangeComboBox.TabIndex = 73;
		// 
		// m_R3AutorangeComboBox
		// 
		this.m_R3AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R3AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R3AutorangeComboBox.Location = new System.Drawing.Point(373, 356);
		this.m_R3AutorangeComboBox.Name = "m_R3AutorangeComboBox";
		this.m_R3AutorangeComboBox.Parameter = null;
		this.m_R3AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R3AutorangeComboBox.TabIndex = 54;
		// 
		// m_R2AutorangeComboBox
		// 
		this.m_R2AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R2AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R2AutorangeComboBox.Location = new System.Drawing.Point(221, 356);
		this.m_R2AutorangeComboBox.Name = "m_R2AutorangeComboBox";
		this.m_R2AutorangeComboBox.Parameter = null;
		this.m_R2AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R2AutorangeComboBox.TabIndex = 35;
		// 
		// m_R1AutorangeComboBox
		// 
		this.m_R1AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.m_R1AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_R1AutorangeComboBox.Location = new System.Drawing.Point(69, 356);
		this.m_R1AutorangeComboBox.Name = "m_R1AutorangeComboBox";
		this.m_R1AutorangeComboBox.Parameter = null;
		this.m_R1AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
		this.m_R1AutorangeComboBox.TabIndex = 16;
		// 
		// m_AutorangeLabel1
		// 
		this.m_AutorangeLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_AutorangeLabel1.Location = new System.Drawing.Point(1, 355);
		this.m_AutorangeLabel1.Name = "m_AutorangeLabel1";
		this.m_AutorangeLabel1.Size = new System.Drawing.Size(65, 20);
		this.m_AutorangeLabel1.TabIndex = 225;
		this.m_AutorangeLabel1.Text = "Autorange";
		this.m_AutorangeLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// m_AutoPreampLabel1
		// 
		this.m_AutoPreampLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
		this.m_AutoPreampLabel1.Location = new System.Drawing.Point(1, 375);
		this.m_AutoPreampLabel1.Name = "m_AutoPreampLabel1";
		this.m_AutoPreampLabel1.Size = new System.Drawing.Size(61, 43);
		this.m_AutoPreampLabel1.TabIndex = 226;
		this.m_AutoPreampLabel1.Text = "Auto Preamp";
		this.m_AutoPreampLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// ScanTableSetupControl
		// 
		this.Controls.Add(this.Range1_5Group);
		this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.Name = "ScanTableSetupControl";
		this.Size = new System.Drawing.Size(848, 640);
		this.Controls.SetChildIndex(this.Range1_5Group, 0);
		this.Controls.SetChildIndex(this._border, 0);
		this.m_R5AutoRulesPanel.ResumeLayout(false);
		this.m_R5AutoRulesPanel.PerformLayout();
		this.m_R4AutoRulesPanel.ResumeLayout(false);
		this.m_R4AutoRulesPanel.PerformLayout();
		this.m_R3AutoRulesPanel.ResumeLayout(false);
		this.m_R3AutoRulesPanel.PerformLayout();
		this.m_R2AutoRulesPanel.ResumeLayout(false);
		this.m_R2AutoRulesPanel.PerformLayout();
		this.m_R1AutoRulesPanel.ResumeLayout(false);
		this.m_R1AutoRulesPanel.PerformLayout();
		this.Range1_5Group.ResumeLayout(false);
		this.Range1_5Group.PerformLayout();
		this.ResumeLayout(false);
	}
	}
}
