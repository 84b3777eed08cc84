/*
 * Builds a soft-key panel of up to seven selection buttons from a title and a list of labels, and
 * forwards any button click to one panel-level event. Every constructor ends in Construct, which
 * needs InitializeComponent to have created the seven buttons first. Construct then wires the
 * first labels.Length buttons in order, numbers them from 1 and collects them in m_numBtns. It
 * hides and disables the rest. NumBtns, KeyList and Unselect_all then work on that shared state.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Vsa;

namespace Agilent.SA.GPSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class OneOfNSelectionPanel : SoftPanel
    {
        private OneOfNSelectionButton m_btn1;
        private OneOfNSelectionButton m_btn2;
        private OneOfNSelectionButton m_btn3;
        private OneOfNSelectionButton m_btn4;
        private OneOfNSelectionButton m_btn5;
        private OneOfNSelectionButton m_btn6;
        private OneOfNSelectionButton m_btn7;
        /// <summary>
        /// Holds only the buttons that were given a label, in label order; Unselect_all and NumBtns
        /// see just these.
        /// </summary>
        private OneOfNButtonCollection m_numBtns;
        /// <summary>
        /// Zero means each button keeps the HelpContext of -1 set in InitializeComponent. Only the
        /// four-argument constructor sets this field.
        /// </summary>
        private int m_helpContext;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// OneOfNSelection Panel
        /// </summary>
        /// <param name="title">Title of the selection panel.</param>
        /// <param name="label">Label for each button in the selection panel.
        /// The label will be appended by the index from 1 to count.</param>
        /// <param name="count">The number of buttons in the selection panel
        /// Can range from 1 to 7.</param>
        /// <param name="helpContext">Hypertext help index for this selection panel.</param>
        public OneOfNSelectionPanel(string title, string label, int count, int helpContext)
        {
            m_helpContext = helpContext;
            // Builds numbered labels; for example, label "Marker" with count 3 gives "Marker 1",
            // "Marker 2", "Marker 3", and buttons 4 to 7 are hidden.
            string[] labelList = new string[count];
            for (int i = 0; i < count; i++)
            {
                labelList[i] = label + " " + (i + 1).ToString();
            }
            Construct(title, labelList);
        }

        /// <summary>
        /// OneOfNSelection Panel
        /// </summary>
        /// <param name="title">Title of the selection panel.</param>
        /// <param name="label">Label for each button in the selection panel.
        /// The label will be appended by the index from 1 to count.</param>
        /// <param name="count">The number of buttons in the selection panel
        /// Can range from 1 to 7.</param>
        public OneOfNSelectionPanel(string title, string label, int count)
        {
            string[] labelList = new string[count];
            for (int i = 0; i < count; i++)
            {
                labelList[i] = label + " " + (i + 1).ToString();
            }
            Construct(title, labelList);
        }

        /// <summary>
        /// OneOfNSelection Panel
        /// </summary>
        /// <param name="title">Title of the selection panel.</param>
        /// <param name="labels">List of labels for each button.
        /// The index must correspond to the button command you want.
        /// Array Index 0 corresponds to button command 1</param>
        public OneOfNSelectionPanel(string title, string[] labels)
        {
            Construct(title, labels);
        }

        /// <summary>
        /// Must run InitializeComponent first, because the array below reads the m_btn fields that
        /// it creates.
        /// </summary>
        private void Construct(string title, string[] labels)
        {
            InitializeComponent();
            // Set the title
            Title = title;

            // Create a temp array so we can iterate through it
            OneOfNSelectionButton[] buttonList = 
                { m_btn1, m_btn2, m_btn3, m_btn4, m_btn5, m_btn6, m_btn7 };

            // Kept so KeyList can expose all seven buttons, including the hidden ones.
            _buttonList = buttonList;

            m_numBtns = new OneOfNButtonCollection();

            // Create the mapping for the buttons and 
            // grab the ones we need.        
            for (int i=0; i < labels.Length; i++)
            {
                // Array index i becomes ButtonData i+1, so the first label maps to button command
                // 1.
                m_numBtns.Add(buttonList[i]);
                
                ((SoftKeyBase)buttonList[i]).ButtonData = i+1;
                ((SoftKey) buttonList[i]).LabelText1 = labels[i];

                // Every wired button reports through BtnClicked, so one AnyClick handler receives
                // clicks from all of them, with the button as sender.
                buttonList[i].Click += new EventHandler(BtnClicked);

                if (m_helpContext != 0)
                    ((SoftKeyBase)buttonList[i]).HelpContext = m_helpContext;
            }

            // Buttons past the label count are both hidden and disabled; a count of 0 leaves all
            // seven this way.
            for (int i = labels.Length; i < 7; i++)
            {
                buttonList[i].Visible = false;
                buttonList[i].Enabled = false;
            }

            // Hands the collection of used buttons to the inherited OneOfNButtonList property.
            OneOfNButtonList = m_numBtns;
        }

        /// <summary>
        /// Passes on the original sender and arguments, and does nothing when no handler is
        /// attached.
        /// </summary>
        private void BtnClicked(object sender, EventArgs e)
        {
            if (this.AnyClick != null)
                this.AnyClick(sender, e);
        }

        public OneOfNButtonCollection NumBtns 
        { 
            get
            {
                return m_numBtns;
            }
        }
        public event EventHandler AnyClick;


        /// <summary>
        /// Sets KeyState to Off only on the buttons in m_numBtns; the hidden buttons are not
        /// touched.
        /// </summary>
        public void Unselect_all()
        {
            foreach (OneOfNSelectionButton b in m_numBtns)
            {
                ((SoftKeyBase)b).KeyState = SoftKeyStates.Off;
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// This is a reflection of the actual one in InitializeComponent
        /// 
        /// Putting it here so we can reference the actual buttons, that's
        /// all :-)
        /// </summary>
        private void InitializeComponent()
        {
            m_btn1 = new OneOfNSelectionButton();
            m_btn2 = new OneOfNSelectionButton();
            m_btn3 = new OneOfNSelectionButton();
            m_btn4 = new OneOfNSelectionButton();
            m_btn5 = new OneOfNSelectionButton();
            m_btn6 = new OneOfNSelectionButton();
            m_btn7 = new OneOfNSelectionButton();

            this.SuspendLayout();

            this.m_btn1.BoolEnabled = false;
            this.m_btn1.BoolValue = false;
            this.m_btn1.DataEnabled = false;
            this.m_btn1.DataText = "DataText";
            this.m_btn1.EnumEnabled = false;
            this.m_btn1.EnumValue = null;
            this.m_btn1.HelpContext = -1;
            this.m_btn1.Hint = "";
            this.m_btn1.KeyState = SoftKeyStates.Off;
            this.m_btn1.LabelText1 = "# 1";
            this.m_btn1.Location = new System.Drawing.Point(1, 40);
            this.m_btn1.Name = "m_btn1";
            this.m_btn1.SelectedBooleanParameter = null;
            this.m_btn1.SelectedDataParameter = null;
            this.m_btn1.SelectedEnumParameter = null;
            this.m_btn1.SelectedKeyState = false;
            this.m_btn1.SupplementalText = "(Supplemental)";
            this.m_btn1.SupplementalText2 = "(Supplemental2)";
            this.m_btn1.TabIndex = 0;
            this.m_btn1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btn1.UserEnabled = false;
            // 
            // m_btn2
            // 
            this.m_btn2.BoolEnabled = false;
            this.m_btn2.BoolValue = false;
            this.m_btn2.DataEnabled = false;
            this.m_btn2.DataText = "DataText";
            this.m_btn2.EnumEnabled = false;
            this.m_btn2.EnumValue = null;
            this.m_btn2.HelpContext = -1;
            this.m_btn2.Hint = "";
            this.m_btn2.KeyState = SoftKeyStates.Off;
            this.m_btn2.LabelText1 = "# 2";
            this.m_btn2.Location = new System.Drawing.Point(1, 135);
            this.m_btn2.Name = "m_btn2";
            this.m_btn2.Position = SoftKeyPosition.RightLabel2;
            this.m_btn2.SelectedBooleanParameter = null;
            this.m_btn2.SelectedDataParameter = null;
            this.m_btn2.SelectedEnumParameter = null;
            this.m_btn2.SelectedKeyState = false;
            this.m_btn2.SupplementalText = "(Supplemental)";
            this.m_btn2.SupplementalText2 = "(Supplemental2)";
            this.m_btn2.TabIndex = 1;
            this.m_btn2.Text = "Mkr2";
            this.m_btn2.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btn2.UserEnabled = false;
            // 
            // m_btn3
            // 
            this.m_btn3.BoolEnabled = false;
            this.m_btn3.BoolValue = false;
            this.m_btn3.DataEnabled = false;
            this.m_btn3.DataText = "DataText";
            this.m_btn3.EnumEnabled = false;
            this.m_btn3.EnumValue = null;
            this.m_btn3.HelpContext = -1;
            this.m_btn3.Hint = "";
            this.m_btn3.KeyState = SoftKeyStates.Off;
            this.m_btn3.LabelText1 = "# 3";
            this.m_btn3.Location = new System.Drawing.Point(1, 230);
            this.m_btn3.Name = "m_btn3";
            this.m_btn3.Position = SoftKeyPosition.RightLabel3;
            this.m_btn3.SelectedBooleanParameter = null;
            this.m_btn3.SelectedDataParameter = null;
            this.m_btn3.SelectedEnumParameter = null;
            this.m_btn3.SelectedKeyState = false;
            this.m_btn3.SupplementalText = "(Supplemental)";
            this.m_btn3.SupplementalText2 = "(Supplemental2)";
            this.m_btn3.TabIndex = 2;
            this.m_btn3.Text = "Mkr3";
            this.m_btn3.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btn3.UserEnabled = false;
            // 
            // m_btn4
            // 
            this.m_btn4.BoolEnabled = false;
            this.m_btn4.BoolValue = false;
            this.m_btn4.DataEnabled = false;
            this.m_btn4.DataText = "DataText";
            this.m_btn4.EnumEnabled = false;
            this.m_btn4.EnumValue = null;
            this.m_btn4.HelpContext = -1;
            this.m_btn4.Hint = "";
            this.m_btn4.KeyState = SoftKeyStates.Off;
            this.m_btn4.LabelText1 = "# 4";
            this.m_btn4.Location = new System.Drawing.Point(1, 325);
            this.m_btn4.Name = "m_btn4";
            this.m_btn4.Position = SoftKeyPosition.RightLabel4;
            this.m_btn4.SelectedBooleanParameter = null;
            this.m_btn4.SelectedDataParameter = null;
            this.m_btn4.SelectedEnumParameter = null;
            this.m_btn4.SelectedKeyState = false;
            this.m_btn4.SupplementalText = "(Supplemental)";
            this.m_btn4.SupplementalText2 = "(Supplemental2)";
            this.m_btn4.TabIndex = 3;
            this.m_btn4.Text = "Mkr4";
            this.m_btn4.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btn4.UserEnabled = false;
            // 
            // m_btn5
            // 
            this.m_btn5.BoolEnabled = false;
            this.m_btn5.BoolValue = false;
            this.m_btn5.DataEnabled = false;
            this.m_btn5.DataText = "DataText";
            this.m_btn5.EnumEnabled = false;
            this.m_btn5.EnumValue = null;
            this.m_btn5.HelpContext = -1;
            this.m_btn5.Hint = "";
            this.m_btn5.KeyState = SoftKeyStates.Off;
            this.m_btn5.LabelText1 = "# 5";
            this.m_btn5.Location = new System.Drawing.Point(1, 420);
            this.m_btn5.Name = "m_btn5";
            this.m_btn5.Position = SoftKeyPosition.RightLabel5;
            this.m_btn5.SelectedBooleanParameter = null;
            this.m_btn5.SelectedDataParameter = null;
            this.m_btn5.SelectedEnumParameter = null;
            this.m_btn5.SelectedKeyState = false;
            this.m_btn5.SupplementalText = "(Supplemental)";
            this.m_btn5.SupplementalText2 = "(Supplemental2)";
            this.m_btn5.TabIndex = 4;
            this.m_btn5.Text = "Mkr5";
            this.m_btn5.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btn5.UserEnabled = false;
            // 
            // m_btn6
            // 
            this.m_btn6.BoolEnabled = false;
            this.m_btn6.BoolValue = false;
            this.m_btn6.DataEnabled = false;
            this.m_btn6.DataText = "DataText";
            this.m_btn6.EnumEnabled = false;
            this.m_btn6.EnumValue = null;
            this.m_btn6.HelpContext = -1;
            this.m_btn6.Hint = "";
            this.m_btn6.KeyState = SoftKeyStates.Off;
            this.m_btn6.LabelText1 = "# 6";
            this.m_btn6.Location = new System.Drawing.Point(1, 515);
            this.m_btn6.Name = "m_btn6";
            this.m_btn6.Position = SoftKeyPosition.RightLabel6;
            this.m_btn6.SelectedBooleanParameter = null;
            this.m_btn6.SelectedDataParameter = null;
            this.m_btn6.SelectedEnumParameter = null;
            this.m_btn6.SelectedKeyState = false;
            this.m_btn6.SupplementalText = "(Supplemental)";
            this.m_btn6.SupplementalText2 = "(Supplemental2)";
            this.m_btn6.TabIndex = 5;
            this.m_btn6.Text = "Mkr6";
            this.m_btn6.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btn6.UserEnabled = false;
            // 
            // m_btn7
            // 
            this.m_btn7.BoolEnabled = false;
            this.m_btn7.BoolValue = false;
            this.m_btn7.DataEnabled = false;
            this.m_btn7.DataText = "DataText";
            this.m_btn7.EnumEnabled = false;
            this.m_btn7.EnumValue = null;
            this.m_btn7.HelpContext = -1;
            this.m_btn7.Hint = "";
            this.m_btn7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btn7.KeyState = SoftKeyStates.Off;
            this.m_btn7.LabelText1 = "# 7";
            this.m_btn7.Location = new System.Drawing.Point(1, 610);
            this.m_btn7.Name = "m_btn7";
            this.m_btn7.Position = SoftKeyPosition.RightLabel7;
            this.m_btn7.SelectedBooleanParameter = null;
            this.m_btn7.SelectedDataParameter = null;
            this.m_btn7.SelectedEnumParameter = null;
            this.m_btn7.SelectedKeyState = false;
            this.m_btn7.SupplementalText = "(Supplemental)";
            this.m_btn7.SupplementalText2 = "(Supplemental2)";
            this.m_btn7.TabIndex = 6;
            this.m_btn7.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_btn7.UserEnabled = false;

            // 
            // OneOfNSelectionPanel
            // 
            this.Controls.Add(this.m_btn7);
            this.Controls.Add(this.m_btn6);
            this.Controls.Add(this.m_btn5);
            this.Controls.Add(this.m_btn4);
            this.Controls.Add(this.m_btn3);
            this.Controls.Add(this.m_btn2);
            this.Controls.Add(this.m_btn1);
            this.Name = "OneOfNSelectionPanel";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = "Select";

            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Just an override to set the one of N button list
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Exit if in designer
            if (DesignMode)
            {
                // Returns early in the designer, so the step after it runs only at run time.
                return;
            }
            object parent = ParentControl as SoftPanelContainer;
        }

        /// <summary>
        /// Array of available buttons.
        /// </summary>
        public OneOfNSelectionButton[] KeyList
        {
            get { return _buttonList; }
        }

        /// <summary>
        /// Reference to key list
        /// </summary>
        private OneOfNSelectionButton[] _buttonList = null;
    }
}
