/*
 * Panel that only turns on self-painting and double buffering, so the Paint handler of its owner
 * draws the trace numbers without flicker.
 */
namespace Agilent.SA.Measurements.VSA.Display
{
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for ActiveTraceSubPanel.
    /// </summary>
    public class ActiveTraceSubPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ActiveTraceSubPanel()
        {
            this.SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
        }
    }
}
