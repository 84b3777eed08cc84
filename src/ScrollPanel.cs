/*
 * Builds a soft key panel titled "Scroll" that holds six immediate-action buttons for page and
 * scroll moves. The constructor first runs InitializeComponent, which creates, labels and places
 * each button. It then tags each button's ButtonData with the matching ScrollType value. Read-only
 * properties expose the buttons to outside code.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Soft key panel holding the page and scroll buttons.
    /// </summary>
    [DesignerCategory("")]
    public class ScrollPanel : SoftPanel
    {
        private IContainer components;
        private ImmediateActionButton m_PrevPage_Btn;
        private ImmediateActionButton m_NextPage_Btn;
        private ImmediateActionButton m_ScrollUp_Btn;
        private ImmediateActionButton m_ScrollDown_Btn;
        private ImmediateActionButton m_FirstPage_Btn;
        private ImmediateActionButton m_LastPage_Btn;

        public ImmediateActionButton PrevPage_Btn { get { return m_PrevPage_Btn; } }
        public ImmediateActionButton NextPage_Btn { get { return m_NextPage_Btn; } }
        public ImmediateActionButton ScrollUp_Btn { get { return m_ScrollUp_Btn; } }
        public ImmediateActionButton ScrollDown_Btn { get { return m_ScrollDown_Btn; } }
        public ImmediateActionButton FirstPage_Btn { get { return m_FirstPage_Btn; } }
        public ImmediateActionButton LastPage_Btn { get { return m_LastPage_Btn; } }

        #region Constructor and Dispose methods

        public ScrollPanel()
            : base()
        {
            InitializeComponent(); //Must call for Forms

            // ButtonData can only be set after InitializeComponent, because the buttons are null
            // until that call creates them; setting it earlier would throw a
            // NullReferenceException.
            m_PrevPage_Btn.ButtonData = ScrollType.PrevPage;
            m_NextPage_Btn.ButtonData = ScrollType.NextPage;
            m_ScrollUp_Btn.ButtonData = ScrollType.ScrollUp;
            m_ScrollDown_Btn.ButtonData = ScrollType.ScrollDown;
            m_FirstPage_Btn.ButtonData = ScrollType.FirstPage;
            m_LastPage_Btn.ButtonData = ScrollType.LastPage;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Constructor and Dispose methods

        #region Component Designer generated code

        /// <summary>
        /// The buttons are stacked 95 pixels apart at x=1, from y=40 to y=515, inside the 156x695
        /// panel. SuspendLayout and ResumeLayout(false) wrap the setup so that no layout pass runs
        /// for each property change.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PrevPage_Btn = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_NextPage_Btn = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_ScrollUp_Btn = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_ScrollDown_Btn = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_FirstPage_Btn = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.m_LastPage_Btn = new Agilent.SA.AppCommon.ImmediateActionButton();
            this.SuspendLayout();
            // 
            // m_PrevPage_Btn
            // 
            this.m_PrevPage_Btn.BoolEnabled = false;
            this.m_PrevPage_Btn.BoolValue = false;
            this.m_PrevPage_Btn.DataEnabled = false;
            this.m_PrevPage_Btn.DataText = "DataText";
            this.m_PrevPage_Btn.EnumEnabled = false;
            this.m_PrevPage_Btn.EnumValue = null;
            this.m_PrevPage_Btn.HelpContext = -1;
            this.m_PrevPage_Btn.Hint = "";
            this.m_PrevPage_Btn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_PrevPage_Btn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.normal;
            this.m_PrevPage_Btn.LabelText1 = "Prev Page";
            this.m_PrevPage_Btn.LabelText2 = "";
            this.m_PrevPage_Btn.LabelText3 = "";
            this.m_PrevPage_Btn.Location = new System.Drawing.Point(1, 40);
            this.m_PrevPage_Btn.Name = "m_PrevPage_Btn";
            this.m_PrevPage_Btn.SelectedBooleanParameter = null;
            this.m_PrevPage_Btn.SelectedDataParameter = null;
            this.m_PrevPage_Btn.SelectedEnumParameter = null;
            this.m_PrevPage_Btn.SelectedKeyState = false;
            this.m_PrevPage_Btn.SupplementalText = "";
            this.m_PrevPage_Btn.SupplementalText2 = "";
            this.m_PrevPage_Btn.TabIndex = 22;
            this.m_PrevPage_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_PrevPage_Btn.UserEnabled = false;
            // 
            // m_NextPage_Btn
            // 
            this.m_NextPage_Btn.BoolEnabled = false;
            this.m_NextPage_Btn.BoolValue = false;
            this.m_NextPage_Btn.DataEnabled = false;
            this.m_NextPage_Btn.DataText = "DataText";
            this.m_NextPage_Btn.EnumEnabled = false;
            this.m_NextPage_Btn.EnumValue = null;
            this.m_NextPage_Btn.HelpContext = -1;
            this.m_NextPage_Btn.Hint = "";
            this.m_NextPage_Btn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_NextPage_Btn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.normal;
            this.m_NextPage_Btn.LabelText1 = "Next Page";
            this.m_NextPage_Btn.LabelText2 = "";
            this.m_NextPage_Btn.LabelText3 = "";
            this.m_NextPage_Btn.Location = new System.Drawing.Point(1, 135);
            this.m_NextPage_Btn.Name = "m_NextPage_Btn";
            this.m_NextPage_Btn.Position = Agilent.SA.AppCommon.SoftKeyPosition.DIV_2;
            this.m_NextPage_Btn.SelectedBooleanParameter = null;
            this.m_NextPage_Btn.SelectedDataParameter = null;
            this.m_NextPage_Btn.SelectedEnumParameter = null;
            this.m_NextPage_Btn.SelectedKeyState = false;
            this.m_NextPage_Btn.SupplementalText = "";
            this.m_NextPage_Btn.SupplementalText2 = "";
            this.m_NextPage_Btn.TabIndex = 23;
            this.m_NextPage_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_NextPage_Btn.UserEnabled = false;
            // 
            // m_ScrollUp_Btn
            // 
            this.m_ScrollUp_Btn.BoolEnabled = false;
            this.m_ScrollUp_Btn.BoolValue = false;
            this.m_ScrollUp_Btn.DataEnabled = false;
            this.m_ScrollUp_Btn.DataText = "DataText";
            this.m_ScrollUp_Btn.EnumEnabled = false;
            this.m_ScrollUp_Btn.EnumValue = null;
            this.m_ScrollUp_Btn.HelpContext = -1;
            this.m_ScrollUp_Btn.Hint = "";
            this.m_ScrollUp_Btn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_ScrollUp_Btn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.normal;
            this.m_ScrollUp_Btn.LabelText1 = "Scroll Up";
            this.m_ScrollUp_Btn.LabelText2 = "";
            this.m_ScrollUp_Btn.LabelText3 = "";
            this.m_ScrollUp_Btn.Location = new System.Drawing.Point(1, 230);
            this.m_ScrollUp_Btn.Name = "m_ScrollUp_Btn";
            this.m_ScrollUp_Btn.Position = Agilent.SA.AppCommon.SoftKeyPosition.TOP;
            this.m_ScrollUp_Btn.SelectedBooleanParameter = null;
            this.m_ScrollUp_Btn.SelectedDataParameter = null;
            this.m_ScrollUp_Btn.SelectedEnumParameter = null;
            this.m_ScrollUp_Btn.SelectedKeyState = false;
            this.m_ScrollUp_Btn.SupplementalText = "";
            this.m_ScrollUp_Btn.SupplementalText2 = "";
            this.m_ScrollUp_Btn.TabIndex = 24;
            this.m_ScrollUp_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ScrollUp_Btn.UserEnabled = false;
            // 
            // m_ScrollDown_Btn
            // 
            this.m_ScrollDown_Btn.BoolEnabled = false;
            this.m_ScrollDown_Btn.BoolValue = false;
            this.m_ScrollDown_Btn.DataEnabled = false;
            this.m_ScrollDown_Btn.DataText = "DataText";
            this.m_ScrollDown_Btn.EnumEnabled = false;
            this.m_ScrollDown_Btn.EnumValue = null;
            this.m_ScrollDown_Btn.HelpContext = -1;
            this.m_ScrollDown_Btn.Hint = "";
            this.m_ScrollDown_Btn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_ScrollDown_Btn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.normal;
            this.m_ScrollDown_Btn.LabelText1 = "Scroll Down";
            this.m_ScrollDown_Btn.LabelText2 = "";
            this.m_ScrollDown_Btn.LabelText3 = "";
            this.m_ScrollDown_Btn.Location = new System.Drawing.Point(1, 325);
            this.m_ScrollDown_Btn.Name = "m_ScrollDown_Btn";
            this.m_ScrollDown_Btn.Position = Agilent.SA.AppCommon.SoftKeyPosition.BOTTOM;
            this.m_ScrollDown_Btn.SelectedBooleanParameter = null;
            this.m_ScrollDown_Btn.SelectedDataParameter = null;
            this.m_ScrollDown_Btn.SelectedEnumParameter = null;
            this.m_ScrollDown_Btn.SelectedKeyState = false;
            this.m_ScrollDown_Btn.SupplementalText = "";
            this.m_ScrollDown_Btn.SupplementalText2 = "";
            this.m_ScrollDown_Btn.TabIndex = 25;
            this.m_ScrollDown_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_ScrollDown_Btn.UserEnabled = false;
            // 
            // m_FirstPage_Btn
            // 
            this.m_FirstPage_Btn.BoolEnabled = false;
            this.m_FirstPage_Btn.BoolValue = false;
            this.m_FirstPage_Btn.DataEnabled = false;
            this.m_FirstPage_Btn.DataText = "DataText";
            this.m_FirstPage_Btn.EnumEnabled = false;
            this.m_FirstPage_Btn.EnumValue = null;
            this.m_FirstPage_Btn.HelpContext = -1;
            this.m_FirstPage_Btn.Hint = "";
            this.m_FirstPage_Btn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_FirstPage_Btn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.normal;
            this.m_FirstPage_Btn.LabelText1 = "First Page";
            this.m_FirstPage_Btn.LabelText2 = "";
            this.m_FirstPage_Btn.LabelText3 = "";
            this.m_FirstPage_Btn.Location = new System.Drawing.Point(1, 420);
            this.m_FirstPage_Btn.Name = "m_FirstPage_Btn";
            this.m_FirstPage_Btn.Position = Agilent.SA.AppCommon.SoftKeyPosition.MEL_12;
            this.m_FirstPage_Btn.SelectedBooleanParameter = null;
            this.m_FirstPage_Btn.SelectedDataParameter = null;
            this.m_FirstPage_Btn.SelectedEnumParameter = null;
            this.m_FirstPage_Btn.SelectedKeyState = false;
            this.m_FirstPage_Btn.SupplementalText = "";
            this.m_FirstPage_Btn.SupplementalText2 = "";
            this.m_FirstPage_Btn.TabIndex = 26;
            this.m_FirstPage_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_FirstPage_Btn.UserEnabled = false;
            // 
            // m_LastPage_Btn
            // 
            this.m_LastPage_Btn.BoolEnabled = false;
            this.m_LastPage_Btn.BoolValue = false;
            this.m_LastPage_Btn.DataEnabled = false;
            this.m_LastPage_Btn.DataText = "DataText";
            this.m_LastPage_Btn.EnumEnabled = false;
            this.m_LastPage_Btn.EnumValue = null;
            this.m_LastPage_Btn.HelpContext = -1;
            this.m_LastPage_Btn.Hint = "";
            this.m_LastPage_Btn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_LastPage_Btn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.normal;
            this.m_LastPage_Btn.LabelText1 = "Last Page";
            this.m_LastPage_Btn.LabelText2 = "";
            this.m_LastPage_Btn.LabelText3 = "";
            this.m_LastPage_Btn.Location = new System.Drawing.Point(1, 515);
            this.m_LastPage_Btn.Name = "m_LastPage_Btn";
            this.m_LastPage_Btn.Position = Agilent.SA.AppCommon.SoftKeyPosition.MEL_14;
            this.m_LastPage_Btn.SelectedBooleanParameter = null;
            this.m_LastPage_Btn.SelectedDataParameter = null;
            this.m_LastPage_Btn.SelectedEnumParameter = null;
            this.m_LastPage_Btn.SelectedKeyState = false;
            this.m_LastPage_Btn.SupplementalText = "";
            this.m_LastPage_Btn.SupplementalText2 = "";
            this.m_LastPage_Btn.TabIndex = 27;
            this.m_LastPage_Btn.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.m_LastPage_Btn.UserEnabled = false;
            // 
            // ScrollPanel
            // 
            this.Controls.Add(this.m_LastPage_Btn);
            this.Controls.Add(this.m_FirstPage_Btn);
            this.Controls.Add(this.m_ScrollDown_Btn);
            this.Controls.Add(this.m_ScrollUp_Btn);
            this.Controls.Add(this.m_NextPage_Btn);
            this.Controls.Add(this.m_PrevPage_Btn);
            this.Name = "MenuScroll";
            this.Size = new System.Drawing.Size(156, 695);
            this.Title = "Scroll";
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code

    }
}
