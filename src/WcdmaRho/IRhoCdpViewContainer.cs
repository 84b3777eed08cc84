using System.Windows.Forms;

namespace Agilent.SA.Measurements.WcdmaRho
{
    /// <summary>
    /// delegate to display the data for rho tab
    /// </summary>
    public delegate void WcdmaRhoErrorGraphUpdate(double[] rawTrace, double[] rmsTrace);

    /// <summary>
    /// Interface to reference an active channel data grid
    /// </summary>
    public interface IActiveChannelResultControl : Agilent.SA.Application.Controls.IResultControl
    {
        #region Public Properties

        /// <summary>
        /// gets the reference to its data grid
        /// </summary>
        ActiveChannelDataGrid ActiveChDataGrid
        {
            // Read-only; the control owns its data grid.
            get;
        }

        #endregion
    }

    /// <summary>
    /// Container interface to reference the container of active channel data grid
    /// </summary>
    public interface IRhoCdpView : Agilent.SA.Application.Controls.IResultsView, IGraphContainer
    {
        #region Public Properties

        /// <summary>
        /// The property is named like an interface and returns the active channel result control of
        /// this view.
        /// </summary>
        IActiveChannelResultControl IActiveChResultControl
        {
            // Read-only; the view supplies the control instance.
            get;
        }

        #endregion
    }
}
