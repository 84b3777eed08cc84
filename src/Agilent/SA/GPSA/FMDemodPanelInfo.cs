/*
 * Builds the FM demodulation soft panel with a numeric channel-bandwidth key bound to
 * "FMChannelBW" and a branch key that opens DeemphasisPanelInfo. While events are connected, each
 * change of the "Deemphasis" enum parameter reruns OnDeemphasisChange, which rewrites the branch
 * key's supplemental text from the enum's string form. The bandwidth key becomes the active
 * function whenever ActiveContext runs.
 */
namespace Agilent.SA.GPSA
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using System;

    /*
     * m_deemphasisBranchBtn → DeemphasisPanelInfo
     */
    internal class FmDemodPanelInfo : SoftPanelInfo
    {
        private IActiveFunctionSoftKeyInfo m_fmChanBwBtn;
        private IBranchSoftKeyInfo m_deemphasisBranchBtn;
        private Keysight.SA.Data.IEnumParameter m_deemphasis;

        public FmDemodPanelInfo(IDataDictionary data) : base(data)
        {
            // ConnectEvents subscribes to this parameter directly, so it must resolve to an
            // IEnumParameter here.
            this.m_deemphasis = base._dataDictionary["Deemphasis"] as Keysight.SA.Data.IEnumParameter;
            this.AddKeys();
            this.ActiveContext = (sender, e) =>
            {
                this.ActiveFunction = this.m_fmChanBwBtn;
            };
        }

        private void AddKeys()
        {
            base.Title = SoftpanelResources.FMDemodTitle;
            this.m_fmChanBwBtn = SoftKeyInfoFactory.CreateInstance<IActiveFunctionSoftKeyInfo>(this.m_fmChanBwBtn);
            this.m_deemphasisBranchBtn = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(this.m_deemphasisBranchBtn);
            base.HelpContext = 0xEDB;
            this.m_fmChanBwBtn.HelpContext = 0xEDC;
            this.m_deemphasisBranchBtn.HelpContext = 0xEDD;
            this.m_fmChanBwBtn.Name = "m_fmChanBwBtn";
            this.m_fmChanBwBtn.ButtonStyle = ActiveFunctionStyle.NumericSoftKey;
            this.m_fmChanBwBtn.SetMultilineLabels(SoftpanelResources.ChannelBW);
            this.m_fmChanBwBtn.SelectedDataParameter = base._dataDictionary["FMChannelBW"] as Keysight.SA.Data.IFrequencyParameter;
            base.Add(this.m_fmChanBwBtn);
            this.m_deemphasisBranchBtn.Name = "m_deemphasisBranchBtn";
            this.m_deemphasisBranchBtn.ButtonStyle = BranchStyle.Notches;
            this.m_deemphasisBranchBtn.SetMultilineLabels(SoftpanelResources.DeEmphasis);
            this.m_deemphasisBranchBtn.BranchContext = new SoftPanelActivationInfo(typeof(DeemphasisPanelInfo));
            base.Add(this.m_deemphasisBranchBtn);
        }

        private void OnDeemphasisChange(object sender, EventArgs e)
        {
            // This matches on the enum's ToString text. For example, a value named US50 shows "50
            // μs", and any name not listed shows "undefined".
            var DeemphasisType = this.m_deemphasis.Value.ToString();
            string end = "";
            if (DeemphasisType == "OFF")
                end = "Off";
            else if (DeemphasisType == "US25")
                end = "25 μs";
            else if (DeemphasisType == "US50")
                end = "50 μs";
            else if (DeemphasisType == "US75")
                end = "75 μs";
            else if (DeemphasisType == "US750")
                end = "750 μs";
            else
                end = "undefined";
            this.m_deemphasisBranchBtn.SupplementalText = end;
        }

        protected override void ConnectEvents()
        {
            this.m_deemphasis.AfterValueChanged += new EventHandler(this.OnDeemphasisChange);
            base.ConnectEvents();
            // This runs once on connect so the text is current before any value change arrives.
            this.OnDeemphasisChange(this, EventArgs.Empty);
        }

        protected override void DisconnectEvents()
        {
            // A new delegate over the same method and target compares equal, so this removes the
            // handler added in ConnectEvents.
            this.m_deemphasis.AfterValueChanged -= new EventHandler(this.OnDeemphasisChange);
            base.DisconnectEvents();
        }
    }
}
