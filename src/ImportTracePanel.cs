/*
 * A soft-key panel of six one-of-N selection buttons, each tagged with a number from 1 to 6, that
 * lets the user pick one of them. A click stores the button's number in SelectedButtonId and then
 * returns the parent container to its previous panel. A new SelectedButtonId value redraws the key
 * states through UpdateButtonState and raises ChangedEvent. Painting also refreshes the key
 * states. SetTraceNum hides the buttons numbered above a given count.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// ImportTracePanel Class.
    /// </summary>
    [DesignerCategory("")]
    public class ImportTracePanel
       : SoftPanel
    {
        #region constructor

        /// <summary>
        ///  Initializes a new instance of the ImportTracePanel class.
        /// </summary>
        /// 
        public ImportTracePanel()
        {
            InitializeComponent();
            
            m_oneOfNList = new OneOfNButtonCollection();
            
            m_oneOfNList.Add(m_button1);
            // OnClick casts ButtonData to int, and UpdateButtonState compares it with
            // SelectedButtonId, so each button needs a distinct int equal to its position.
            m_button1.ButtonData = 1;
            m_oneOfNList.Add(m_button2);
            m_button2.ButtonData = 2;
            m_oneOfNList.Add(m_button3);
            m_button3.ButtonData = 3;
            m_oneOfNList.Add(m_button4);
            m_button4.ButtonData = 4;
            m_oneOfNList.Add(m_button5);
            m_button5.ButtonData = 5;
            m_oneOfNList.Add(m_button6);
            m_button6.ButtonData = 6;

            // Hands the filled collection to the base SoftPanel, so every button must be added
            // before this assignment.
            OneOfNButtonList = m_oneOfNList;

            m_oneOfNList.SetOrder(1, 2, 3, 4, 5, 6);

			// Help context-sensitivity 
			HelpContext = 3480;

            // Set the help context ID for the buttons on the panel - the child buttons were
            //  not passing up their HelpContext values, so we set them explicitly.
            m_button1.HelpContext = 3481;
            m_button2.HelpContext = 3481;
            m_button3.HelpContext = 3481;
            m_button4.HelpContext = 3481;
            m_button5.HelpContext = 3481;
            m_button6.HelpContext = 3481;
        }

        #endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components are released only on an explicit Dispose, not from a finalizer,
            // while base.Dispose runs in both cases.
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportTracePanel));
            this.m_button1 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button2 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button3 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button4 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button5 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.m_button6 = new Agilent.SA.AppCommon.OneOfNSelectionButton();
            this.SuspendLayout();
            // 
            // m_button1
            // 
            this.m_button1.AccessibleDescription = resources.GetString("m_button1.AccessibleDescription");
            this.m_button1.AccessibleName = resources.GetString("m_button1.AccessibleName");
            this.m_button1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_button1.Anchor")));
            this.m_button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_button1.BackgroundImage")));
            this.m_button1.BoolEnabled = false;
            this.m_button1.BoolValue = false;
            this.m_button1.DataEnabled = false;
            this.m_button1.DataText = "DataText";
            this.m_button1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_button1.Dock")));
            this.m_button1.Enabled = ((bool)(resources.GetObject("m_button1.Enabled")));
            this.m_button1.EnumEnabled = false;
            this.m_button1.EnumValue = null;
            this.m_button1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_button1.FlatStyle")));
            this.m_button1.Font = ((System.Drawing.Font)(resources.GetObject("m_button1.Font")));
            this.m_button1.HelpContext = -1;
            this.m_button1.Hint = "";
            this.m_button1.Image = ((System.Drawing.Image)(resources.GetObject("m_button1.Image")));
            this.m_button1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button1.ImageAlign")));
            this.m_button1.ImageIndex = ((int)(resources.GetObject("m_button1.ImageIndex")));
            this.m_button1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_button1.ImeMode")));
            this.m_button1.KeyState = Agilent.SA.AppCommon.SoftKeyStates.STANDARD;
            this.m_button1.LabelText1 = resources.GetString("m_button1.LabelText1");
            this.m_button1.LabelText2 = resources.GetString("m_button1.LabelText2");
            this.m_button1.LabelText3 = resources.GetString("m_button1.LabelText3");
            this.m_button1.Location = ((System.Drawing.Point)(resources.GetObject("m_button1.Location")));
            this.m_button1.Name = "m_button1";
            this.m_button1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_button1.RightToLeft")));
            this.m_button1.SelectedBooleanParameter = null;
            this.m_button1.SelectedDataParameter = null;
            this.m_button1.SelectedEnumParameter = null;
            this.m_button1.SelectedKeyState = false;
            this.m_button1.Size = ((System.Drawing.Size)(resources.GetObject("m_button1.Size")));
            this.m_button1.SupplementalText = resources.GetString("m_button1.SupplementalText");
            this.m_button1.SupplementalText2 = resources.GetString("m_button1.SupplementalText2");
            this.m_button1.TabIndex = ((int)(resources.GetObject("m_button1.TabIndex")));
            this.m_button1.Text = resources.GetString("m_button1.Text");
            this.m_button1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button1.TextAlign")));
            this.m_button1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button1.UserEnabled = false;
            this.m_button1.Visible = ((bool)(resources.GetObject("m_button1.Visible")));
            this.m_button1.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button2
            // 
            this.m_button2.AccessibleDescription = resources.GetString("m_button2.AccessibleDescription");
            this.m_button2.AccessibleName = resources.GetString("m_button2.AccessibleName");
            this.m_button2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_button2.Anchor")));
            this.m_button2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_button2.BackgroundImage")));
            this.m_button2.BoolEnabled = false;
            this.m_button2.BoolValue = false;
            this.m_button2.DataEnabled = false;
            this.m_button2.DataText = "DataText";
            this.m_button2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_button2.Dock")));
            this.m_button2.Enabled = ((bool)(resources.GetObject("m_button2.Enabled")));
            this.m_button2.EnumEnabled = false;
            this.m_button2.EnumValue = null;
            this.m_button2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_button2.FlatStyle")));
            this.m_button2.Font = ((System.Drawing.Font)(resources.GetObject("m_button2.Font")));
            this.m_button2.HelpContext = -1;
            this.m_button2.Hint = "";
            this.m_button2.Image = ((System.Drawing.Image)(resources.GetObject("m_button2.Image")));
            this.m_button2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button2.ImageAlign")));
            this.m_button2.ImageIndex = ((int)(resources.GetObject("m_button2.ImageIndex")));
            this.m_button2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_button2.ImeMode")));
            this.m_button2.KeyState = Agilent.SA.AppCommon.SoftKeyStates.STANDARD;
            this.m_button2.LabelText1 = resources.GetString("m_button2.LabelText1");
            this.m_button2.LabelText2 = resources.GetString("m_button2.LabelText2");
            this.m_button2.LabelText3 = resources.GetString("m_button2.LabelText3");
            this.m_button2.Location = ((System.Drawing.Point)(resources.GetObject("m_button2.Location")));
            this.m_button2.Name = "m_button2";
            this.m_button2.Position = Agilent.SA.AppCommon.SoftKeyPosition.ROW2_POSITION1;
            this.m_button2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_button2.RightToLeft")));
            this.m_button2.SelectedBooleanParameter = null;
            this.m_button2.SelectedDataParameter = null;
            this.m_button2.SelectedEnumParameter = null;
            this.m_button2.SelectedKeyState = false;
            this.m_button2.Size = ((System.Drawing.Size)(resources.GetObject("m_button2.Size")));
            this.m_button2.SupplementalText = resources.GetString("m_button2.SupplementalText");
            this.m_button2.SupplementalText2 = resources.GetString("m_button2.SupplementalText2");
            this.m_button2.TabIndex = ((int)(resources.GetObject("m_button2.TabIndex")));
            this.m_button2.Text = resources.GetString("m_button2.Text");
            this.m_button2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button2.TextAlign")));
            this.m_button2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button2.UserEnabled = false;
            this.m_button2.Visible = ((bool)(resources.GetObject("m_button2.Visible")));
            this.m_button2.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button3
            // 
            this.m_button3.AccessibleDescription = resources.GetString("m_button3.AccessibleDescription");
            this.m_button3.AccessibleName = resources.GetString("m_button3.AccessibleName");
            this.m_button3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_button3.Anchor")));
            this.m_button3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_button3.BackgroundImage")));
            this.m_button3.BoolEnabled = false;
            this.m_button3.BoolValue = false;
            this.m_button3.DataEnabled = false;
            this.m_button3.DataText = "DataText";
            this.m_button3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_button3.Dock")));
            this.m_button3.Enabled = ((bool)(resources.GetObject("m_button3.Enabled")));
            this.m_button3.EnumEnabled = false;
            this.m_button3.EnumValue = null;
            this.m_button3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_button3.FlatStyle")));
            this.m_button3.Font = ((System.Drawing.Font)(resources.GetObject("m_button3.Font")));
            this.m_button3.HelpContext = -1;
            this.m_button3.Hint = "";
            this.m_button3.Image = ((System.Drawing.Image)(resources.GetObject("m_button3.Image")));
            this.m_button3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button3.ImageAlign")));
            this.m_button3.ImageIndex = ((int)(resources.GetObject("m_button3.ImageIndex")));
            this.m_button3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_button3.ImeMode")));
            this.m_button3.KeyState = Agilent.SA.AppCommon.SoftKeyStates.STANDARD;
            this.m_button3.LabelText1 = resources.GetString("m_button3.LabelText1");
            this.m_button3.LabelText2 = resources.GetString("m_button3.LabelText2");
            this.m_button3.LabelText3 = resources.GetString("m_button3.LabelText3");
            this.m_button3.Location = ((System.Drawing.Point)(resources.GetObject("m_button3.Location")));
            this.m_button3.Name = "m_button3";
            this.m_button3.Position = Agilent.SA.AppCommon.SoftKeyPosition.ROW3_POSITION2;
            this.m_button3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_button3.RightToLeft")));
            this.m_button3.SelectedBooleanParameter = null;
            this.m_button3.SelectedDataParameter = null;
            this.m_button3.SelectedEnumParameter = null;
            this.m_button3.SelectedKeyState = false;
            this.m_button3.Size = ((System.Drawing.Size)(resources.GetObject("m_button3.Size")));
            this.m_button3.SupplementalText = resources.GetString("m_button3.SupplementalText");
            this.m_button3.SupplementalText2 = resources.GetString("m_button3.SupplementalText2");
            this.m_button3.TabIndex = ((int)(resources.GetObject("m_button3.TabIndex")));
            this.m_button3.Text = resources.GetString("m_button3.Text");
            this.m_button3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button3.TextAlign")));
            this.m_button3.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button3.UserEnabled = false;
            this.m_button3.Visible = ((bool)(resources.GetObject("m_button3.Visible")));
            this.m_button3.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button4
            // 
            this.m_button4.AccessibleDescription = resources.GetString("m_button4.AccessibleDescription");
            this.m_button4.AccessibleName = resources.GetString("m_button4.AccessibleName");
            this.m_button4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_button4.Anchor")));
            this.m_button4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_button4.BackgroundImage")));
            this.m_button4.BoolEnabled = false;
            this.m_button4.BoolValue = false;
            this.m_button4.DataEnabled = false;
            this.m_button4.DataText = "DataText";
            this.m_button4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_button4.Dock")));
            this.m_button4.Enabled = ((bool)(resources.GetObject("m_button4.Enabled")));
            this.m_button4.EnumEnabled = false;
            this.m_button4.EnumValue = null;
            this.m_button4.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_button4.FlatStyle")));
            this.m_button4.Font = ((System.Drawing.Font)(resources.GetObject("m_button4.Font")));
            this.m_button4.HelpContext = -1;
            this.m_button4.Hint = "";
            this.m_button4.Image = ((System.Drawing.Image)(resources.GetObject("m_button4.Image")));
            this.m_button4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button4.ImageAlign")));
            this.m_button4.ImageIndex = ((int)(resources.GetObject("m_button4.ImageIndex")));
            this.m_button4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_button4.ImeMode")));
            this.m_button4.KeyState = Agilent.SA.AppCommon.SoftKeyStates.STANDARD;
            this.m_button4.LabelText1 = resources.GetString("m_button4.LabelText1");
            this.m_button4.LabelText2 = resources.GetString("m_button4.LabelText2");
            this.m_button4.LabelText3 = resources.GetString("m_button4.LabelText3");
            this.m_button4.Location = ((System.Drawing.Point)(resources.GetObject("m_button4.Location")));
            this.m_button4.Name = "m_button4";
            this.m_button4.Position = Agilent.SA.AppCommon.SoftKeyPosition.ROW4_POSITION3;
            this.m_button4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_button4.RightToLeft")));
            this.m_button4.SelectedBooleanParameter = null;
            this.m_button4.SelectedDataParameter = null;
            this.m_button4.SelectedEnumParameter = null;
            this.m_button4.SelectedKeyState = false;
            this.m_button4.Size = ((System.Drawing.Size)(resources.GetObject("m_button4.Size")));
            this.m_button4.SupplementalText = resources.GetString("m_button4.SupplementalText");
            this.m_button4.SupplementalText2 = resources.GetString("m_button4.SupplementalText2");
            this.m_button4.TabIndex = ((int)(resources.GetObject("m_button4.TabIndex")));
            this.m_button4.Text = resources.GetString("m_button4.Text");
            this.m_button4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button4.TextAlign")));
            this.m_button4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button4.UserEnabled = false;
            this.m_button4.Visible = ((bool)(resources.GetObject("m_button4.Visible")));
            this.m_button4.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button5
            // 
            this.m_button5.AccessibleDescription = resources.GetString("m_button5.AccessibleDescription");
            this.m_button5.AccessibleName = resources.GetString("m_button5.AccessibleName");
            this.m_button5.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_button5.Anchor")));
            this.m_button5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_button5.BackgroundImage")));
            this.m_button5.BoolEnabled = false;
            this.m_button5.BoolValue = false;
            this.m_button5.DataEnabled = false;
            this.m_button5.DataText = "DataText";
            this.m_button5.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_button5.Dock")));
            this.m_button5.Enabled = ((bool)(resources.GetObject("m_button5.Enabled")));
            this.m_button5.EnumEnabled = false;
            this.m_button5.EnumValue = null;
            this.m_button5.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_button5.FlatStyle")));
            this.m_button5.Font = ((System.Drawing.Font)(resources.GetObject("m_button5.Font")));
            this.m_button5.HelpContext = -1;
            this.m_button5.Hint = "";
            this.m_button5.Image = ((System.Drawing.Image)(resources.GetObject("m_button5.Image")));
            this.m_button5.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button5.ImageAlign")));
            this.m_button5.ImageIndex = ((int)(resources.GetObject("m_button5.ImageIndex")));
            this.m_button5.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_button5.ImeMode")));
            this.m_button5.KeyState = Agilent.SA.AppCommon.SoftKeyStates.STANDARD;
            this.m_button5.LabelText1 = resources.GetString("m_button5.LabelText1");
            this.m_button5.LabelText2 = resources.GetString("m_button5.LabelText2");
            this.m_button5.LabelText3 = resources.GetString("m_button5.LabelText3");
            this.m_button5.Location = ((System.Drawing.Point)(resources.GetObject("m_button5.Location")));
            this.m_button5.Name = "m_button5";
            this.m_button5.Position = Agilent.SA.AppCommon.SoftKeyPosition.ROW5_POSITION4;
            this.m_button5.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_button5.RightToLeft")));
            this.m_button5.SelectedBooleanParameter = null;
            this.m_button5.SelectedDataParameter = null;
            this.m_button5.SelectedEnumParameter = null;
            this.m_button5.SelectedKeyState = false;
            this.m_button5.Size = ((System.Drawing.Size)(resources.GetObject("m_button5.Size")));
            this.m_button5.SupplementalText = resources.GetString("m_button5.SupplementalText");
            this.m_button5.SupplementalText2 = resources.GetString("m_button5.SupplementalText2");
            this.m_button5.TabIndex = ((int)(resources.GetObject("m_button5.TabIndex")));
            this.m_button5.Text = resources.GetString("m_button5.Text");
            this.m_button5.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button5.TextAlign")));
            this.m_button5.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button5.UserEnabled = false;
            this.m_button5.Visible = ((bool)(resources.GetObject("m_button5.Visible")));
            this.m_button5.Click += new System.EventHandler(this.OnClick);
            // 
            // m_button6
            // 
            this.m_button6.AccessibleDescription = resources.GetString("m_button6.AccessibleDescription");
            this.m_button6.AccessibleName = resources.GetString("m_button6.AccessibleName");
            this.m_button6.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_button6.Anchor")));
            this.m_button6.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_button6.BackgroundImage")));
            this.m_button6.BoolEnabled = false;
            this.m_button6.BoolValue = false;
            this.m_button6.DataEnabled = false;
            this.m_button6.DataText = "DataText";
            this.m_button6.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_button6.Dock")));
            this.m_button6.Enabled = ((bool)(resources.GetObject("m_button6.Enabled")));
            this.m_button6.EnumEnabled = false;
            this.m_button6.EnumValue = null;
            this.m_button6.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_button6.FlatStyle")));
            this.m_button6.Font = ((System.Drawing.Font)(resources.GetObject("m_button6.Font")));
            this.m_button6.HelpContext = -1;
            this.m_button6.Hint = "";
            this.m_button6.Image = ((System.Drawing.Image)(resources.GetObject("m_button6.Image")));
            this.m_button6.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button6.ImageAlign")));
            this.m_button6.ImageIndex = ((int)(resources.GetObject("m_button6.ImageIndex")));
            this.m_button6.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_button6.ImeMode")));
            this.m_button6.KeyState = Agilent.SA.AppCommon.SoftKeyStates.STANDARD;
            this.m_button6.LabelText1 = resources.GetString("m_button6.LabelText1");
            this.m_button6.LabelText2 = resources.GetString("m_button6.LabelText2");
            this.m_button6.LabelText3 = resources.GetString("m_button6.LabelText3");
            this.m_button6.Location = ((System.Drawing.Point)(resources.GetObject("m_button6.Location")));
            this.m_button6.Name = "m_button6";
            this.m_button6.Position = Agilent.SA.AppCommon.SoftKeyPosition.ROW6_POSITION5;
            this.m_button6.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_button6.RightToLeft")));
            this.m_button6.SelectedBooleanParameter = null;
            this.m_button6.SelectedDataParameter = null;
            this.m_button6.SelectedEnumParameter = null;
            this.m_button6.SelectedKeyState = false;
            this.m_button6.Size = ((System.Drawing.Size)(resources.GetObject("m_button6.Size")));
            this.m_button6.SupplementalText = resources.GetString("m_button6.SupplementalText");
            this.m_button6.SupplementalText2 = resources.GetString("m_button6.SupplementalText2");
            this.m_button6.TabIndex = ((int)(resources.GetObject("m_button6.TabIndex")));
            this.m_button6.Text = resources.GetString("m_button6.Text");
            this.m_button6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_button6.TextAlign")));
            this.m_button6.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button6.UserEnabled = false;
            this.m_button6.Visible = ((bool)(resources.GetObject("m_button6.Visible")));
            this.m_button6.Click += new System.EventHandler(this.OnClick);
            // 
            // ImportTracePanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_button1);
            this.Controls.Add(this.m_button2);
            this.Controls.Add(this.m_button3);
            this.Controls.Add(this.m_button4);
            this.Controls.Add(this.m_button5);
            this.Controls.Add(this.m_button6);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ImportTracePanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Title = resources.GetString("$this.Title");
            this.ResumeLayout(false);

        }

        /// <summary>
        /// All six buttons share this handler, and the sender identifies which one was pressed. The
        /// id is set before Previous, so ChangedEvent listeners see the new value before the panel
        /// is left. Clicking the button that is already selected raises no event but still goes
        /// back.
        /// </summary>
        private void OnClick( object sender, System.EventArgs e )
        {
            OneOfNSelectionButton button = sender as OneOfNSelectionButton;
            SelectedButtonId = (int)button.ButtonData;
            // Go to the previous panel
            SoftPanelContainer parent = this.ParentControl as SoftPanelContainer;
            if( parent != null )
                parent.Previous();
        }
        #endregion

        /// <summary>
        /// Update the button key state.
        /// </summary>
        public void UpdateButtonState()
        {
            // Every button is reset to STANDARD before the match is marked, so at most one key
            // shows SELECTED. An id that matches no button, such as 0 or 7, leaves all six
            // STANDARD.
            for (int i = 0; i < this.m_oneOfNList.Count; i++)
            {
                OneOfNSelectionButton button = this.m_oneOfNList[i]
                    as OneOfNSelectionButton;
                button.KeyState = SoftKeyStates.STANDARD;
                int index = (int)button.ButtonData; 
                if (index == SelectedButtonId)
                {
                    button.KeyState = SoftKeyStates.SELECTED;
                }
            }
        }

        /// <summary>
        /// Gets or sets Import Trace panel selected button Id.
        /// </summary>
        public int SelectedButtonId
        {
            get { return (m_selectedButton); }

            set
            {
                // Assigning the current value does nothing. Because the field starts at 1,
                // assigning 1 first raises no event.
                if (value != m_selectedButton)
                {
                    m_selectedButton = value;
                    UpdateButtonState();
                    // notify parent application (if anyone is listening)
                    if (ChangedEvent != null)
                    {
                        // The sender is the boxed int id, not the panel, so handlers must cast
                        // sender to int to read the selection.
                        ChangedEvent(m_selectedButton, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Occurrs when selected button id has been changed.
        /// </summary>
        public event System.EventHandler ChangedEvent;

        /// <summary>
        /// Set the paint event.
        /// </summary>
        /// <param name="e">paint event args</param>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // Refreshing on every paint keeps the key highlights in step with SelectedButtonId,
            // whatever path set it.
            base.OnPaint (e);

            // do updates based on current measurement and parameter.
            UpdateButtonState ();
        }

        /// <summary>
        /// Set the number of traces.
        /// </summary>
        /// <param name="traceNum">the number of traces to use</param>
        public void SetTraceNum(int traceNum)
        {

            // A count of -1 leaves visibility unchanged. For example, 3 hides buttons 4 to 6 and
            // leaves 1 to 3 untouched. Buttons are never made visible again here, so a later,
            // larger count does not restore them. A count of 6 or more hides none, and 0 or any
            // other negative hides all six.
            if (traceNum == -1)
                return;
            //local data
            ArrayList buttonList = new ArrayList();
            
            buttonList.Add(m_button1);
            buttonList.Add(m_button2);
            buttonList.Add(m_button3);
            buttonList.Add(m_button4);
            buttonList.Add(m_button5);
            buttonList.Add(m_button6);
            for (int i = 1; i <= buttonList.Count; i++)
            {
                if (i > traceNum)
                    ((OneOfNSelectionButton)buttonList[i - 1]).Visible = false;
            }
        }

        #region Data Members

        private OneOfNSelectionButton m_button1;
        private OneOfNSelectionButton m_button2;
        private OneOfNSelectionButton m_button3;
        private OneOfNSelectionButton m_button4;
        private OneOfNSelectionButton m_button5;
        private OneOfNSelectionButton m_button6;

        private Container components = null;

        private OneOfNButtonCollection m_oneOfNList;
        /// <summary>
        /// Starts at 1, so button 1 is the initial selection.
        /// </summary>
        private int m_selectedButton = 1;

        #endregion

    }
}
