/*
 * Builds the loss-compensation panel with two branch keys, one for loss before the DUT and one for
 * loss after. Each key shows its mode parameter's value as the first supplemental line and a
 * bracketed value text from NoiseFigureFunctions as the second. Each key opens
 * LossCompSetupPanelInfo with its LossCompType and the shared view container. The two mode
 * parameters are looked up by name in the data dictionary. Handlers on their AfterValueChanged
 * events refresh the key texts while the panel is connected.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.InstInterfaces;
    using Keysight.SA.Data;

    public class LossCompPanelInfo : SoftPanelInfo
    {
        private IBranchSoftKeyInfo m_BeforeDUTKey;
        private IBranchSoftKeyInfo m_AfterDUTKey;
        private IEnumParameter m_lossCompBeforeMode;
        private IEnumParameter m_lossCompAfterMode;
        private NoiseFigureViewContainer m_ViewContainer;

        /// <summary>
        /// args[0] must be the view container. The mode lookups use "as", so an entry of another
        /// type gives null, and ConnectEvents would then fail when it subscribes.
        /// </summary>
        public LossCompPanelInfo(DataDictionary dd, object[] args) : base(dd, args)
        {
            m_ViewContainer = (NoiseFigureViewContainer) args[0];
            m_lossCompBeforeMode = dd["Loss Before DUT Mode"] as IEnumParameter;
            m_lossCompAfterMode = dd["Loss After DUT Mode"] as IEnumParameter;
            this.InitBeforeDUTKey();
            this.InitAfterDUTKey();
            base.Name = "LossCompPanel";
            base.Title = SoftpanelResources.LossCompTitle;
            base.HelpContext = 0x6b52;
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            this.m_lossCompBeforeMode.AfterValueChanged += new EventHandler(this.OnLossCompBeforeChanged);
            this.m_lossCompAfterMode.AfterValueChanged += new EventHandler(this.OnLossCompAfterChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_lossCompBeforeMode.AfterValueChanged -= new EventHandler(this.OnLossCompBeforeChanged);
            this.m_lossCompAfterMode.AfterValueChanged -= new EventHandler(this.OnLossCompAfterChanged);
        }

        private void InitBeforeDUTKey()
        {
            this.m_BeforeDUTKey = SoftKeyInfoFactory.CreateInstance(this.m_BeforeDUTKey);
            this.m_BeforeDUTKey.Name = "BeforeDUTKey";
            this.m_BeforeDUTKey.ButtonStyle = BranchStyle.MultilineWithScroll;
            this.m_BeforeDUTKey.Position = 0;
            this.m_BeforeDUTKey.SetMultilineLabels(new string[] { SoftpanelResources.BeforeDut });
            // This text is written again by OnLossCompBeforeChanged a few steps later, which also
            // fills the second line.
            this.m_BeforeDUTKey.SupplementalText = this.m_lossCompBeforeMode.Value.ToString();
            this.m_BeforeDUTKey.BranchContext = new SoftPanelActivationInfo(typeof(LossCompSetupPanelInfo), new object[] { NoiseFigureEnums.LossCompType.Before, this.m_ViewContainer });
            this.m_BeforeDUTKey.HelpContext = 0x6b53;
            // Running the handler during setup gives the key its value text before the panel is
            // first shown, without waiting for a mode change.
            this.OnLossCompBeforeChanged(this, EventArgs.Empty);
            base.Add(this.m_BeforeDUTKey);
        }

        private void InitAfterDUTKey()
        {
            this.m_AfterDUTKey = SoftKeyInfoFactory.CreateInstance(this.m_AfterDUTKey);
            this.m_AfterDUTKey.Name = "AfterDUTKey";
            this.m_AfterDUTKey.ButtonStyle = BranchStyle.MultilineWithScroll;
            this.m_AfterDUTKey.Position = 1;
            this.m_AfterDUTKey.SetMultilineLabels(new string[] { SoftpanelResources.AfterDut });
            this.m_AfterDUTKey.SupplementalText = this.m_lossCompAfterMode.Value.ToString();
            // The handler called below replaces this. When the value text is empty it leaves the
            // line empty rather than showing "[]".
            this.m_AfterDUTKey.SupplementalText2 = "[" + NoiseFigureFunctions.GetLossCompAfterValueText(_dataDictionary) + "]";
            this.m_AfterDUTKey.BranchContext= new SoftPanelActivationInfo(typeof(LossCompSetupPanelInfo), new object[] { NoiseFigureEnums.LossCompType.After, this.m_ViewContainer });
            this.m_AfterDUTKey.HelpContext = 0x6b57;
            this.OnLossCompAfterChanged(this, EventArgs.Empty);
            base.Add(this.m_AfterDUTKey);
        }

        private void OnLossCompBeforeChanged(object sender, EventArgs e)
        {
            string supplementalText2 = NoiseFigureFunctions.GetLossCompBeforeValueText(_dataDictionary);
            // Brackets are added only to non-empty text: "abc" becomes "[abc]", while an empty
            // string stays empty so the key shows no second line.
            if (supplementalText2 != "")
            {
                supplementalText2 = "[" + supplementalText2 + "]";
            }
            // The mode is re-read on each call, so the first line follows the parameter's current
            // value through its ToString form.
            this.m_BeforeDUTKey.SupplementalText = this.m_lossCompBeforeMode.Value.ToString();
            this.m_BeforeDUTKey.SupplementalText2 = supplementalText2;
        }

        private void OnLossCompAfterChanged(object sender, EventArgs e)
        {
            string supplementalText2 = NoiseFigureFunctions.GetLossCompAfterValueText(_dataDictionary);
            if (supplementalText2 != "")
            {
                supplementalText2 = "[" + supplementalText2 + "]";
            }
            // Mirrors the before-DUT handler but takes its value text from the after-DUT function.
            this.m_AfterDUTKey.SupplementalText = this.m_lossCompAfterMode.Value.ToString();
            this.m_AfterDUTKey.SupplementalText2 = supplementalText2;
        }
    }
}
