using System;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public partial class ScanTableSetupControl2 : ResultControl
    {
        /// <summary>
        /// Builds the range 6 to 10 columns; each column is offset 152 pixels horizontally.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_R6AutoRulesPanel = new System.Windows.Forms.Panel();
            this.m_R6PPRBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R6PPRBWRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R6LogPRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R6LogPTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7AttenUnitLbl = new System.Windows.Forms.Label();
            this.m_AutoStepRulesLabel2 = new System.Windows.Forms.Label();
            this.m_R7AutoRulesPanel = new System.Windows.Forms.Panel();
            this.m_R7PPRBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7PPRBWRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R7LogPRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R7LogPTxtBox = new System.Windows.Forms.TextBox();
            this.m_scanPointsLbl2 = new System.Windows.Forms.Label();
            this.m_scanTimeLbl2 = new System.Windows.Forms.Label();
            this.m_stepSizeLbl2 = new System.Windows.Forms.Label();
            this.m_measTimeLbl2 = new System.Windows.Forms.Label();
            this.m_R6MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R7MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R8MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R9MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R10MeasTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_RFInputLabel2 = new System.Windows.Forms.Label();
            this.m_R6ScanPointsUnitLbl = new System.Windows.Forms.Label();
            this.m_R9ScanPointsUnitLbl = new System.Windows.Forms.Label();
            this.m_R8ScanPointsUnitLbl = new System.Windows.Forms.Label();
            this.m_R8AttenUnitLbl = new System.Windows.Forms.Label();
            this.m_R9AttenUnitLbl = new System.Windows.Forms.Label();
            this.m_R10AttenUnitLbl = new System.Windows.Forms.Label();
            this.m_R6AttenUnitLbl = new System.Windows.Forms.Label();
            this.m_R9StopUnitLbl = new System.Windows.Forms.Label();
            this.m_R9StartUnitLbl = new System.Windows.Forms.Label();
            this.m_R9RBWUnitLbl = new System.Windows.Forms.Label();
            this.m_R8StopUnitLbl = new System.Windows.Forms.Label();
            this.m_R8StartUnitLbl = new System.Windows.Forms.Label();
            this.m_R8RBWUnitLbl = new System.Windows.Forms.Label();
            this.m_R7StopUnitLbl = new System.Windows.Forms.Label();
            this.m_R7StartUnitLbl = new System.Windows.Forms.Label();
            this.m_R7RBWUnitLbl = new System.Windows.Forms.Label();
            this.m_R10StopUnitLbl = new System.Windows.Forms.Label();
            this.m_R10RBWUnitLbl = new System.Windows.Forms.Label();
            this.m_R9StepUnitLbl = new System.Windows.Forms.Label();
            this.m_R9MeasTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R6StopUnitLbl = new System.Windows.Forms.Label();
            this.m_R6StartUnitLbl = new System.Windows.Forms.Label();
            this.m_R6RBWUnitLbl = new System.Windows.Forms.Label();
            this.m_R6StepUnitLbl = new System.Windows.Forms.Label();
            this.m_R6MeasTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_IntPreampLabel2 = new System.Windows.Forms.Label();
            this.m_StopLabel2 = new System.Windows.Forms.Label();
            this.m_R6StopTxtBox = new System.Windows.Forms.TextBox();
            this.m_AttenLabel2 = new System.Windows.Forms.Label();
            this.m_R6AttenTxtBox = new System.Windows.Forms.TextBox();
            this.m_R6StartTxtBox = new System.Windows.Forms.TextBox();
            this.m_StartLabel2 = new System.Windows.Forms.Label();
            this.m_RBWLabel2 = new System.Windows.Forms.Label();
            this.m_R6RBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R6InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R6ScanPointsTxtBox = new System.Windows.Forms.TextBox();
            this.m_R6ScanTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R6ScanTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R6ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R6RBWAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R7StopTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7StartTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7RBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7StepUnitLbl = new System.Windows.Forms.Label();
            this.m_R7ScanPointsTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7ScanTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7ScanPointsUnitLbl = new System.Windows.Forms.Label();
            this.m_R7ScanTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R7MeasTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R7InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R7ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R7ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R7RBWAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R8StopTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8StartTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8RBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8StepUnitLbl = new System.Windows.Forms.Label();
            this.m_R8MeasTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R8ScanPointsTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8ScanTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8ScanTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R8InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R8ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R8ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R8RBWAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R9StopTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9StartTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9RBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9ScanPointsTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9ScanTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9ScanTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R9InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R9ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R9ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R9RBWAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R10StopTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10StartUnitLbl = new System.Windows.Forms.Label();
            this.m_R10ScanPointsTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10ScanTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10ScanPointsUnitLbl = new System.Windows.Forms.Label();
            this.m_R10ScanTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R10StartTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10RBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10StepUnitLbl = new System.Windows.Forms.Label();
            this.m_R10MeasTimeUnitLbl = new System.Windows.Forms.Label();
            this.m_R10InputComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R10ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R10ScanPointsAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R10RBWAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_Range6ChkBox = new System.Windows.Forms.CheckBox();
            this.m_Range7ChkBox = new System.Windows.Forms.CheckBox();
            this.m_Range8ChkBox = new System.Windows.Forms.CheckBox();
            this.m_Range9ChkBox = new System.Windows.Forms.CheckBox();
            this.m_Range10ChkBox = new System.Windows.Forms.CheckBox();
            this.m_R10AutoRulesPanel = new System.Windows.Forms.Panel();
            this.m_R10PPRBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10PPRBWRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R10LogPRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R10LogPTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9AutoRulesPanel = new System.Windows.Forms.Panel();
            this.m_R9LogPRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R9PPRBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9PPRBWRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R9LogPTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8AutoRulesPanel = new System.Windows.Forms.Panel();
            this.m_R8LogPRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R8PPRBWTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8PPRBWRdBtn = new System.Windows.Forms.RadioButton();
            this.m_R8LogPTxtBox = new System.Windows.Forms.TextBox();
            this.m_R6IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R7IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R8IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R9IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R10IntpreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R6StepAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R7StepAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R8StepAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R9StepAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R10StepAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R6StepTxtBox = new System.Windows.Forms.TextBox();
            this.m_R6MeasTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7StepTxtBox = new System.Windows.Forms.TextBox();
            this.m_R7MeasTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8StepTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8MeasTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9StepTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9MeasTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10StepTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10MeasTimeTxtBox = new System.Windows.Forms.TextBox();
            this.m_R6ScanTimeAutoChkBox = new System.Windows.Forms.CheckBox();
            this.m_R7AttenTxtBox = new System.Windows.Forms.TextBox();
            this.m_R8AttenTxtBox = new System.Windows.Forms.TextBox();
            this.m_R9AttenTxtBox = new System.Windows.Forms.TextBox();
            this.m_R10AttenTxtBox = new System.Windows.Forms.TextBox();
            this.m_AutoPreampLabel1 = new System.Windows.Forms.Label();
            this.m_AutorangeLabel1 = new System.Windows.Forms.Label();
            this.Range6_10Group = new System.Windows.Forms.GroupBox();
            this.m_R10AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R9AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R8AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R7AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R6AutoPreampComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R10AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R9AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R8AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R7AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R6AutorangeComboBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this.m_R6AutoRulesPanel.SuspendLayout();
            this.m_R7AutoRulesPanel.SuspendLayout();
            this.m_R10AutoRulesPanel.SuspendLayout();
            this.m_R9AutoRulesPanel.SuspendLayout();
            this.m_R8AutoRulesPanel.SuspendLayout();
            this.Range6_10Group.SuspendLayout();
            this.SuspendLayout();

            // 
            // _border
            //
            this._border.Size = new System.Drawing.Size(848, 640);
            this._border.TabIndex = 1;
            this._border.TabStop = false;
            // 
            // m_R6AutoRulesPanel
            // 
            this.m_R6AutoRulesPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_R6AutoRulesPanel.Controls.Add(this.m_R6PPRBWTxtBox);
            this.m_R6AutoRulesPanel.Controls.Add(this.m_R6PPRBWRdBtn);
            this.m_R6AutoRulesPanel.Controls.Add(this.m_R6LogPRdBtn);
            this.m_R6AutoRulesPanel.Controls.Add(this.m_R6LogPTxtBox);
            this.m_R6AutoRulesPanel.Location = new System.Drawing.Point(65, 237);
            this.m_R6AutoRulesPanel.Name = "m_R6AutoRulesPanel";
            this.m_R6AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
            this.m_R6AutoRulesPanel.TabIndex = 13;
            // 
            // m_R6PPRBWTxtBox
            // 
            this.m_R6PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
            this.m_R6PPRBWTxtBox.Name = "m_R6PPRBWTxtBox";
            this.m_R6PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R6PPRBWTxtBox.TabIndex = 14;
            this.m_R6PPRBWTxtBox.Text = "3.00";
            // 
            // m_R6PPRBWRdBtn
            // 
            this.m_R6PPRBWRdBtn.AutoSize = true;
            this.m_R6PPRBWRdBtn.BackColor = System.Drawing.Color.Transparent;
            this.m_R6PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R6PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
            this.m_R6PPRBWRdBtn.Name = "m_R6PPRBWRdBtn";
            this.m_R6PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
            this.m_R6PPRBWRdBtn.TabIndex = 0;
            this.m_R6PPRBWRdBtn.TabStop = true;
            this.m_R6PPRBWRdBtn.Text = "Pts/RBW";
            this.m_R6PPRBWRdBtn.UseVisualStyleBackColor = false;
            // 
            // m_R6LogPRdBtn
            // 
            this.m_R6LogPRdBtn.AutoSize = true;
            this.m_R6LogPRdBtn.BackColor = System.Drawing.Color.Transparent;
            this.m_R6LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R6LogPRdBtn.Location = new System.Drawing.Point(3, 25);
            this.m_R6LogPRdBtn.Name = "m_R6LogPRdBtn";
            this.m_R6LogPRdBtn.Size = new System.Drawing.Size(60, 19);
            this.m_R6LogPRdBtn.TabIndex = 1;
            this.m_R6LogPRdBtn.TabStop = true;
            this.m_R6LogPRdBtn.Text = "Log %";
            this.m_R6LogPRdBtn.UseVisualStyleBackColor = false;
            // 
            // m_R6LogPTxtBox
            // 
            this.m_R6LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6LogPTxtBox.Location = new System.Drawing.Point(72, 26);
            this.m_R6LogPTxtBox.Name = "m_R6LogPTxtBox";
            this.m_R6LogPTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R6LogPTxtBox.TabIndex = 15;
            this.m_R6LogPTxtBox.Text = "3.00";
            // 
            // m_R7AttenUnitLbl
            // 
            this.m_R7AttenUnitLbl.CausesValidation = false;
            this.m_R7AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7AttenUnitLbl.Location = new System.Drawing.Point(340, 296);
            this.m_R7AttenUnitLbl.Name = "m_R7AttenUnitLbl";
            this.m_R7AttenUnitLbl.Size = new System.Drawing.Size(26, 20);
            this.m_R7AttenUnitLbl.TabIndex = 196;
            this.m_R7AttenUnitLbl.Text = "dB";
            // 
            // m_AutoStepRulesLabel2
            // 
            this.m_AutoStepRulesLabel2.BackColor = System.Drawing.Color.Transparent;
            this.m_AutoStepRulesLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_AutoStepRulesLabel2.Location = new System.Drawing.Point(1, 237);
            this.m_AutoStepRulesLabel2.Name = "m_AutoStepRulesLabel2";
            this.m_AutoStepRulesLabel2.Size = new System.Drawing.Size(59, 32);
            this.m_AutoStepRulesLabel2.TabIndex = 16;
            this.m_AutoStepRulesLabel2.Text = "Auto Rules";
            this.m_AutoStepRulesLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R7AutoRulesPanel
            // 
            this.m_R7AutoRulesPanel.Controls.Add(this.m_R7PPRBWTxtBox);
            this.m_R7AutoRulesPanel.Controls.Add(this.m_R7PPRBWRdBtn);
            this.m_R7AutoRulesPanel.Controls.Add(this.m_R7LogPRdBtn);
            this.m_R7AutoRulesPanel.Controls.Add(this.m_R7LogPTxtBox);
            this.m_R7AutoRulesPanel.Location = new System.Drawing.Point(217, 237);
            this.m_R7AutoRulesPanel.Name = "m_R7AutoRulesPanel";
            this.m_R7AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
            this.m_R7AutoRulesPanel.TabIndex = 32;
            // 
            // m_R7PPRBWTxtBox
            // 
            this.m_R7PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
            this.m_R7PPRBWTxtBox.Name = "m_R7PPRBWTxtBox";
            this.m_R7PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R7PPRBWTxtBox.TabIndex = 34;
            this.m_R7PPRBWTxtBox.Text = "3.00";
            // 
            // m_R7PPRBWRdBtn
            // 
            this.m_R7PPRBWRdBtn.AutoSize = true;
            this.m_R7PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R7PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
            this.m_R7PPRBWRdBtn.Name = "m_R7PPRBWRdBtn";
            this.m_R7PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
            this.m_R7PPRBWRdBtn.TabIndex = 0;
            this.m_R7PPRBWRdBtn.TabStop = true;
            this.m_R7PPRBWRdBtn.Text = "Pts/RBW";
            this.m_R7PPRBWRdBtn.UseVisualStyleBackColor = true;
            // 
            // m_R7LogPRdBtn
            // 
            this.m_R7LogPRdBtn.AutoSize = true;
            this.m_R7LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R7LogPRdBtn.Location = new System.Drawing.Point(3, 25);
            this.m_R7LogPRdBtn.Name = "m_R7LogPRdBtn";
            this.m_R7LogPRdBtn.Size = new System.Drawing.Size(60, 19);
            this.m_R7LogPRdBtn.TabIndex = 1;
            this.m_R7LogPRdBtn.TabStop = true;
            this.m_R7LogPRdBtn.Text = "Log %";
            this.m_R7LogPRdBtn.UseVisualStyleBackColor = true;
            // 
            // m_R7LogPTxtBox
            // 
            this.m_R7LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7LogPTxtBox.Location = new System.Drawing.Point(72, 26);
            this.m_R7LogPTxtBox.Name = "m_R7LogPTxtBox";
            this.m_R7LogPTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R7LogPTxtBox.TabIndex = 34;
            this.m_R7LogPTxtBox.Text = "3.00";
            // 
            // m_scanPointsLbl2
            // 
            this.m_scanPointsLbl2.CausesValidation = false;
            this.m_scanPointsLbl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_scanPointsLbl2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_scanPointsLbl2.Location = new System.Drawing.Point(1, 202);
            this.m_scanPointsLbl2.Name = "m_scanPointsLbl2";
            this.m_scanPointsLbl2.Size = new System.Drawing.Size(76, 21);
            this.m_scanPointsLbl2.TabIndex = 0;
            this.m_scanPointsLbl2.Text = "Scan Pts";
            this.m_scanPointsLbl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_scanPointsLbl2.Enabled = false;
            // 
            // m_scanTimeLbl2
            // 
            this.m_scanTimeLbl2.CausesValidation = false;
            this.m_scanTimeLbl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_scanTimeLbl2.Location = new System.Drawing.Point(1, 175);
            this.m_scanTimeLbl2.Margin = new System.Windows.Forms.Padding(0);
            this.m_scanTimeLbl2.Name = "m_scanTimeLbl2";
            this.m_scanTimeLbl2.Size = new System.Drawing.Size(68, 21);
            this.m_scanTimeLbl2.TabIndex = 0;
            this.m_scanTimeLbl2.Text = "Scan Time";
            this.m_scanTimeLbl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_scanTimeLbl2.Enabled = false;
            // 
            // m_stepSizeLbl2
            // 
            this.m_stepSizeLbl2.CausesValidation = false;
            this.m_stepSizeLbl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_stepSizeLbl2.Location = new System.Drawing.Point(1, 142);
            this.m_stepSizeLbl2.Margin = new System.Windows.Forms.Padding(0);
            this.m_stepSizeLbl2.Name = "m_stepSizeLbl2";
            this.m_stepSizeLbl2.Size = new System.Drawing.Size(61, 21);
            this.m_stepSizeLbl2.TabIndex = 0;
            this.m_stepSizeLbl2.Text = "Step Size";
            this.m_stepSizeLbl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_measTimeLbl2
            // 
            this.m_measTimeLbl2.CausesValidation = false;
            this.m_measTimeLbl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_measTimeLbl2.Location = new System.Drawing.Point(1, 116);
            this.m_measTimeLbl2.Margin = new System.Windows.Forms.Padding(0);
            this.m_measTimeLbl2.Name = "m_measTimeLbl2";
            this.m_measTimeLbl2.Size = new System.Drawing.Size(69, 21);
            this.m_measTimeLbl2.TabIndex = 0;
            this.m_measTimeLbl2.Text = "Dwell Time";
            this.m_measTimeLbl2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6MeasTimeAutoChkBox
            // 
            this.m_R6MeasTimeAutoChkBox.AutoSize = true;
            this.m_R6MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R6MeasTimeAutoChkBox.Location = new System.Drawing.Point(69, 118);
            this.m_R6MeasTimeAutoChkBox.Name = "m_R6MeasTimeAutoChkBox";
            this.m_R6MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R6MeasTimeAutoChkBox.TabIndex = 5;
            this.m_R6MeasTimeAutoChkBox.Text = "(A)";
            this.m_R6MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R7MeasTimeAutoChkBox
            // 
            this.m_R7MeasTimeAutoChkBox.AutoSize = true;
            this.m_R7MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R7MeasTimeAutoChkBox.Location = new System.Drawing.Point(221, 118);
            this.m_R7MeasTimeAutoChkBox.Name = "m_R7MeasTimeAutoChkBox";
            this.m_R7MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R7MeasTimeAutoChkBox.TabIndex = 24;
            this.m_R7MeasTimeAutoChkBox.Text = "(A)";
            this.m_R7MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R8MeasTimeAutoChkBox
            // 
            this.m_R8MeasTimeAutoChkBox.AutoSize = true;
            this.m_R8MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R8MeasTimeAutoChkBox.Location = new System.Drawing.Point(373, 118);
            this.m_R8MeasTimeAutoChkBox.Name = "m_R8MeasTimeAutoChkBox";
            this.m_R8MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R8MeasTimeAutoChkBox.TabIndex = 43;
            this.m_R8MeasTimeAutoChkBox.Text = "(A)";
            this.m_R8MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R9MeasTimeAutoChkBox
            // 
            this.m_R9MeasTimeAutoChkBox.AutoSize = true;
            this.m_R9MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R9MeasTimeAutoChkBox.Location = new System.Drawing.Point(525, 118);
            this.m_R9MeasTimeAutoChkBox.Name = "m_R9MeasTimeAutoChkBox";
            this.m_R9MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R9MeasTimeAutoChkBox.TabIndex = 62;
            this.m_R9MeasTimeAutoChkBox.Text = "(A)";
            this.m_R9MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R10MeasTimeAutoChkBox
            // 
            this.m_R10MeasTimeAutoChkBox.AutoSize = true;
            this.m_R10MeasTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10MeasTimeAutoChkBox.Location = new System.Drawing.Point(677, 118);
            this.m_R10MeasTimeAutoChkBox.Name = "m_R10MeasTimeAutoChkBox";
            this.m_R10MeasTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R10MeasTimeAutoChkBox.TabIndex = 81;
            this.m_R10MeasTimeAutoChkBox.Text = "(A)";
            this.m_R10MeasTimeAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_RFInputLabel2
            // 
            this.m_RFInputLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_RFInputLabel2.Location = new System.Drawing.Point(1, 418);
            this.m_RFInputLabel2.Name = "m_RFInputLabel2";
            this.m_RFInputLabel2.Size = new System.Drawing.Size(67, 20);
            this.m_RFInputLabel2.TabIndex = 179;
            this.m_RFInputLabel2.Text = "RF Input";
            this.m_RFInputLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6ScanPointsUnitLbl
            // 
            this.m_R6ScanPointsUnitLbl.CausesValidation = false;
            this.m_R6ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6ScanPointsUnitLbl.Location = new System.Drawing.Point(187, 203);
            this.m_R6ScanPointsUnitLbl.Name = "m_R6ScanPointsUnitLbl";
            this.m_R6ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 20);
            this.m_R6ScanPointsUnitLbl.TabIndex = 199;
            this.m_R6ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R6ScanPointsUnitLbl.Enabled = false;
            // 
            // m_R9ScanPointsUnitLbl
            // 
            this.m_R9ScanPointsUnitLbl.CausesValidation = false;
            this.m_R9ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9ScanPointsUnitLbl.Location = new System.Drawing.Point(643, 203);
            this.m_R9ScanPointsUnitLbl.Name = "m_R9ScanPointsUnitLbl";
            this.m_R9ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 20);
            this.m_R9ScanPointsUnitLbl.TabIndex = 198;
            this.m_R9ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R9ScanPointsUnitLbl.Enabled = false;
            // 
            // m_R8ScanPointsUnitLbl
            // 
            this.m_R8ScanPointsUnitLbl.CausesValidation = false;
            this.m_R8ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8ScanPointsUnitLbl.Location = new System.Drawing.Point(491, 203);
            this.m_R8ScanPointsUnitLbl.Name = "m_R8ScanPointsUnitLbl";
            this.m_R8ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 20);
            this.m_R8ScanPointsUnitLbl.TabIndex = 197;
            this.m_R8ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R8ScanPointsUnitLbl.Enabled = false;
            // 
            // m_R8AttenUnitLbl
            // 
            this.m_R8AttenUnitLbl.CausesValidation = false;
            this.m_R8AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8AttenUnitLbl.Location = new System.Drawing.Point(491, 296);
            this.m_R8AttenUnitLbl.Name = "m_R8AttenUnitLbl";
            this.m_R8AttenUnitLbl.Size = new System.Drawing.Size(29, 20);
            this.m_R8AttenUnitLbl.TabIndex = 195;
            this.m_R8AttenUnitLbl.Text = "dB";
            // 
            // m_R9AttenUnitLbl
            // 
            this.m_R9AttenUnitLbl.CausesValidation = false;
            this.m_R9AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9AttenUnitLbl.Location = new System.Drawing.Point(643, 296);
            this.m_R9AttenUnitLbl.Name = "m_R9AttenUnitLbl";
            this.m_R9AttenUnitLbl.Size = new System.Drawing.Size(29, 20);
            this.m_R9AttenUnitLbl.TabIndex = 194;
            this.m_R9AttenUnitLbl.Text = "dB";
            // 
            // m_R10AttenUnitLbl
            // 
            this.m_R10AttenUnitLbl.CausesValidation = false;
            this.m_R10AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10AttenUnitLbl.Location = new System.Drawing.Point(795, 296);
            this.m_R10AttenUnitLbl.Name = "m_R10AttenUnitLbl";
            this.m_R10AttenUnitLbl.Size = new System.Drawing.Size(29, 20);
            this.m_R10AttenUnitLbl.TabIndex = 193;
            this.m_R10AttenUnitLbl.Text = "dB";
            // 
            // m_R6AttenUnitLbl
            // 
            this.m_R6AttenUnitLbl.CausesValidation = false;
            this.m_R6AttenUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6AttenUnitLbl.Location = new System.Drawing.Point(187, 296);
            this.m_R6AttenUnitLbl.Name = "m_R6AttenUnitLbl";
            this.m_R6AttenUnitLbl.Size = new System.Drawing.Size(29, 20);
            this.m_R6AttenUnitLbl.TabIndex = 192;
            this.m_R6AttenUnitLbl.Text = "dB";
            // 
            // m_R9StopUnitLbl
            // 
            this.m_R9StopUnitLbl.CausesValidation = false;
            this.m_R9StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9StopUnitLbl.Location = new System.Drawing.Point(643, 62);
            this.m_R9StopUnitLbl.Name = "m_R9StopUnitLbl";
            this.m_R9StopUnitLbl.Size = new System.Drawing.Size(43, 20);
            this.m_R9StopUnitLbl.TabIndex = 191;
            this.m_R9StopUnitLbl.Text = "GHz";
            this.m_R9StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R9StartUnitLbl
            // 
            this.m_R9StartUnitLbl.CausesValidation = false;
            this.m_R9StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9StartUnitLbl.Location = new System.Drawing.Point(643, 36);
            this.m_R9StartUnitLbl.Name = "m_R9StartUnitLbl";
            this.m_R9StartUnitLbl.Size = new System.Drawing.Size(45, 20);
            this.m_R9StartUnitLbl.TabIndex = 190;
            this.m_R9StartUnitLbl.Text = "MHz";
            this.m_R9StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R9RBWUnitLbl
            // 
            this.m_R9RBWUnitLbl.CausesValidation = false;
            this.m_R9RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9RBWUnitLbl.Location = new System.Drawing.Point(643, 88);
            this.m_R9RBWUnitLbl.Name = "m_R9RBWUnitLbl";
            this.m_R9RBWUnitLbl.Size = new System.Drawing.Size(43, 20);
            this.m_R9RBWUnitLbl.TabIndex = 189;
            this.m_R9RBWUnitLbl.Text = "Hz";
            this.m_R9RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R8StopUnitLbl
            // 
            this.m_R8StopUnitLbl.CausesValidation = false;
            this.m_R8StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8StopUnitLbl.Location = new System.Drawing.Point(491, 62);
            this.m_R8StopUnitLbl.Name = "m_R8StopUnitLbl";
            this.m_R8StopUnitLbl.Size = new System.Drawing.Size(43, 20);
            this.m_R8StopUnitLbl.TabIndex = 188;
            this.m_R8StopUnitLbl.Text = "GHz";
            this.m_R8StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R8StartUnitLbl
            // 
            this.m_R8StartUnitLbl.CausesValidation = false;
            this.m_R8StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8StartUnitLbl.Location = new System.Drawing.Point(491, 36);
            this.m_R8StartUnitLbl.Name = "m_R8StartUnitLbl";
            this.m_R8StartUnitLbl.Size = new System.Drawing.Size(45, 20);
            this.m_R8StartUnitLbl.TabIndex = 187;
            this.m_R8StartUnitLbl.Text = "MHz";
            this.m_R8StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R8RBWUnitLbl
            // 
            this.m_R8RBWUnitLbl.CausesValidation = false;
            this.m_R8RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8RBWUnitLbl.Location = new System.Drawing.Point(491, 88);
            this.m_R8RBWUnitLbl.Name = "m_R8RBWUnitLbl";
            this.m_R8RBWUnitLbl.Size = new System.Drawing.Size(43, 20);
            this.m_R8RBWUnitLbl.TabIndex = 186;
            this.m_R8RBWUnitLbl.Text = "Hz";
            this.m_R8RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R7StopUnitLbl
            // 
            this.m_R7StopUnitLbl.CausesValidation = false;
            this.m_R7StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7StopUnitLbl.Location = new System.Drawing.Point(339, 62);
            this.m_R7StopUnitLbl.Name = "m_R7StopUnitLbl";
            this.m_R7StopUnitLbl.Size = new System.Drawing.Size(43, 20);
            this.m_R7StopUnitLbl.TabIndex = 185;
            this.m_R7StopUnitLbl.Text = "GHz";
            this.m_R7StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R7StartUnitLbl
            // 
            this.m_R7StartUnitLbl.CausesValidation = false;
            this.m_R7StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7StartUnitLbl.Location = new System.Drawing.Point(339, 36);
            this.m_R7StartUnitLbl.Name = "m_R7StartUnitLbl";
            this.m_R7StartUnitLbl.Size = new System.Drawing.Size(45, 20);
            this.m_R7StartUnitLbl.TabIndex = 184;
            this.m_R7StartUnitLbl.Text = "MHz";
            this.m_R7StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R7RBWUnitLbl
            // 
            this.m_R7RBWUnitLbl.CausesValidation = false;
            this.m_R7RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7RBWUnitLbl.Location = new System.Drawing.Point(339, 88);
            this.m_R7RBWUnitLbl.Name = "m_R7RBWUnitLbl";
            this.m_R7RBWUnitLbl.Size = new System.Drawing.Size(43, 20);
            this.m_R7RBWUnitLbl.TabIndex = 183;
            this.m_R7RBWUnitLbl.Text = "Hz";
            this.m_R7RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R10StopUnitLbl
            // 
            this.m_R10StopUnitLbl.CausesValidation = false;
            this.m_R10StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10StopUnitLbl.Location = new System.Drawing.Point(795, 62);
            this.m_R10StopUnitLbl.Name = "m_R10StopUnitLbl";
            this.m_R10StopUnitLbl.Size = new System.Drawing.Size(32, 20);
            this.m_R10StopUnitLbl.TabIndex = 182;
            this.m_R10StopUnitLbl.Text = "GHz";
            this.m_R10StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R10RBWUnitLbl
            // 
            this.m_R10RBWUnitLbl.CausesValidation = false;
            this.m_R10RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10RBWUnitLbl.Location = new System.Drawing.Point(795, 88);
            this.m_R10RBWUnitLbl.Name = "m_R10RBWUnitLbl";
            this.m_R10RBWUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R10RBWUnitLbl.TabIndex = 181;
            this.m_R10RBWUnitLbl.Text = "Hz";
            this.m_R10RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R9StepUnitLbl
            // 
            this.m_R9StepUnitLbl.CausesValidation = false;
            this.m_R9StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9StepUnitLbl.Location = new System.Drawing.Point(643, 143);
            this.m_R9StepUnitLbl.Name = "m_R9StepUnitLbl";
            this.m_R9StepUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R9StepUnitLbl.TabIndex = 180;
            this.m_R9StepUnitLbl.Text = "Hz";
            this.m_R9StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R9MeasTimeUnitLbl
            // 
            this.m_R9MeasTimeUnitLbl.CausesValidation = false;
            this.m_R9MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9MeasTimeUnitLbl.Location = new System.Drawing.Point(643, 115);
            this.m_R9MeasTimeUnitLbl.Name = "m_R9MeasTimeUnitLbl";
            this.m_R9MeasTimeUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R9MeasTimeUnitLbl.TabIndex = 179;
            this.m_R9MeasTimeUnitLbl.Text = "s";
            this.m_R9MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6StopUnitLbl
            // 
            this.m_R6StopUnitLbl.CausesValidation = false;
            this.m_R6StopUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6StopUnitLbl.Location = new System.Drawing.Point(187, 62);
            this.m_R6StopUnitLbl.Name = "m_R6StopUnitLbl";
            this.m_R6StopUnitLbl.Size = new System.Drawing.Size(43, 20);
            this.m_R6StopUnitLbl.TabIndex = 178;
            this.m_R6StopUnitLbl.Text = "GHz";
            this.m_R6StopUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6StartUnitLbl
            // 
            this.m_R6StartUnitLbl.CausesValidation = false;
            this.m_R6StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6StartUnitLbl.Location = new System.Drawing.Point(187, 36);
            this.m_R6StartUnitLbl.Name = "m_R6StartUnitLbl";
            this.m_R6StartUnitLbl.Size = new System.Drawing.Size(45, 20);
            this.m_R6StartUnitLbl.TabIndex = 177;
            this.m_R6StartUnitLbl.Text = "MHz";
            this.m_R6StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6RBWUnitLbl
            // 
            this.m_R6RBWUnitLbl.CausesValidation = false;
            this.m_R6RBWUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6RBWUnitLbl.Location = new System.Drawing.Point(187, 88);
            this.m_R6RBWUnitLbl.Name = "m_R6RBWUnitLbl";
            this.m_R6RBWUnitLbl.Size = new System.Drawing.Size(43, 20);
            this.m_R6RBWUnitLbl.TabIndex = 176;
            this.m_R6RBWUnitLbl.Text = "Hz";
            this.m_R6RBWUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6StepUnitLbl
            // 
            this.m_R6StepUnitLbl.CausesValidation = false;
            this.m_R6StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6StepUnitLbl.Location = new System.Drawing.Point(187, 143);
            this.m_R6StepUnitLbl.Name = "m_R6StepUnitLbl";
            this.m_R6StepUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R6StepUnitLbl.TabIndex = 175;
            this.m_R6StepUnitLbl.Text = "Hz";
            this.m_R6StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6MeasTimeUnitLbl
            // 
            this.m_R6MeasTimeUnitLbl.CausesValidation = false;
            this.m_R6MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6MeasTimeUnitLbl.Location = new System.Drawing.Point(187, 115);
            this.m_R6MeasTimeUnitLbl.Name = "m_R6MeasTimeUnitLbl";
            this.m_R6MeasTimeUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R6MeasTimeUnitLbl.TabIndex = 174;
            this.m_R6MeasTimeUnitLbl.Text = "s";
            this.m_R6MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_IntPreampLabel2
            // 
            this.m_IntPreampLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_IntPreampLabel2.Location = new System.Drawing.Point(1, 324);
            this.m_IntPreampLabel2.Name = "m_IntPreampLabel2";
            this.m_IntPreampLabel2.Size = new System.Drawing.Size(67, 20);
            this.m_IntPreampLabel2.TabIndex = 173;
            this.m_IntPreampLabel2.Text = "Int Preamp";
            this.m_IntPreampLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_StopLabel2
            // 
            this.m_StopLabel2.CausesValidation = false;
            this.m_StopLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_StopLabel2.Location = new System.Drawing.Point(1, 62);
            this.m_StopLabel2.Name = "m_StopLabel2";
            this.m_StopLabel2.Size = new System.Drawing.Size(40, 20);
            this.m_StopLabel2.TabIndex = 156;
            this.m_StopLabel2.Text = "Stop";
            this.m_StopLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6StopTxtBox
            // 
            this.m_R6StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6StopTxtBox.Location = new System.Drawing.Point(69, 61);
            this.m_R6StopTxtBox.Name = "m_R6StopTxtBox";
            this.m_R6StopTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R6StopTxtBox.TabIndex = 2;
            this.m_R6StopTxtBox.Text = "3.000000000";
            // 
            // m_AttenLabel2
            // 
            this.m_AttenLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_AttenLabel2.Location = new System.Drawing.Point(1, 291);
            this.m_AttenLabel2.Name = "m_AttenLabel2";
            this.m_AttenLabel2.Size = new System.Drawing.Size(42, 20);
            this.m_AttenLabel2.TabIndex = 158;
            this.m_AttenLabel2.Text = "Atten";
            this.m_AttenLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6AttenTxtBox
            // 
            this.m_R6AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6AttenTxtBox.Location = new System.Drawing.Point(69, 296);
            this.m_R6AttenTxtBox.Name = "m_R6AttenTxtBox";
            this.m_R6AttenTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R6AttenTxtBox.TabIndex = 16;
            this.m_R6AttenTxtBox.Text = "0.00";
            // 
            // m_R6StartTxtBox
            // 
            this.m_R6StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6StartTxtBox.Location = new System.Drawing.Point(69, 36);
            this.m_R6StartTxtBox.Name = "m_R6StartTxtBox";
            this.m_R6StartTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R6StartTxtBox.TabIndex = 1;
            this.m_R6StartTxtBox.Text = "10.000000";
            // 
            // m_StartLabel2
            // 
            this.m_StartLabel2.CausesValidation = false;
            this.m_StartLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_StartLabel2.Location = new System.Drawing.Point(1, 36);
            this.m_StartLabel2.Name = "m_StartLabel2";
            this.m_StartLabel2.Size = new System.Drawing.Size(37, 20);
            this.m_StartLabel2.TabIndex = 162;
            this.m_StartLabel2.Text = "Start";
            this.m_StartLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_RBWLabel2
            // 
            this.m_RBWLabel2.CausesValidation = false;
            this.m_RBWLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_RBWLabel2.Location = new System.Drawing.Point(1, 88);
            this.m_RBWLabel2.Name = "m_RBWLabel2";
            this.m_RBWLabel2.Size = new System.Drawing.Size(41, 20);
            this.m_RBWLabel2.TabIndex = 163;
            this.m_RBWLabel2.Text = "RBW";
            this.m_RBWLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R6RBWTxtBox
            // 
            this.m_R6RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6RBWTxtBox.Location = new System.Drawing.Point(108, 88);
            this.m_R6RBWTxtBox.Name = "m_R6RBWTxtBox";
            this.m_R6RBWTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R6RBWTxtBox.TabIndex = 4;
            this.m_R6RBWTxtBox.Text = "120";
            // 
            // m_R6InputComboBox
            // 
            this.m_R6InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R6InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6InputComboBox.Location = new System.Drawing.Point(69, 416);
            this.m_R6InputComboBox.Name = "m_R6InputComboBox";
            this.m_R6InputComboBox.Parameter = null;
            this.m_R6InputComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R6InputComboBox.TabIndex = 18;
            // 
            // m_R6ScanPointsTxtBox
            // 
            this.m_R6ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6ScanPointsTxtBox.Location = new System.Drawing.Point(108, 204);
            this.m_R6ScanPointsTxtBox.Name = "m_R6ScanPointsTxtBox";
            this.m_R6ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R6ScanPointsTxtBox.TabIndex = 12;
            this.m_R6ScanPointsTxtBox.Text = "3.0000000";
            this.m_R6ScanPointsTxtBox.Enabled = false;
            // 
            // m_R6ScanTimeTxtBox
            // 
            this.m_R6ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6ScanTimeTxtBox.Location = new System.Drawing.Point(108, 176);
            this.m_R6ScanTimeTxtBox.Name = "m_R6ScanTimeTxtBox";
            this.m_R6ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R6ScanTimeTxtBox.TabIndex = 8;
            this.m_R6ScanTimeTxtBox.Text = "3.00";
            this.m_R6ScanTimeTxtBox.Enabled = false;
            // 
            // m_R6ScanTimeUnitLbl
            // 
            this.m_R6ScanTimeUnitLbl.CausesValidation = false;
            this.m_R6ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6ScanTimeUnitLbl.Location = new System.Drawing.Point(189, 175);
            this.m_R6ScanTimeUnitLbl.Name = "m_R6ScanTimeUnitLbl";
            this.m_R6ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
            this.m_R6ScanTimeUnitLbl.TabIndex = 118;
            this.m_R6ScanTimeUnitLbl.Text = "s";
            this.m_R6ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R6ScanTimeUnitLbl.Enabled = false;
            // 
            // m_R6ScanPointsAutoChkBox
            // 
            this.m_R6ScanPointsAutoChkBox.AutoSize = true;
            this.m_R6ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R6ScanPointsAutoChkBox.Location = new System.Drawing.Point(69, 207);
            this.m_R6ScanPointsAutoChkBox.Name = "m_R6ScanPointsAutoChkBox";
            this.m_R6ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R6ScanPointsAutoChkBox.TabIndex = 10;
            this.m_R6ScanPointsAutoChkBox.Text = "(A)";
            this.m_R6ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R6ScanPointsAutoChkBox.Enabled = false;
            // 
            // m_R6RBWAutoChkBox
            // 
            this.m_R6RBWAutoChkBox.AutoSize = true;
            this.m_R6RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R6RBWAutoChkBox.Location = new System.Drawing.Point(69, 91);
            this.m_R6RBWAutoChkBox.Name = "m_R6RBWAutoChkBox";
            this.m_R6RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R6RBWAutoChkBox.TabIndex = 3;
            this.m_R6RBWAutoChkBox.Text = "(A)";
            this.m_R6RBWAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R7StopTxtBox
            // 
            this.m_R7StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7StopTxtBox.Location = new System.Drawing.Point(221, 61);
            this.m_R7StopTxtBox.Name = "m_R7StopTxtBox";
            this.m_R7StopTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R7StopTxtBox.TabIndex = 21;
            this.m_R7StopTxtBox.Text = "3.000000000";
            // 
            // m_R7StartTxtBox
            // 
            this.m_R7StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7StartTxtBox.Location = new System.Drawing.Point(221, 36);
            this.m_R7StartTxtBox.Name = "m_R7StartTxtBox";
            this.m_R7StartTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R7StartTxtBox.TabIndex = 20;
            this.m_R7StartTxtBox.Text = "10.000000";
            // 
            // m_R7RBWTxtBox
            // 
            this.m_R7RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7RBWTxtBox.Location = new System.Drawing.Point(260, 88);
            this.m_R7RBWTxtBox.Name = "m_R7RBWTxtBox";
            this.m_R7RBWTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R7RBWTxtBox.TabIndex = 23;
            this.m_R7RBWTxtBox.Text = "120";
            // 
            // m_R7StepUnitLbl
            // 
            this.m_R7StepUnitLbl.CausesValidation = false;
            this.m_R7StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7StepUnitLbl.Location = new System.Drawing.Point(339, 143);
            this.m_R7StepUnitLbl.Name = "m_R7StepUnitLbl";
            this.m_R7StepUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R7StepUnitLbl.TabIndex = 117;
            this.m_R7StepUnitLbl.Text = "Hz";
            this.m_R7StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R7ScanPointsTxtBox
            // 
            this.m_R7ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7ScanPointsTxtBox.Location = new System.Drawing.Point(260, 204);
            this.m_R7ScanPointsTxtBox.Name = "m_R7ScanPointsTxtBox";
            this.m_R7ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R7ScanPointsTxtBox.TabIndex = 31;
            this.m_R7ScanPointsTxtBox.Text = "3.0000000";
            this.m_R7ScanPointsTxtBox.Enabled = false;
            // 
            // m_R7ScanTimeTxtBox
            // 
            this.m_R7ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7ScanTimeTxtBox.Location = new System.Drawing.Point(260, 176);
            this.m_R7ScanTimeTxtBox.Name = "m_R7ScanTimeTxtBox";
            this.m_R7ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R7ScanTimeTxtBox.TabIndex = 27;
            this.m_R7ScanTimeTxtBox.Text = "3.00";
            this.m_R7ScanTimeTxtBox.Enabled = false;
            // 
            // m_R7ScanPointsUnitLbl
            // 
            this.m_R7ScanPointsUnitLbl.CausesValidation = false;
            this.m_R7ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7ScanPointsUnitLbl.Location = new System.Drawing.Point(441, 203);
            this.m_R7ScanPointsUnitLbl.Name = "m_R7ScanPointsUnitLbl";
            this.m_R7ScanPointsUnitLbl.Size = new System.Drawing.Size(30, 20);
            this.m_R7ScanPointsUnitLbl.TabIndex = 116;
            this.m_R7ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R7ScanPointsUnitLbl.Enabled = false;
            // 
            // m_R7ScanTimeUnitLbl
            // 
            this.m_R7ScanTimeUnitLbl.CausesValidation = false;
            this.m_R7ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7ScanTimeUnitLbl.Location = new System.Drawing.Point(341, 175);
            this.m_R7ScanTimeUnitLbl.Name = "m_R7ScanTimeUnitLbl";
            this.m_R7ScanTimeUnitLbl.Size = new System.Drawing.Size(29, 20);
            this.m_R7ScanTimeUnitLbl.TabIndex = 115;
            this.m_R7ScanTimeUnitLbl.Text = "s";
            this.m_R7ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R7ScanTimeUnitLbl.Enabled = false;
            // 
            // m_R7MeasTimeUnitLbl
            // 
            this.m_R7MeasTimeUnitLbl.CausesValidation = false;
            this.m_R7MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7MeasTimeUnitLbl.Location = new System.Drawing.Point(339, 115);
            this.m_R7MeasTimeUnitLbl.Name = "m_R7MeasTimeUnitLbl";
            this.m_R7MeasTimeUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R7MeasTimeUnitLbl.TabIndex = 114;
            this.m_R7MeasTimeUnitLbl.Text = "s";
            this.m_R7MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R7InputComboBox
            // 
            this.m_R7InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R7InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7InputComboBox.Location = new System.Drawing.Point(221, 416);
            this.m_R7InputComboBox.Name = "m_R7InputComboBox";
            this.m_R7InputComboBox.Parameter = null;
            this.m_R7InputComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R7InputComboBox.TabIndex = 37;
            // 
            // m_R7ScanTimeAutoChkBox
            // 
            this.m_R7ScanTimeAutoChkBox.AutoSize = true;
            this.m_R7ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R7ScanTimeAutoChkBox.Location = new System.Drawing.Point(221, 179);
            this.m_R7ScanTimeAutoChkBox.Name = "m_R7ScanTimeAutoChkBox";
            this.m_R7ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R7ScanTimeAutoChkBox.TabIndex = 25;
            this.m_R7ScanTimeAutoChkBox.Text = "(A)";
            this.m_R7ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R7ScanTimeAutoChkBox.Enabled = false;
            // 
            // m_R7ScanPointsAutoChkBox
            // 
            this.m_R7ScanPointsAutoChkBox.AutoSize = true;
            this.m_R7ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R7ScanPointsAutoChkBox.Location = new System.Drawing.Point(221, 207);
            this.m_R7ScanPointsAutoChkBox.Name = "m_R7ScanPointsAutoChkBox";
            this.m_R7ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R7ScanPointsAutoChkBox.TabIndex = 29;
            this.m_R7ScanPointsAutoChkBox.Text = "(A)";
            this.m_R7ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R7ScanPointsAutoChkBox.Enabled = false;
            // 
            // m_R7RBWAutoChkBox
            // 
            this.m_R7RBWAutoChkBox.AutoSize = true;
            this.m_R7RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R7RBWAutoChkBox.Location = new System.Drawing.Point(221, 91);
            this.m_R7RBWAutoChkBox.Name = "m_R7RBWAutoChkBox";
            this.m_R7RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R7RBWAutoChkBox.TabIndex = 22;
            this.m_R7RBWAutoChkBox.Text = "(A)";
            this.m_R7RBWAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R8StopTxtBox
            // 
            this.m_R8StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8StopTxtBox.Location = new System.Drawing.Point(373, 61);
            this.m_R8StopTxtBox.Name = "m_R8StopTxtBox";
            this.m_R8StopTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R8StopTxtBox.TabIndex = 40;
            this.m_R8StopTxtBox.Text = "3.000000000";
            // 
            // m_R8StartTxtBox
            // 
            this.m_R8StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8StartTxtBox.Location = new System.Drawing.Point(373, 36);
            this.m_R8StartTxtBox.Name = "m_R8StartTxtBox";
            this.m_R8StartTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R8StartTxtBox.TabIndex = 39;
            this.m_R8StartTxtBox.Text = "10.000000";
            // 
            // m_R8RBWTxtBox
            // 
            this.m_R8RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8RBWTxtBox.Location = new System.Drawing.Point(412, 88);
            this.m_R8RBWTxtBox.Name = "m_R8RBWTxtBox";
            this.m_R8RBWTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R8RBWTxtBox.TabIndex = 42;
            this.m_R8RBWTxtBox.Text = "120";
            // 
            // m_R8StepUnitLbl
            // 
            this.m_R8StepUnitLbl.CausesValidation = false;
            this.m_R8StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8StepUnitLbl.Location = new System.Drawing.Point(491, 143);
            this.m_R8StepUnitLbl.Name = "m_R8StepUnitLbl";
            this.m_R8StepUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R8StepUnitLbl.TabIndex = 113;
            this.m_R8StepUnitLbl.Text = "Hz";
            this.m_R8StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R8MeasTimeUnitLbl
            // 
            this.m_R8MeasTimeUnitLbl.CausesValidation = false;
            this.m_R8MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8MeasTimeUnitLbl.Location = new System.Drawing.Point(491, 115);
            this.m_R8MeasTimeUnitLbl.Name = "m_R8MeasTimeUnitLbl";
            this.m_R8MeasTimeUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R8MeasTimeUnitLbl.TabIndex = 112;
            this.m_R8MeasTimeUnitLbl.Text = "s";
            this.m_R8MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R8ScanPointsTxtBox
            // 
            this.m_R8ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8ScanPointsTxtBox.Location = new System.Drawing.Point(412, 204);
            this.m_R8ScanPointsTxtBox.Name = "m_R8ScanPointsTxtBox";
            this.m_R8ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R8ScanPointsTxtBox.TabIndex = 50;
            this.m_R8ScanPointsTxtBox.Text = "3.0000000";
            this.m_R8ScanPointsTxtBox.Enabled = false;
            // 
            // m_R8ScanTimeTxtBox
            // 
            this.m_R8ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8ScanTimeTxtBox.Location = new System.Drawing.Point(412, 176);
            this.m_R8ScanTimeTxtBox.Name = "m_R8ScanTimeTxtBox";
            this.m_R8ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R8ScanTimeTxtBox.TabIndex = 46;
            this.m_R8ScanTimeTxtBox.Text = "3.00";
            this.m_R8ScanTimeTxtBox.Enabled = false;
            // 
            // m_R8ScanTimeUnitLbl
            // 
            this.m_R8ScanTimeUnitLbl.CausesValidation = false;
            this.m_R8ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8ScanTimeUnitLbl.Location = new System.Drawing.Point(493, 175);
            this.m_R8ScanTimeUnitLbl.Name = "m_R8ScanTimeUnitLbl";
            this.m_R8ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
            this.m_R8ScanTimeUnitLbl.TabIndex = 111;
            this.m_R8ScanTimeUnitLbl.Text = "s";
            this.m_R8ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R8ScanTimeUnitLbl.Enabled = false;
            // 
            // m_R8InputComboBox
            // 
            this.m_R8InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R8InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8InputComboBox.Location = new System.Drawing.Point(373, 416);
            this.m_R8InputComboBox.Name = "m_R8InputComboBox";
            this.m_R8InputComboBox.Parameter = null;
            this.m_R8InputComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R8InputComboBox.TabIndex = 56;
            // 
            // m_R8ScanTimeAutoChkBox
            // 
            this.m_R8ScanTimeAutoChkBox.AutoSize = true;
            this.m_R8ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R8ScanTimeAutoChkBox.Location = new System.Drawing.Point(373, 179);
            this.m_R8ScanTimeAutoChkBox.Name = "m_R8ScanTimeAutoChkBox";
            this.m_R8ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R8ScanTimeAutoChkBox.TabIndex = 44;
            this.m_R8ScanTimeAutoChkBox.Text = "(A)";
            this.m_R8ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R8ScanTimeAutoChkBox.Enabled = false;
            // 
            // m_R8ScanPointsAutoChkBox
            // 
            this.m_R8ScanPointsAutoChkBox.AutoSize = true;
            this.m_R8ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R8ScanPointsAutoChkBox.Location = new System.Drawing.Point(373, 207);
            this.m_R8ScanPointsAutoChkBox.Name = "m_R8ScanPointsAutoChkBox";
            this.m_R8ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R8ScanPointsAutoChkBox.TabIndex = 48;
            this.m_R8ScanPointsAutoChkBox.Text = "(A)";
            this.m_R8ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R8ScanPointsAutoChkBox.Enabled = false;
            // 
            // m_R8RBWAutoChkBox
            // 
            this.m_R8RBWAutoChkBox.AutoSize = true;
            this.m_R8RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R8RBWAutoChkBox.Location = new System.Drawing.Point(373, 91);
            this.m_R8RBWAutoChkBox.Name = "m_R8RBWAutoChkBox";
            this.m_R8RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R8RBWAutoChkBox.TabIndex = 41;
            this.m_R8RBWAutoChkBox.Text = "(A)";
            this.m_R8RBWAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R9StopTxtBox
            // 
            this.m_R9StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9StopTxtBox.Location = new System.Drawing.Point(525, 61);
            this.m_R9StopTxtBox.Name = "m_R9StopTxtBox";
            this.m_R9StopTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R9StopTxtBox.TabIndex = 59;
            this.m_R9StopTxtBox.Text = "3.000000000";
            // 
            // m_R9StartTxtBox
            // 
            this.m_R9StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9StartTxtBox.Location = new System.Drawing.Point(525, 36);
            this.m_R9StartTxtBox.Name = "m_R9StartTxtBox";
            this.m_R9StartTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R9StartTxtBox.TabIndex = 58;
            this.m_R9StartTxtBox.Text = "10.000000";
            // 
            // m_R9RBWTxtBox
            // 
            this.m_R9RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9RBWTxtBox.Location = new System.Drawing.Point(564, 88);
            this.m_R9RBWTxtBox.Name = "m_R9RBWTxtBox";
            this.m_R9RBWTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R9RBWTxtBox.TabIndex = 61;
            this.m_R9RBWTxtBox.Text = "120";
            // 
            // m_R9ScanPointsTxtBox
            // 
            this.m_R9ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9ScanPointsTxtBox.Location = new System.Drawing.Point(564, 204);
            this.m_R9ScanPointsTxtBox.Name = "m_R9ScanPointsTxtBox";
            this.m_R9ScanPointsTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R9ScanPointsTxtBox.TabIndex = 69;
            this.m_R9ScanPointsTxtBox.Text = "3.0000000";
            this.m_R9ScanPointsTxtBox.Enabled = false;
            // 
            // m_R9ScanTimeTxtBox
            // 
            this.m_R9ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9ScanTimeTxtBox.Location = new System.Drawing.Point(564, 176);
            this.m_R9ScanTimeTxtBox.Name = "m_R9ScanTimeTxtBox";
            this.m_R9ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R9ScanTimeTxtBox.TabIndex = 65;
            this.m_R9ScanTimeTxtBox.Text = "3.00";
            this.m_R9ScanTimeTxtBox.Enabled = false;
            // 
            // m_R9ScanTimeUnitLbl
            // 
            this.m_R9ScanTimeUnitLbl.CausesValidation = false;
            this.m_R9ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9ScanTimeUnitLbl.Location = new System.Drawing.Point(645, 175);
            this.m_R9ScanTimeUnitLbl.Name = "m_R9ScanTimeUnitLbl";
            this.m_R9ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
            this.m_R9ScanTimeUnitLbl.TabIndex = 110;
            this.m_R9ScanTimeUnitLbl.Text = "s";
            this.m_R9ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R9ScanTimeUnitLbl.Enabled = false;
            // 
            // m_R9InputComboBox
            // 
            this.m_R9InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R9InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9InputComboBox.Location = new System.Drawing.Point(525, 416);
            this.m_R9InputComboBox.Name = "m_R9InputComboBox";
            this.m_R9InputComboBox.Parameter = null;
            this.m_R9InputComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R9InputComboBox.TabIndex = 75;
            // 
            // m_R9ScanTimeAutoChkBox
            // 
            this.m_R9ScanTimeAutoChkBox.AutoSize = true;
            this.m_R9ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R9ScanTimeAutoChkBox.Location = new System.Drawing.Point(525, 179);
            this.m_R9ScanTimeAutoChkBox.Name = "m_R9ScanTimeAutoChkBox";
            this.m_R9ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R9ScanTimeAutoChkBox.TabIndex = 63;
            this.m_R9ScanTimeAutoChkBox.Text = "(A)";
            this.m_R9ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R9ScanTimeAutoChkBox.Enabled = false;
            // 
            // m_R9ScanPointsAutoChkBox
            // 
            this.m_R9ScanPointsAutoChkBox.AutoSize = true;
            this.m_R9ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R9ScanPointsAutoChkBox.Location = new System.Drawing.Point(525, 207);
            this.m_R9ScanPointsAutoChkBox.Name = "m_R9ScanPointsAutoChkBox";
            this.m_R9ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R9ScanPointsAutoChkBox.TabIndex = 67;
            this.m_R9ScanPointsAutoChkBox.Text = "(A)";
            this.m_R9ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R9ScanPointsAutoChkBox.Enabled = false;
            // 
            // m_R9RBWAutoChkBox
            // 
            this.m_R9RBWAutoChkBox.AutoSize = true;
            this.m_R9RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R9RBWAutoChkBox.Location = new System.Drawing.Point(525, 91);
            this.m_R9RBWAutoChkBox.Name = "m_R9RBWAutoChkBox";
            this.m_R9RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R9RBWAutoChkBox.TabIndex = 60;
            this.m_R9RBWAutoChkBox.Text = "(A)";
            this.m_R9RBWAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R10StopTxtBox
            // 
            this.m_R10StopTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10StopTxtBox.Location = new System.Drawing.Point(677, 61);
            this.m_R10StopTxtBox.Name = "m_R10StopTxtBox";
            this.m_R10StopTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R10StopTxtBox.TabIndex = 78;
            this.m_R10StopTxtBox.Text = "3.000000000";
            // 
            // m_R10StartUnitLbl
            // 
            this.m_R10StartUnitLbl.CausesValidation = false;
            this.m_R10StartUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10StartUnitLbl.Location = new System.Drawing.Point(795, 36);
            this.m_R10StartUnitLbl.Name = "m_R10StartUnitLbl";
            this.m_R10StartUnitLbl.Size = new System.Drawing.Size(33, 20);
            this.m_R10StartUnitLbl.TabIndex = 109;
            this.m_R10StartUnitLbl.Text = "MHz";
            this.m_R10StartUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R10ScanPointsTxtBox
            // 
            this.m_R10ScanPointsTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10ScanPointsTxtBox.Location = new System.Drawing.Point(716, 204);
            this.m_R10ScanPointsTxtBox.Name = "m_R10ScanPointsTxtBox";
            this.m_R10ScanPointsTxtBox.Size = new System.Drawing.Size(81, 22);
            this.m_R10ScanPointsTxtBox.TabIndex = 88;
            this.m_R10ScanPointsTxtBox.Text = "3.0000000";
            this.m_R10ScanPointsTxtBox.Enabled = false;
            // 
            // m_R10ScanTimeTxtBox
            // 
            this.m_R10ScanTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10ScanTimeTxtBox.Location = new System.Drawing.Point(716, 176);
            this.m_R10ScanTimeTxtBox.Name = "m_R10ScanTimeTxtBox";
            this.m_R10ScanTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R10ScanTimeTxtBox.TabIndex = 84;
            this.m_R10ScanTimeTxtBox.Text = "3.00";
            this.m_R10ScanTimeTxtBox.Enabled = false;
            // 
            // m_R10ScanPointsUnitLbl
            // 
            this.m_R10ScanPointsUnitLbl.CausesValidation = false;
            this.m_R10ScanPointsUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10ScanPointsUnitLbl.Location = new System.Drawing.Point(797, 203);
            this.m_R10ScanPointsUnitLbl.Name = "m_R10ScanPointsUnitLbl";
            this.m_R10ScanPointsUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R10ScanPointsUnitLbl.TabIndex = 108;
            this.m_R10ScanPointsUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R10ScanPointsUnitLbl.Enabled = false;
            // 
            // m_R10ScanTimeUnitLbl
            // 
            this.m_R10ScanTimeUnitLbl.CausesValidation = false;
            this.m_R10ScanTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10ScanTimeUnitLbl.Location = new System.Drawing.Point(797, 175);
            this.m_R10ScanTimeUnitLbl.Name = "m_R10ScanTimeUnitLbl";
            this.m_R10ScanTimeUnitLbl.Size = new System.Drawing.Size(30, 20);
            this.m_R10ScanTimeUnitLbl.TabIndex = 107;
            this.m_R10ScanTimeUnitLbl.Text = "s";
            this.m_R10ScanTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_R10ScanTimeUnitLbl.Enabled = false;
            // 
            // m_R10StartTxtBox
            // 
            this.m_R10StartTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10StartTxtBox.Location = new System.Drawing.Point(677, 36);
            this.m_R10StartTxtBox.Name = "m_R10StartTxtBox";
            this.m_R10StartTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R10StartTxtBox.TabIndex = 77;
            this.m_R10StartTxtBox.Text = "10.000000";
            // 
            // m_R10RBWTxtBox
            // 
            this.m_R10RBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10RBWTxtBox.Location = new System.Drawing.Point(716, 88);
            this.m_R10RBWTxtBox.Name = "m_R10RBWTxtBox";
            this.m_R10RBWTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R10RBWTxtBox.TabIndex = 80;
            this.m_R10RBWTxtBox.Text = "120";
            // 
            // m_R10StepUnitLbl
            // 
            this.m_R10StepUnitLbl.CausesValidation = false;
            this.m_R10StepUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10StepUnitLbl.Location = new System.Drawing.Point(795, 143);
            this.m_R10StepUnitLbl.Name = "m_R10StepUnitLbl";
            this.m_R10StepUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R10StepUnitLbl.TabIndex = 106;
            this.m_R10StepUnitLbl.Text = "Hz";
            this.m_R10StepUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_R10MeasTimeUnitLbl
            // 
            this.m_R10MeasTimeUnitLbl.CausesValidation = false;
            this.m_R10MeasTimeUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10MeasTimeUnitLbl.Location = new System.Drawing.Point(795, 115);
            this.m_R10MeasTimeUnitLbl.Name = "m_R10MeasTimeUnitLbl";
            this.m_R10MeasTimeUnitLbl.Size = new System.Drawing.Size(31, 20);
            this.m_R10MeasTimeUnitLbl.TabIndex = 105;
            this.m_R10MeasTimeUnitLbl.Text = "s";
            this.m_R10MeasTimeUnitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            // 
            // m_R10InputComboBox
            // 
            this.m_R10InputComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R10InputComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10InputComboBox.Location = new System.Drawing.Point(677, 416);
            this.m_R10InputComboBox.Name = "m_R10InputComboBox";
            this.m_R10InputComboBox.Parameter = null;
            this.m_R10InputComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R10InputComboBox.TabIndex = 94;
            // 
            // m_R10ScanTimeAutoChkBox
            // 
            this.m_R10ScanTimeAutoChkBox.AutoSize = true;
            this.m_R10ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10ScanTimeAutoChkBox.Location = new System.Drawing.Point(677, 179);
            this.m_R10ScanTimeAutoChkBox.Name = "m_R10ScanTimeAutoChkBox";
            this.m_R10ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R10ScanTimeAutoChkBox.TabIndex = 82;
            this.m_R10ScanTimeAutoChkBox.Text = "(A)";
            this.m_R10ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R10ScanTimeAutoChkBox.Enabled = false;
            // 
            // m_R10ScanPointsAutoChkBox
            // 
            this.m_R10ScanPointsAutoChkBox.AutoSize = true;
            this.m_R10ScanPointsAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10ScanPointsAutoChkBox.Location = new System.Drawing.Point(677, 207);
            this.m_R10ScanPointsAutoChkBox.Name = "m_R10ScanPointsAutoChkBox";
            this.m_R10ScanPointsAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R10ScanPointsAutoChkBox.TabIndex = 86;
            this.m_R10ScanPointsAutoChkBox.Text = "(A)";
            this.m_R10ScanPointsAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R10ScanPointsAutoChkBox.Enabled = false;
            // 
            // m_R10RBWAutoChkBox
            // 
            this.m_R10RBWAutoChkBox.AutoSize = true;
            this.m_R10RBWAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10RBWAutoChkBox.Location = new System.Drawing.Point(677, 91);
            this.m_R10RBWAutoChkBox.Name = "m_R10RBWAutoChkBox";
            this.m_R10RBWAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R10RBWAutoChkBox.TabIndex = 79;
            this.m_R10RBWAutoChkBox.Text = "(A)";
            this.m_R10RBWAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_Range6ChkBox
            // 
            this.m_Range6ChkBox.AutoSize = true;
            this.m_Range6ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Range6ChkBox.Location = new System.Drawing.Point(69, 11);
            this.m_Range6ChkBox.Name = "m_Range6ChkBox";
            this.m_Range6ChkBox.Size = new System.Drawing.Size(96, 24);
            this.m_Range6ChkBox.TabIndex = 0;
            this.m_Range6ChkBox.Text = "Range 6";
            this.m_Range6ChkBox.UseVisualStyleBackColor = true;
            // 
            // m_Range7ChkBox
            // 
            this.m_Range7ChkBox.AutoSize = true;
            this.m_Range7ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Range7ChkBox.Location = new System.Drawing.Point(221, 11);
            this.m_Range7ChkBox.Name = "m_Range7ChkBox";
            this.m_Range7ChkBox.Size = new System.Drawing.Size(96, 24);
            this.m_Range7ChkBox.TabIndex = 19;
            this.m_Range7ChkBox.Text = "Range 7";
            this.m_Range7ChkBox.UseVisualStyleBackColor = true;
            // 
            // m_Range8ChkBox
            // 
            this.m_Range8ChkBox.AutoSize = true;
            this.m_Range8ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Range8ChkBox.Location = new System.Drawing.Point(373, 11);
            this.m_Range8ChkBox.Name = "m_Range8ChkBox";
            this.m_Range8ChkBox.Size = new System.Drawing.Size(96, 24);
            this.m_Range8ChkBox.TabIndex = 38;
            this.m_Range8ChkBox.Text = "Range 8";
            this.m_Range8ChkBox.UseVisualStyleBackColor = true;
            // 
            // m_Range9ChkBox
            // 
            this.m_Range9ChkBox.AutoSize = true;
            this.m_Range9ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Range9ChkBox.Location = new System.Drawing.Point(525, 11);
            this.m_Range9ChkBox.Name = "m_Range9ChkBox";
            this.m_Range9ChkBox.Size = new System.Drawing.Size(96, 24);
            this.m_Range9ChkBox.TabIndex = 57;
            this.m_Range9ChkBox.Text = "Range 9";
            this.m_Range9ChkBox.UseVisualStyleBackColor = true;
            // 
            // m_Range10ChkBox
            // 
            this.m_Range10ChkBox.AutoSize = true;
            this.m_Range10ChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_Range10ChkBox.Location = new System.Drawing.Point(677, 11);
            this.m_Range10ChkBox.Name = "m_Range10ChkBox";
            this.m_Range10ChkBox.Size = new System.Drawing.Size(106, 24);
            this.m_Range10ChkBox.TabIndex = 76;
            this.m_Range10ChkBox.Text = "Range 10";
            this.m_Range10ChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R10AutoRulesPanel
            // 
            this.m_R10AutoRulesPanel.Controls.Add(this.m_R10PPRBWTxtBox);
            this.m_R10AutoRulesPanel.Controls.Add(this.m_R10PPRBWRdBtn);
            this.m_R10AutoRulesPanel.Controls.Add(this.m_R10LogPRdBtn);
            this.m_R10AutoRulesPanel.Controls.Add(this.m_R10LogPTxtBox);
            this.m_R10AutoRulesPanel.Location = new System.Drawing.Point(673, 237);
            this.m_R10AutoRulesPanel.Name = "m_R10AutoRulesPanel";
            this.m_R10AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
            this.m_R10AutoRulesPanel.TabIndex = 89;
            // 
            // m_R10PPRBWTxtBox
            // 
            this.m_R10PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
            this.m_R10PPRBWTxtBox.Name = "m_R10PPRBWTxtBox";
            this.m_R10PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R10PPRBWTxtBox.TabIndex = 90;
            this.m_R10PPRBWTxtBox.Text = "3.00";
            // 
            // m_R10PPRBWRdBtn
            // 
            this.m_R10PPRBWRdBtn.AutoSize = true;
            this.m_R10PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
            this.m_R10PPRBWRdBtn.Name = "m_R10PPRBWRdBtn";
            this.m_R10PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
            this.m_R10PPRBWRdBtn.TabIndex = 0;
            this.m_R10PPRBWRdBtn.TabStop = true;
            this.m_R10PPRBWRdBtn.Text = "Pts/RBW";
            this.m_R10PPRBWRdBtn.UseVisualStyleBackColor = true;
            // 
            // m_R10LogPRdBtn
            // 
            this.m_R10LogPRdBtn.AutoSize = true;
            this.m_R10LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10LogPRdBtn.Location = new System.Drawing.Point(3, 25);
            this.m_R10LogPRdBtn.Name = "m_R10LogPRdBtn";
            this.m_R10LogPRdBtn.Size = new System.Drawing.Size(60, 19);
            this.m_R10LogPRdBtn.TabIndex = 1;
            this.m_R10LogPRdBtn.TabStop = true;
            this.m_R10LogPRdBtn.Text = "Log %";
            this.m_R10LogPRdBtn.UseVisualStyleBackColor = true;
            // 
            // m_R10LogPTxtBox
            // 
            this.m_R10LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10LogPTxtBox.Location = new System.Drawing.Point(72, 26);
            this.m_R10LogPTxtBox.Name = "m_R10LogPTxtBox";
            this.m_R10LogPTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R10LogPTxtBox.TabIndex = 91;
            this.m_R10LogPTxtBox.Text = "3.00";
            // 
            // m_R9AutoRulesPanel
            // 
            this.m_R9AutoRulesPanel.Controls.Add(this.m_R9LogPRdBtn);
            this.m_R9AutoRulesPanel.Controls.Add(this.m_R9PPRBWTxtBox);
            this.m_R9AutoRulesPanel.Controls.Add(this.m_R9PPRBWRdBtn);
            this.m_R9AutoRulesPanel.Controls.Add(this.m_R9LogPTxtBox);
            this.m_R9AutoRulesPanel.Location = new System.Drawing.Point(521, 237);
            this.m_R9AutoRulesPanel.Name = "m_R9AutoRulesPanel";
            this.m_R9AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
            this.m_R9AutoRulesPanel.TabIndex = 70;
            // 
            // m_R9LogPRdBtn
            // 
            this.m_R9LogPRdBtn.AutoSize = true;
            this.m_R9LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R9LogPRdBtn.Location = new System.Drawing.Point(3, 25);
            this.m_R9LogPRdBtn.Name = "m_R9LogPRdBtn";
            this.m_R9LogPRdBtn.Size = new System.Drawing.Size(60, 19);
            this.m_R9LogPRdBtn.TabIndex = 1;
            this.m_R9LogPRdBtn.TabStop = true;
            this.m_R9LogPRdBtn.Text = "Log %";
            this.m_R9LogPRdBtn.UseVisualStyleBackColor = true;
            // 
            // m_R9PPRBWTxtBox
            // 
            this.m_R9PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
            this.m_R9PPRBWTxtBox.Name = "m_R9PPRBWTxtBox";
            this.m_R9PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R9PPRBWTxtBox.TabIndex = 71;
            this.m_R9PPRBWTxtBox.Text = "3.00";
            // 
            // m_R9PPRBWRdBtn
            // 
            this.m_R9PPRBWRdBtn.AutoSize = true;
            this.m_R9PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R9PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
            this.m_R9PPRBWRdBtn.Name = "m_R9PPRBWRdBtn";
            this.m_R9PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
            this.m_R9PPRBWRdBtn.TabIndex = 0;
            this.m_R9PPRBWRdBtn.TabStop = true;
            this.m_R9PPRBWRdBtn.Text = "Pts/RBW";
            this.m_R9PPRBWRdBtn.UseVisualStyleBackColor = true;
            // 
            // m_R9LogPTxtBox
            // 
            this.m_R9LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9LogPTxtBox.Location = new System.Drawing.Point(72, 26);
            this.m_R9LogPTxtBox.Name = "m_R9LogPTxtBox";
            this.m_R9LogPTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R9LogPTxtBox.TabIndex = 72;
            this.m_R9LogPTxtBox.Text = "3.00";
            // 
            // m_R8AutoRulesPanel
            // 
            this.m_R8AutoRulesPanel.Controls.Add(this.m_R8LogPRdBtn);
            this.m_R8AutoRulesPanel.Controls.Add(this.m_R8PPRBWTxtBox);
            this.m_R8AutoRulesPanel.Controls.Add(this.m_R8PPRBWRdBtn);
            this.m_R8AutoRulesPanel.Controls.Add(this.m_R8LogPTxtBox);
            this.m_R8AutoRulesPanel.Location = new System.Drawing.Point(369, 237);
            this.m_R8AutoRulesPanel.Name = "m_R8AutoRulesPanel";
            this.m_R8AutoRulesPanel.Size = new System.Drawing.Size(124, 47);
            this.m_R8AutoRulesPanel.TabIndex = 51;
            // 
            // m_R8LogPRdBtn
            // 
            this.m_R8LogPRdBtn.AutoSize = true;
            this.m_R8LogPRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R8LogPRdBtn.Location = new System.Drawing.Point(3, 25);
            this.m_R8LogPRdBtn.Name = "m_R8LogPRdBtn";
            this.m_R8LogPRdBtn.Size = new System.Drawing.Size(60, 19);
            this.m_R8LogPRdBtn.TabIndex = 1;
            this.m_R8LogPRdBtn.TabStop = true;
            this.m_R8LogPRdBtn.Text = "Log %";
            this.m_R8LogPRdBtn.UseVisualStyleBackColor = true;
            // 
            // m_R8PPRBWTxtBox
            // 
            this.m_R8PPRBWTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8PPRBWTxtBox.Location = new System.Drawing.Point(72, 1);
            this.m_R8PPRBWTxtBox.Name = "m_R8PPRBWTxtBox";
            this.m_R8PPRBWTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R8PPRBWTxtBox.TabIndex = 52;
            this.m_R8PPRBWTxtBox.Text = "3.00";
            // 
            // m_R8PPRBWRdBtn
            // 
            this.m_R8PPRBWRdBtn.AutoSize = true;
            this.m_R8PPRBWRdBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R8PPRBWRdBtn.Location = new System.Drawing.Point(3, 3);
            this.m_R8PPRBWRdBtn.Name = "m_R8PPRBWRdBtn";
            this.m_R8PPRBWRdBtn.Size = new System.Drawing.Size(73, 19);
            this.m_R8PPRBWRdBtn.TabIndex = 0;
            this.m_R8PPRBWRdBtn.TabStop = true;
            this.m_R8PPRBWRdBtn.Text = "Pts/RBW";
            this.m_R8PPRBWRdBtn.UseVisualStyleBackColor = true;
            // 
            // m_R8LogPTxtBox
            // 
            this.m_R8LogPTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8LogPTxtBox.Location = new System.Drawing.Point(72, 26);
            this.m_R8LogPTxtBox.Name = "m_R8LogPTxtBox";
            this.m_R8LogPTxtBox.Size = new System.Drawing.Size(52, 21);
            this.m_R8LogPTxtBox.TabIndex = 53;
            this.m_R8LogPTxtBox.Text = "3.00";
            // 
            // m_R6IntpreampComboBox
            // 
            this.m_R6IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R6IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6IntpreampComboBox.Location = new System.Drawing.Point(69, 326);
            this.m_R6IntpreampComboBox.Name = "m_R6IntpreampComboBox";
            this.m_R6IntpreampComboBox.Parameter = null;
            this.m_R6IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R6IntpreampComboBox.TabIndex = 17;
            // 
            // m_R7IntpreampComboBox
            // 
            this.m_R7IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R7IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7IntpreampComboBox.Location = new System.Drawing.Point(221, 326);
            this.m_R7IntpreampComboBox.Name = "m_R7IntpreampComboBox";
            this.m_R7IntpreampComboBox.Parameter = null;
            this.m_R7IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R7IntpreampComboBox.TabIndex = 36;
            // 
            // m_R8IntpreampComboBox
            // 
            this.m_R8IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R8IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8IntpreampComboBox.Location = new System.Drawing.Point(373, 326);
            this.m_R8IntpreampComboBox.Name = "m_R8IntpreampComboBox";
            this.m_R8IntpreampComboBox.Parameter = null;
            this.m_R8IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R8IntpreampComboBox.TabIndex = 55;
            // 
            // m_R9IntpreampComboBox
            // 
            this.m_R9IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R9IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9IntpreampComboBox.Location = new System.Drawing.Point(525, 326);
            this.m_R9IntpreampComboBox.Name = "m_R9IntpreampComboBox";
            this.m_R9IntpreampComboBox.Parameter = null;
            this.m_R9IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R9IntpreampComboBox.TabIndex = 74;
            // 
            // m_R10IntpreampComboBox
            // 
            this.m_R10IntpreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R10IntpreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10IntpreampComboBox.Location = new System.Drawing.Point(677, 326);
            this.m_R10IntpreampComboBox.Name = "m_R10IntpreampComboBox";
            this.m_R10IntpreampComboBox.Parameter = null;
            this.m_R10IntpreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R10IntpreampComboBox.TabIndex = 93;
            // 
            // m_R6StepAutoChkBox
            // 
            this.m_R6StepAutoChkBox.AutoSize = true;
            this.m_R6StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R6StepAutoChkBox.Location = new System.Drawing.Point(69, 147);
            this.m_R6StepAutoChkBox.Name = "m_R6StepAutoChkBox";
            this.m_R6StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R6StepAutoChkBox.TabIndex = 9;
            this.m_R6StepAutoChkBox.Text = "(A)";
            this.m_R6StepAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R7StepAutoChkBox
            // 
            this.m_R7StepAutoChkBox.AutoSize = true;
            this.m_R7StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R7StepAutoChkBox.Location = new System.Drawing.Point(221, 147);
            this.m_R7StepAutoChkBox.Name = "m_R7StepAutoChkBox";
            this.m_R7StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R7StepAutoChkBox.TabIndex = 28;
            this.m_R7StepAutoChkBox.Text = "(A)";
            this.m_R7StepAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R8StepAutoChkBox
            // 
            this.m_R8StepAutoChkBox.AutoSize = true;
            this.m_R8StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R8StepAutoChkBox.Location = new System.Drawing.Point(373, 147);
            this.m_R8StepAutoChkBox.Name = "m_R8StepAutoChkBox";
            this.m_R8StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R8StepAutoChkBox.TabIndex = 47;
            this.m_R8StepAutoChkBox.Text = "(A)";
            this.m_R8StepAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R9StepAutoChkBox
            // 
            this.m_R9StepAutoChkBox.AutoSize = true;
            this.m_R9StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R9StepAutoChkBox.Location = new System.Drawing.Point(525, 147);
            this.m_R9StepAutoChkBox.Name = "m_R9StepAutoChkBox";
            this.m_R9StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R9StepAutoChkBox.TabIndex = 66;
            this.m_R9StepAutoChkBox.Text = "(A)";
            this.m_R9StepAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R10StepAutoChkBox
            // 
            this.m_R10StepAutoChkBox.AutoSize = true;
            this.m_R10StepAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10StepAutoChkBox.Location = new System.Drawing.Point(677, 147);
            this.m_R10StepAutoChkBox.Name = "m_R10StepAutoChkBox";
            this.m_R10StepAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R10StepAutoChkBox.TabIndex = 85;
            this.m_R10StepAutoChkBox.Text = "(A)";
            this.m_R10StepAutoChkBox.UseVisualStyleBackColor = true;
            // 
            // m_R6StepTxtBox
            // 
            this.m_R6StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6StepTxtBox.Location = new System.Drawing.Point(108, 144);
            this.m_R6StepTxtBox.Name = "m_R6StepTxtBox";
            this.m_R6StepTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R6StepTxtBox.TabIndex = 11;
            this.m_R6StepTxtBox.Text = "3.0000000";
            // 
            // m_R6MeasTimeTxtBox
            // 
            this.m_R6MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6MeasTimeTxtBox.Location = new System.Drawing.Point(108, 116);
            this.m_R6MeasTimeTxtBox.Name = "m_R6MeasTimeTxtBox";
            this.m_R6MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R6MeasTimeTxtBox.TabIndex = 7;
            this.m_R6MeasTimeTxtBox.Text = "3.00";
            // 
            // m_R7StepTxtBox
            // 
            this.m_R7StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7StepTxtBox.Location = new System.Drawing.Point(260, 144);
            this.m_R7StepTxtBox.Name = "m_R7StepTxtBox";
            this.m_R7StepTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R7StepTxtBox.TabIndex = 30;
            this.m_R7StepTxtBox.Text = "3.0000000";
            // 
            // m_R7MeasTimeTxtBox
            // 
            this.m_R7MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7MeasTimeTxtBox.Location = new System.Drawing.Point(260, 116);
            this.m_R7MeasTimeTxtBox.Name = "m_R7MeasTimeTxtBox";
            this.m_R7MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R7MeasTimeTxtBox.TabIndex = 26;
            this.m_R7MeasTimeTxtBox.Text = "3.00";
            // 
            // m_R8StepTxtBox
            // 
            this.m_R8StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8StepTxtBox.Location = new System.Drawing.Point(412, 144);
            this.m_R8StepTxtBox.Name = "m_R8StepTxtBox";
            this.m_R8StepTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R8StepTxtBox.TabIndex = 49;
            this.m_R8StepTxtBox.Text = "3.0000000";
            // 
            // m_R8MeasTimeTxtBox
            // 
            this.m_R8MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8MeasTimeTxtBox.Location = new System.Drawing.Point(412, 116);
            this.m_R8MeasTimeTxtBox.Name = "m_R8MeasTimeTxtBox";
            this.m_R8MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R8MeasTimeTxtBox.TabIndex = 45;
            this.m_R8MeasTimeTxtBox.Text = "3.00";
            // 
            // m_R9StepTxtBox
            // 
            this.m_R9StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9StepTxtBox.Location = new System.Drawing.Point(564, 144);
            this.m_R9StepTxtBox.Name = "m_R9StepTxtBox";
            this.m_R9StepTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R9StepTxtBox.TabIndex = 68;
            this.m_R9StepTxtBox.Text = "3.0000000";
            // 
            // m_R9MeasTimeTxtBox
            // 
            this.m_R9MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9MeasTimeTxtBox.Location = new System.Drawing.Point(564, 116);
            this.m_R9MeasTimeTxtBox.Name = "m_R9MeasTimeTxtBox";
            this.m_R9MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R9MeasTimeTxtBox.TabIndex = 64;
            this.m_R9MeasTimeTxtBox.Text = "3.00";
            // 
            // m_R10StepTxtBox
            // 
            this.m_R10StepTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_R10StepTxtBox.Location = new System.Drawing.Point(716, 144);
            this.m_R10StepTxtBox.Name = "m_R10StepTxtBox";
            this.m_R10StepTxtBox.Size = new System.Drawing.Size(81, 22);
            this.m_R10StepTxtBox.TabIndex = 87;
            this.m_R10StepTxtBox.Text = "3.0000000";
            // 
            // m_R10MeasTimeTxtBox
            // 
            this.m_R10MeasTimeTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10MeasTimeTxtBox.Location = new System.Drawing.Point(716, 116);
            this.m_R10MeasTimeTxtBox.Name = "m_R10MeasTimeTxtBox";
            this.m_R10MeasTimeTxtBox.Size = new System.Drawing.Size(81, 21);
            this.m_R10MeasTimeTxtBox.TabIndex = 83;
            this.m_R10MeasTimeTxtBox.Text = "3.00";
            // 
            // m_R6ScanTimeAutoChkBox
            // 
            this.m_R6ScanTimeAutoChkBox.AutoSize = true;
            this.m_R6ScanTimeAutoChkBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
            this.m_R6ScanTimeAutoChkBox.Location = new System.Drawing.Point(69, 179);
            this.m_R6ScanTimeAutoChkBox.Name = "m_R6ScanTimeAutoChkBox";
            this.m_R6ScanTimeAutoChkBox.Size = new System.Drawing.Size(39, 17);
            this.m_R6ScanTimeAutoChkBox.TabIndex = 6;
            this.m_R6ScanTimeAutoChkBox.Text = "(A)";
            this.m_R6ScanTimeAutoChkBox.UseVisualStyleBackColor = true;
            this.m_R6ScanTimeAutoChkBox.Enabled = false;
            // 
            // m_R7AttenTxtBox
            // 
            this.m_R7AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7AttenTxtBox.Location = new System.Drawing.Point(221, 296);
            this.m_R7AttenTxtBox.Name = "m_R7AttenTxtBox";
            this.m_R7AttenTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R7AttenTxtBox.TabIndex = 35;
            this.m_R7AttenTxtBox.Text = "0.00";
            // 
            // m_R8AttenTxtBox
            // 
            this.m_R8AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8AttenTxtBox.Location = new System.Drawing.Point(373, 296);
            this.m_R8AttenTxtBox.Name = "m_R8AttenTxtBox";
            this.m_R8AttenTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R8AttenTxtBox.TabIndex = 54;
            this.m_R8AttenTxtBox.Text = "0.00";
            // 
            // m_R9AttenTxtBox
            // 
            this.m_R9AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9AttenTxtBox.Location = new System.Drawing.Point(525, 296);
            this.m_R9AttenTxtBox.Name = "m_R9AttenTxtBox";
            this.m_R9AttenTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R9AttenTxtBox.TabIndex = 73;
            this.m_R9AttenTxtBox.Text = "0.00";
            // 
            // m_R10AttenTxtBox
            // 
            this.m_R10AttenTxtBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10AttenTxtBox.Location = new System.Drawing.Point(677, 296);
            this.m_R10AttenTxtBox.Name = "m_R10AttenTxtBox";
            this.m_R10AttenTxtBox.Size = new System.Drawing.Size(120, 21);
            this.m_R10AttenTxtBox.TabIndex = 92;
            this.m_R10AttenTxtBox.Text = "0.00";
            // 
            // m_AutoPreampLabel1
            // 
            this.m_AutoPreampLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_AutoPreampLabel1.Location = new System.Drawing.Point(1, 375);
            this.m_AutoPreampLabel1.Name = "m_AutoPreampLabel1";
            this.m_AutoPreampLabel1.Size = new System.Drawing.Size(61, 43);
            this.m_AutoPreampLabel1.TabIndex = 235;
            this.m_AutoPreampLabel1.Text = "Auto Preamp";
            this.m_AutoPreampLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AutorangeLabel1
            // 
            this.m_AutorangeLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_AutorangeLabel1.Location = new System.Drawing.Point(1, 355);
            this.m_AutorangeLabel1.Name = "m_AutorangeLabel1";
            this.m_AutorangeLabel1.Size = new System.Drawing.Size(65, 20);
            this.m_AutorangeLabel1.TabIndex = 234;
            this.m_AutorangeLabel1.Text = "Autorange";
            this.m_AutorangeLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Range6_10Group
            // 
            this.Range6_10Group.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.Range6_10Group.Controls.Add(this.m_R10AutoPreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R9AutoPreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R8AutoPreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R7AutoPreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R6AutoPreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R10AutorangeComboBox);
            this.Range6_10Group.Controls.Add(this.m_R9AutorangeComboBox);
            this.Range6_10Group.Controls.Add(this.m_R8AutorangeComboBox);
            this.Range6_10Group.Controls.Add(this.m_R7AutorangeComboBox);
            this.Range6_10Group.Controls.Add(this.m_R6AutorangeComboBox);
            this.Range6_10Group.Controls.Add(this.m_AutorangeLabel1);
            this.Range6_10Group.Controls.Add(this.m_AutoPreampLabel1);
            this.Range6_10Group.Controls.Add(this.m_R10AttenTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R9AttenTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R8AttenTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R7AttenTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R6ScanTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R10MeasTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R10StepTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R9MeasTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R9StepTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R8MeasTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R8StepTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R7MeasTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R7StepTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R6MeasTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R6StepTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R10StepAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R9StepAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R8StepAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R7StepAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R6StepAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R10IntpreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R9IntpreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R8IntpreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R7IntpreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R6IntpreampComboBox);
            this.Range6_10Group.Controls.Add(this.m_R8AutoRulesPanel);
            this.Range6_10Group.Controls.Add(this.m_R9AutoRulesPanel);
            this.Range6_10Group.Controls.Add(this.m_R10AutoRulesPanel);
            this.Range6_10Group.Controls.Add(this.m_Range10ChkBox);
            this.Range6_10Group.Controls.Add(this.m_Range9ChkBox);
            this.Range6_10Group.Controls.Add(this.m_Range8ChkBox);
            this.Range6_10Group.Controls.Add(this.m_Range7ChkBox);
            this.Range6_10Group.Controls.Add(this.m_Range6ChkBox);
            this.Range6_10Group.Controls.Add(this.m_R10RBWAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R10ScanPointsAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R10ScanTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R10InputComboBox);
            this.Range6_10Group.Controls.Add(this.m_R10MeasTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R10StepUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R10RBWTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R10StartTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R10ScanTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R10ScanPointsUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R10ScanTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R10ScanPointsTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R10StartUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R10StopTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R9RBWAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R9ScanPointsAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R9ScanTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R9InputComboBox);
            this.Range6_10Group.Controls.Add(this.m_R9ScanTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R9ScanTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R9ScanPointsTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R9RBWTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R9StartTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R9StopTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R8RBWAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R8ScanPointsAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R8ScanTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R8InputComboBox);
            this.Range6_10Group.Controls.Add(this.m_R8ScanTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R8ScanTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R8ScanPointsTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R8MeasTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R8StepUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R8RBWTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R8StartTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R8StopTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R7RBWAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R7ScanPointsAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R7ScanTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R7InputComboBox);
            this.Range6_10Group.Controls.Add(this.m_R7MeasTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R7ScanTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R7ScanPointsUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R7ScanTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R7ScanPointsTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R7StepUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R7RBWTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R7StartTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R7StopTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R6RBWAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R6ScanPointsAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R6ScanTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R6ScanTimeTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R6ScanPointsTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R6InputComboBox);
            this.Range6_10Group.Controls.Add(this.m_R6RBWTxtBox);
            this.Range6_10Group.Controls.Add(this.m_RBWLabel2);
            this.Range6_10Group.Controls.Add(this.m_StartLabel2);
            this.Range6_10Group.Controls.Add(this.m_R6StartTxtBox);
            this.Range6_10Group.Controls.Add(this.m_R6AttenTxtBox);
            this.Range6_10Group.Controls.Add(this.m_AttenLabel2);
            this.Range6_10Group.Controls.Add(this.m_R6StopTxtBox);
            this.Range6_10Group.Controls.Add(this.m_StopLabel2);
            this.Range6_10Group.Controls.Add(this.m_IntPreampLabel2);
            this.Range6_10Group.Controls.Add(this.m_R6MeasTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R6StepUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R6RBWUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R6StartUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R6StopUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R9MeasTimeUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R9StepUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R10RBWUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R10StopUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R7RBWUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R7StartUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R7StopUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R8RBWUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R8StartUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R8StopUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R9RBWUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R9StartUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R9StopUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R6AttenUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R10AttenUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R9AttenUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R8AttenUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R8ScanPointsUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R9ScanPointsUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R6ScanPointsUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_RFInputLabel2);
            this.Range6_10Group.Controls.Add(this.m_R10MeasTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R9MeasTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R8MeasTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R7MeasTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_R6MeasTimeAutoChkBox);
            this.Range6_10Group.Controls.Add(this.m_measTimeLbl2);
            this.Range6_10Group.Controls.Add(this.m_stepSizeLbl2);
            this.Range6_10Group.Controls.Add(this.m_scanTimeLbl2);
            this.Range6_10Group.Controls.Add(this.m_scanPointsLbl2);
            this.Range6_10Group.Controls.Add(this.m_R7AutoRulesPanel);
            this.Range6_10Group.Controls.Add(this.m_AutoStepRulesLabel2);
            this.Range6_10Group.Controls.Add(this.m_R7AttenUnitLbl);
            this.Range6_10Group.Controls.Add(this.m_R6AutoRulesPanel);
            this.Range6_10Group.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Range6_10Group.Location = new System.Drawing.Point(3, 15);
            this.Range6_10Group.Name = "Range6_10Group";
            this.Range6_10Group.Size = new System.Drawing.Size(836, 603);
            this.Range6_10Group.TabIndex = 1;
            this.Range6_10Group.TabStop = false;
            this.Range6_10Group.Paint += new System.Windows.Forms.PaintEventHandler(this.Range6_10Group_Paint);
            // 
            // m_R10AutoPreampComboBox
            // 
            this.m_R10AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R10AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10AutoPreampComboBox.Location = new System.Drawing.Point(677, 386);
            this.m_R10AutoPreampComboBox.Name = "m_R10AutoPreampComboBox";
            this.m_R10AutoPreampComboBox.Parameter = null;
            this.m_R10AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R10AutoPreampComboBox.TabIndex = 246;
            // 
            // m_R9AutoPreampComboBox
            // 
            this.m_R9AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R9AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9AutoPreampComboBox.Location = new System.Drawing.Point(525, 386);
            this.m_R9AutoPreampComboBox.Name = "m_R9AutoPreampComboBox";
            this.m_R9AutoPreampComboBox.Parameter = null;
            this.m_R9AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R9AutoPreampComboBox.TabIndex = 245;
            // 
            // m_R8AutoPreampComboBox
            // 
            this.m_R8AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R8AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8AutoPreampComboBox.Location = new System.Drawing.Point(373, 386);
            this.m_R8AutoPreampComboBox.Name = "m_R8AutoPreampComboBox";
            this.m_R8AutoPreampComboBox.Parameter = null;
            this.m_R8AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R8AutoPreampComboBox.TabIndex = 244;
            // 
            // m_R7AutoPreampComboBox
            // 
            this.m_R7AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R7AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7AutoPreampComboBox.Location = new System.Drawing.Point(221, 386);
            this.m_R7AutoPreampComboBox.Name = "m_R7AutoPreampComboBox";
            this.m_R7AutoPreampComboBox.Parameter = null;
            this.m_R7AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R7AutoPreampComboBox.TabIndex = 243;
            // 
            // m_R6AutoPreampComboBox
            // 
            this.m_R6AutoPreampComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R6AutoPreampComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6AutoPreampComboBox.Location = new System.Drawing.Point(69, 386);
            this.m_R6AutoPreampComboBox.Name = "m_R6AutoPreampComboBox";
            this.m_R6AutoPreampComboBox.Parameter = null;
            this.m_R6AutoPreampComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R6AutoPreampComboBox.TabIndex = 242;
            // 
            // m_R10AutorangeComboBox
            // 
            this.m_R10AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R10AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R10AutorangeComboBox.Location = new System.Drawing.Point(677, 356);
            this.m_R10AutorangeComboBox.Name = "m_R10AutorangeComboBox";
            this.m_R10AutorangeComboBox.Parameter = null;
            this.m_R10AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R10AutorangeComboBox.TabIndex = 241;
            // 
            // m_R9AutorangeComboBox
            // 
            this.m_R9AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R9AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R9AutorangeComboBox.Location = new System.Drawing.Point(525, 356);
            this.m_R9AutorangeComboBox.Name = "m_R9AutorangeComboBox";
            this.m_R9AutorangeComboBox.Parameter = null;
            this.m_R9AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R9AutorangeComboBox.TabIndex = 240;
            // 
            // m_R8AutorangeComboBox
            // 
            this.m_R8AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R8AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R8AutorangeComboBox.Location = new System.Drawing.Point(373, 356);
            this.m_R8AutorangeComboBox.Name = "m_R8AutorangeComboBox";
            this.m_R8AutorangeComboBox.Parameter = null;
            this.m_R8AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R8AutorangeComboBox.TabIndex = 239;
            // 
            // m_R7AutorangeComboBox
            // 
            this.m_R7AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R7AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R7AutorangeComboBox.Location = new System.Drawing.Point(221, 356);
            this.m_R7AutorangeComboBox.Name = "m_R7AutorangeComboBox";
            this.m_R7AutorangeComboBox.Parameter = null;
            this.m_R7AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R7AutorangeComboBox.TabIndex = 238;
            // 
            // m_R6AutorangeComboBox
            // 
            this.m_R6AutorangeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_R6AutorangeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.m_R6AutorangeComboBox.Location = new System.Drawing.Point(69, 356);
            this.m_R6AutorangeComboBox.Name = "m_R6AutorangeComboBox";
            this.m_R6AutorangeComboBox.Parameter = null;
            this.m_R6AutorangeComboBox.Size = new System.Drawing.Size(120, 23);
            this.m_R6AutorangeComboBox.TabIndex = 237;
            // 
            // ScanTableSetupControl2
            // 
            this.Controls.Add(this.Range6_10Group);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "ScanTableSetupControl2";
            this.Size = new System.Drawing.Size(848, 640);
            this.Controls.SetChildIndex(this.Range6_10Group, 0);
            this.Controls.SetChildIndex(this._border, 0);
            this.m_R6AutoRulesPanel.ResumeLayout(false);
            this.m_R6AutoRulesPanel.PerformLayout();
            this.m_R7AutoRulesPanel.ResumeLayout(false);
            this.m_R7AutoRulesPanel.PerformLayout();
            this.m_R10AutoRulesPanel.ResumeLayout(false);
            this.m_R10AutoRulesPanel.PerformLayout();
            this.m_R9AutoRulesPanel.ResumeLayout(false);
            this.m_R9AutoRulesPanel.PerformLayout();
            this.m_R8AutoRulesPanel.ResumeLayout(false);
            this.m_R8AutoRulesPanel.PerformLayout();
            this.Range6_10Group.ResumeLayout(false);
            this.Range6_10Group.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
