/*
 * Builds the Marker Trace soft-key menu out of seven selection keys, each carrying a MarkerTrace
 * value as its button data. All seven are grouped into one selection list, which is bound to one
 * element of the MarkerTraceEnum parameter array. The SelectedMarker parameter picks that element,
 * and an AfterValueChanged handler repoints the list whenever SelectedMarker changes, so the keys
 * follow the trace choice of the marker now selected. Every key returns to the previous menu after
 * a press, and all keys share one help context.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TdCdp
{
    internal class MarkerTracePanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo _evm;
        IOneOfNSelectionSoftKeyInfo _magError;

        IOneOfNSelectionSoftKeyInfo _phaseError;
        IOneOfNSelectionSoftKeyInfo _cdp;
        IOneOfNSelectionSoftKeyInfo _cde;
        IOneOfNSelectionSoftKeyInfo _symbolPower;
        IOneOfNSelectionSoftKeyInfo _polar;

        public MarkerTracePanelInfo(IDataDictionary dict) : base(dict)
        {
            // Each field is still null here, so the call gets nothing from its value beyond the
            // field's declared type.
            _polar = SoftKeyInfoFactory.CreateInstance(_polar);
            _evm = SoftKeyInfoFactory.CreateInstance(_evm);
            _magError = SoftKeyInfoFactory.CreateInstance(_magError);
            _phaseError = SoftKeyInfoFactory.CreateInstance(_phaseError);
            _cdp = SoftKeyInfoFactory.CreateInstance(_cdp);
            _cde = SoftKeyInfoFactory.CreateInstance(_cde);
            _symbolPower = SoftKeyInfoFactory.CreateInstance(_symbolPower);
          
            _polar.LabelText1 = "Polar";
            // The key's Name comes from the key object's ToString(), not from its label text.
            _polar.Name = _polar.ToString();
            _polar.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _polar.ButtonData = (MarkerTrace)21;
            _polar.HelpContext = 26714;

            _evm.LabelText1 = "EVM";
            _evm.Name = _evm.ToString();
            _evm.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _evm.ButtonData = (MarkerTrace)10;
            _evm.HelpContext = 26714;

            _magError.LabelText1 = "Mag Error";
            _magError.Name = _magError.ToString();
            _magError.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _magError.ButtonData = (MarkerTrace)8;
            _magError.HelpContext = 26714;

            _phaseError.LabelText1 = "Phase Error";
            _phaseError.Name = _phaseError.ToString();
            _phaseError.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _phaseError.ButtonData = (MarkerTrace)9;
            _phaseError.HelpContext = 26714;

            // Only the three keys whose label spans two lines set LabelStyle2. The first four keys
            // set LabelText1 alone and keep the default style.
            _cdp.ButtonStyle = ImmediateActionStyle.LabelStyle2;
            _cdp.LabelText1 = "Code Domain";
            _cdp.LabelText2 = "Power";
            _cdp.Name = _cdp.ToString();
            _cdp.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _cdp.ButtonData = (MarkerTrace)18;
            _cdp.HelpContext = 26714;

            _symbolPower.ButtonStyle = ImmediateActionStyle.LabelStyle2;
            _symbolPower.LabelText1 = "Code Domain";
            _symbolPower.LabelText2 = "Symbol Power";
            _symbolPower.Name = _symbolPower.ToString();
            _symbolPower.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _symbolPower.ButtonData = (MarkerTrace)20;
            _symbolPower.HelpContext = 26714;

            _cde.ButtonStyle = ImmediateActionStyle.LabelStyle2;
            _cde.LabelText1 = "Code Domain";
            _cde.LabelText2 = "Error";
            _cde.Name = _cde.ToString();
            _cde.BranchContext = SoftPanelInfo.ReturnToPrevious;
            _cde.ButtonData = (MarkerTrace)19;
            _cde.HelpContext = 26714;

            // The Add order sets the menu order: Code Domain Power, Code Domain Error, Mag Error,
            // Phase Error, EVM, Code Domain Symbol Power, then Polar. The selection list below
            // repeats this same order.
            Add(_cdp);
            Add(_cde);
            Add(_magError);
            Add(_phaseError);
            Add(_evm);
            Add(_symbolPower);
            Add(_polar);

            Title = "Marker Trace";
            Name = Title;

            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _cdp, _cde, _magError, _phaseError, _evm, _symbolPower, _polar });
            Keysight.SA.Data.IIntParameter intParameter = _dataDictionary.SafeGet("SelectedMarker") as Keysight.SA.Data.IIntParameter;
            // SelectedMarker counts from 1 while the array index starts at 0. For example, marker
            // 1 binds element 0 and marker 4 binds element 3.
            list.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTraceEnum")[intParameter.Value - 1];
            // A marker selected later rebinds the list to that marker's element.
            AddEventInfo(intParameter, delegate { list.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameterArray>("MarkerTraceEnum")[intParameter.Value - 1]; }, "AfterValueChanged", true);
            // The list is registered only after its first binding, so it enters the collection
            // already pointing at the current marker's element.
            OneOfNInfoListCollection.Add(list);
            HelpContext = 26714;
        }
    }
}
