/*
 * Shows a limit test result on a WinForms label as a colored "P" or "F", or hides the label when
 * the test is off. Update sets the letter and visibility, then takes the color from GetPassColor
 * or GetFailColor, which choose by display theme.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Agilent.SA.Types;




namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
	/// <summary>
	/// This class contains methods to update the Pass/Fail indicator
	/// </summary>
	public class PassFailIndicator
	{
		private static Color m_PassColor = Color.FromArgb(0x66, 0xff, 0x66);
		private static Color m_FailColor = Color.Red;
		/// <summary>
		/// Returned for both pass and fail under either monochrome theme, so there only the letter
		/// tells them apart.
		/// </summary>
		private static Color m_Monochrome = Color.FromArgb(0x81, 0x81, 0x81);

		/// <summary>Updates the Pass/Fail label control</summary>
		public static void Update(
			System.Windows.Forms.Label label,
			LimitTestResult passFail,
			Themes displayTheme)
		{
			switch (passFail)
			{
				case LimitTestResult.Pass:
                    label.Visible = true;
					label.Text = "P";  
					label.ForeColor = GetPassColor(displayTheme);
					break;

				case LimitTestResult.Fail:
                    label.Visible = true;
					label.Text = "F";  
					label.ForeColor = GetFailColor(displayTheme);
					break;

				case LimitTestResult.Off:
                    // Only visibility changes, so the label keeps its last text and color until a
                    // later pass or fail shows it again.
                    label.Visible = false;
					break;

				default:
					// Any result other than Pass, Fail or Off throws, leaving the label unchanged.
					throw new ApplicationException("Pass/Fail test error.");
			}
		}

		public static Color GetPassColor(Themes displayTheme)
		{
			switch (displayTheme)
			{
				case Themes.AgilentBlack:
				case Themes.AgilentWhite:
				case Themes.Custom:
				case Themes.CustomCurrentTheme:
					return m_PassColor;
				
				case Themes.Monochrome:
				case Themes.MonochromeFlipped:
					return m_Monochrome;

				// Themes not listed get the same color as the color themes.
				default:
					return m_PassColor;
			}
		}

		public static Color GetFailColor(Themes displayTheme)
		{
			switch (displayTheme)
			{
				case Themes.AgilentBlack:
				case Themes.AgilentWhite:
				case Themes.Custom:
				case Themes.CustomCurrentTheme:
					return m_FailColor;
				
				case Themes.Monochrome:
				case Themes.MonochromeFlipped:
					return m_Monochrome;

				// As with pass, unlisted themes fall back to the color value rather than gray.
				default:
					return m_FailColor;
			}
		}
	}
}
