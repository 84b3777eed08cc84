/*
 * Declares one event through which an implementing CDP result view tells subscribers about trace
 * updates.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Controls.Docking;
using Agilent.SA.Measurements;
using Agilent.Vsa.QC;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Measurements.Interfaces;

namespace Agilent.SA.Measurements.TdCdp {
    /// <summary>
    /// CDP Passive Display Container.
    /// </summary>
    public interface ITdscdmaCdpResultUpdateView {
        /// <summary>
        /// Plain EventHandler signature, so the event carries no trace data.
        /// </summary>
        event EventHandler TraceUpdateEvent;
    }
}
