using Syncfusion.Windows.Forms.Tools;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.VSA.Display.Views
{
    /// <summary>
    /// Tells the docking host where, how large and under which menu label a table docks.
    /// </summary>
    public interface ITableDockControl
    {
        /// <summary>
        /// Get the dock style the table should use when it's docked.
        /// </summary>
        DockingStyle TblDockStyle { get; }

        /// <summary>
        /// Get the dock size the table should use when it's docked.
        /// </summary>
        int TblDockSize { get; }

        /// <summary>
        /// Get the dock label for this table menu item.
        /// </summary>
        string TblDockLabel { get; }

        /// <summary>
        /// Raised when TblDockSize changes, so the host should read the size again after this
        /// fires.
        /// </summary>
        event TblDockSizeChangeHandler OnTblDockSizeChange;
    }

    /// <summary>
    /// Carries no arguments, so handlers must query TblDockSize themselves.
    /// </summary>
    public delegate void TblDockSizeChangeHandler();
}
