using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.FrameworkCommon.AppControl;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.MeasCommon;
using Agilent.SA.Vsa.Presentation;
using Keysight.SA.Application;
using Keysight.SA.Data;
using Keysight.SA.DataList;
using Keysight.SA.Graphics;
using Agilent.SA.Measurements.Sem;
using Keysight.SA.Vsa.RegionLib;

namespace Agilent.SA.Measurements.Sem
{
    /// <summary>
    /// Provides the measurement view container for CMMB SEM measurements.
    /// </summary>
    public class CMMBSemViewContainer : SemMeasurementViewContainer
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="theMeas">The measurement</param>
        /// <param name="parentView">Parent view containing this container</param>
        /// <param name="measMode">Meas mode</param>
        public CMMBSemViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode) : 
            base(theMeas, parentView, measMode)
        {
            // Default to the DVB frequency panel
            DefaultPanel = typeof(DVBFreqPanelInfo);
        }

        /// <summary>
        /// Dispose method 
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create CMMB SEM measurement bar.
        /// </summary>
        protected override void CreateMeasurementBar()
        {
            // The string "CMMB" and the boolean flags select which base measurement bar cells are
            // shown. They follow the order of the constructor's parameters.
            m_measBar = new CMMBSemMeasBar(m_SemMeas, "CMMB",
                                                true,
                                                false,
                                                true, false, true,true);

            Controls.Add(m_measBar);
            
            // Set after the bar is added to Controls, before it is published as MeasurementBar.
            m_measBar.UseCellAB = true;
            
            MeasurementBar = m_measBar;
        }


        #region View Container methods

        /// <summary>
        /// Overridden to connect to property changed events.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

        }

        /// <summary>
        /// Disconnects events.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        /// <summary>
        /// Binds required data members to the measurement object
        /// </summary>
        protected override void BindDataObjects()
        {
            // do the framework version first
            base.BindDataObjects();
        }

        /// <summary>
        /// Add the displays to the graph.
        /// </summary>
        protected override void AddDisplays()
        {
            base.AddDisplays();
        }

        #endregion

        #region Base Class Protected methods

        /// <summary>
        /// Method to process the 'Freq' key.
        /// </summary>
        protected override void ProcessFrequencyKey()
        {
            // Show the DVB frequency panel.
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        #endregion Base Class Protected methods

        /// <summary>
        /// Update the traces being shown
        /// </summary>
        protected override void DrawResults()
        {            
            base.DrawResults();
        }

        /// <summary>
        /// The amplitude correction trace is not updated for this measurement.
        /// </summary>
        protected override void UpdateAmpcorTrace()
        {

        }

        /// <summary>
        /// Override this method to provide instrument-specific help map IDs to the top-level
        /// and region regions of the container.
        /// </summary>
        protected override void AssignHelpMapIds()
        {
            base.AssignHelpMapIds();
        }
    }
}
