/*
 * Base result control for the graph views: update and graph-setup hooks do nothing unless
 * overridden, and both prepare and release shrink the shared float copy buffer to zero length.
 */
using System;
using System.ComponentModel;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.Vsa.UI.Controls;
using Agilent.Common.MemoryManager;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
  [DesignerCategory("")]
  public class BaseGraphControl : ResultControl
  {
    protected SpannedArray<Single> m_arrayCopy;

    public virtual void UpdateResults() { }

    public virtual void InitializeGraph() { }

    public virtual void PrepareResources()
    {
      this.m_arrayCopy.Resize(0);
    }

    public virtual void ReleaseResources()
    {
      this.m_arrayCopy.Resize(0);
    }

  }
}
