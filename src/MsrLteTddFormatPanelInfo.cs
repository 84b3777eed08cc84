/*
 * Builds the LTE TDD format panel from the base panel's select, name and parameter-list keys plus
 * a bandwidth key. The selector SelectLteTddParamSet picks a sub-dictionary from
 * MsrKeyStrings.LteTddParamSet, and that sub-dictionary supplies both the set name and the
 * DemodLTEBW bandwidth parameter. Changes to the selector, the name or the bandwidth, and the
 * panel's ActiveContext event, all lead to OnActiveContext. OnActiveContext rebinds the name and
 * calls UpdateKeys, which rebinds the bandwidth, refreshes the bandwidth key's branch and writes
 * its readback. Pressing the parameter-list key maps the set number to an MsrRadioFormatAndPSet
 * value and shows the parameter view.
 */
using System;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.GraphPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.Msr;

using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Util;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    public class MsrLteTddFormatPanelInfo : MsrFormatPanelInfoBase
    {
        private IOneOfNBranchSoftKeyInfo _bwKey;
        private IEnumParameter _lteBwData;

        public MsrLteTddFormatPanelInfo(IDataDictionary dic) : this(dic, null) { }
        public MsrLteTddFormatPanelInfo(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
        {
            Title = "LTE TDD";

            this.HelpContext = 45100;
            // Must be assigned before BindParamSetName, which indexes this array.
            ParamSetDicNames = MsrKeyStrings.LteTddParamSet;

            // Both Bind calls below index with this selector's value minus one, so it must be
            // fetched first.
            _selectParamSetParam = dic.SafeGet<IIntParameter>("SelectLteTddParamSet");
            BindParamSetName();
            // Binding happens before the keys exist, which works because BindBw touches only the
            // parameter.
            BindBw();

            // Create our SoftKey objects. We use factory methods to create our soft key with the best type for
            //  the keys hardware type.
            _selectKey = SoftKeyInfoFactory.CreateInstance(_selectKey);
            _nameKey = SoftKeyInfoFactory.CreateInstance(_nameKey);
            _formatParameterList = SoftKeyInfoFactory.CreateInstance(_formatParameterList);
            _bwKey = SoftKeyInfoFactory.CreateInstance(_bwKey);

            // Initialize each Key
            InitKey(_selectKey, 45101);
            // Each key gets its own help id, and the panel itself uses 45100.
            InitKey(_nameKey, 45102);
            InitKey(_formatParameterList, 45327);
            InitKey(_bwKey, 45103);

            SetSelectParamSetKey("Select LTE TDD");
            // This runs only the name refresh, so the bandwidth readback stays empty until the
            // first UpdateKeys.
            SetParamSetNameKey();
            SetFormatParamListKey();

            _bwKey.ButtonStyle = OneOfNBranchStyle.OneOfNBranching;
            _bwKey.LabelText1 = "Bandwidth";
            _bwKey.UserEnabled = true;
            // Captures the bandwidth parameter bound at this moment, and UpdateKeys rebuilds the
            // context after each rebind.
            _bwKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrLteBWPanel), _dataDictionary, _lteBwData);

            // Add references to soft keys to this panel
            Add(_selectKey);
            Add(_nameKey);
            Add(_formatParameterList);
            Add(_bwKey);

            //
            // ActiveContext event for dealing with popping
            //
            this.ActiveContext += new EventHandler(OnActiveContext);
            // Selector changes also reach OnActiveContext, so choosing another set rebinds both
            // the name and the bandwidth.
            AddEventInfo(_selectParamSetParam, new EventHandler(OnActiveContext));
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // The base call unhooks the name parameter first, and then the bandwidth handler is
            // removed.
            UnBindBw();
        }

        private void UnBindBw()
        {
            if (_lteBwData != null)
            {
                _lteBwData.AfterValueChanged -= new EventHandler(OnActiveContext);
            }
            _lteBwData = null;
        }
        private void BindBw()
        {
            // Unhooking first keeps repeated UpdateKeys calls from stacking handlers on the same
            // parameter.
            UnBindBw();

            // A selector of 3 reads LteTddParamSet[2]; unlike the base class's name binding, this
            // does not check the selector for null.
            IDataDictionary dic = _dataDictionary.SafeGet<IDataDictionary>(MsrKeyStrings.LteTddParamSet[_selectParamSetParam.Value - 1]);
            _lteBwData = dic.SafeGet<IEnumParameter>("DemodLTEBW");
            if (_lteBwData != null)
                _lteBwData.AfterValueChanged += new EventHandler(OnActiveContext);
        }

        protected override void UpdateKeys()
        {
            base.UpdateKeys();
            // The rebind is needed here because OnActiveContext itself rebinds only the name
            // parameter.
            BindBw();

            _bwKey.BranchContext = new SoftPanelActivationInfo(typeof(MsrLteBWPanel), _dataDictionary, _lteBwData);
            // Each LteBWType maps to a bandwidth and a resource-block count on two readback lines,
            // so LTEBW5MHZ shows "5 MHz" and "(25 RB)".
            switch ((LteBWType)_lteBwData.Value)
            {
                case LteBWType.LTEBW14MHZ:
                    _bwKey.Readback1 = "1.4 MHz";
                    _bwKey.Readback2 = "(6 RB)";
                    break;
                case LteBWType.LTEBW3MHZ:
                    _bwKey.Readback1 = "3 MHz";
                    _bwKey.Readback2 = "(15 RB)";
                    break;
                case LteBWType.LTEBW5MHZ:
                    _bwKey.Readback1 = "5 MHz";
                    _bwKey.Readback2 = "(25 RB)";
                    break;
                case LteBWType.LTEBW10MHZ:
                    _bwKey.Readback1 = "10 MHz";
                    _bwKey.Readback2 = "(50 RB)";
                    break;
                case LteBWType.LTEBW15MHZ:
                    _bwKey.Readback1 = "15 MHz";
                    _bwKey.Readback2 = "(75 RB)";
                    break;
                case LteBWType.LTEBW20MHZ:
                    _bwKey.Readback1 = "20 MHz";
                    _bwKey.Readback2 = "(100 RB)";
                    break;
                default:
                    // An unlisted value only asserts, and the readback text from the previous
                    // update stays as it was.
                    AssertUtil.DebugAssert("Unsupported LteBW:" + _lteBwData.Value);
                    break;
            }

        }

        protected override void FormatParameterList_Click(object sender, EventArgs args)
        {
            IEnumParameter formatAndPsetParam = _dataDictionary.SafeGet<IEnumParameter>("SelectedFOrmatAndPset");
            // Selector values 1 to 3 select LTE TDD sets 1 to 3, and any other value only asserts
            // and leaves the parameter unchanged.
            switch (_selectParamSetParam.Value)
            {
                case 1:
                    formatAndPsetParam.Value = MsrRadioFormatAndPSet.LteTddParamSet1;
                    break;
                case 2:
                    formatAndPsetParam.Value = MsrRadioFormatAndPSet.LteTddParamSet2;
                    break;
                case 3:
                    formatAndPsetParam.Value = MsrRadioFormatAndPSet.LteTddParamSet3;
                    break;
                default:
                    AssertUtil.DebugAssert("Unsupported ParamSet:" + _selectParamSetParam.Value);
                    break;
            }
            IBooleanParameter viewVisibleParam = _dataDictionary.SafeGet<IBooleanParameter>("ParameterViewVisible");
            // The parameter view is shown even when the selector value was not recognised.
            viewVisibleParam.Value = true;
        }
    }
}
