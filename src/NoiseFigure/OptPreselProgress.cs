/*
 * Progress dialog for preselector optimisation, optionally created hidden. Cancelling sets the
 * dialog helper's cancel flag for the optimisation before the base cancel runs.
 */
using System.Drawing;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.NoiseFigure
{
	public class OptPreselProgress : ProgressFormBase
	{
		private System.ComponentModel.IContainer components = null;

		public OptPreselProgress(bool createHidden, NFDialogHelper dialogHelper)
			: base(dialogHelper)
		{
			Visible = !createHidden;
			InitializeComponent();
		}

		protected override void DoCancel()
		{
			// The flag is set before the base cancel, so it is already raised when the base
			// handling takes over.
			m_DialogHelper.CancalOptPresel = true;
			base.DoCancel();
		}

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
		private void InitializeComponent()
		{
			SuspendLayout();
			// 
			// textBox1
			// 
			textBox1.Text = "Press ESC or Cancel to ABORT the\r\nOptimizing Process calibration.";
			textBox1.TextAlign = HorizontalAlignment.Center;
			// 
			// OptPreselProgress
			// 
			ClientSize = new Size(543, 128);
			Name = "OptPreselProgress";
			Text = "Optimising Preselector...";
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
