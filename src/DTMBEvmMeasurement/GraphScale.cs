/*
 * Computes and applies axis ranges for the measurement graphs. AdjustXScale and AdjustYScale turn
 * a reference value, a step per division and a reference position into a ten-division span and set
 * it on the graph. The CalcYMaxMin overloads scan a trace for its extremes and, when the current Y
 * limits no longer suit the data, replace them and pass them through AdjustYMaxMin. AdjustYMaxMin
 * snaps the span to a 50-step table or to half or all of a power of ten, and moves the center to a
 * multiple of 5 at the given precision. The limits are passed by ref, so callers keep them from
 * one call to the next.
 */
using Agilent.SA.Graph;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using System;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Calculate and Adjust the scale of the display
    /// </summary>
    public class GraphScale
    {
        // for adjust graph Y scale
        private static int[] range = {150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000};
        /// <summary>
        /// AdjustXScale
        /// </summary>
        public static void AdjustXScale(Agilent.SA.Graph.DisplayBase graph, double xRef, double xScaleDiv, XRefPosition xRefPos)
        {
            double left;
            double right;
            // The span is always ten divisions. Left puts xRef at the left edge, Center puts it
            // five divisions in, and Right puts it at the right edge. For example, xRef 0 and
            // xScaleDiv 10 with Center give -50 to 50. Any other position ignores the inputs and
            // uses a fixed -420 to 420.
            switch (xRefPos)
            {
                case XRefPosition.Left:
                    left = xRef;
                    right = left + 10 * xScaleDiv;
                    break;
                case XRefPosition.Center:
                    left = xRef - 5 * xScaleDiv;
                    right = left + 10 * xScaleDiv;
                    break;
                case XRefPosition.Right:
                    left = xRef - 10 * xScaleDiv;
                    right = xRef;
                    break;
                default:
                    left = -420;
                    right = 420;
                    break;
            }
            // The range and the two edge labels are set from the same values, so the axis text
            // matches the drawn span.
            graph.SetUpXRange(left, right);
            graph.XLeftText.Value = left;
            graph.XRightText.Value = right;
        }

        /// <summary>
        /// AdjustYScale
        /// </summary>
        public static void AdjustYScale(Agilent.SA.Graph.DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
        {
            double top;
            double bottom;
            // This mirrors the X logic for top and bottom. Top puts yRef at the top and extends
            // ten divisions down, and Bottom puts it at the bottom. For example, yRef 10 and
            // yScaleDiv 2 with Center give 0 to 20. An unknown position behaves like Top.
            switch (yRefPos)
            {
                case YRefPosition.Top:
                    top = yRef;
                    bottom = yRef - 10 * yScaleDiv;
                    break;
                case YRefPosition.Center:
                    top = yRef + 5 * yScaleDiv;
                    bottom = yRef - 5 * yScaleDiv;
                    break;
                case YRefPosition.Bottom:
                    top = yRef + 10 * yScaleDiv;
                    bottom = yRef;
                    break;
                default:
                    top = yRef;
                    bottom = yRef - 10 * yScaleDiv;
                    break;
            }
            // SetUpYRange takes the lower value first.
            graph.SetUpYRange(bottom, top);
        }

        /// <summary>
        /// Returns the first table entry strictly greater than val, so 230 gives 250 and 250 gives
        /// 300. A value at or above 1000 falls back to the last entry, 1000.
        /// </summary>
        private static double SearchInRange(double val)
        {
            double result = range[range.Length - 1];
            for (int range_index = 0; range_index < range.Length; range_index++)
            {
                if (val < range[range_index])
                {
                    result = range[range_index];
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Rewrites yMax and yMin as a rounded span around a rounded center. accuracy is the number
        /// of decimal places the center is rounded to, and it also sets the smallest span allowed.
        /// </summary>
        public static void AdjustYMaxMin(ref double yMax, ref double yMin, int accuracy)
        {
            double tempYdiv = 0;

            // if yMax - yMin is not in rage, update yDiv , i.e 10 - 9 = 1, nYdiv = 1
            double nYdiv = yMax - yMin;
            // update yCenter , i.e : (10 + 9)/2 = 9.5, __yCenter = 9.5
            double yCenter = (yMax + yMin) / 2;

            // A span above 100 and up to 1000 is rounded up to the next 50 step from the table,
            // e.g. 230 becomes 250.
            if (nYdiv > 100 && nYdiv <= 1000)
            {
                nYdiv = SearchInRange(nYdiv);
            }
            else
            {
                // nYdiv : smallest dB/division available in order from largest to smallest.
                for (int i = -8; i <= 10; i++)
                {
                    if (i == 3)
                    {
                        continue;
                    }
                
                    // The candidates run from 10^-8 to 10^10, with 10^3 skipped. For each one the
                    // span snaps to half of it, else to the whole of it, and the first candidate
                    // that exceeds the span wins. At accuracy 2, a span of 0.3 becomes 0.5, 1
                    // becomes 5, and 1500 becomes 5000.
                    tempYdiv = Math.Pow(10, i);

                    // consider the accuracy, it will cause scale compress if  nYdiv is small.
                    if (tempYdiv*0.5 < Math.Pow(10,(double)-1*accuracy)* 5 * 10) 
                    {
                        // A power is skipped when its half is below 50 x 10^-accuracy. So at
                        // accuracy 2 the smallest span offered is 0.5, and at accuracy 0 it is 50,
                        // half of 100. A span of zero takes that smallest value, and a span beyond
                        // every candidate keeps its raw value.
                        continue;
                    }

                    if (nYdiv < 0.5*tempYdiv)
                    {
                        nYdiv = 0.5*tempYdiv;
                        break;
                    }

                    if (nYdiv < tempYdiv)
                    {
                        nYdiv  = tempYdiv;
                        break;
                    }
                }
            }
            


            // correct yCenter according to accuracy, i.e approximate up or down.
            if (yCenter != 0)
            {
                // The center is scaled by 10^accuracy and moved up to a multiple of 5 in those
                // units; a scaled center within -1..1 becomes zero. Positive values go to the next
                // multiple even when already on one (35 becomes 40). Negative values move toward
                // zero, because % keeps the dividend's sign (-32.7 becomes -30). For example,
                // accuracy 1 and center 3.27 give 32.7, then 35, then 3.5.
                if (accuracy != 0)
                {
                    tempYdiv = Math.Pow(10, accuracy);
                    yCenter *= tempYdiv;
                    if (yCenter >= -1 && yCenter <= 1) // in range -1 to 1
                    {
                        yCenter = 0;
                    }
                    else if (yCenter > 1)
                    {
                        yCenter = yCenter + 5 - (yCenter % 5);
                    }
                    else
                    {
                        yCenter = yCenter - (yCenter % 5);
                    }
                    yCenter /= tempYdiv;

                }
                else // accuracy is 0
                {
                    // With accuracy 0, the scale is the smallest power of ten from 10^0 to 10^9
                    // that lifts the absolute center above 1, and then the same rounding applies.
                    // For example, 0.37 is scaled by 10 to 3.7, rounded to 5, giving 0.5, and 12
                    // becomes 15. A center too small for any factor stays unchanged.
                    for (int i = 0; i < 10; i++)
                    {
                        tempYdiv = Math.Pow(10, i);

                        if (Math.Abs(yCenter * tempYdiv) > 1)
                        {
                            yCenter *= tempYdiv;
                            if (yCenter >= -1 && yCenter <= 1) // in range -1 to 1
                            {
                                yCenter = 0;
                            }
                            else if (yCenter > 1)
                            {
                                yCenter = yCenter + 5 - (yCenter % 5);
                            }
                            else
                            {
                                yCenter = yCenter - (yCenter % 5);
                            }
                            yCenter /= tempYdiv;

                            break;
                        }
                    }
                }
            }

            // The limits are rebuilt symmetrically around the adjusted center; e.g. span 0.5 and
            // center 3.5 give 3.75 and 3.25.
            yMax = yCenter + nYdiv / 2;
            yMin = yCenter - nYdiv / 2;
        }

        /// <summary>
        /// Rescales only when the trace leaves the current limits or fills less than half of their
        /// span. For example, with limits 0 to 10, data from 2 to 4 (span 2, below 5) triggers a
        /// rescale, while data from 1 to 9 keeps the old limits.
        /// </summary>
        public static void CalcYMaxMin(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy)
        {
            double tmpMax = double.MinValue;
            double tmpMin = double.MaxValue;
            int datalen = trace.Length;
            for (int i = 0; i < datalen; i++)
            {
                tmpMax = Math.Max(tmpMax, Convert.ToDouble(trace[i]));
                tmpMin = Math.Min(tmpMin, Convert.ToDouble(trace[i]));
            }
             //tmpMax + tmpMin < max + min, specfix flat can auto scale
             //tmpMax > max:specfix can auto scale
             //tmpMin < min, specfix can auto scale
            if (tmpMax > yMax || tmpMin < yMin  || (tmpMax - tmpMin < (yMax - yMin) * 0.5))
            {
                yMax = tmpMax;
                yMin = tmpMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }

        /// <summary>
        /// Same rule as the SpannedArray overload, reading the samples from the list parameter's
        /// Value array.
        /// </summary>
        public static void CalcYMaxMin(SAListParameter<float> trace, ref double yMax, ref double yMin, int accuracy)
        {
            double tmpMax = double.MinValue;
            double tmpMin = double.MaxValue;
            int datalen = trace.Value.Length;
            for (int i = 0; i < datalen; i++)
            {
                tmpMax = Math.Max(tmpMax, trace.Value[i]);
                tmpMin = Math.Min(tmpMin, trace.Value[i]);
            }
            //tmpMax + tmpMin < max + min, ol auto scale
            //tmpMax > max:ol can auto scale
            //tmpMin < min, ol can auto scale
            if (tmpMax > yMax || tmpMin < yMin || (tmpMax - tmpMin < (yMax - yMin) * 0.5))
            {
                yMax = tmpMax;
                yMin = tmpMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }
        
        /// <summary>
        /// Same rule, but the limit line plus a margin is first pulled into the data range so the
        /// line stays inside the scale.
        /// </summary>
        public static void CalcYMaxMinLimitLine(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy, double limitLine, double limitLineMargin)
        {
            double tmpMax = double.MinValue;
            double tmpMin = double.MaxValue;
            int datalen = trace.Length;
            for (int i = 0; i < datalen; i++)
            {
                tmpMax = Math.Max(tmpMax, Convert.ToDouble(trace[i]));
                tmpMin = Math.Min(tmpMin, Convert.ToDouble(trace[i]));
            }

            //for flatness limit
            if (limitLine < tmpMin + limitLineMargin)
            {
                // A limit line within the margin of the minimum lowers the minimum to limit minus
                // margin; e.g. data 0 to 3, limit 1 and margin 2 give -1. Otherwise, a line within
                // the margin of the maximum raises the maximum. Only one side is ever widened.
                tmpMin = limitLine - limitLineMargin;
            }
            else if (limitLine > tmpMax - limitLineMargin)
            {
                tmpMax = limitLine + limitLineMargin;
            }

            //for flatness limit
            if (tmpMax > yMax || tmpMin < yMin || (tmpMax - tmpMin < (yMax - yMin) * 0.5))
            {
                yMax = tmpMax;
                yMin = tmpMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }
    }

}
