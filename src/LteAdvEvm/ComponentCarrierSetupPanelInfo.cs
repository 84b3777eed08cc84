/*
 * Builds a soft-key panel titled "CC Setup" with two keys: an active-function key bound to the
 * selected-component-carrier integer parameter, and a branch key that opens a CopyToPanelInfo
 * panel. Both parameters are looked up by name from the data dictionary in BindData. When either
 * parameter changes, a handler rewrites the copy key's label or supplemental text. The same
 * handlers are also attached to ActiveContext, so the copy key is refreshed when the panel becomes
 * active as well as on value changes.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.LteAdvCommon;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    public class ComponentCarrierSetupPanelInfo : SoftPanelInfo
    {
        IActiveFunctionSoftKeyInfo m_selectCCBtn;
        IBranchSoftKeyInfo m_copyToBtn;

        IIntParameter m_selectComponentCarrier;
        IEnumParameter m_copyToParameterSet;

        public ComponentCarrierSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            Name = "CC Setup";
            Title = "CC Setup";
            HelpContext = -1;
            // With no dictionary the constructor stops after the names, so no keys are created and
            // both parameter fields stay null; the null checks in ConnectEvents and
            // DisconnectEvents then skip every subscription.
            if (dic == null)
            {
                return;
            }

            // BindData has to run before the keys are built, because the select key's
            // SelectedDataParameter is read from m_selectComponentCarrier.
            BindData();


            m_selectCCBtn = SoftKeyInfoFactory.CreateInstance(m_selectCCBtn);
            m_selectCCBtn.SelectedDataParameter = m_selectComponentCarrier;
            m_selectCCBtn.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.OneButton;
            m_selectCCBtn.LabelText1 = "Select CC";
            m_selectCCBtn.Position = 0;
            m_selectCCBtn.HelpContext = -1;
            Add(m_selectCCBtn);

            m_copyToBtn = SoftKeyInfoFactory.CreateInstance(m_copyToBtn);
            m_copyToBtn.Name = "m_copyToBtn";
            m_copyToBtn.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Activation;
            // The label and supplemental text name CC0 only until OnSelectCCChanged and
            // OnCopyToParameterSetChanged run and overwrite them.
            m_copyToBtn.LabelText1 = "Copy CC0 to";
            m_copyToBtn.SupplementalText = "CC0";
            // Activating this key opens a CopyToPanelInfo panel, which receives the single
            // argument true.
            m_copyToBtn.BranchContext = new SoftPanelActivationInfo(typeof(CopyToPanelInfo), new object[] { true });
            m_copyToBtn.ApplyProperties();
            m_copyToBtn.HelpContext = -1;
            Add(m_copyToBtn);



            // Calling the handlers on ActiveContext refreshes the copy key from the current
            // parameter values, including changes made while events were disconnected.
            ActiveContext += OnSelectCCChanged;
            ActiveContext += OnCopyToParameterSetChanged;
        }

        private void BindData()
        {
            // Each of these lookups may leave its field null, which is why every later use of
            // either field is guarded by a null check.
            m_selectComponentCarrier = _dataDictionary.SafeGet<IIntParameter>("SelectedComponentCarrier");
            m_copyToParameterSet = _dataDictionary.SafeGet<IEnumParameter>("EvmCopyToComponentCarrier");
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            if (m_selectComponentCarrier != null)
            {
                m_selectComponentCarrier.AfterValueChanged += OnSelectCCChanged;
            }
            if (m_copyToParameterSet != null)
            {
                m_copyToParameterSet.AfterValueChanged += OnCopyToParameterSetChanged;
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            if (m_selectComponentCarrier != null)
            {
                m_selectComponentCarrier.AfterValueChanged -= OnSelectCCChanged;
            }
            if (m_copyToParameterSet != null)
            {
                m_copyToParameterSet.AfterValueChanged -= OnCopyToParameterSetChanged;
            }
        }

        protected void OnSelectCCChanged(object sender, EventArgs e)
        {
            if (m_selectComponentCarrier != null)
            {
                // The integer value is cast to the LteAdvComponentCarrier enum, so the label shows
                // that enum's name; for example, a value naming CC1 gives "Copy CC1 to".
                m_copyToBtn.LabelText1 = "Copy " + (LteAdvComponentCarrier)m_selectComponentCarrier.Value + " to";
            }
        }

        protected void OnCopyToParameterSetChanged(object sender, EventArgs e)
        {
            if (m_copyToParameterSet != null)
            {
                // The supplemental text on the copy key mirrors the formatted value of the
                // copy-target enum parameter.
                m_copyToBtn.SupplementalText = m_copyToParameterSet.FormattedValue;
            }
        }
    }
   }
