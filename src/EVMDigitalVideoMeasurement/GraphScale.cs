using Agilent.SA.Graph;
using Agilent.Common.MemoryManager;
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    /// <summary>
    /// Constellation and metric distribution adjustment method set
    /// </summary>
    public class GraphScale
    {
        /// <summary>
        /// Reset graph of constellation or metric distribution horizontal axis setting
        /// </summary>
        /// <param name="graph">Object to be reset</param>
        /// <param name="xRef">X-axis reference value</param>
        /// <param name="xScaleDiv">X-axis scale</param>
        /// <param name="xRefPos">X-Y axis intersection being used as the reference position of X axis</param>
        public static void AdjustXScale(DisplayBase graph, double xRef, double xScaleDiv, XRefPosition xRefPos)
        {
            // The axis always spans ten divisions; for example xRef 0, xScaleDiv 10 and CTR give
            // -50 to 50.
            double xMin;
            double xMax;
            switch (xRefPos)
            {
                case XRefPosition.LEFT:
                    xMin = xRef;
                    xMax = xMin + 10 * xScaleDiv;
                    break;
                case XRefPosition.CTR:
                    xMin = xRef - 5 * xScaleDiv;
                    xMax = xMin + 10 * xScaleDiv;
                    break;
                case XRefPosition.RIGHT:
                    xMin = xRef - 10 * xScaleDiv;
                    xMax = xRef;
                    break;
                // Unknown positions fall back to a fixed -420 to 420 span that ignores xRef and
                // xScaleDiv.
                default:
                    xMin = -420;
                    xMax = 420;
                    break;
            }
            graph.SetUpXRange(xMin, xMax);
            // The edge labels are set to the same bounds as the range so text and graph agree.
            graph.XLeftText.Value = xMin;
            graph.XRightText.Value = xMax;
        }

        /// <summary>
        /// Reset graph of constellation or metric distribution vertical axis setting
        /// </summary>
        /// <param name="graph">Object to be reset</param>
        /// <param name="yRef">Y-axis reference value</param>
        /// <param name="yScaleDiv">Y-axis scale</param>
        /// <param name="yRefPos">X-Y axis intersection being used as the reference position of Y axis</param>
        public static void AdjustYScale(DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
        {
            double yMax;
            double yMin;
            // The y axis also spans ten divisions; TOP and the default both place yRef at the
            // top edge.
            switch (yRefPos)
            {
                case YRefPosition.TOP:
                    yMax = yRef;
                    yMin = yRef - 10 * yScaleDiv;
                    break;
                case YRefPosition.CTR:
                    yMax = yRef + 5 * yScaleDiv;
                    yMin = yRef - 5 * yScaleDiv;
                    break;
                case YRefPosition.BOTTOM:
                    yMax = yRef + 10 * yScaleDiv;
                    yMin = yRef;
                    break;
                default:
                    yMax = yRef;
                    yMin = yRef - 10 * yScaleDiv;
                    break;
            }
            graph.SetUpYRange(yMin, yMax);
        }

        static int[] range = { 150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000 };
        /// <summary>
        /// Rounds up to the next step of 50 in range, strictly greater than val, so 300 becomes
        /// 350; values of 1000 or more give 1000.
        /// </summary>
        private static double SearchInRange(double val)
        {
            double yMaxToUse = range[range.Length - 1];
            for (int i = 0; i < range.Length; i++)
            {
                if (val < range[i])
                {
                    yMaxToUse = range[i];
                    break;
                }
            }
            return yMaxToUse;
        }

        /// <summary>
        ///  Max and min value in y axis is processed to get best range for the metric distribution graph
        /// </summary>
        /// <param name="yMax"> max value in y axis is updated</param>
        /// <param name="yMin"> min value in y axis is updated</param>
        /// <param name="accuracy"> accuracy </param>
        public static void AdjustYMaxMin(ref double yMax, ref double yMin, int accuracy)
        {
            double n;
            double yRange = (yMax - yMin);//y range
            double middle = (yMax + yMin) / 2; // middle value between y min and y max

            // Ranges from 100 up to 1000 snap to steps of 50; others snap to 0.5 or 1 times a
            // power of ten.
            if (yRange > 100 && yRange <= 1000)
            {
                yRange = SearchInRange(yRange);
            }
            else
            {
                for (int i = -8; i <= 10; ++i)
                {
                    // Skipping 10^3 leaves 1000 and 500 out of the decade steps, so a range of 100
                    // or less never becomes 500 or 1000.
                    if (i != 3)
                    {
                        n = Math.Pow(10, i);
                        // Steps finer than the accuracy allows are skipped; accuracy 2 puts the
                        // smallest used step at 1 (for 10^0), so a range of 0.3 becomes 1.
                        if (n * 0.5 < Math.Pow(10, -accuracy) * 5 * 10)
                            continue;

                        // A range of 0 becomes the smallest allowed step; a range above 10^10
                        // keeps its value.
                        if (yRange < (0.5 * n))
                        {
                            yRange = 0.5 * n;
                            break;
                        }
                        else if (yRange <= n)
                        {
                            yRange = n;
                            break;
                        }
                    }
                }
            }

            if (middle != 0)
            {
                if (accuracy != 0)
                {
                    //if accuracy is not zero, rounded value(middle) should be in the range of accuracy 
                    n = Math.Pow(10, accuracy);
                    middle *= n;

                    // With accuracy 2, a middle of 0.004 scales to 0.4 and is snapped to 0.
                    if (middle >= -1 && middle <= 1)
                    {
                        middle = 0;
                    }
                    else if (middle > 1)
                    {
                        // Positive values move up to the next multiple of 5, even when already a
                        // multiple: 12 becomes 15 and 10 becomes 15. Divided back, 0.12 with
                        // accuracy 2 becomes 0.15.
                        middle += 5 - (middle % 5);
                    }
                    else
                    {
                        // C# % keeps the sign of the dividend, so a negative middle moves toward
                        // zero: -12 becomes -10.
                        middle -= middle % 5;
                    }
                    middle /= n;
                }
                else
                {
                    // With no accuracy, scales by 1, 10, 100 and so on until the magnitude
                    // exceeds 1, then snaps as above.
                    for (int i = 0; i < 10; ++i)
                    {
                        n = Math.Pow(10, i);

                        if (Math.Abs(middle * n) > 1)
                        {
                            middle *= n;
                            // Inside this branch the magnitude is already above 1, so the zero
                            // case cannot occur here.
                            if (middle >= -1 && middle <= 1)
                            {
                                middle = 0;
                            }
                            else if (middle > 1)
                            {
                                middle += 5 - (middle % 5);
                            }
                            else
                            {
                                middle -= middle % 5;
                            }
                            middle /= n;
                            break;
                        }
                    }
                }
            }

            // The new bounds are centred on the rounded middle with the rounded range.
            yMax = middle + yRange / 2;
            yMin = middle - yRange / 2;
        }

        /// <summary>
        ///  Calculates ymax and ymin for metric distribution graph
        /// </summary>
        /// <param name="trace">Trace which needs to calculate ymax and ymin</param>
        /// <param name="yMax"> max value in y axis is updated</param>
        /// <param name="yMin"> min value in y axis is updated</param>
        /// <param name="accuracy"></param>
        public static void CalcYMaxMin(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy)
        {
            // An empty trace leaves dataMax at double.MinValue and dataMin at double.MaxValue, so
            // the range check triggers and AdjustYMaxMin receives those extremes.
            double dataMax = double.MinValue;
            double dataMin = double.MaxValue;
            int tmpLen = trace.Length;
            for (int i = 0; i < tmpLen; ++i)
            {
                dataMax = Math.Max(dataMax, Convert.ToDouble(trace[i]));
                dataMin = Math.Min(dataMin, Convert.ToDouble(trace[i]));
            }
            // Keeping the old range when data fits and fills at least half of it stops the axis
            // jumping on every update.
            if ((dataMax > yMax) || (dataMin < yMin) || ((dataMax - dataMin) < (yMax - yMin) * 0.5))//Change y range only when some value is over range, 
            {//or rough(not within 50% of y range).
                yMax = dataMax;
                yMin = dataMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }

        public static void CalcYMaxMin(SAListParameter< float> trace, ref double yMax, ref double yMin, int accuracy = 2)
        {
            // float.MinValue is the most negative float, so the first sample always replaces these
            // seeds.
            float dataMax = float.MinValue;
            float dataMin = float.MaxValue;
            int tmpLen = trace.Value.Length;
            for (int i = 0; i < tmpLen; ++i)
            {
                dataMax = Math.Max(dataMax, trace.Value[i]);
                dataMin = Math.Min(dataMin, trace.Value[i]);
            }
            if ((dataMax > yMax) || (dataMin < yMin) || ((dataMax - dataMin) < (yMax - yMin) * 0.5))//Change y range only when some value is over range, 
            {//or rough(not within 50% of y range).
                yMax = dataMax;
                yMin = dataMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }

        /// <summary>
        ///  Calculates ymax and ymin for metric distribution graph 
        ///   includes limit line
        /// </summary>
        /// <param name="trace">Trace which needs to calculate ymax and ymin</param>
        /// <param name="yMax"> max value in y axis is updated</param>
        /// <param name="yMin"> min value in y axis is updated</param>
        /// <param name="accuracy"> accuracy </param>
        /// <param name="limitLine"> limit line value used in calculation</param>
        /// <param name="limitLineMargin">limit line margin value used in calculation</param>
        public static void CalcYMaxMinLimitLine(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy, double limitLine, double limitLineMargin)
        {
            double dataMax = double.MinValue;
            double dataMin = double.MaxValue;
            int tmpLen = trace.Length;
            for (int i = 0; i < tmpLen; ++i)
            {
                dataMax = Math.Max(dataMax, Convert.ToDouble(trace[i]));
                dataMin = Math.Min(dataMin, Convert.ToDouble(trace[i]));
            }

            // check limit line
            if (limitLine < dataMin + limitLineMargin)
            {
                dataMin = limitLine - limitLineMargin;
            }
            else if (limitLine > dataMax - limitLineMargin)
            {
                dataMax = limitLine + limitLineMargin;
            }

            if ((dataMax > yMax) || (dataMin < yMin) || ((dataMax - dataMin) < (yMax - yMin) * 0.5))//Change y range only when some value is over range, 
            {//or rough(not within 50% of y range).
                yMax = dataMax;
                yMin = dataMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }
    }
}
