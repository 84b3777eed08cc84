/*
 * Adapts the shared amplitude Y scale panel for cGSM. Its key creation step builds the reference
 * value, scale per division, reference position and auto scaling keys. The constructor sets help
 * contexts on the keys the base exposes, and Initialize hands the panel to the view container
 * passed as the first constructor argument.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedGsm
{
  /// <summary>
  /// The Y Scale settings panel for cGSM measurements
  /// </summary>
  public class CGsmAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
  {
    public CGsmAmplitudeYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
      : base(dic, constructorArgs)
    {
      HelpContext = 3001;

      Attenuation.HelpContext = 14508;
      RefValue.HelpContext = 14506;
      ScalePerDiv.HelpContext = 14509;
      RefPosition.HelpContext = 14511;
      AutoScaling.HelpContext = 14513;
    }

    protected override void CreateYScaleSoftkeyInfo()
    {
      CreateAndInitRefValue();
      CreateAndInitDivValue();
      CreateAndInitRefPos();
      CreateAndInitAutoScaling();
    }

    /// <summary>
    /// Throws InvalidCastException unless the first constructor argument is a CGsmViewContainer.
    /// </summary>
    protected override void Initialize()
    {
      // Add help encoding 
      ((CGsmViewContainer)(((System.Object[])ConstructorArgs)[0])).DoHKEYAmplitude(this);
    }
  }
}
