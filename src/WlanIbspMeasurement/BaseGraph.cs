using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Agilent.SA.Graph;
using Agilent.SA.Spectrum;
using Agilent.SA.Spectrum.DrawEngine;
using Agilent.SA.Utils;
using DrawTraceEventArgs = Agilent.SA.Graph.DrawEngine.DrawTraceEventArgs;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
  /// <summary>
  /// Spectral graph that draws two sets of bars under the trace and a dirty marker above it, and
  /// recolours both bar sets when the theme changes.
  /// </summary>
  [DesignerCategory("")]
  public class BaseGraph : SpectralGraph
  {
    private System.ComponentModel.IContainer components = null;
    private IbspBarCollection m_bars;
    private IbspBarCollection m_channelPowerBars;

    public BaseGraph()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

      m_bars = new IbspBarCollection();
      m_channelPowerBars = new IbspBarCollection();

      DirtyMarker.Visible = true;
      DirtyMarker.TextColor = Color.Yellow;

      Themes.ThemeChanged += Themes_ThemeChanged;

      // Initialize graph colors
      m_bars.ChangeColorTheme(Themes);
      m_channelPowerBars.ChangeColorTheme(Themes);
    }

    protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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

    public IbspBarCollection Bars
    {
      get { return m_bars; }
    }

     public IbspBarCollection ChannelPowerBars
    {
      get { return m_channelPowerBars; }
    }

    protected override void OnDrawBeforeData(DrawTraceEventArgs e)
    {
      base.OnDrawBeforeData(e);

      // A bar collection of exactly 1000 entries is not drawn, as the inline note describes.
      if (m_bars != null && m_bars.Count != 1000)  // if DY1108_OBW_GUI patch is loaded - hide bars 
      {
        m_bars.DrawAllBars(e.Graphics, Coordinate);
      }

      if (m_channelPowerBars != null)
      {
        m_channelPowerBars.DrawAllBars(e.Graphics, Coordinate);
      }
    }

    protected override void OnDrawAfterData(DrawTraceEventArgs e)
    {
      base.OnDrawAfterData(e);


      if (DirtyMarker.Visible)
      {
        if (DirtyMarkerFont == null)
        {
          DirtyMarkerFont = PenBrushFontFactory.GetFont("Arial", 30.0f);
        }

        //although data name in only this much wide, the spaces on teh sides
        //actually make sense (sortof) cause there are spaces on the sides of
        //the frequency name too (preview).
        //just needed a quick way to offset it from the right.
        DirtyMarker.X = (int) (Width * .95);
        DirtyMarker.Y = Graticule.Yorig + 10;
        DirtyMarker.DrawString(e.Graphics, DirtyMarkerFont, true);
      }
    }

    private void Themes_ThemeChanged(object sender, System.EventArgs e)
    {
      // Theme events can arrive on another thread, so the recolouring is marshalled to the
      // control's UI thread.
      ControlsHelper.SafeBeginInvoke(this, new MethodInvoker(() =>
      {
        m_bars.ChangeColorTheme(Themes);
        m_channelPowerBars.ChangeColorTheme(Themes);
      }));
    }
  }
}
