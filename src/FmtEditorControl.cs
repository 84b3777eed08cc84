/*
 * Hosts a WPF parameter editor inside a Windows Forms result control through an ElementHost that
 * fills it. One view model, built over the measurement view and given the data dictionary, is
 * shared with the hosted control; activation connects its events and deactivation disconnects
 * them.
 */
using System.Windows.Forms.Integration;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class FmtEditorControl : ResultControl
    {
        IDataDictionary m_data;
        FmtParameterControl m_fmtUserControl;
        ElementHost host;
        FmtViewModel m_fmtViewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="view"></param>
        public FmtEditorControl(IDataDictionary data, MeasurementViewContainer view)
        {
            m_data = data;
            // The view model gets its data before the hosted control that takes it is built.
            m_fmtViewModel = new FmtViewModel(view);
            m_fmtViewModel.FmtVmData = m_data;
            Size = new System.Drawing.Size(580, 210);

            m_fmtUserControl = new FmtParameterControl(m_fmtViewModel);

            host = new ElementHost();
            host.Dock = System.Windows.Forms.DockStyle.Fill;
            host.Child = m_fmtUserControl;
            Controls.Add(host);

        }

        /// <summary>
        /// Activate 
        /// </summary>
        protected override void Activate()
        {
            base.Activate();
            // Connected after base activation and disconnected before base deactivation, so the
            // events run only while the control is active.
            m_fmtViewModel.ConnectEvents();
        }

        /// <summary>
        /// Deactivate 
        /// </summary>
        protected override void InActivate()
        {
            m_fmtViewModel.DisconnectEvents();
            base.InActivate();
        }

    }
}
