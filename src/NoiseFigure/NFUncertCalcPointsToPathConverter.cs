using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Agilent.SA.Measurements.NoiseFigure
{
    /// <summary>
    /// This converter takes a list of points and converts it into a corresponding geometry for display
    /// </summary>
    public class NFUncertCalcPointsToPathConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert from points to geometry.
        /// </summary>
        /// <param name="value">The points</param>
        /// <param name="targetType">Target type (not used)</param>
        /// <param name="parameter">Parameters (not used)</param>
        /// <param name="culture">Culture (not used)</param>
        /// <returns>Geometry representing the points</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Value must be an IList<Point>; a null or other type throws. An empty list gives an
            // empty geometry.
            IList<Point> points = (IList<Point>)value;
            StreamGeometry sg = new StreamGeometry();
            using (StreamGeometryContext ctx = sg.Open())
            {
                bool first = false;
                for (int i = 0; i < points.Count; i++)
                {
                    Point point = points[i];
                    if (!first)
                    {
                        first = true;
                        // The figure is filled and open, so any closing fill spans from the last
                        // point back to the first. Later segments are stroked.
                        ctx.BeginFigure(point, true, false);
                    }
                    else
                    {
                        ctx.LineTo(point, true, true);
                    }
                }
            }
            // Frozen so the geometry is read-only and can be shared across threads before
            // flattening.
            sg.Freeze();
            PathGeometry path = sg.GetFlattenedPathGeometry();
            return path;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The binding is one-way only; nothing is converted back.
            return null;
        }

        #endregion
    }
}
