/*
 * Builds a soft-key panel with two toggle-style keys that run an include-all or exclude-all action
 * on the parameter set of the selected component carrier, then return to the previous panel. The
 * constructor reads a link type, three help-context ids and two action keys from args, and
 * resolves the carrier's dictionary. A value-changed handler resolves that dictionary again
 * whenever the selected carrier changes. When the panel becomes active, it backs out unless the
 * demod link type matches the one it was built for.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.Lte;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    internal class CompositeIncludePanel : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo _includeAll;
        private IImmediateActionSoftKeyInfo _excludeAll;
        protected IEnumParameter _SelectedCC;
        protected IDataDictionary _dataDictionaryCC;
        private readonly LteLinkType _linkType;
        private string[] _keys;

        public CompositeIncludePanel(IDataDictionary data,
                      object[] args)
            : base(data, args)
        {
            _SelectedCC = _dataDictionary.SafeGet<IEnumParameter>("LteAdvEvmSelectedComponentCarrier");
            // The actions target the selected carrier; the dictionary is looked up again when the
            // panel is shown and whenever the selection changes.
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);

            // args[0] is cast directly, so a missing or non-LteLinkType first argument throws
            // before the help-context checks run.
            _linkType = (LteLinkType)args[0];
            
            int[] buttonsHelpContext = args[1] as int[];
            // Three ids are used in order: the include-all key, the exclude-all key, then the
            // panel itself.
            if (buttonsHelpContext == null || buttonsHelpContext.Length < 3)
            {
                throw new ArgumentException();
            }

            _keys = args[2] as string[];
            // Index 0 names the include-all action and index 1 the exclude-all action, both looked
            // up in the carrier dictionary.
            if (_keys == null || _keys.Length < 2)
            {
                throw new ArgumentException();
            }

            _includeAll = SoftKeyInfoFactory.CreateInstance(_includeAll);
            _includeAll.ButtonStyle = ImmediateActionStyle.Toggle;
            _includeAll.Click = OnIncludeAllClick;
            _includeAll.HelpContext = buttonsHelpContext[0];
            _includeAll.LabelText1 = LteResources.IncludeAll;
            Add(_includeAll);

            _excludeAll = SoftKeyInfoFactory.CreateInstance(_excludeAll);
            _excludeAll.ButtonStyle = ImmediateActionStyle.Toggle;
            _excludeAll.Click = OnExcludeAllClick;
            _excludeAll.HelpContext = buttonsHelpContext[1];
            _excludeAll.LabelText1 = LteResources.ExcludeAll;
            Add(_excludeAll);

            this.ActiveContext = OnActiveContext;
            this.HelpContext = buttonsHelpContext[2];
            this.Title = LteResources.CompositeInclude;
            AddEventInfo(_SelectedCC, SelectedCC_ValueChanged, "AfterValueChanged", true);
        }

        private void SelectedCC_ValueChanged(object sender, EventArgs e)
        {
            _dataDictionaryCC = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[(int)_SelectedCC.Value]);
        }

        private void OnActiveContext(object sender, System.EventArgs e)
        {
            // On a mismatch with the constructor's link type the panel goes back instead of
            // staying open.
            if ((LteLinkType)(_dataDictionary.SafeGet<IEnumParameter>("DemodLTELinkType").Value) != _linkType)
            {
                this.Previous();
            }
        }

        private void OnIncludeAllClick(object sender, EventArgs e)
        {
            DoAction(_keys[0]);
        }

        private void OnExcludeAllClick(object sender, EventArgs e)
        {
            DoAction(_keys[1]);
        }

        private void DoAction(string key)
        {
            // The key is resolved in whichever carrier dictionary was last selected, so the action
            // affects only that carrier.
            var immediateAction = _dataDictionaryCC.SafeGet<ImmediateAction>(key);
            // The callback is invoked with no arguments, then the panel is left.
            immediateAction.CallbackDelegate.DynamicInvoke(null);
            this.Previous();
        }
    }
}
