/*
 * Defines a base soft-key panel for one radio format's numbered parameter sets, with a select key,
 * a name key and a format-parameter-list key. The integer selector is 1-based and picks a
 * sub-dictionary name from ParamSetDicNames. BindParamSetName takes that sub-dictionary's
 * "ParamSetName" string parameter and hooks its change event to OnActiveContext, which posts a
 * rebind followed by UpdateKeys to ParentControl. Subclasses must set ParamSetDicNames and
 * _selectParamSetParam before binding, and must create the keys before calling the Set helpers,
 * because those helpers dereference the keys directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.GraphPresentation;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;

using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DrawEngine.Util;

namespace Agilent.SA.Measurements
{
    public class MsrFormatPanelInfoBase : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo _selectKey;
        protected IBranchSoftKeyInfo _nameKey;
        protected IImmediateActionSoftKeyInfo _formatParameterList;
        protected IIntParameter _selectParamSetParam;
        protected IStringParameter _nameParam;
        /// <summary>
        /// Indexed by the selector value minus one, so a selector of 2 reads element 1.
        /// </summary>
        protected string[] ParamSetDicNames;
        /// <summary>
        /// Stays null unless the first constructor argument is an IApplicationView, and while it is
        /// null UpdateNameKey returns early.
        /// </summary>
        protected IApplicationView AppView;

        public MsrFormatPanelInfoBase(IDataDictionary dic) : this(dic, null) { }

        public MsrFormatPanelInfoBase(IDataDictionary dic, object[] constructorArgs) : base(dic, constructorArgs)
        {
            if (constructorArgs != null && constructorArgs.Length > 0)
            {
                // The as cast yields null for an argument of any other type, so no exception is
                // thrown here.
                this.AppView = constructorArgs[0] as IApplicationView;
            }
        }

        protected void SetSelectParamSetKey(string label1Text)
        {
            _selectKey.ButtonStyle = ActiveFunctionStyle.OneOfN;
            _selectKey.SelectedDataParameter = _selectParamSetParam;
            _selectKey.LabelText1 = label1Text;
            _selectKey.LabelText2 = "Parameter Set";
        }

        protected void SetParamSetNameKey()
        {
            _nameKey.ButtonStyle = BranchStyle.Branched;
            _nameKey.LabelText1 = "Parameter Set";
            _nameKey.LabelText2 = "Name";
            // Runs the virtual UpdateNameKey, so when AppView is set, _nameParam must already be
            // bound.
            UpdateNameKey();
        }

        protected virtual void UpdateNameKey()
        {
            if (this.AppView == null)
            {
                return;
            }
            // Pressing the name key branches to AlphaEditorPanel, which edits the current set's
            // name parameter in the active measurement view.
            _nameKey.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), AppView.ActiveMeasurementView, _nameParam, _nameKey);
            // Wraps the name in double quotes, so a value of abc displays as "abc".
            _nameKey.IndirectText = "\"" + _nameParam.Value + "\"";
        }

        protected void SetFormatParamListKey()
        {
            _formatParameterList.ButtonStyle = ImmediateActionStyle.PopOutPanel;
            _formatParameterList.LabelText1 = "Format";
            _formatParameterList.LabelText2 = "Parameter List";
            // Each call adds another subscription, so the helper is meant to run once per key.
            _formatParameterList.Click += new EventHandler(FormatParameterList_Click);
        }

        /// <summary>
        /// Does nothing by default, and subclasses override it to act on a press of the
        /// parameter-list key.
        /// </summary>
        protected virtual void FormatParameterList_Click(object sender, EventArgs args)
        {
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            UnBindParamSetName();
        }

        protected void UnBindParamSetName()
        {
            if (_nameParam != null)
            {
                // A new delegate removes the earlier one because delegates compare equal by target
                // and method.
                _nameParam.AfterValueChanged -= new EventHandler(OnActiveContext);
            }
            _nameParam = null;
        }

        protected void BindParamSetName()
        {
            if (_selectParamSetParam == null)
            {
                return;
            }
            // Unhooks the previous set's name parameter so it no longer triggers refreshes once
            // another set is selected.
            UnBindParamSetName();

            // Converts the 1-based selector to an array index, so 1 gives 0; a value outside the
            // array's range throws IndexOutOfRangeException.
            int index = _selectParamSetParam.Value - 1;

            IDataDictionary dic = _dataDictionary.SafeGet<IDataDictionary>(ParamSetDicNames[index]);
            _nameParam = dic.SafeGet<IStringParameter>("ParamSetName");
            if (_nameParam != null)
                _nameParam.AfterValueChanged += new EventHandler(OnActiveContext);

        }

        protected virtual void UpdateKeys()
        {
            UpdateNameKey();
        }

        protected void OnActiveContext(object sender, EventArgs e)
        {
            // Rebinds before UpdateKeys so the keys read the newly selected set rather than the
            // old one.
            MethodInvoker method = new MethodInvoker(delegate
            {
                BindParamSetName();
                UpdateKeys();
            });

            // Queues the work on ParentControl instead of running it inside the change
            // notification that raised this handler.
            ControlsHelper.SafeBeginInvoke(ParentControl, method);
        }

        protected void InitKey(ISoftKeyInfo key, int helpId)
        {
            // Resets the key to visible, enabled and unselected, with the given help id.
            key.KeyState = SoftKeyStates.None;
            key.HelpContext = helpId;
            key.UserEnabled = true;
            key.Enabled = true;
            key.Visible = true;
            key.SelectedKeyState = false;
        }
    }
}
