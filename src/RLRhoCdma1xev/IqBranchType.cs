namespace Agilent.SA.Measurements.RLRhoCdma1xev {

    /// <summary>
    /// Enumeration used to set iq branch mode.
    /// Used in only Meas
    /// </summary>
    public enum IqBranchType {
        /// <summary>I Phase.</summary>
        I_PHASE,
        /// <summary>Q Phase.</summary>
        Q_PHASE,
        /// <summary>IQ Combined.</summary>
        IQ_COMBINED,
    }
}
