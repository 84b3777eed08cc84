using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Application.Controls;

namespace Agilent.SA.Measurements.Cdma2kRho
{
	/// <summary>
	/// Result control that asks the user to turn on the multi channel estimator.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class TextPanelAskEstimator : ResultControl
	{
		private Label m_AskEstimatorLabel;
		/// <summary>
		/// This font and the brush below are created here and are not used by the label, which gets
		/// its own bold font.
		/// </summary>
		private Font m_ResultFont = new Font("Arial", 12);

		// brushes must be a member variable of this class.
		// because they must be guarenteed to be disposed before or when
		// this object (or class that contains this object is destructed.)
		private SolidBrush m_WhiteBrush = new SolidBrush(Color.White);

		/// <summary>
		/// Needed because of the InitializeComponent
		/// </summary>
		public TextPanelAskEstimator()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.m_AskEstimatorLabel = new Label();
			this.SuspendLayout();
			// 
			// _border
			// 
			this._border.Size = new System.Drawing.Size(840, 130);
			// 
			// m_AskEstimatorLabel
			// 
			this.m_AskEstimatorLabel.Font =
				new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.m_AskEstimatorLabel.ForeColor = System.Drawing.Color.White;
			this.m_AskEstimatorLabel.Location = new System.Drawing.Point(35, 47);
			this.m_AskEstimatorLabel.Name = "m_AskEstimatorLabel";
			this.m_AskEstimatorLabel.Size = new System.Drawing.Size(702, 55);
			this.m_AskEstimatorLabel.TabIndex = 0;
			this.m_AskEstimatorLabel.Text =	"Press Meas Setup, Advanced and turn Multi Channel Estimator on to see the data";
			this.m_AskEstimatorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			// 
			// TextPanelAskEstimator
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.Controls.Add(this.m_AskEstimatorLabel);
			this.ForeColor = System.Drawing.Color.White;
			this.Name = "TextPanelAskEstimator";
			this.Size = new System.Drawing.Size(840, 130);
			this.Controls.SetChildIndex(this.m_AskEstimatorLabel, 0);
			this.Controls.SetChildIndex(this._border, 0);
			this.ResumeLayout(false);

		}

		#region Properties

		/// <summary>
		/// Exposes the prompt label so callers can change its text or look.
		/// </summary>
		public Label AskEstimatorLabel
		{
			get
			{
				return m_AskEstimatorLabel;
			}
		}
		#endregion

	} // End class.
} //end namespace.
