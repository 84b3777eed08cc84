using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Interfaces;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.TdCdp {
    /// <summary>
    /// CDP top level view container / control.
    /// </summary>
    public interface ICdpViewContainer : IMeasurementViewContainer, IContainerControl, ISummaryViewToggle, System.ComponentModel.ISynchronizeInvoke
    {
        /// <summary>
        /// Fires when X Delta of a selected Sub View is changed
        /// </summary>
        event System.EventHandler XDeltaChanged;

        /// <summary>
        /// Accessor to CdpView
        /// </summary>
        CDPView CdpView
        {
            // Read-only here; the container decides which CDPView instance it exposes.
            get;
        }
        /// <summary>
        /// Accessor to CdeView
        /// </summary>
        CDEView CdeView
        {
            // Read-only accessor to the code-domain error view held by the container.
            get;
        }
        /// <summary>
        /// Accessor to CdQuadView
        /// </summary>
        CdQuadView CdQuadView
        {
            // Read-only accessor to the quad view held by the container.
            get;
        }
        /// <summary>
        /// Accessor to DemodBitsView
        /// </summary>
        DemodBitsView DemodBitsView
        {
            // Read-only accessor to the demodulated bits view; callers cannot replace it through
            // this interface.
            get;
        }

    }
}
