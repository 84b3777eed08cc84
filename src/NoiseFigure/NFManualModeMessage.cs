/*
 * Shows a modal OK/Cancel prompt for a manual noise figure step, reports the user's choice, and
 * lets other threads close it and track when it is up. ShowMsg runs on the Owner form's thread
 * through a synchronous Invoke, so the caller blocks until the dialog closes. ContinueManualMode
 * and AbortManualMode marshal themselves onto that same thread to close the box from elsewhere.
 * Two reset events from the dialog helper are set and reset on Shown and FormClosed to signal the
 * box's state, and user cancels also raise the helper's cancel flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Message Box with "OK" and "Cancel" button.
    /// </summary>
    public class NFManualModeMessage : Form, INFManualModeMsgBox
    {
        #region public methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dialogHelper"></param>
        public NFManualModeMessage(NFDialogHelper dialogHelper)
        {
            m_DialogHelper = dialogHelper;
            InitializeComponent();
            this.ControlBox = false;
            m_IconPicture.Image = SystemIcons.Information.ToBitmap();
            m_LoadManualEvent = m_DialogHelper.WaitManualModeMsgLoadEvent;
            m_CloseManualEvent = m_DialogHelper.WaitManualModeMsgClosedEvent;
        }

        /// <summary>
        /// Owner must be set before calling, because both the display and the capture of the result
        /// go through Owner.Invoke. Invoke waits for the delegate to finish, so dialogResult
        /// already holds the modal result when it is tested. Any result other than OK, including
        /// None or Abort, maps to Cancel.
        /// </summary>
        public NFDialogResult ShowMsg(string msg, bool isManualCal)
        {
            System.Windows.Forms.DialogResult dialogResult = DialogResult.None;
            this.Owner.Invoke(
                (MethodInvoker)delegate
                {
                    m_MessageTextBox.Text = msg;
                    if (isManualCal)
                    {
                        this.Width = 500;//wide to fit text.
                    }
                    else
                    {
                        this.Width = 380;
                    }
                    dialogResult = this.ShowDialog();
                }
            );

            if(dialogResult != DialogResult.OK)
            {
                return NFDialogResult.Cancel;
            }
            return NFDialogResult.OK;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Continue Manual Mode
        /// </summary>
        public void ContinueManualMode()
        {
            // Should only be run from another thread.           
            if (this.InvokeRequired)
            {
                // Invoke blocks until the re-entrant call has run on the Owner's thread, where
                // InvokeRequired is false and the result is set directly.
                this.Owner.Invoke(
                    (System.Action)delegate
                    {
                        this.ContinueManualMode(); //try again on the correct thread.
                    }
                );
                return;
            }

            // Setting DialogResult on a form shown with ShowDialog closes it, which fires
            // FormClosed and signals the close event.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Abort Manual Mode
        /// </summary>
        public void AbortManualMode()
        {
            // Should only be run from another thread.           
            if (this.InvokeRequired)
            {
                this.Owner.Invoke(
                    (System.Action)delegate
                    {
                        this.AbortManualMode(); //try again on the correct thread.
                    }
                );
                return;
            }

            // Unlike the Cancel button, Esc and Alt+F4 paths, this does not set CancalManualMode,
            // so a programmatic abort is not recorded as a user cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        private void OkBtnClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void CancelBtnClick(object sender, EventArgs e)
        {
            // The flag is raised before the result is set, so it is already visible by the time
            // ShowMsg returns Cancel.
            m_DialogHelper.CancalManualMode = true;
            this.DialogResult = DialogResult.Cancel;
        }

        private void NFManualModeMessageShown(object sender, EventArgs e)
        {
            // While the box is displayed, the load event is set and the close event is reset;
            // OnFormClosed inverts both, so waiting threads can tell which state the box is in.
            // Either event may be null, and a null event is skipped.
            if (m_LoadManualEvent != null)
            {
                // We successfully loaded the data
                m_LoadManualEvent.Set();
            }

            if (m_CloseManualEvent != null)
            {
                // We are active
                m_CloseManualEvent.Reset();
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            // Indicate the message box is closed
            if (m_LoadManualEvent != null)
            {
                m_LoadManualEvent.Reset();
            }
            if (m_CloseManualEvent != null)
            {
                m_CloseManualEvent.Set();
            }
        }

        /// <summary>
        /// KeyPreview is on, so the form receives Esc here before the focused control does.
        /// </summary>
        private void OnKeyPressed(object sender, KeyPressEventArgs e)
        {
            //Sensing Escape key to cancel Acquisition
            if (e.KeyChar == (char)Keys.Escape)
            {
                m_DialogHelper.CancalManualMode = true;
                this.DialogResult = DialogResult.Cancel;
            }
        }

        //Handle the ALT-F4 keystroke that will be not triggered by Keypress event
        private void OnKeyDownEvent(object sender, KeyEventArgs e)
        {
            //Sensing ALT-F4 to cancel Acquisition
            if (e.Alt == true && e.KeyCode == Keys.F4)
            {
                m_DialogHelper.CancalManualMode = true;
                this.DialogResult = DialogResult.Cancel;
            }
        }

        // The following is a workaround in the context that if the dialog is displayed
        // while the VSA app is idle for some time or if the mouse wheel switch sweep modes
        // is used would cause the dialong lose focus and cancel the acquisition.
        // So the operations make the VSA app does not process the front panel input 
        // (Wheel knob, Arrow keys, etc.).
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // The cast yields null when the container service does not implement
            // IFormsPresentation, and the input switch is then left unchanged.
            IFormsPresentation vsa = (InstrumentServiceProvider.GetService<IContainerForm>() as IFormsPresentation);
            if (vsa != null)
            {
                vsa.ProcessFrontPanelInput = false;
            }
        }

        // The following is a workaround in the context that 
        // make the VSA app is able to process the front panel input 
        // when the dialog is closed.
        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            // Deactivation happens on any loss of focus, not only on closing. Front panel input is
            // therefore re-enabled whenever another window becomes active, and disabled again when
            // this box is reactivated.
            IFormsPresentation vsa = (InstrumentServiceProvider.GetService<IContainerForm>() as IFormsPresentation);
            if (vsa != null)
            {
                vsa.ProcessFrontPanelInput = true;
            }
        }
        #endregion

        #region Windows Form Designer generated code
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

        private void InitializeComponent()
        {
            this.m_TextPanel = new System.Windows.Forms.Panel();
            this.m_MessageTextBox = new System.Windows.Forms.TextBox();
            this.m_IconPicture = new System.Windows.Forms.PictureBox();
            this.m_OkBtn = new System.Windows.Forms.Button();
            this.m_CancelBtn = new System.Windows.Forms.Button();
            this.m_ButtonPanel = new System.Windows.Forms.Panel();
            this.m_TextPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_IconPicture)).BeginInit();
            this.m_ButtonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_TextPanel
            // 
            this.m_TextPanel.BackColor = System.Drawing.SystemColors.Window;
            this.m_TextPanel.Controls.Add(this.m_MessageTextBox);
            this.m_TextPanel.Controls.Add(this.m_IconPicture);
            this.m_TextPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_TextPanel.Location = new System.Drawing.Point(0, 0);
            this.m_TextPanel.Name = "m_TextPanel";
            this.m_TextPanel.Size = new System.Drawing.Size(494, 72);
            this.m_TextPanel.TabIndex = 0;
            // 
            // m_MessageTextBox
            // 
            this.m_MessageTextBox.BackColor = System.Drawing.Color.White;
            this.m_MessageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_MessageTextBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_MessageTextBox.Location = new System.Drawing.Point(84, 14);
            this.m_MessageTextBox.Multiline = true;
            this.m_MessageTextBox.Name = "m_MessageTextBox";
            this.m_MessageTextBox.ReadOnly = true;
            this.m_MessageTextBox.Size = new System.Drawing.Size(410, 58);
            this.m_MessageTextBox.TabIndex = 0;
            this.m_MessageTextBox.TabStop = false;
            // 
            // m_IconPicture
            // 
            this.m_IconPicture.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_IconPicture.Location = new System.Drawing.Point(0, 0);
            this.m_IconPicture.Name = "m_IconPicture";
            this.m_IconPicture.Size = new System.Drawing.Size(84, 72);
            this.m_IconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_IconPicture.TabIndex = 1;
            this.m_IconPicture.TabStop = false;
            // 
            // m_OkBtn
            // 
            this.m_OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_OkBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_OkBtn.Location = new System.Drawing.Point(322, 6);
            this.m_OkBtn.Name = "m_OkBtn";
            this.m_OkBtn.Size = new System.Drawing.Size(75, 23);
            this.m_OkBtn.TabIndex = 1;
            this.m_OkBtn.Text = "OK";
            this.m_OkBtn.UseVisualStyleBackColor = true;
            this.m_OkBtn.Click += new System.EventHandler(this.OkBtnClick);
            // 
            // m_CancelBtn
            // 
            this.m_CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelBtn.Location = new System.Drawing.Point(411, 6);
            this.m_CancelBtn.Name = "m_CancelBtn";
            this.m_CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.m_CancelBtn.TabIndex = 2;
            this.m_CancelBtn.Text = "Cancel";
            this.m_CancelBtn.UseVisualStyleBackColor = true;
            this.m_CancelBtn.Click += new System.EventHandler(this.CancelBtnClick);
            // 
            // m_ButtonPanel
            // 
            this.m_ButtonPanel.Controls.Add(this.m_CancelBtn);
            this.m_ButtonPanel.Controls.Add(this.m_OkBtn);
            this.m_ButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_ButtonPanel.Location = new System.Drawing.Point(0, 72);
            this.m_ButtonPanel.Name = "m_ButtonPanel";
            this.m_ButtonPanel.Size = new System.Drawing.Size(494, 32);
            this.m_ButtonPanel.TabIndex = 3;
            // 
            // NFManualModeMessage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 104);
            this.Controls.Add(this.m_ButtonPanel);
            this.Controls.Add(this.m_TextPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.Name = "Manual Mode";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manual Mode";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.Shown += new System.EventHandler(this.NFManualModeMessageShown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDownEvent);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPressed);
            this.m_TextPanel.ResumeLayout(false);
            this.m_TextPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_IconPicture)).EndInit();
            this.m_ButtonPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region private Fields

        /// <summary>
        /// Taken from the dialog helper in the constructor; other code can wait on them to learn
        /// when this box has appeared and when it has closed.
        /// </summary>
        private ManualResetEvent m_LoadManualEvent;
        private ManualResetEvent m_CloseManualEvent;
        private NFDialogHelper m_DialogHelper;

        private System.ComponentModel.IContainer components;
        private Panel m_TextPanel;
        private Button m_OkBtn;
        private Button m_CancelBtn;
        private PictureBox m_IconPicture;
        private TextBox m_MessageTextBox;
        private Panel m_ButtonPanel;
        #endregion
    }
}
