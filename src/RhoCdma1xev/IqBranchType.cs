using System.Runtime.InteropServices;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    /// <summary>
    /// Enumeration used to set iq branch mode.
    /// Used in only Meas
    /// </summary>
    public enum IqBranchType
    {
        /// <summary>
        /// The order matters: I_PHASE, Q_PHASE and IQ_COMBINED take the implicit values 0, 1 and 2.
        /// </summary>
        I_PHASE,			// In-phase mode.
        Q_PHASE,			// Quadrature mode.
        IQ_COMBINED,				// Combined mode.
    }
}
