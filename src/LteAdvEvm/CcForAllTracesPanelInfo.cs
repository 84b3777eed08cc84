/*
 * Builds a soft-key panel of five continuous-style buttons, CC0 to CC4, each holding one
 * LteAdvComponentCarrier value; a press writes that value into the CcForAllTraces enum parameter
 * from the data dictionary. The constructor binds NumComponentCarriers, creates the buttons and
 * adds them. It then registers OnNumCCChanged for panel activation and for changes of that count.
 * OnNumCCChanged copies each carrier's enabled flag from the CcForAllTraces enum member info onto
 * the matching button. The click handler checks the same flag again before writing, so this panel
 * never writes a disabled carrier.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Panel titled CC For All Traces. Its buttons share one click handler and one help context,
    /// and differ only in label, position and carrier value.
    /// </summary>
    public class CcForAllTracesPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo m_cc0Btn;
        private IImmediateActionSoftKeyInfo m_cc1Btn;
        private IImmediateActionSoftKeyInfo m_cc2Btn;
        private IImmediateActionSoftKeyInfo m_cc3Btn;
        private IImmediateActionSoftKeyInfo m_cc4Btn;
        /// <summary>
        /// Count of component carriers. Only its change events are used here, as the trigger to
        /// re-read which carriers CcForAllTraces allows.
        /// </summary>
        private Keysight.SA.Data.IIntParameter m_numComponentCarriers;

        public CcForAllTracesPanelInfo(IDataDictionary data)
            : base(data)
        {
            this.Name = "CcForAllTracesPanelInfo";
            this.HelpContext = 55029;
            // Order matters. BindData must run before the constructor registers
            // m_numComponentCarriers, and CreateBtns must run before AddBtns, which skips any
            // button still null.
            BindData();
            CreateBtns();
            AddBtns();

            this.Title = "CC For All Traces";
            // Refreshing on activation makes the enabled states match the parameter whenever the
            // panel is shown, not only after a later change of the count.
            ActiveContext += new EventHandler(OnNumCCChanged);

            AddEventInfo( m_numComponentCarriers, new EventHandler(OnNumCCChanged), "AfterValueChanged", true );
        }

        private void BindData()
        {
            // OnNumCCChanged, ConnectEvents and DisconnectEvents null-check the result of this
            // lookup before using it.
            m_numComponentCarriers = _dataDictionary.SafeGet<IIntParameter>("NumComponentCarriers");
        }

        protected virtual void CreateBtns()
        {
            // Each button is made through the factory from its still-unset field. It then gets its
            // label, its position and carrier value (0 to 4, the same index), and the shared click
            // handler.
            m_cc0Btn = SoftKeyInfoFactory.CreateInstance(m_cc0Btn);

            // general button properties
            m_cc0Btn.ButtonStyle = ImmediateActionStyle.Continuous;
            m_cc0Btn.LabelText1 = "CC0";

            // soft key properties
            m_cc0Btn.Position = 0;
            m_cc0Btn.HelpContext = 55002;

            // branch info properties
            m_cc0Btn.ButtonData = LteAdvComponentCarrier.LteAdvCompCarrier0;
            m_cc0Btn.BranchContext = ReturnToPrevious;

            // common properties
            m_cc0Btn.Click = new EventHandler(this.CcForAllTraces_Click);

            // Buttons start enabled. OnNumCCChanged later replaces Enabled with the enum member's
            // flag.
            m_cc0Btn.Enabled = true;
            m_cc0Btn.UserEnabled = false;
            m_cc0Btn.Visible = true;

            m_cc1Btn = SoftKeyInfoFactory.CreateInstance(m_cc1Btn);

            // general button properties
            m_cc1Btn.ButtonStyle = ImmediateActionStyle.Continuous;
            m_cc1Btn.LabelText1 = "CC1";

            // soft key properties
            m_cc1Btn.Position = 1;
            m_cc1Btn.HelpContext = 55002;

            // branch info properties
            m_cc1Btn.ButtonData = LteAdvComponentCarrier.LteAdvCompCarrier1;
            m_cc1Btn.BranchContext = ReturnToPrevious;

            // common properties
            m_cc1Btn.Click = new EventHandler(this.CcForAllTraces_Click);

            m_cc1Btn.Enabled = true;
            m_cc1Btn.UserEnabled = false;
            m_cc1Btn.Visible = true;

            m_cc2Btn = SoftKeyInfoFactory.CreateInstance(m_cc2Btn);

            // general button properties
            m_cc2Btn.ButtonStyle = ImmediateActionStyle.Continuous;
            m_cc2Btn.LabelText1 = "CC2";

            // soft key properties
            m_cc2Btn.Position = 2;
            m_cc2Btn.HelpContext = 55002;

            // branch info properties
            m_cc2Btn.ButtonData = LteAdvComponentCarrier.LteAdvCompCarrier2;
            m_cc2Btn.BranchContext = ReturnToPrevious;

            // common properties
            m_cc2Btn.Click = new EventHandler(this.CcForAllTraces_Click);

            m_cc2Btn.Enabled = true;
            m_cc2Btn.UserEnabled = false;
            m_cc1Btn.Visible = true;

            m_cc3Btn = SoftKeyInfoFactory.CreateInstance(m_cc3Btn);

            // general button properties
            m_cc3Btn.ButtonStyle = ImmediateActionStyle.Continuous;
            m_cc3Btn.LabelText1 = "CC3";

            // soft key properties
            m_cc3Btn.Position = 3;
            m_cc3Btn.HelpContext = 55002;

            // branch info properties
            m_cc3Btn.ButtonData = LteAdvComponentCarrier.LteAdvCompCarrier3;
            m_cc3Btn.BranchContext = ReturnToPrevious;

            // common properties
            m_cc3Btn.Click = new EventHandler(this.CcForAllTraces_Click);

            m_cc3Btn.Enabled = true;
            m_cc3Btn.UserEnabled = false;
            m_cc3Btn.Visible = true;

            m_cc4Btn = SoftKeyInfoFactory.CreateInstance(m_cc4Btn);

            // general button properties
            m_cc4Btn.ButtonStyle = ImmediateActionStyle.Continuous;
            m_cc4Btn.LabelText1 = "CC4";

            // soft key properties
            m_cc4Btn.Position = 4;
            m_cc4Btn.HelpContext = 55002;

            // branch info properties
            m_cc4Btn.ButtonData = LteAdvComponentCarrier.LteAdvCompCarrier4;
            m_cc4Btn.BranchContext = ReturnToPrevious;

            // common properties
            m_cc4Btn.Click = new EventHandler(this.CcForAllTraces_Click);

            m_cc4Btn.Enabled = true;
            m_cc4Btn.UserEnabled = false;
            m_cc4Btn.Visible = true;
        }

        /// <summary>
        /// Adds the buttons in CC0 to CC4 order. A derived CreateBtns that leaves a field null just
        /// omits that key.
        /// </summary>
        protected virtual void AddBtns()
        {
            if (m_cc0Btn != null)
            {
                this.Add(m_cc0Btn);
            }

            if (m_cc1Btn != null)
            {
                this.Add(m_cc1Btn);
            }

            if (m_cc2Btn != null)
            {
                this.Add(m_cc2Btn);
            }

            if (m_cc3Btn != null)
            {
                this.Add(m_cc3Btn);
            }

            if (m_cc4Btn != null)
            {
                this.Add(m_cc4Btn);
            }
        }

        private void CcForAllTraces_Click(object sender, EventArgs args)
        {
            // The sender must be an ImmediateActionButton whose ButtonData is an
            // LteAdvComponentCarrier; otherwise btn is null or the cast below throws.
            ImmediateActionButton btn = sender as ImmediateActionButton;
            IEnumParameter cCForAllTraces = _dataDictionary.SafeGet<IEnumParameter>("CcForAllTraces");

            // Repeats OnNumCCChanged's rule at press time, so a button still shown as enabled
            // cannot write a carrier that the parameter now disables. For example, pressing CC3
            // writes LteAdvCompCarrier3 only if that member is enabled.
            if (cCForAllTraces.GetEnumMemberInfo((LteAdvComponentCarrier)btn.ButtonData).Enabled)
                cCForAllTraces.Value = btn.ButtonData;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Subscribed on connect and removed in DisconnectEvents, so count changes made while
            // the panel is disconnected do not reach the buttons through this path.
            if (m_numComponentCarriers != null)
                m_numComponentCarriers.AfterValueChanged += OnNumCCChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            if (m_numComponentCarriers != null)
                m_numComponentCarriers.AfterValueChanged -= OnNumCCChanged;
        }

        protected void OnNumCCChanged(object sender, EventArgs e)
        {
            // The count parameter is the only thing null-checked here; the five buttons and the
            // CcForAllTraces lookup are assumed present.
            if (m_numComponentCarriers != null)
            {
                IEnumParameter cCForAllTraces = _dataDictionary.SafeGet<IEnumParameter>("CcForAllTraces");

                // The count itself is not read; which carriers are allowed comes entirely from the
                // Enabled flag of each CcForAllTraces member.
                m_cc0Btn.Enabled = cCForAllTraces.GetEnumMemberInfo(LteAdvComponentCarrier.LteAdvCompCarrier0).Enabled;
                m_cc1Btn.Enabled = cCForAllTraces.GetEnumMemberInfo(LteAdvComponentCarrier.LteAdvCompCarrier1).Enabled;
                m_cc2Btn.Enabled = cCForAllTraces.GetEnumMemberInfo(LteAdvComponentCarrier.LteAdvCompCarrier2).Enabled;
                m_cc3Btn.Enabled = cCForAllTraces.GetEnumMemberInfo(LteAdvComponentCarrier.LteAdvCompCarrier3).Enabled;
                m_cc4Btn.Enabled = cCForAllTraces.GetEnumMemberInfo(LteAdvComponentCarrier.LteAdvCompCarrier4).Enabled;
            }
        }

    }

}
