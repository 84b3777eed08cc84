using System;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// Static helpers that read entries from a shared IDataDictionary, taking its SyncRoot lock for
    /// each lookup.
    /// </summary>
    public class Utilities
    {
        static public string GetFormattedValue(IDataDictionary dic, string dataKey)
        {
            IParameter dataParam = null;
            // The Contains check and the indexer read sit under one lock so the entry cannot be
            // removed between the two calls. Only the lookup is locked, and FormattedValue is read
            // after the lock is released.
            lock (dic.SyncRoot)
            {
                if (dic.Contains(dataKey))
                {
                    // A direct cast, so an entry that is not an IParameter throws
                    // InvalidCastException instead of yielding null.
                    dataParam = (IParameter)dic[dataKey];
                }
            }
            if (dataParam != null)
            {
                return dataParam.FormattedValue;
            }
            else
            {
                // A missing key gives an empty string, not null, so callers can show the result
                // without a null check.
                return string.Empty;
            }
        }

        static public IParameter GetParameter(IDataDictionary dic, string dataKey)
        {
            IParameter dataParam = null;
            lock (dic.SyncRoot)
            {
                if (dic.Contains(dataKey))
                {
                    dataParam = (IParameter)dic[dataKey];
                }
            }
            // Null means the key is not in the dictionary.
            return dataParam;
        }

    }

    public class GraphScale
    {
        /// <summary>
        /// The candidate Y-axis spans, in steps of 50, that SearchInRange picks from for spans
        /// above 100 and up to 1000.
        /// </summary>
        static int[] range = { 150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000 };

        /// <summary>
        /// Changes the xrange based on reference value, scale and reference position
        /// </summary>
        public static void AdjustXScale(DisplayBase graph, double xRef, double xScaleDiv, XRefPosition xRefPos)
        {
            double xScaleMin = 0;
            double xScaleMax = 0;

            // Every case spans 10 divisions, for example xRef 100, xScaleDiv 20 and Center give 0
            // to 200.
            switch (xRefPos)
            {
                case XRefPosition.Left:
                    {
                        xScaleMin = xRef;
                        xScaleMax = xScaleMin + 10 * xScaleDiv;
                        break;
                    }
                case XRefPosition.Center:
                    {
                        xScaleMin = xRef - (5 * xScaleDiv);
                        xScaleMax = xScaleMin + 10 * xScaleDiv;
                        break;
                    }
                case XRefPosition.Right:
                    {
                        xScaleMin = xRef - 10 * xScaleDiv;
                        xScaleMax = xRef;
                        break;
                    }
                default:
                    {
                        // An unrecognized position falls back to a fixed span of -420 to 420 and
                        // ignores xRef and xScaleDiv.
                        xScaleMin = -420;
                        xScaleMax = 420;
                        break;
                    }
            }

            //Adjust X Scale
            graph.SetUpXRange(xScaleMin, xScaleMax);
            graph.XLeftText.Value = xScaleMin;
            graph.XRightText.Value = xScaleMax;
        }

        /// <summary>
        /// Changes the Y range based on reference value , scale and REference position
        /// </summary>
        public static void AdjustYScale(DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
        {
            double yScaleMin = 0;
            double yScaleMax = 0;

            switch (yRefPos)
            {

                case YRefPosition.Top:
                    {
                        yScaleMax = yRef;
                        yScaleMin = yRef - 10 * yScaleDiv;
                        break;
                    }
                case YRefPosition.Center:
                    {
                        yScaleMax = yRef + 5 * yScaleDiv;
                        yScaleMin = yRef - 5 * yScaleDiv;
                        break;
                    }
                case YRefPosition.Bottom:
                    {
                        yScaleMax = yRef + 10 * yScaleDiv;
                        yScaleMin = yRef;
                        break;
                    }
                default:
                    {
                        // An unrecognized position is handled the same way as Top.
                        yScaleMax = yRef;
                        yScaleMin = yRef - 10 * yScaleDiv;
                        break;
                    }
            }

            //Adjust Y Scale
            graph.SetUpYRange(yScaleMin, yScaleMax);
        }

        /// <summary>
        /// Returns the first entry that is strictly greater than val, for example 420 gives 450 and
        /// 450 gives 500. Values of 1000 or more get 1000.
        /// </summary>
        private static double SearchInRange(double val)
        {
            double yScalerate = range[range.Length - 1];

            for (int i = 0; i < range.Length; i++)
            {
                if (val < range[i])
                {
                    yScalerate = range[i];
                    break;
                }
            }
            return yScalerate;
        }

        /// <summary>
        /// Changes the Y range based on searched Max and Min values
        /// </summary>
        /// <param name="yMax">ref:Max value</param>
        /// <param name="yMin">ref:Min value</param>
        /// <param name="accuracy">digit after decimals of Fractional Part</param>
        public static void AdjustYMaxMin(ref double yMax, ref double yMin, int accuracy)
        {
            // scale_x is a interval from 0.5*math.pow(10,i) to math.pow(10,i)
            double scale_x = 0;

            // scale_y is the y-axis length (dBm)
            double scale_y = yMax - yMin;

            // center_y is a center of y-axis (dBm)
            double center_y = (yMax + yMin) / 2;


            // A span above 100 and up to 1000 is snapped to a multiple of 50. Any other span is
            // snapped to 0.5 or 1 times a power of ten.
            if (scale_y > 100 && scale_y <= 1000)
            {
                //Setting the graph y axis range between 150 - 1000 
                scale_y = SearchInRange(scale_y);
            }
            else
            {
                //Decide the range of x (from 0.5*10^i to 1.0*10^i)
                for (int i = -8; i <= 10; i++)
                {
                    // Avoid scale_x is decided as 0.5*10^3 (range is from 5000 to 10000) 
                    if (i != 3)
                    {
                        // With i skipped at 3, a span between 100 and 1000 cannot land here. Spans
                        // above 1000 jump straight to the 10^4 step, giving 5000 or 10000.
                        scale_x = Math.Pow(10, i);

                        // If y-axis length is smaller than (accuracy)*5*10, use y-axis length = (accuracy)*5*10
                        if (scale_x * 0.5 >= Math.Pow(10, -accuracy) * 5 * 10)
                        {
                            // Steps are tried only when half the step is at least 50 *
                            // 10^-accuracy. For example, accuracy 2 makes the smallest span 1. If
                            // the span exceeds 10^10 no step matches, and the span is left
                            // unchanged.
                            if (scale_y < 0.5 * scale_x)
                            {
                                scale_y = 0.5 * scale_x;
                                break;
                            }
                            else if (scale_y <= scale_x)
                            {
                                scale_y = scale_x;
                                break;
                            }
                        }
                    }
                }
            }

            // A center of exactly 0 is kept as 0.
            if (center_y != 0)
            {
                // Decide the center of y-axis
                if (accuracy != 0)
                {
                    // The center is scaled so that one unit of the last shown digit becomes 1. It
                    // is then pushed away from zero to a multiple of 5 and scaled back. For
                    // example, accuracy 1 and a center of -12.34 give -123.4, which becomes -120
                    // and then -12.
                    scale_x = Math.Pow(10, accuracy);
                    center_y *= scale_x;

                    if (center_y >= -1 && center_y <= 1)
                    {
                        center_y = 0;
                    }
                    else if (center_y > 1)
                    {
                        // For a positive center already on a multiple of 5 this still adds 5, for
                        // example 10 becomes 15.
                        center_y += 5 - center_y % 5;
                    }
                    else
                    {
                        // The C# % operator keeps the sign of the dividend, so a negative center
                        // moves up toward zero, for example -123.4 becomes -120.
                        center_y -= center_y % 5;
                    }
                    center_y /= scale_x;
                }
                else
                {
                    // Avoid negative value of 'scale_x'
                    for (int i = 0; i < 10; i++)
                    {
                        scale_x = Math.Pow(10, i);
                        // Because i starts at 0, any center with a magnitude above 1 is rounded on
                        // the first pass without scaling. Only centers with a magnitude up to 1
                        // get multiplied up by further powers of ten.
                        if (Math.Abs(center_y * scale_x) > 1)
                        {
                            center_y *= scale_x;
                            // This branch cannot be reached here, because the outer test already
                            // requires a magnitude above 1.
                            if (center_y >= -1 && center_y <= 1)
                            {
                                center_y = 0;
                            }
                            else if (center_y > 1)
                            {
                                center_y += 5 - center_y % 5;
                            }
                            else
                            {
                                center_y -= center_y % 5;
                            }
                            center_y /= scale_x;
                            break;
                        }
                    }
                }

            }

            // Decide the upper/lower limits of y-axis considering 50% margin
            yMax = center_y + scale_y / 2;
            // The span is split evenly around the rounded center. For example, a span of 450 and a
            // center of 15 give limits of -210 and 240.
            yMin = center_y - scale_y / 2;
        }


        /// <summary>
        /// Calculate Ymax and Ymin from Spectrum Trace Data
        /// </summary>
        /// <param name="trace">y-values</param>
        /// <param name="yMax">ref:Max value</param>
        /// <param name="yMin">ref:Min value</param>
        /// <param name="accuracy">digit after decimals of Fractional Part</param>
        public static void CalcYMaxMin(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy)
        {
            // With an empty trace these starting values remain, and the range check below replaces
            // the limits with them.
            double pointMax = double.MinValue;
            double pointMin = double.MaxValue;
            for (int i = 0, len = trace.Length; i < len; i++)
            {
                // Fetch max and min values from measurement result
                pointMax = Math.Max(pointMax, Convert.ToDouble(trace[i]));
                pointMin = Math.Min(pointMin, Convert.ToDouble(trace[i]));
            }
            // The limits are recomputed only when the data leaves the current range or fills less
            // than half of it. Otherwise the axis is left alone so it does not jitter between
            // sweeps.
            if ((pointMax > yMax) || (pointMin < yMin) || ((pointMax - pointMin) < (yMax - yMin) * 0.5))
            {
                yMax = pointMax;
                yMin = pointMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }
        public static void CalcYMaxMin(SAListParameter<float> trace, ref double yMax, ref double yMin, int accuracy)
        {
            // This overload tracks the extremes in float and widens them to double only when
            // assigning the limits.
            float pointMax = float.MinValue;
            float pointMin = float.MaxValue;
            for (int i = 0, len = trace.Value.Length; i < len; i++)
            {
                // Fetch max and min values from measurement result
                pointMax = Math.Max(pointMax, trace.Value[i]);
                pointMin = Math.Min(pointMin, trace.Value[i]);
            }
            if ((pointMax > yMax) || (pointMin < yMin) || ((pointMax - pointMin) < (yMax - yMin) * 0.5))
            {
                yMax = pointMax;
                yMin = pointMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }
        }
        public static void CalcYMaxMinLimitLine(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy, double limitLine, double limitLineMargin)
        {
            double pointMax = double.MinValue;
            double pointMin = double.MaxValue;
            for (int i = 0, len = trace.Length; i < len; i++)
            {
                // Fetch max and min values from measurement result
                pointMax = Math.Max(pointMax, Convert.ToDouble(trace[i]));
                pointMin = Math.Min(pointMin, Convert.ToDouble(trace[i]));
            }

            // Decide Y range
            //Check if the limit line also fits in the close range, then add margins to the
            //graph scale so that limit line fits nicely. Previously this was done only if limit line is
            //checked by user. In case of measurement like EVM and ACLR , the limitlines aren't shown but
            //since they use limitline cals, we need to eventually keep some margin to accomodate
            //the limit line.
            if (limitLine < pointMin + limitLineMargin)
            {
                pointMin = limitLine - limitLineMargin;
            }
            else if (limitLine > pointMax - limitLineMargin)
            {
                pointMax = limitLine + limitLineMargin;
            }

            if ((pointMax > yMax) || (pointMin < yMin) || ((pointMax - pointMin) < (yMax - yMin) * 0.5))
            {
                yMax = pointMax;
                yMin = pointMin;
                AdjustYMaxMin(ref yMax, ref yMin, accuracy);
            }

        }
    }
}
