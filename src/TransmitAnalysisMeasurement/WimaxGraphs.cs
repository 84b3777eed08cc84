/*
 * Two base classes for graph display: BaseGraph is a spectral graph whose title text display is
 * made visible on construction and exposed read-only, and BaseGraphControl is a result control
 * with empty virtual update and initialize hooks plus prepare and release hooks that empty a
 * protected float buffer.
 */
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph;
using Agilent.SA.Graph.Drawing;
using Agilent.SA.Application.Controls;
using System.ComponentModel;
using Agilent.SA.Spectrum;
using Agilent.TMFramework.MeasInterface.Interfaces;
using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasurementFramework;
using Agilent.SA.Measurements.WIMAX.ObjectModel;
using Agilent.SA.Physics;
using Agilent.SA.UI.VSA.Common;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    #region Vector Modulation Tabset Graphs
    [DesignerCategory("")]
    public class BaseGraph : SpectralGraph
    {
        public SimpleTextDisplay TitleDisplay
        {
            get
            {
                return m_title;
            }
        }

        public BaseGraph()
        {
            m_title.Visible = true;
        }
    }

    #endregion

    #region Control codes
    [DesignerCategory("")]
    public class BaseGraphControl : ResultControl
    {
        protected Agilent.Common.MemoryManager.SpannedArray<float> m_arrayCopy;

        public virtual void UpdateResults()
        {
        }

        public virtual void InitializeGraph()
        {
        }

        /// <summary>
        /// Preparing and releasing do the same thing: the copy buffer is resized to zero, so each
        /// use starts from an empty buffer.
        /// </summary>
        public virtual void PrepareResources()
        {
            m_arrayCopy.Resize(0);
        }

        public virtual void ReleaseResources()
        {
            m_arrayCopy.Resize(0);
        }

    }
    #endregion
}
