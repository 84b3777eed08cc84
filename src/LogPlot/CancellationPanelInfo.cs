/*
 * Builds the cancellation soft panel from three keys bound to parameters in the data dictionary:
 * an on/off rotary key for cancellation, a one-of-three menu that picks the reference trace, and a
 * numeric threshold key. The constructor calls AddKeys once. Each key reads and writes its
 * parameter directly, so the panel keeps no state beyond the key objects.
 */
using Agilent.SA.Application ;
using Agilent.SA.Application.ResourceCatalog ;
using Agilent.SA.AppCommon ;
using Keysight.SA.Data ;
using Agilent.SA.InstInterfaces ;
using Agilent.SA.Measurements.LogPlot;

namespace Agilent.SA.Measurements.LogPlot {
  internal class CancellationPanelInfo : SoftPanelInfo{

    private IRotarySoftKeyInfo _cancellation;
    private IOneOfNMenuSoftKeyInfo _selectTraceMenu;
    private IActiveFunctionSoftKeyInfo _threshold;


    public CancellationPanelInfo(IDataDictionary data):base(data){
      AddKeys();
    }

    private void AddKeys(){
      Name = "_cancellation";
      Title = SoftpanelResources.CancellationTitle;
      HelpContext = 19080;

      _cancellation = AddRotaryKey(RotaryStyle.Normal, SoftpanelResources.Cancellation);
      _cancellation.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
      // The rotary key shows and toggles the boolean parameter it is bound to here.
      _cancellation.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.Cancellation);
      _cancellation.UserEnabled = true;
      _cancellation.HelpContext = 19007;
      // This handler runs when the key is pressed while disabled. It rechecks Enabled and then
      // posts an advisory message through the instrument's message service.
      _cancellation.DisabledClick = (sender, e) => {
        if (!_cancellation.Enabled)
        {
          IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
          messageService.PostAdvisoryMsg("Ref Trace has different NFE selection");
        }
      };

      _selectTraceMenu = SoftKeyInfoFactory.CreateInstance(_selectTraceMenu);
      _selectTraceMenu.Name = "_selecttrace";
      _selectTraceMenu.HelpContext = 19008;
      _selectTraceMenu.MenuTitle = SoftpanelResources.SelectTraceTitle;
      _selectTraceMenu.ButtonStyle = OneOfNBranchStyle.Normal;
      _selectTraceMenu.SetMultilineLabels(SoftpanelResources.RefTrace);
      // The integers 1 to 3 are the values written to the reference trace parameter. Each label is
      // built from the trace format string with the same number.
      _selectTraceMenu.Add(1, string.Format(SoftpanelResources.TraceFormat, 1), 19008);
      _selectTraceMenu.Add(2, string.Format(SoftpanelResources.TraceFormat, 2), 19008);
      _selectTraceMenu.Add(3, string.Format(SoftpanelResources.TraceFormat, 3), 19008);
      _selectTraceMenu.ApplyProperties();
      _selectTraceMenu.Param = _dataDictionary.SafeGet<IIntParameter>(NameStrings.RefTrace);
      Add(_selectTraceMenu);

      _threshold = AddActiveFunctionKey(ActiveFunctionStyle.Normal, SoftpanelResources.Threshold);
      _threshold.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(
        NameStrings.Threshold);
      _threshold.HelpContext = 19009;
    }
  }
}
