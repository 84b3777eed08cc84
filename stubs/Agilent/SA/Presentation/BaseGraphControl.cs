// Stand-in for the host's base of a result control that holds one graph: the steps a screen calls on it (set the graph up, draw new results, take and give back the trace buffers), each done by the derived control.
using Agilent.SA.Application.Controls;

namespace Agilent.SA.Presentation {
    [System.ComponentModel.DesignerCategory("")]
    public class BaseGraphControl : ResultControl {
        /// <summary>The derived control's copy of its trace, emptied when its resources are given back.</summary>
        protected Agilent.Common.MemoryManager.SpannedArray<float> m_arrayCopy;

        public virtual void InitializeGraph() {
        }

        public virtual void UpdateResults() {
        }

        public virtual void PrepareResources() {
        }

        public virtual void ReleaseResources() {
        }
    }
}
