namespace Agilent.SA.Measurements.NoiseFigure
{
    using Agilent.SA.Application.Controls;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class ParameterGroup : UserControl
    {
        private IContainer components;
        private GroupBox DUTGroup;
        private GroupBox FreqGroup;
        private ParameterComboBox _DUTBox;
        private Label _DUTLabel;
        private Label _DutOControlLabel;
        private Label _DutLOModeLabel;
        private Label _DutSidebandLabel;
        private ParameterComboBox _DutLOFreqMode;
        private ParameterComboBox _DutSideBand;
        private ParameterComboBox _DutLOCtl;
        private Label _FreqContextLabel;
        private Label _FreqModeLabel;


        private TextBox m_SysIFFixedBox;
        private TextBox m_SysLOFixedFreqBox;
        private ParameterComboBox _FreqContext;
        private ParameterComboBox _FreqMode;
        private Label m_SysIFFixedUnit;
        private Label m_SysLOFixedUnit;
        private TextBox m_SysIFStopBox;
        private Label m_SysIFStopUnit;
        private Label m_SysIFStopLabel;
        private Label m_SysIFFixedLabel;
        private Label m_SysLOFixedLabel;
        private Label m_SysIFStartLabel;
        private TextBox m_SysIFStartBox;
        private Label m_SysIFStartUnit;
        private Label m_SysLOStartLabel;
        private TextBox m_SysLOStartBox;
        private Label m_SysLOStartUnit;
        private Label m_SysLOStopLabel;
        private TextBox m_SysLOStopBox;
        private Label m_SysLOStopUnit;

        public ParameterComboBox DUTBox
        {
            get
            {
                return this._DUTBox;
            }
        }

        public ParameterComboBox DUTSideband
        {
            get
            {
                return this._DutSideBand;
            }
        }

        public ParameterComboBox DUTLOFreqMode
        {
            get
            {
                return this._DutLOFreqMode;
            }
        }

        public ParameterComboBox DUTLOCtl
        {
            get
            {
                return this._DutLOCtl;
            }
        }

        private GroupBox SystemDownGroup;
        private Label _SysDownConvIFLabel;
        private Label _SysDownConvLabel;
        private Label _SysLOModeLabel;
        private Label _SysSidebandLabel;
        private ParameterComboBox _SysBox;
        private Label _SysLOControlLabel;
        private ParameterComboBox _SysLOCtl;
        private ParameterComboBox _SysLOFreqMode;
        private ParameterComboBox _SysSideband;
        private Label _SysDownConvLOLabel;

        #region Publics
        public ParameterComboBox SysDownConv
        {
            get
            {
                return this._SysBox;
            }
        }

        public ParameterComboBox SysSideband
        {
            get
            {
                return this._SysSideband;
            }
        }

        public ParameterComboBox SysLOFreqMode
        {
            get
            {
                return this._SysLOFreqMode;
            }
        }

        public ParameterComboBox SysLOCtl
        {
            get
            {
                return this._SysLOCtl;
            }
        }

        public ParameterComboBox FreqMode
        {
            get
            {
                return this._FreqMode;
            }
        }

        public ParameterComboBox FreqContext
        {
            get
            {
                return this._FreqContext;
            }
        }

        public TextBox SysIFFixedFreq
        {
            get
            {
                return this.m_SysIFFixedBox;
            }
        }

        public TextBox SysLOFixedFreq
        {
            get
            {
                return this.m_SysLOFixedFreqBox;
            }
        }

        public Label SysIFFixedFreqUnit
        {
            get
            {
                return this.m_SysIFFixedUnit;
            }
        }

        public Label SysLOFixedFreqUnit
        {
            get
            {
                return this.m_SysLOFixedUnit;
            }
        }

        public TextBox SysIFStartFreq
        {
            get
            {
                return this.m_SysIFStartBox;
            }
        }

        public TextBox SysIFStopFreq
        {
            get
            {
                return this.m_SysIFStopBox;
            }
        }

        public Label SysIFStartFreqUnit
        {
            get
            {
                return this.m_SysIFStartUnit;
            }
        }

        public Label SysIFStopFreqUnit
        {
            get
            {
                return this.m_SysIFStopUnit;
            }
        }

        public TextBox SysLOStartFreq
        {
            get
            {
                return this.m_SysLOStartBox;
            }
        }

        public TextBox SysLOStopFreq
        {
            get
            {
                return this.m_SysLOStopBox;
            }
        }

        public Label SysLOStartFreqUnit
        {
            get
            {
                return this.m_SysLOStartUnit;
            }
        }

        public Label SysLOStopFreqUnit
        {
            get
            {
                return this.m_SysLOStopUnit;
            }
        }
        #endregion

        public ParameterGroup()
        {
            this.InitializeComponent();
        }

        public void ConnectEvents(EventHandler textBoxGotFocused, KeyPressEventHandler ignoreKeyStrokes)
        {
            this.DUTBox.GotFocus += textBoxGotFocused;
            this.SysDownConv.GotFocus += textBoxGotFocused;
            this.DUTSideband.GotFocus += textBoxGotFocused;
            this.SysSideband.GotFocus += textBoxGotFocused;
            this.DUTLOFreqMode.GotFocus += textBoxGotFocused;
            this.DUTLOCtl.GotFocus += textBoxGotFocused;
            this.SysLOCtl.GotFocus += textBoxGotFocused;
            this.FreqMode.GotFocus += textBoxGotFocused;
            this.FreqContext.GotFocus += textBoxGotFocused;
            this.SysLOFreqMode.GotFocus += textBoxGotFocused;
            this.SysLOFixedFreq.GotFocus += textBoxGotFocused;
            this.SysIFFixedFreq.GotFocus += textBoxGotFocused;

            this.DUTBox.KeyPress += ignoreKeyStrokes;
            this.SysDownConv.KeyPress += ignoreKeyStrokes;
            this.DUTSideband.KeyPress += ignoreKeyStrokes;
            this.SysSideband.KeyPress += ignoreKeyStrokes;
            this.FreqContext.KeyPress += ignoreKeyStrokes;
            this.DUTLOCtl.KeyPress += ignoreKeyStrokes;
            this.SysLOCtl.KeyPress += ignoreKeyStrokes;
            this.DUTLOFreqMode.KeyPress += ignoreKeyStrokes;
            this.FreqMode.KeyPress += ignoreKeyStrokes;
            this.SysLOFreqMode.KeyPress += ignoreKeyStrokes;
            this.SysIFFixedFreq.KeyPress += ignoreKeyStrokes;
            this.SysLOFixedFreq.KeyPress += ignoreKeyStrokes;
        }

        private void OnDUTBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F4)
                e.Handled = true;
        }

        public void ConfigureControlVisibility(bool isSysDownconv, bool isSweptLO, bool isFixedFreqMode)
        {
            if (isFixedFreqMode)
            {
                this.m_SysLOFixedLabel.Visible = true;
                this.m_SysLOFixedFreqBox.Visible = true;
                this.m_SysLOFixedUnit.Visible = true;
                this.m_SysLOFixedFreqBox.Enabled = isSysDownconv;

                this.m_SysLOStartLabel.Visible = false;
                this.m_SysLOStartBox.Visible = false;
                this.m_SysLOStartBox.Enabled = false;
                this.m_SysLOStartUnit.Visible = false;

                this.m_SysLOStopLabel.Visible = false;
                this.m_SysLOStopBox.Visible = false;
                this.m_SysLOStopBox.Enabled = false;
                this.m_SysLOStopUnit.Visible = false;

                this.m_SysIFFixedLabel.Visible = true;
                this.m_SysIFFixedBox.Visible = true;
                this.m_SysIFFixedUnit.Visible = true;
                this.m_SysIFFixedBox.Enabled = false;

                this.m_SysIFStartLabel.Visible = false;
                this.m_SysIFStartBox.Visible = false;
                this.m_SysIFStartUnit.Visible = false;
                this.m_SysIFStartBox.Enabled = false;

                this.m_SysIFStopLabel.Visible = false;
                this.m_SysIFStopBox.Visible = false;
                this.m_SysIFStopUnit.Visible = false;
                this.m_SysIFStopBox.Enabled = false;

                this._SysDownConvIFLabel.Location = new System.Drawing.Point(212, 98); ;
            }
            else
            {
                this.m_SysLOFixedLabel.Visible = !isSweptLO;
                this.m_SysLOFixedFreqBox.Visible = !isSweptLO;
                this.m_SysLOFixedUnit.Visible = !isSweptLO;
                this.m_SysLOFixedFreqBox.Enabled = !isSweptLO & isSysDownconv;

                this.m_SysLOStartLabel.Visible = isSweptLO;
                this.m_SysLOStartBox.Visible = isSweptLO;
                this.m_SysLOStartBox.Enabled = false; //fixed since DUT mode is not supported in this version;
                this.m_SysLOStartUnit.Visible = isSweptLO;

                this.m_SysLOStopLabel.Visible = isSweptLO;
                this.m_SysLOStopBox.Visible = isSweptLO;
                this.m_SysLOStopBox.Enabled = false; //fixed since DUT mode is not supported in this version;
                this.m_SysLOStopUnit.Visible = isSweptLO;

                this.m_SysIFFixedLabel.Visible = isSweptLO;
                this.m_SysIFFixedBox.Visible = isSweptLO;
                this.m_SysIFFixedUnit.Visible = isSweptLO;
                this.m_SysIFFixedBox.Enabled = isSweptLO & isSysDownconv;

                this.m_SysIFStartLabel.Visible = !isSweptLO;
                this.m_SysIFStartBox.Visible = !isSweptLO;
                this.m_SysIFStartUnit.Visible = !isSweptLO;
                this.m_SysIFStartBox.Enabled = false; //fixed since DUT mode is not supported in this version;

                this.m_SysIFStopLabel.Visible = !isSweptLO;
                this.m_SysIFStopBox.Visible = !isSweptLO;
                this.m_SysIFStopUnit.Visible = !isSweptLO;
                this.m_SysIFStopBox.Enabled = false; //fixed since DUT mode is not supported in this version;

                this._SysDownConvIFLabel.Location = isSweptLO ? new System.Drawing.Point(212, 98) : new System.Drawing.Point(212, 70);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.DUTGroup = new System.Windows.Forms.GroupBox();
            this._DutLOFreqMode = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._DutSideBand = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._DutLOCtl = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._DutOControlLabel = new System.Windows.Forms.Label();
            this._DutLOModeLabel = new System.Windows.Forms.Label();
            this._DutSidebandLabel = new System.Windows.Forms.Label();
            this._DUTBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._DUTLabel = new System.Windows.Forms.Label();
            this.SystemDownGroup = new System.Windows.Forms.GroupBox();
            this.m_SysLOStopUnit = new System.Windows.Forms.Label();
            this._SysLOCtl = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._SysLOFreqMode = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._SysSideband = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._SysBox = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._SysLOControlLabel = new System.Windows.Forms.Label();
            this._SysLOModeLabel = new System.Windows.Forms.Label();
            this._SysSidebandLabel = new System.Windows.Forms.Label();
            this._SysDownConvLabel = new System.Windows.Forms.Label();
            this.m_SysIFStartUnit = new System.Windows.Forms.Label();
            this._SysDownConvLOLabel = new System.Windows.Forms.Label();
            this.m_SysLOFixedUnit = new System.Windows.Forms.Label();
            this.m_SysLOFixedFreqBox = new System.Windows.Forms.TextBox();
            this.m_SysLOFixedLabel = new System.Windows.Forms.Label();
            this.m_SysLOStartLabel = new System.Windows.Forms.Label();
            this.m_SysLOStopLabel = new System.Windows.Forms.Label();
            this.m_SysLOStartBox = new System.Windows.Forms.TextBox();
            this.m_SysLOStopBox = new System.Windows.Forms.TextBox();
            this._SysDownConvIFLabel = new System.Windows.Forms.Label();
            this.m_SysIFStartBox = new System.Windows.Forms.TextBox();
            this.m_SysIFFixedBox = new System.Windows.Forms.TextBox();
            this.m_SysIFStopUnit = new System.Windows.Forms.Label();
            this.m_SysIFFixedLabel = new System.Windows.Forms.Label();
            this.m_SysIFStartLabel = new System.Windows.Forms.Label();
            this.m_SysLOStartUnit = new System.Windows.Forms.Label();
            this.m_SysIFStopBox = new System.Windows.Forms.TextBox();
            this.m_SysIFStopLabel = new System.Windows.Forms.Label();
            this.m_SysIFFixedUnit = new System.Windows.Forms.Label();
            this.FreqGroup = new System.Windows.Forms.GroupBox();
            this._FreqContext = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._FreqMode = new Agilent.SA.Application.Controls.ParameterComboBox();
            this._FreqContextLabel = new System.Windows.Forms.Label();
            this._FreqModeLabel = new System.Windows.Forms.Label();
            this.DUTGroup.SuspendLayout();
            this.SystemDownGroup.SuspendLayout();
            this.FreqGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // DUTGroup
            // 
            this.DUTGroup.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.DUTGroup.Controls.Add(this._DutLOFreqMode);
            this.DUTGroup.Controls.Add(this._DutSideBand);
            this.DUTGroup.Controls.Add(this._DutLOCtl);
            this.DUTGroup.Controls.Add(this._DutOControlLabel);
            this.DUTGroup.Controls.Add(this._DutLOModeLabel);
            this.DUTGroup.Controls.Add(this._DutSidebandLabel);
            this.DUTGroup.Controls.Add(this._DUTBox);
            this.DUTGroup.Controls.Add(this._DUTLabel);
            this.DUTGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DUTGroup.Location = new System.Drawing.Point(0, -1);
            this.DUTGroup.Name = "DUTGroup";
            this.DUTGroup.Size = new System.Drawing.Size(238, 161);
            this.DUTGroup.TabIndex = 0;
            this.DUTGroup.TabStop = false;
            // 
            // _DutLOFreqMode
            // 
            this._DutLOFreqMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DutLOFreqMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DutLOFreqMode.Location = new System.Drawing.Point(133, 88);
            this._DutLOFreqMode.Name = "_DutLOFreqMode";
            this._DutLOFreqMode.Parameter = null;
            this._DutLOFreqMode.Size = new System.Drawing.Size(102, 28);
            this._DutLOFreqMode.TabIndex = 3;
            // 
            // _DutSideBand
            // 
            this._DutSideBand.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DutSideBand.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DutSideBand.Location = new System.Drawing.Point(133, 51);
            this._DutSideBand.Name = "_DutSideBand";
            this._DutSideBand.Parameter = null;
            this._DutSideBand.Size = new System.Drawing.Size(102, 28);
            this._DutSideBand.TabIndex = 2;
            // 
            // _DutLOCtl
            // 
            this._DutLOCtl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DutLOCtl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DutLOCtl.Location = new System.Drawing.Point(133, 125);
            this._DutLOCtl.Name = "_DutLOCtl";
            this._DutLOCtl.Parameter = null;
            this._DutLOCtl.Size = new System.Drawing.Size(102, 28);
            this._DutLOCtl.TabIndex = 4;
            // 
            // _DutOControlLabel
            // 
            this._DutOControlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DutOControlLabel.Location = new System.Drawing.Point(3, 128);
            this._DutOControlLabel.Name = "_DutOControlLabel";
            this._DutOControlLabel.Size = new System.Drawing.Size(132, 23);
            this._DutOControlLabel.TabIndex = 13;
            this._DutOControlLabel.Text = "Ext LO Control:";
            // 
            // _DutLOModeLabel
            // 
            this._DutLOModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DutLOModeLabel.Location = new System.Drawing.Point(3, 91);
            this._DutLOModeLabel.Name = "_DutLOModeLabel";
            this._DutLOModeLabel.Size = new System.Drawing.Size(132, 23);
            this._DutLOModeLabel.TabIndex = 12;
            this._DutLOModeLabel.Text = "LO Freq Mode:";
            // 
            // _DutSidebandLabel
            // 
            this._DutSidebandLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DutSidebandLabel.Location = new System.Drawing.Point(3, 54);
            this._DutSidebandLabel.Name = "_DutSidebandLabel";
            this._DutSidebandLabel.Size = new System.Drawing.Size(92, 23);
            this._DutSidebandLabel.TabIndex = 11;
            this._DutSidebandLabel.Text = "Sideband:";
            // 
            // _DUTBox
            // 
            this._DUTBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._DUTBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DUTBox.Location = new System.Drawing.Point(133, 14);
            this._DUTBox.Name = "_DUTBox";
            this._DUTBox.Parameter = null;
            this._DUTBox.Size = new System.Drawing.Size(102, 28);
            this._DUTBox.TabIndex = 1;
            this._DUTBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDUTBoxKeyDown);
            // 
            // _DUTLabel
            // 
            this._DUTLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._DUTLabel.Location = new System.Drawing.Point(3, 17);
            this._DUTLabel.Name = "_DUTLabel";
            this._DUTLabel.Size = new System.Drawing.Size(77, 23);
            this._DUTLabel.TabIndex = 9;
            this._DUTLabel.Text = "DUT:";
            // 
            // SystemDownGroup
            // 
            this.SystemDownGroup.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.SystemDownGroup.Controls.Add(this.m_SysLOStopUnit);
            this.SystemDownGroup.Controls.Add(this._SysLOCtl);
            this.SystemDownGroup.Controls.Add(this._SysLOFreqMode);
            this.SystemDownGroup.Controls.Add(this._SysSideband);
            this.SystemDownGroup.Controls.Add(this._SysBox);
            this.SystemDownGroup.Controls.Add(this._SysLOControlLabel);
            this.SystemDownGroup.Controls.Add(this._SysLOModeLabel);
            this.SystemDownGroup.Controls.Add(this._SysSidebandLabel);
            this.SystemDownGroup.Controls.Add(this._SysDownConvLabel);
            this.SystemDownGroup.Controls.Add(this.m_SysIFStartUnit);
            this.SystemDownGroup.Controls.Add(this._SysDownConvLOLabel);
            this.SystemDownGroup.Controls.Add(this.m_SysLOFixedUnit);
            this.SystemDownGroup.Controls.Add(this.m_SysLOStartLabel);
            this.SystemDownGroup.Controls.Add(this.m_SysLOStartBox);
            this.SystemDownGroup.Controls.Add(this._SysDownConvIFLabel);
            this.SystemDownGroup.Controls.Add(this.m_SysIFStartBox);
            this.SystemDownGroup.Controls.Add(this.m_SysIFFixedBox);
            this.SystemDownGroup.Controls.Add(this.m_SysIFStopUnit);
            this.SystemDownGroup.Controls.Add(this.m_SysLOStartUnit);
            this.SystemDownGroup.Controls.Add(this.m_SysIFStopBox);
            this.SystemDownGroup.Controls.Add(this.m_SysIFStopLabel);
            this.SystemDownGroup.Controls.Add(this.m_SysIFFixedUnit);
            this.SystemDownGroup.Controls.Add(this.m_SysLOStopBox);
            this.SystemDownGroup.Controls.Add(this.m_SysLOFixedFreqBox);
            this.SystemDownGroup.Controls.Add(this.m_SysLOFixedLabel);
            this.SystemDownGroup.Controls.Add(this.m_SysLOStopLabel);
            this.SystemDownGroup.Controls.Add(this.m_SysIFStartLabel);
            this.SystemDownGroup.Controls.Add(this.m_SysIFFixedLabel);
            this.SystemDownGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SystemDownGroup.Location = new System.Drawing.Point(241, -1);
            this.SystemDownGroup.Name = "SystemDownGroup";
            this.SystemDownGroup.Size = new System.Drawing.Size(409, 161);
            this.SystemDownGroup.TabIndex = 1;
            this.SystemDownGroup.TabStop = false;
            // 
            // m_SysLOStopUnit
            // 
            this.m_SysLOStopUnit.CausesValidation = false;
            this.m_SysLOStopUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOStopUnit.Location = new System.Drawing.Point(365, 70);
            this.m_SysLOStopUnit.Name = "m_SysLOStopUnit";
            this.m_SysLOStopUnit.Size = new System.Drawing.Size(42, 23);
            this.m_SysLOStopUnit.TabIndex = 84;
            this.m_SysLOStopUnit.Text = "MHz";
            // 
            // _SysLOCtl
            // 
            this._SysLOCtl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SysLOCtl.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysLOCtl.Location = new System.Drawing.Point(132, 125);
            this._SysLOCtl.Name = "_SysLOCtl";
            this._SysLOCtl.Parameter = null;
            this._SysLOCtl.Size = new System.Drawing.Size(69, 28);
            this._SysLOCtl.TabIndex = 8;
            // 
            // _SysLOFreqMode
            // 
            this._SysLOFreqMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SysLOFreqMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysLOFreqMode.Location = new System.Drawing.Point(132, 88);
            this._SysLOFreqMode.Name = "_SysLOFreqMode";
            this._SysLOFreqMode.Parameter = null;
            this._SysLOFreqMode.Size = new System.Drawing.Size(69, 28);
            this._SysLOFreqMode.TabIndex = 7;
            // 
            // _SysSideband
            // 
            this._SysSideband.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SysSideband.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysSideband.Location = new System.Drawing.Point(132, 51);
            this._SysSideband.Name = "_SysSideband";
            this._SysSideband.Parameter = null;
            this._SysSideband.Size = new System.Drawing.Size(69, 28);
            this._SysSideband.TabIndex = 6;
            // 
            // _SysBox
            // 
            this._SysBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SysBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysBox.Location = new System.Drawing.Point(132, 14);
            this._SysBox.Name = "_SysBox";
            this._SysBox.Parameter = null;
            this._SysBox.Size = new System.Drawing.Size(69, 28);
            this._SysBox.TabIndex = 5;
            // 
            // _SysLOControlLabel
            // 
            this._SysLOControlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysLOControlLabel.Location = new System.Drawing.Point(2, 128);
            this._SysLOControlLabel.Name = "_SysLOControlLabel";
            this._SysLOControlLabel.Size = new System.Drawing.Size(132, 23);
            this._SysLOControlLabel.TabIndex = 17;
            this._SysLOControlLabel.Text = "Ext LO Control:";
            // 
            // _SysLOModeLabel
            // 
            this._SysLOModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysLOModeLabel.Location = new System.Drawing.Point(2, 91);
            this._SysLOModeLabel.Name = "_SysLOModeLabel";
            this._SysLOModeLabel.Size = new System.Drawing.Size(132, 23);
            this._SysLOModeLabel.TabIndex = 13;
            this._SysLOModeLabel.Text = "LO Freq Mode:";
            // 
            // _SysSidebandLabel
            // 
            this._SysSidebandLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysSidebandLabel.Location = new System.Drawing.Point(2, 54);
            this._SysSidebandLabel.Name = "_SysSidebandLabel";
            this._SysSidebandLabel.Size = new System.Drawing.Size(92, 23);
            this._SysSidebandLabel.TabIndex = 12;
            this._SysSidebandLabel.Text = "Sideband:";
            // 
            // _SysDownConvLabel
            // 
            this._SysDownConvLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysDownConvLabel.Location = new System.Drawing.Point(2, 17);
            this._SysDownConvLabel.Name = "_SysDownConvLabel";
            this._SysDownConvLabel.Size = new System.Drawing.Size(130, 23);
            this._SysDownConvLabel.TabIndex = 10;
            this._SysDownConvLabel.Text = "Sys Downconv:";
            // 
            // m_SysIFStartUnit
            // 
            this.m_SysIFStartUnit.CausesValidation = false;
            this.m_SysIFStartUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFStartUnit.Location = new System.Drawing.Point(365, 101);
            this.m_SysIFStartUnit.Name = "m_SysIFStartUnit";
            this.m_SysIFStartUnit.Size = new System.Drawing.Size(42, 23);
            this.m_SysIFStartUnit.TabIndex = 81;
            this.m_SysIFStartUnit.Text = "MHz";
            // 
            // _SysDownConvLOLabel
            // 
            this._SysDownConvLOLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysDownConvLOLabel.Location = new System.Drawing.Point(212, 14);
            this._SysDownConvLOLabel.Name = "_SysDownConvLOLabel";
            this._SysDownConvLOLabel.Size = new System.Drawing.Size(169, 23);
            this._SysDownConvLOLabel.TabIndex = 21;
            this._SysDownConvLOLabel.Text = "Sys Downconv LO:";
            // 
            // m_SysLOFixedUnit
            // 
            this.m_SysLOFixedUnit.CausesValidation = false;
            this.m_SysLOFixedUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOFixedUnit.Location = new System.Drawing.Point(365, 44);
            this.m_SysLOFixedUnit.Name = "m_SysLOFixedUnit";
            this.m_SysLOFixedUnit.Size = new System.Drawing.Size(42, 23);
            this.m_SysLOFixedUnit.TabIndex = 74;
            this.m_SysLOFixedUnit.Text = "MHz";
            // 
            // m_SysLOFixedFreqBox
            // 
            this.m_SysLOFixedFreqBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOFixedFreqBox.Location = new System.Drawing.Point(260, 40);
            this.m_SysLOFixedFreqBox.Name = "m_SysLOFixedFreqBox";
            this.m_SysLOFixedFreqBox.Size = new System.Drawing.Size(103, 22);
            this.m_SysLOFixedFreqBox.TabIndex = 10;
            // 
            // m_SysLOFixedLabel
            // 
            this.m_SysLOFixedLabel.CausesValidation = false;
            this.m_SysLOFixedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOFixedLabel.Location = new System.Drawing.Point(212, 44);
            this.m_SysLOFixedLabel.Name = "m_SysLOFixedLabel";
            this.m_SysLOFixedLabel.Size = new System.Drawing.Size(42, 23);
            this.m_SysLOFixedLabel.TabIndex = 77;
            this.m_SysLOFixedLabel.Text = "Fixed:";
            // 
            // m_SysLOStartLabel
            // 
            this.m_SysLOStartLabel.CausesValidation = false;
            this.m_SysLOStartLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOStartLabel.Location = new System.Drawing.Point(212, 44);
            this.m_SysLOStartLabel.Name = "m_SysLOStartLabel";
            this.m_SysLOStartLabel.Size = new System.Drawing.Size(42, 23);
            this.m_SysLOStartLabel.TabIndex = 88;
            this.m_SysLOStartLabel.Text = "Start:";
            // 
            // m_SysLOStopLabel
            // 
            this.m_SysLOStopLabel.CausesValidation = false;
            this.m_SysLOStopLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOStopLabel.Location = new System.Drawing.Point(212, 70);
            this.m_SysLOStopLabel.Name = "m_SysLOStopLabel";
            this.m_SysLOStopLabel.Size = new System.Drawing.Size(42, 23);
            this.m_SysLOStopLabel.TabIndex = 85;
            this.m_SysLOStopLabel.Text = "Stop:";
            // 
            // m_SysLOStartBox
            // 
            this.m_SysLOStartBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOStartBox.Location = new System.Drawing.Point(260, 41);
            this.m_SysLOStartBox.Name = "m_SysLOStartBox";
            this.m_SysLOStartBox.Size = new System.Drawing.Size(103, 22);
            this.m_SysLOStartBox.TabIndex = 86;
            // 
            // m_SysLOStopBox
            // 
            this.m_SysLOStopBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOStopBox.Location = new System.Drawing.Point(260, 67);
            this.m_SysLOStopBox.Name = "m_SysLOStopBox";
            this.m_SysLOStopBox.Size = new System.Drawing.Size(103, 22);
            this.m_SysLOStopBox.TabIndex = 83;
            // 
            // _SysDownConvIFLabel
            // 
            this._SysDownConvIFLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._SysDownConvIFLabel.Location = new System.Drawing.Point(212, 70);
            this._SysDownConvIFLabel.Name = "_SysDownConvIFLabel";
            this._SysDownConvIFLabel.Size = new System.Drawing.Size(154, 23);
            this._SysDownConvIFLabel.TabIndex = 11;
            this._SysDownConvIFLabel.Text = "Sys Downconv IF:";
            // 
            // m_SysIFStartBox
            // 
            this.m_SysIFStartBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFStartBox.Location = new System.Drawing.Point(260, 98);
            this.m_SysIFStartBox.Name = "m_SysIFStartBox";
            this.m_SysIFStartBox.Size = new System.Drawing.Size(103, 22);
            this.m_SysIFStartBox.TabIndex = 80;
            // 
            // m_SysIFFixedBox
            // 
            this.m_SysIFFixedBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFFixedBox.Location = new System.Drawing.Point(260, 125);
            this.m_SysIFFixedBox.Name = "m_SysIFFixedBox";
            this.m_SysIFFixedBox.Size = new System.Drawing.Size(103, 22);
            this.m_SysIFFixedBox.TabIndex = 9;
            // 
            // m_SysIFStopUnit
            // 
            this.m_SysIFStopUnit.CausesValidation = false;
            this.m_SysIFStopUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFStopUnit.Location = new System.Drawing.Point(365, 128);
            this.m_SysIFStopUnit.Name = "m_SysIFStopUnit";
            this.m_SysIFStopUnit.Size = new System.Drawing.Size(42, 23);
            this.m_SysIFStopUnit.TabIndex = 76;
            this.m_SysIFStopUnit.Text = "MHz";
            // 
            // m_SysIFFixedLabel
            // 
            this.m_SysIFFixedLabel.CausesValidation = false;
            this.m_SysIFFixedLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFFixedLabel.Location = new System.Drawing.Point(212, 128);
            this.m_SysIFFixedLabel.Name = "m_SysIFFixedLabel";
            this.m_SysIFFixedLabel.Size = new System.Drawing.Size(42, 23);
            this.m_SysIFFixedLabel.TabIndex = 78;
            this.m_SysIFFixedLabel.Text = "Fixed:";
            // 
            // m_SysIFStartLabel
            // 
            this.m_SysIFStartLabel.CausesValidation = false;
            this.m_SysIFStartLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFStartLabel.Location = new System.Drawing.Point(212, 101);
            this.m_SysIFStartLabel.Name = "m_SysIFStartLabel";
            this.m_SysIFStartLabel.Size = new System.Drawing.Size(42, 23);
            this.m_SysIFStartLabel.TabIndex = 82;
            this.m_SysIFStartLabel.Text = "Start:";
            // 
            // m_SysLOStartUnit
            // 
            this.m_SysLOStartUnit.CausesValidation = false;
            this.m_SysLOStartUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysLOStartUnit.Location = new System.Drawing.Point(365, 44);
            this.m_SysLOStartUnit.Name = "m_SysLOStartUnit";
            this.m_SysLOStartUnit.Size = new System.Drawing.Size(42, 23);
            this.m_SysLOStartUnit.TabIndex = 87;
            this.m_SysLOStartUnit.Text = "MHz";
            // 
            // m_SysIFStopBox
            // 
            this.m_SysIFStopBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFStopBox.Location = new System.Drawing.Point(260, 125);
            this.m_SysIFStopBox.Name = "m_SysIFStopBox";
            this.m_SysIFStopBox.Size = new System.Drawing.Size(103, 21);
            this.m_SysIFStopBox.TabIndex = 75;
            // 
            // m_SysIFStopLabel
            // 
            this.m_SysIFStopLabel.CausesValidation = false;
            this.m_SysIFStopLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFStopLabel.Location = new System.Drawing.Point(212, 128);
            this.m_SysIFStopLabel.Name = "m_SysIFStopLabel";
            this.m_SysIFStopLabel.Size = new System.Drawing.Size(42, 23);
            this.m_SysIFStopLabel.TabIndex = 79;
            this.m_SysIFStopLabel.Text = "Stop:";
            // 
            // m_SysIFFixedUnit
            // 
            this.m_SysIFFixedUnit.CausesValidation = false;
            this.m_SysIFFixedUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SysIFFixedUnit.Location = new System.Drawing.Point(365, 128);
            this.m_SysIFFixedUnit.Name = "m_SysIFFixedUnit";
            this.m_SysIFFixedUnit.Size = new System.Drawing.Size(42, 23);
            this.m_SysIFFixedUnit.TabIndex = 73;
            this.m_SysIFFixedUnit.Text = "MHz";
            // 
            // FreqGroup
            // 
            this.FreqGroup.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.FreqGroup.Controls.Add(this._FreqContext);
            this.FreqGroup.Controls.Add(this._FreqMode);
            this.FreqGroup.Controls.Add(this._FreqContextLabel);
            this.FreqGroup.Controls.Add(this._FreqModeLabel);
            this.FreqGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FreqGroup.Location = new System.Drawing.Point(653, -1);
            this.FreqGroup.Name = "FreqGroup";
            this.FreqGroup.Size = new System.Drawing.Size(178, 161);
            this.FreqGroup.TabIndex = 2;
            this.FreqGroup.TabStop = false;
            // 
            // _FreqContext
            // 
            this._FreqContext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._FreqContext.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._FreqContext.Location = new System.Drawing.Point(122, 51);
            this._FreqContext.Name = "_FreqContext";
            this._FreqContext.Parameter = null;
            this._FreqContext.Size = new System.Drawing.Size(52, 28);
            this._FreqContext.TabIndex = 12;
            // 
            // _FreqMode
            // 
            this._FreqMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._FreqMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._FreqMode.Location = new System.Drawing.Point(105, 14);
            this._FreqMode.Name = "_FreqMode";
            this._FreqMode.Parameter = null;
            this._FreqMode.Size = new System.Drawing.Size(69, 28);
            this._FreqMode.TabIndex = 11;
            // 
            // _FreqContextLabel
            // 
            this._FreqContextLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._FreqContextLabel.Location = new System.Drawing.Point(3, 54);
            this._FreqContextLabel.Name = "_FreqContextLabel";
            this._FreqContextLabel.Size = new System.Drawing.Size(123, 23);
            this._FreqContextLabel.TabIndex = 16;
            this._FreqContextLabel.Text = "Freq Context:";
            // 
            // _FreqModeLabel
            // 
            this._FreqModeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._FreqModeLabel.Location = new System.Drawing.Point(3, 17);
            this._FreqModeLabel.Name = "_FreqModeLabel";
            this._FreqModeLabel.Size = new System.Drawing.Size(108, 23);
            this._FreqModeLabel.TabIndex = 15;
            this._FreqModeLabel.Text = "Freq Mode:";
            // 
            // ParameterGroup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.FreqGroup);
            this.Controls.Add(this.SystemDownGroup);
            this.Controls.Add(this.DUTGroup);
            this.Name = "ParameterGroup";
            this.Size = new System.Drawing.Size(832, 163);
            this.DUTGroup.ResumeLayout(false);
            this.SystemDownGroup.ResumeLayout(false);
            this.SystemDownGroup.PerformLayout();
            this.FreqGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
