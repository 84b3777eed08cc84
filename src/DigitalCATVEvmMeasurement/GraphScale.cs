/*
 * Turns a reference value, a per-division scale and a reference position into the start and stop
 * of a ten-division axis and applies them to a graph. It also picks tidy Y limits from trace data.
 * CalcYMaxMin finds the trace extremes and, when they no longer suit the current limits, passes
 * them to AdjustYMaxMin, which snaps the span and the centre. SearchInRange serves AdjustYMaxMin
 * for mid-sized spans. All members are static and share only the step table.
 */
using System;
using System.Linq;

using Agilent.Common.MemoryManager;
using Agilent.SA.Graph;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
    using XRefPosition = Agilent.SA.Vsa.XRefPosition;
   public class GraphScale
   {
      /// <summary>
      /// xRef is the left edge, the middle or the right edge of a ten-division span. Example with
      /// xRef 0 and xScaleDiv 10: Left gives 0..100, Center gives -50..50 and Right gives -100..0.
      /// </summary>
      public static void AdjustXScale(DisplayBase graph, double xRef, double xScaleDiv, XRefPosition xRefPos)
      {
         double xStart, xStop;

         switch (xRefPos)
         {
            case XRefPosition.Left:
               xStart = xRef;
               xStop = xStart + 10 * xScaleDiv;
               break;
            case XRefPosition.Center:
               xStart = xRef - 5 * xScaleDiv;
               xStop = xStart + 10 * xScaleDiv;
               break;
            case XRefPosition.Right:
               xStart = xRef - 10 * xScaleDiv;
               xStop = xRef;
               break;
            // Any other position ignores xRef and xScaleDiv and uses a fixed range.
            default:
               xStart = -420;
               xStop = 420;
               break;
         }

         graph.SetUpXRange(xStart, xStop);
         graph.XLeftText.Value = xStart;
         graph.XRightText.Value = xStop;
      }

      /// <summary>
      /// Uses the same ten-division scheme, with yRef as the top, middle or bottom edge. Example
      /// with yRef 0 and yScaleDiv 10: Top gives -100..0 and Bottom gives 0..100.
      /// </summary>
      public static void AdjustYScale(DisplayBase graph, double yRef, double yScaleDiv, YRefPosition yRefPos)
      {
         double yStart, yStop;

         switch (yRefPos)
         {
            case YRefPosition.Top:
               yStop = yRef;
               yStart = yRef - 10 * yScaleDiv;
               break;
            case YRefPosition.Center:
               yStop = yRef + 5 * yScaleDiv;
               yStart = yRef - 5 * yScaleDiv;
               break;
            case YRefPosition.Bottom:
               yStop = yRef + 10 * yScaleDiv;
               yStart = yRef;
               break;
            // Any other position is handled like Top.
            default:
               yStop = yRef;
               yStart = yRef - 10 * yScaleDiv;
               break;
         }

         graph.SetUpYRange(yStart, yStop);
      }

      /// <summary>
      /// Ascending steps of 50; SearchInRange depends on this order.
      /// </summary>
      private static int[] range = { 150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000 };
      /// <summary>
      /// Returns the first step strictly above val, so 420 gives 450 and 450 gives 500. A val of
      /// 1000 or more finds no step and gets the last one, 1000.
      /// </summary>
      private static double SearchInRange(double val)
      {
         double ret = range[range.Length - 1];
         for (int i = 0; i < range.Length; i++)
         {
            if (val < range[i])
            {
               ret = range[i];
               break;
            }
         }
         return ret;
      }
      /// <summary>
      /// Snaps the span and centre to tidy values. A span in (100, 1000] moves to the next step of
      /// 50; any other span moves to the next 0.5×10^i or 10^i of at least 50 units of the last
      /// decimal, so the centre's move to a multiple of 5 stays inside it. Example with accuracy
      /// 0: 3 gives 50, 60 gives 100. The exponent 3 is skipped, so 1500 becomes 5000. A span
      /// above 1e6 is left unchanged.
      /// </summary>
      public static void AdjustYMaxMin(ref double yMax, ref double yMin, int accuracy)
      {
         double divisor = 0.0;
         double delta = yMax - yMin;
         double center = ((yMax + yMin) / 2.0);

         if (delta > 100 && delta <= 1000)
         {
            // min/max span increment by 50 steps in [100...1000]
            delta = SearchInRange(delta);
         }
         else
         {
            for (int i = -8; i <= 6; i++)
            {
               if (i != 3)
               {
                  divisor = Math.Pow(10.0, i);
                  // Skips each divisor whose half is below 50 units of the last shown decimal.
                  // With accuracy 1 the first kept divisor is 10, so the smallest span is 5; a
                  // zero or negative span also takes that first half-step.
                  if (divisor * 0.5 < Math.Pow(10.0, -accuracy) * 5 * 10)
                  {
                     continue;
                  }
                  if (delta < 0.5 * divisor)
                  {
                     delta = 0.5 * divisor;
                     break;
                  }
                  else if (delta <= divisor)
                  {
                     delta = divisor;
                     break;
                  }
               }
            }
         }

         if (center != 0.0)
         {
            // Scales to whole units of the last decimal, then moves a positive centre up by 5
            // minus its remainder. A negative centre moves toward zero, because % keeps the sign
            // of the dividend. Example with accuracy 1: 12.3 becomes 123, then 125, then 12.5;
            // -12.3 becomes -123, then -120, then -12.0.
            if (accuracy != 0) // fixed to accuracy
            {
               divisor = Math.Pow(10.0, accuracy);
               center *= divisor;

               if (center > 0)
               {
                  center += 5 - (center % 5);
               }
               else
               {
                  center -= (center % 5);
               }
               center /= divisor;
            }
            else // auto adjust by magnitude
            {
               // Uses the smallest power of ten, from 10^0 to 10^9, that lifts |center| above 1
               // and snaps at that scale. So 0.37 becomes 3.7, then 5, then 0.5, and 12 becomes
               // 15. A centre that never passes 1 stays as it is.
               for (int i = 0; i < 10; i++)
               {
                  divisor = Math.Pow(10.0, i);
                  double scaled = center * divisor;
                  if (Math.Abs(scaled) > 1.0)
                  {
                     if (scaled > 0)
                     {
                        scaled += 5 - (scaled % 5);
                     }
                     else
                     {
                        scaled -= (scaled % 5);
                     }
                     center = scaled / divisor;
                     break;
                  }
               }
            }
         }


         yMax = center + (delta / 2.0);
         yMin = center - (delta / 2.0);
      }

      /// <summary>
      /// On entry yMax and yMin are the current limits; on exit they are the result, unchanged when
      /// no rescale is needed.
      /// </summary>
      public static void CalcYMaxMin(SpannedArray<float> trace, ref double yMax, ref double yMin, int accuracy)
      {
         double tmp_yMax = double.MinValue;
         double tmp_yMin = double.MaxValue;
         int pointCount = trace.Length;
         for (int ii = 0; ii < pointCount; ii++)
         {
            tmp_yMax = Math.Max(tmp_yMax, Convert.ToDouble(trace[ii]));
            tmp_yMin = Math.Min(tmp_yMin, Convert.ToDouble(trace[ii]));
         }
         // if tracedata exceeds range, or span is smaller than half range then rescale range.
         if ((tmp_yMax > yMax) || (tmp_yMin < yMin) || (tmp_yMax - tmp_yMin < (yMax - yMin) * 0.5))
         {
            yMax = tmp_yMax;
            yMin = tmp_yMin;
            AdjustYMaxMin(ref yMax, ref yMin, accuracy);
         }
      }
   }
} // namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
