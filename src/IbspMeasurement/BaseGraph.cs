using System;
using System.Drawing;
using System.Windows.Forms;

using Agilent.SA.Spectrum;
using Agilent.SA.Graph;
using Agilent.SA.Utils;
using Agilent.Common.OSAL;

namespace Agilent.SA.Measurements.IbspMeasurement
{
    /// <summary>
    /// An empty designer category keeps this class out of the Windows Forms designer.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")] // Disable designer
    public class BaseGraph : SpectralGraph
    {
        private System.ComponentModel.IContainer components;
        IbspBarCollection m_bars;
        IbspBarCollection m_channelPowerBars;


        public BaseGraph()
        {
            InitializeComponent();

            m_bars = new IbspBarCollection();
            m_channelPowerBars = new IbspBarCollection();

            // documentation says "DirtyMark is a SA UI method that needs to be called only by the main post-processing machine (advanced topic, may not be necessary to use in most cases).
            // The other post-processing machines are not allowed to call DirtyMarkCtrl".
            DirtyMarker.Visible = true; // Dirty marker will be invisible except after a BSP transaction that called earlier IAppliResult.MarkDirty() function.
            DirtyMarker.TextColor = Color.Yellow;

            // Both collections take the current theme now, and the handler keeps them in step with
            // later changes.
            Themes.ThemeChanged += Themes_ThemeChanged;
            m_bars.ChangeColorTheme(Themes);
            m_channelPowerBars.ChangeColorTheme(Themes);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        public IbspBarCollection Bars
        {
            get { return m_bars; }
        }

        public IbspBarCollection ChannelPowerBars
        {
            get { return m_channelPowerBars; }
        }

        /// <summary>
        /// Bars are drawn before the trace data, so the spectrum is painted on top of them;
        /// channel-power bars are drawn after the measured bars.
        /// </summary>
        protected override void OnDrawBeforeData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
            base.OnDrawBeforeData(e);

            // The measured bars are skipped when the collection holds more than 1000 entries;
            // any count up to 1000, including zero, is drawn.
            if ((m_bars != null) && (m_bars.Count <= 1000))// 1000 was added because drawing more than 1000 bar here was causing out of bounds exeption in DrawLineAA  
            {
                m_bars.DrawAllBars(e.Graphics, Coordinate);
            }

            if (m_channelPowerBars != null)
            {
                m_channelPowerBars.DrawAllBars(e.Graphics, Coordinate);
            }

        }

        protected override void OnDrawAfterData(Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs e)
        {
            base.OnDrawAfterData(e);

            // Draw an indicator that we're awaiting new results. 
            if (DirtyMarker.Visible)
            {
                // DirtyMarkerFont may be null for minutes after startup, before the first time we call MarkDirty(). 
                if (DirtyMarkerFont == null)
                {
                    // The font is created once on first draw and reused on later draws.
                    DirtyMarkerFont = Agilent.SA.Graph.PenBrushFontFactory.GetFont("Arial", 30);
                }

                // The marker sits at 95% of the control width, so a 400-pixel-wide graph places it
                // at x = 380, and 10 pixels below the graticule origin.
                DirtyMarker.X = (int)(Width * .95);
                DirtyMarker.Y = Graticule.Yorig + 10;

                DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
            }
        }

        private void Themes_ThemeChanged(object sender, EventArgs e)
        {
            // Theme changes may be raised off the UI thread, so the recolouring is marshalled onto
            // this control's thread before touching the bar collections.
            ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
            {
                m_bars.ChangeColorTheme(Themes);
                m_channelPowerBars.ChangeColorTheme(Themes);
            }));
        }
    }
}
