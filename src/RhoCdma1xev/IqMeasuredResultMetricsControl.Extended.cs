/*
 * Keeps the metrics display in step with the results. One queued handler copies the mean power and
 * a wrapped time slot into the display and refreshes it. The other mirrors the dirty marker flag
 * onto the display's marker visibility.
 */
using System;
using Agilent.Common.MemoryManager;

using Agilent.SA.Application.Controls;
using Agilent.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.RhoCdma1xev
{
    partial class IqMeasuredResultMetricsControl
    {

        /// <summary>
        /// Method to update the Graph
        /// </summary>
        public void OnResultsUpdated(object sender, EventArgs e)
        {
            // The parameterless OnResultsUpdated sets the values first, then the display refresh
            // draws them. Both steps run inside the queued call.
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                this.OnResultsUpdated();
                m_metricsResultsDisplay.Refresh();
            });
        }

        /// <summary>
        /// Dirty Marker Event Handler
        /// </summary>
        void OnDirtyMarkerFlag_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(this, delegate
            {
                m_metricsResultsDisplay.DirtyMarker.Visible = m_dirtyMarkerFlag.Value;
                // Invalidate(false) repaints the display without invalidating its child controls.
                m_metricsResultsDisplay.Invalidate(false);
            });
        }

        /// <summary>
        /// Reduces p modulo m by repeated subtraction. For example, p = 21 with m = 16 gives 5. Any
        /// negative p returns Int32.MinValue.
        /// </summary>
        private int Module(int p, int m)
        {
            if(p < 0) return Int32.MinValue;
            while (p >= m) p -= m;
            return p;
        } 


        void OnResultsUpdated()
        {
            // The shown slot is the first slot number plus the measurement offset, wrapped into
            // 0..15. For example, 14 + 5 = 19 shows slot 3.
            int slot =  Module(m_TimeSlot.Value + m_MeasOffset.Value + 0, 16);
            m_metricsResultsDisplay.TimeSlot = slot;
            m_metricsResultsDisplay.MeanPower = m_ScalarResults.Value;
        }
    }
}
