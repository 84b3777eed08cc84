using System;
using System.ComponentModel;
using System.Drawing;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Graph.Annotation;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.RenderEngine;
using Agilent.SA.Spectrum;
using Agilent.SA.Utils;
using Agilent.Common.MemoryManager;
using Xsa.Presentation.DrawEngineBase;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    /// <summary>
    /// Basic Graph class that can used for any x, y data pair. It includes Bar Collection as
    /// part of the graph.
    /// </summary>
    /// 
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class BaseGraph : SpectralGraph
    {
        public BaseGraph()
        {
            InitializeComponent();

            // Initialize bar collection
            m_bars = new IbemBarCollection();
            // Two separate collections draw before the trace data; m_bars is skipped when it holds
            // more than 1000 bars, while channel power bars always draw.
            m_channelPowerBars = new IbemBarCollection();
            // The dirty message is hidden from construction, so OnDrawAfterData draws it only once
            // some other code shows it.
            DirtyMarker.Visible = false;
            DirtyMarker.TextColor = Color.Yellow;

            // Maintain colors of bars across themes.
            Themes.ThemeChanged += new EventHandler(Themes_ThemeChanged);
            m_bars.ChangeColorTheme(Themes);
            m_channelPowerBars.ChangeColorTheme(Themes);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        // private data
        
        private IbemBarCollection m_bars;
        private IbemBarCollection m_channelPowerBars;
        private IContainer components;

        public IbemBarCollection Bars { get { return m_bars; } }
        public IbemBarCollection ChannelPowerBars { get { return m_channelPowerBars; } }

        protected override void OnDrawBeforeData(DrawTraceEventArgs e)
        {
            base.OnDrawBeforeData(e);
            // More than 1000 bars suppresses drawing of the main bar collection.
            if (m_bars != null && m_bars.Count <= 1000)
            {
                m_bars.DrawAllBars(e.Graphics, this.Coordinate);
            }
            if (null != m_channelPowerBars)
            {
                m_channelPowerBars.DrawAllBars(e.Graphics, this.Coordinate);
            }
        }

        // Overrides the base Graph's OnDrawAfterData. Draws the DirtyMarker.
        protected override void OnDrawAfterData(DrawTraceEventArgs e)
        {
            base.OnDrawAfterData(e);
            // When a user changes or setup modifies the Holding Span while the Hopping Frequency
            // is being composed the subsequent measurement might not have all channels in its Result.
            // Display a message on the Result screen indicating that.
            if (DirtyMarker.Visible)
            {
                // Set font size if it's not set.
                if (DirtyMarkerFont == null)
                    DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30);

                // Display the dirty status message on the upper right hand corner of the trace area.
                DirtyMarker.X = (int)(Width * .95);
                DirtyMarker.Y = Graticule.Yorig + 10;
                DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
            }
        }

        void Themes_ThemeChanged(object sender, EventArgs e)
        {
            // Theme events may arrive off the UI thread; marshalling keeps the color changes on
            // the control's thread.
            this.SafeBeginInvoke(() =>
                                     {
                                         m_bars.ChangeColorTheme(Themes);
                                         m_channelPowerBars.ChangeColorTheme(Themes);
                                     });
        }
    }

    /// <summary>
    /// Base control to graph result data.
    /// </summary>
    /// 
    [DesignerCategory("")]
    public class BaseGraphControl : ResultControl
    {
        /// <summary>
        /// Stays null in this class; a derived class must assign it before PrepareResources or
        /// ReleaseResources, which call Resize on it.
        /// </summary>
        protected SpannedArray<float> m_arrayCopy = null;
        public virtual void UpdateResults()
        {
        }

        public virtual void InitializeGraph()
        {
        }

        public virtual void PrepareResources()
        {
            // Shrinks the copy to zero length so no stale samples remain before new results are
            // prepared.
            m_arrayCopy.Resize(0);
        }
        public virtual void ReleaseResources()
        {
            m_arrayCopy.Resize(0);
        }
    }
}
