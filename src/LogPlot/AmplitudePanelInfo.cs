/*
 * Adapts the shared amplitude and attenuation panels for Log Plot. The amplitude panel binds its
 * reference value, scale per division and reference position keys to the Y-axis parameters and
 * assigns help IDs. It also sends the attenuation key to a Log Plot attenuation panel. That
 * panel's Adjust Atten action first runs the base behavior, then has the current Log Plot
 * measurement re-adjust attenuation so the Min indicator is not clipped.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.LogPlot;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.LogPlot
{
    public class LogPlotAmplitudePanelInfo : AmplitudeYScalePanelInfo
  {
    public LogPlotAmplitudePanelInfo(IDataDictionary dic)
      : base(dic)
    {
    }
    protected override void  Initialize()
    {
      // The base class's OnAttenOrRangePanelActivated handler is passed to the attenuation panel
      // as a constructor argument.
      this._attenuation.BranchContext = new SoftPanelActivationInfo(typeof(LogPlotAttenuationPanelInfo), new object[] {
        new System.EventHandler(base.OnAttenOrRangePanelActivated)}); 
      this.HelpContext = 19066;
      this._refValue.HelpContext = 19014;
      this._scalePerDiv.HelpContext = 19016;
      this._refPosition.HelpContext = 19018;
      this._internalPreamp.HelpContext = 19017;
      this._preselAdjust.HelpContext = 3020;
      this._attenuation.HelpContext = 19015;
      this._microwavePathControl.HelpContext = 4027;      
    }

    protected override void  CreateYScaleSoftkeyInfo()
    {
       CreateAndInitRefValue();
       CreateAndInitDivValue();
       CreateAndInitRefPos();       
       // The three keys are bound only after their Create calls above have run.
       RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YRefValue");
       ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YScalePerDiv");
       RefPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition"); 
    }
  }

    class LogPlotAttenuationPanelInfo : AttenuationPanelInfo
    {
        public LogPlotAttenuationPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
        }

        protected override void AdjustAtten_Clicked(object sender, EventArgs e)
        {
            base.AdjustAtten_Clicked(sender, e);
            IApplicationContainer appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            if (appContainer != null)
            {
                // The cast requires the current measurement to be a LogPlotMeasurement; any other
                // type throws InvalidCastException.
                LogPlotMeasurement lplm = (LogPlotMeasurement)((IApplication)appContainer.CurrentApplication).CurrentMeasurement;
                // Make sure we set attenuation and att/ref level such that the Min
                // indicator is not clipped.
                lplm.PreAdjustAttenForMinClip();
            }
        }
    }
} // namespace Agilent.SA.Measurements.LogPlot
