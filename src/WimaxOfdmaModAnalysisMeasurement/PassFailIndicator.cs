namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    #region using
    using System.Drawing;
    using System.Windows.Forms;
    using Agilent.SA.Types;
    #endregion Namespaces

    /// <summary>
    /// Pass/Fail Indicator
    /// </summary>
    public class PassFailIndicator
    {
        #region Private Data
        /// <summary>
        /// These colours are static and shared by every caller. GetPassColor and GetFailColor pick
        /// between them by theme.
        /// </summary>
        private static Color m_PassColor = Color.FromArgb(0x66, 0xff, 0x66);
        private static Color m_FailColor = Color.Red;
        private static Color m_Monochrome = Color.FromArgb(0x81, 0x81, 0x81);
        #endregion Private Data

        #region Public Methods

        /// <summary>
        /// Update the pass fail limit label
        /// </summary>
        /// <param name="label">The label control to be updated, usually wraps around a text box</param>
        /// <param name="passFail">The test result</param>
        /// <param name="displayTheme">Display theme</param>
        public static void Update(Label label, LimitTestResult passFail, Themes displayTheme)
        {
            // Only Pass and Fail show a letter. Undefined hides the label and leaves its text and
            // colour as they were, and any other result value throws.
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
                case LimitTestResult.Undefined:
                    label.Visible = false;
                    break;
                default:
                    throw new System.ApplicationException("Pass/Fail test error.");
            }
        }

        /// <summary>
        /// Get the "Pass" color by theme
        /// </summary>
        /// <param name="displayTheme"></param>
        /// <returns></returns>
        public static Color GetPassColor(Themes displayTheme)
        {
            // Both monochrome themes, on screen and in print, draw pass and fail in the same grey,
            // so only the P or F letter tells them apart.
            return (Themes.Monochrome == displayTheme || Themes.Print_Monochrome == displayTheme) ? m_Monochrome : m_PassColor;
        }

        /// <summary>
        /// Get the "Fail" color by theme
        /// </summary>
        public static Color GetFailColor(Themes displayTheme)
        {
            return (Themes.Monochrome == displayTheme || Themes.Print_Monochrome == displayTheme) ? m_Monochrome : m_FailColor;
        }
        #endregion
    }
}
