/*
 * Lays out the result windows of the digital demodulation measurement and sends the Meas Setup,
 * View/Display and Trace keys to this measurement's soft panels. The constructor attaches one
 * handler to two events of the preset-view enum parameter, and Dispose detaches both. That handler
 * reads the enum value and passes it to PresetView, which is also what the default-view preset
 * calls. PresetView chooses FSK or IQ trace names from the modulation format before it assigns the
 * windows.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.App;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.VSA;
using System.Windows.Forms.VisualStyles;

namespace Agilent.SA.Measurements.DemodDig
{
  [DesignerCategory("")]
  public class DemodDigMeasViewContainer : Agilent.SA.Measurements.VSA.Display.VsaMeasViewContainer
  {
    private System.ComponentModel.Container components = null;

    #region Construction/Destruction
    public DemodDigMeasViewContainer(IMeasurement theMeas, IApplicationView parentView)
      : base(theMeas, parentView)
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // Hook the preset view
      IEnumParameter presetView = base.DataDictionary[NameStringDemod.PresetView] as IEnumParameter;
      // Both events call the same handler, so either one re-applies the preset layout.
      presetView.DataTouched += new EventHandler(OnViewPresetChanged);
      presetView.AfterValueChanged += new EventHandler(OnViewPresetChanged);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The handlers are detached only when disposing is true; a call with false skips both
      // component disposal and the unhooking.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }

        IEnumParameter presetView = base.DataDictionary[NameStringDemod.PresetView] as IEnumParameter;
        // Delegates compare equal by target and method, so a new EventHandler for the same method
        // removes the one added in the constructor.
        presetView.DataTouched -= new EventHandler(OnViewPresetChanged);
        presetView.AfterValueChanged -= new EventHandler(OnViewPresetChanged);
      }

      base.Dispose(disposing);
    }
    #endregion
    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // DemodDigMeasViewContainer
      // 
      this.Name = "DemodDigMeasViewContainer";
      this.Size = new System.Drawing.Size(856, 528);
      this.ResumeLayout(false);

    }
    #endregion
    #region ProcessKeyPress
    protected override void ProcessMeasSetupKey()
    {
      // The container passes itself as the only constructor argument, and the setup panel forwards
      // it to its Demod submenu.
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanel),
                                                       new Object[] { this }));
    }

    protected override void ProcessViewDisplayKey()
    {
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(ViewDisplayPanel),
                                                       new Object[] { this} ));
    }

    protected override void ProcessTraceKey()
    {
      // Unlike the other two keys, the trace panel is given no arguments.
      PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanel)));
    }
    #endregion ProcessKeyPress
    #region Presets

    protected override void PresetDefaultView()
    {
      PresetView(DemodViewPresets.Standard);
    }

    private void OnViewPresetChanged(object sender, EventArgs e)
    {
      IEnumParameter presetView = sender as IEnumParameter;
      DemodViewPresets which = (DemodViewPresets)presetView.Value;
      PresetView(which);
    }

    /// <summary>
    /// Only Standard produces a layout; any other value reaches the default branch and leaves the
    /// windows unchanged.
    /// </summary>
    private void PresetView(DemodViewPresets which)
    {
      string meas;
      string error;
      // For example, format FSK4 gives "FSK Meas Time1" and "FSK Error Time1"; any non-FSK format
      // gives the IQ time trace and "Error Vector Time1".
      if (IsFskMod)
      {
        meas = "FSK Meas Time1";
        error = "FSK Error Time1";
      }
      else
      {
        meas = "IQ Meas Time1";
        error = "Error Vector Time1";
      }

      switch (which)
      {
        case DemodViewPresets.Standard:
          // The windows get, in order, the measured time trace, "Spectrum1", the error trace and
          // "Syms/Errs1", while the y-coordinate array has three entries.
          SetResults(new string[] { meas, "Spectrum1", error, "Syms/Errs1" },
                     new YCoordinateType[] { YCoordinateType.Y4, YCoordinateType.Spectrum, YCoordinateType.Y3 });
          break;

        default:
          break;
      }
    }

    private bool IsFskMod
    {
      get
      {
        // The demod type is read from the data dictionary on every access, so the result follows
        // the current setting rather than a cached one.
        IEnumParameter enumType = _dataDictionary[NameStringDemod.Type] as IEnumParameter;
        Format format = (Format)enumType.Value;

        switch(format)
        {
          // Only these four FSK formats return true.
          case Format.FSK2:
          case Format.FSK4:
          case Format.FSK8:
          case Format.FSK16:
            return true;
          default: 
            return false;
        }
      }
    }
    #endregion
  }
}
