namespace Agilent.SA.GPSA
{
    using System.Drawing;

    /// <summary>
    /// The colours of a result table's first column, which TableColorHandler sets per theme.
    /// </summary>
    public interface IFirstColumn
    {
        Color BackColor { get; set; }

        Color ForeColor { get; set; }
    }
}
