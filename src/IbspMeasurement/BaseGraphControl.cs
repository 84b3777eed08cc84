/*
 * Defines a result-control base whose empty virtual hooks derived graph controls override to set
 * up the graph and refresh results, while both resource hooks empty a shared float buffer.
 */
namespace Agilent.SA.Measurements.IbspMeasurement
{
    using System.ComponentModel;

    using Agilent.Common.Visualization.Core;
    using Agilent.Common.Visualization.GraphControl;
    using Agilent.Common.Visualization.GraphObjects;
    using Agilent.Common.GraphLibrary;
    using Agilent.CommonUX.GraphControl;
    using Agilent.SAD;
    using Agilent.SA.Application;
    using Agilent.SA.App.Ibsp;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Graph.DrawEngine;

    using Agilent.SA.Types; // IbspMask

    using Agilent.SA.Spectrum; // TraceLayer

    [System.ComponentModel.DesignerCategory("")] // Disable designer
    public class BaseGraphControl : ResultControl
    {
        /// <summary>
        /// Float buffer shared with derived classes; within this class it is only resized to zero.
        /// </summary>
        protected Agilent.Common.MemoryManager.SpannedArray<float> m_arrayCopy;

        public virtual void UpdateResults()
        {
        }

        public virtual void InitializeGraph()
        {
        }

        public virtual void PrepareResources()
        {
            // Preparing and releasing both leave the buffer at length zero, so work after either
            // call starts from an empty copy.
            m_arrayCopy.Resize(0);
        }
        public virtual void ReleaseResources()
        {
            m_arrayCopy.Resize(0);
        }
    }
}
