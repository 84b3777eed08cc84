/*
 * Builds the X scale panel from two numeric keys, start offset and stop offset, each bound to its
 * parameter from the dictionary.
 */
using Agilent.SA.Application ;
using Agilent.SA.Application.ResourceCatalog ;
using Agilent.SA.AppCommon ;
using Agilent.SA.InstInterfaces ;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot {
  internal class SpanPanelInfo : SoftPanelInfo {

    private IActiveFunctionSoftKeyInfo _startOffsetBtn;
    private IActiveFunctionSoftKeyInfo _stopOffsetBtn;

    public SpanPanelInfo(IDataDictionary data):base(data){
      // AddKeys must run first, because it creates the two key objects that the rest of the
      // constructor configures.
      AddKeys();
      HelpContext = 19068;

      _startOffsetBtn.HelpContext = 19023;
      _startOffsetBtn.SelectedDataParameter = data.SafeGet<IParameter>(NameStrings.StartOffset);

      _stopOffsetBtn.HelpContext = 19024;
      _stopOffsetBtn.SelectedDataParameter = data.SafeGet<IParameter>(NameStrings.StopOffset);
    }

    private void AddKeys(){
      _startOffsetBtn = AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.StartOffset);
      _stopOffsetBtn = AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.StopOffset);
      Title = SoftpanelResources.XScaleTitle;
    }

  }
}
