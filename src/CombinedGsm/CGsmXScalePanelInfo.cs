using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.CombinedGsm
{
  /// <summary>
  /// The X Scale settings panel for cGSM measurements
  /// </summary>
  public class CGsmXScalePanelInfo : XScalePanelInfo
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CGsmXScalePanelInfo"/> class.
    /// </summary>
    /// <param name="dic">IDataDictionary</param>
    /// <param name="constructorArgs"></param>
    public CGsmXScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
      : base(dic, constructorArgs)
    {
    }

    /// <summary>
    /// The first constructor argument must be a CGsmViewContainer. The specific help numbers are
    /// set after DoHKEYSpan so they are the values that stay in place.
    /// </summary>
    protected override void Initialize()
    {
      // Add help encoding 
      ((CGsmViewContainer)(((System.Object[])ConstructorArgs)[0])).DoHKEYSpan(this);
      HelpContext = 0;
      RefValue.HelpContext = 14500;
      ScalePerDiv.HelpContext = 14502;
      RefPosition.HelpContext = 14504;
      AutoScaling.HelpContext = 14505;
    }
  }
}
