/*
 * Computes graph axis ranges from a reference value, a per-division scale and the position of the
 * reference, with ten divisions across each axis. The X method sets the graph's X range and also
 * writes the left and right readouts; the Y method only sets the Y range.
 */
namespace Agilent.SA.Measurements.WimaxOfdmaModAnalysisMeasurement
{
    #region using
    using System.Windows.Forms;

    using Agilent.SA.Graph;
    using Agilent.SA.Types;

    #endregion

    /// <summary>
    /// Variable scaling and scale drawing
    /// </summary>
    public class GraphScale
    {
        #region Public Methods
        /// <summary>
        /// The X span is always ten divisions wide, with the reference pinned at the left edge, the
        /// centre or the right edge. Example: xRef 0, xScaleDiv 10 and Middle give left -50 and
        /// right 50; Right gives left -100 and right 0.
        /// </summary>
        public static void AdjustXScale(DisplayBase graph, double xRef, double xScaleDiv, XRefPositionIQ xRefPos)
        {
            double left;
            double right;

            switch (xRefPos)
            {
                case XRefPositionIQ.XRefPos_Left:
                    left = xRef;
                    right = left + 10 * xScaleDiv;
                    break;
                case XRefPositionIQ.XRefPos_Middle:
                    left = xRef - 5 * xScaleDiv;
                    right = left + 10 * xScaleDiv;
                    break;
                case XRefPositionIQ.XRefPos_Right:
                    left = xRef - 10 * xScaleDiv;
                    right = xRef;
                    break;
                // An unrecognised position ignores xRef and xScaleDiv and falls back to a fixed
                // span of -420 to 420.
                default:
                    left = -420;
                    right = 420;
                    break;
            }

            // The left and right readouts are given the same values as the range, so the on-screen
            // labels match the axis.
            graph.SetUpXRange(left, right);
            graph.XLeftText.Value = left;
            graph.XRightText.Value = right;
        }

        /// <summary>
        /// Adjust Y scale
        /// </summary>
        /// <param name="yRef">Y reference value</param>
        /// <param name="yScaleDiv">Y scale/div</param>
        public static void AdjustYScale(DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
        {
            // px.PossibleValues: Left_bottom, Middle, Right_top

            double top;
            double bottom;
            // Left_bottom and the default case both put the reference at the top edge and extend
            // ten divisions downward. Right_top puts it at the bottom edge. Example: yRef 0,
            // yScaleDiv 10 and Middle give bottom -50 and top 50.
            switch (yRefPos)
            {
                case YRefPosition.Left_bottom:
                    top = yRef;
                    bottom = yRef - 10 * yScaleDiv;
                    break;
                case YRefPosition.Middle:
                    top = yRef + 5 * yScaleDiv;
                    bottom = yRef - 5 * yScaleDiv;
                    break;
                case YRefPosition.Right_top:
                    top = yRef + 10 * yScaleDiv;
                    bottom = yRef;
                    break;
                default:
                    top = yRef;
                    bottom = yRef - 10 * yScaleDiv;
                    break;
            }
            // SetUpYRange takes the bottom value first and the top value second.
            graph.SetUpYRange(bottom, top);
        }
        #endregion Public Methods
    }
}
