/*
 * Shows a fixed dialog with a read-only multiline message box, a Cancel button and a progress bar,
 * which a caller drives through SetProgressMax, AdvanceProgressBar and ResetProgressBar. Both the
 * button and Esc lead to DoCancel, which marks the result as Cancel and hides the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// Progress window of a noise figure step: a message, a progress bar and a Cancel button.
    /// Cancel (or Esc) stops the step through the dialog helper and hides the window.
    /// </summary>
    public class ProgressFormBase : Form, IProgressBar
    {
        protected NFDialogHelper m_DialogHelper;
        protected TextBox textBox1 = new TextBox();
        protected Button button1 = new Button();
        protected ProgressBar progressBar1 = new ProgressBar();

        public ProgressFormBase(NFDialogHelper dialogHelper)
        {
            m_DialogHelper = dialogHelper;
            textBox1.Multiline = true;
            textBox1.ReadOnly = true;
            button1.Text = "Cancel";
            button1.Click += (s, e) => DoCancel();
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            // Key presses reach the form before the focused control, so Esc cancels even while the
            // text box has focus.
            KeyPreview = true;
            KeyPress += OnKeyPress;
            Controls.Add(textBox1);
            Controls.Add(button1);
            Controls.Add(progressBar1);
        }

        /// <summary>Esc cancels the step.</summary>
        protected virtual void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                DoCancel();
            }
        }

        protected virtual void DoCancel()
        {
            DialogResult = DialogResult.Cancel;
            Visible = false;
        }

        public void SetProgressMax(int max)
        {
            // A max of zero or below becomes 1, so the bar keeps a valid range.
            progressBar1.Maximum = Math.Max(1, max);
        }

        public void AdvanceProgressBar()
        {
            // Advancing stops at Maximum, since ProgressBar rejects a Value above it.
            if (progressBar1.Value < progressBar1.Maximum)
            {
                progressBar1.Value++;
            }
        }

        public virtual void ResetProgressBar()
        {
            progressBar1.Value = 0;
        }

        public virtual void UpdateText()
        {
        }
    }
}
