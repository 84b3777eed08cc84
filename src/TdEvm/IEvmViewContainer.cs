/*
 * Combines the measurement view container, container control, summary view toggle and
 * ISynchronizeInvoke contracts, so callers can marshal work onto the container's thread and reach
 * its CDP view.
 */
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Controls.Docking;
using Agilent.SA.DataAdapters;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Measurements.Interfaces;
using Agilent.Vsa;
using Agilent.Vsa.QC;
using SignalAnalysisWrapper.TdEvm;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.TdEvm {

/// <summary>
    /// EVM Passive Display Container.
    /// </summary>
    public interface IEvmViewContainer : IMeasurementViewContainer, IContainerControl, ISynchronizeInvoke, ISummaryViewToggle
    {
        /// <summary>
        /// Uses plain EventHandler, so handlers receive no delta value with the event.
        /// </summary>
        event EventHandler XDeltaChanged;

        /// <summary>
        /// Accessor to CdpView
        /// </summary>
        CDPView CdpView
        {
            get;
        }
    }
}
