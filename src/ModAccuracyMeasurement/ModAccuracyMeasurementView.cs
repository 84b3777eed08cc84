/*
 * Lets a table control expose its first column, whose background and foreground colors can be read
 * and set.
 */
namespace Agilent.SA.Measurements.ModAccuracyMeasurement
{
    using System.Drawing;
    using Agilent.SA.Application.Controls;

    public interface ITableControl 
    {
        IFirstColumn FirstCol { get; }
    }

    public interface IFirstColumn
    {
        Color BackColor { get; set; }

        Color ForeColor { get; set; }
    }
}
