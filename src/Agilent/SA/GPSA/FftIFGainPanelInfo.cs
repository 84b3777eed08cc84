/*
 * Builds the FFT IF gain soft panel. An Auto key sets "FftIFGainAuto" to true and goes back, and
 * Autorange, Low and High radio keys form a one-of-N list bound to the "FftIFGain" enum parameter.
 * Each radio key only calls Previous() on click. The High key's enabled state follows the
 * EnabledChanged event of the enum's High member info, and clicking it while disabled posts a
 * settings-conflict error. The Auto key's state is copied from the auto parameter at construction
 * and again on each connect, but not on later changes.
 */
namespace Agilent.SA.GPSA
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api;
    using Agilent.SA.InstInterfaces;
    using System;

    internal class FftIFGainPanelInfo : SoftPanelInfo
    {
        private IAutoSoftKeyInfo m_autoBtn;
        private IOneOfNSelectionSoftKeyInfo m_autorangeBtn;
        private IOneOfNSelectionSoftKeyInfo m_lowGainBtn;
        private IOneOfNSelectionSoftKeyInfo m_highGainBtn;
        private FftIFGainEnumParam m_fftIFGain;
        private IBooleanParameter m_fftIFGainAuto;

        public FftIFGainPanelInfo(IDataDictionary data) : base(data)
        {
            // Both parameters are used without null checks in AddKeys and ConnectEvents, so the
            // dictionary entries must exist with these types.
            this.m_fftIFGain = base._dataDictionary["FftIFGain"] as FftIFGainEnumParam;
            this.m_fftIFGainAuto = base._dataDictionary["FftIFGainAuto"] as Keysight.SA.Data.IBooleanParameter;
            this.AddKeys();
        }

        private void AddKeys()
        {
            base.Title = SoftpanelResources.FftIFGainTitle;
            this.m_autoBtn = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(this.m_autoBtn);
            this.m_autorangeBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_autorangeBtn);
            this.m_lowGainBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_lowGainBtn);
            this.m_highGainBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_highGainBtn);
            base.HelpContext = 0xc9b;
            this.m_autoBtn.HelpContext = 0xc9c;
            this.m_autorangeBtn.HelpContext = 0xc9d;
            this.m_lowGainBtn.HelpContext = 0xc9e;
            this.m_highGainBtn.HelpContext = 0xc9f;
            this.m_autoBtn.Name = "m_autoBtn";
            this.m_autoBtn.ButtonStyle = ImmediateActionStyle.SingleActionButton;
            this.m_autoBtn.SetMultilineLabels(SoftpanelResources.Auto);
            this.m_autoBtn.Click = delegate (object sender, EventArgs e) {
                this.m_fftIFGainAuto.Value = true;
                this.Previous();
            };
            // This is only a snapshot. ConnectEvents refreshes it, because no AfterValueChanged
            // handler is attached for the auto parameter.
            this.m_autoBtn.Auto = this.m_fftIFGainAuto.Value;
            base.Add(this.m_autoBtn);
            this.m_autorangeBtn.Name = "m_autorangeBtn";
            this.m_autorangeBtn.ButtonStyle = ImmediateActionStyle.RadioButton;
            this.m_autorangeBtn.SetMultilineLabels(SoftpanelResources.Autorange);
            this.m_autorangeBtn.SetMultilineSupplemental(SoftpanelResources.SlowerFollowsSignals);
            this.m_autorangeBtn.ButtonData = FftIfGainUI.Autorange;
            this.m_autorangeBtn.Click = delegate (object sender, EventArgs e) {
                this.Previous();
            };
            base.Add(this.m_autorangeBtn);
            this.m_lowGainBtn.Name = "m_lowGainBtn";
            this.m_lowGainBtn.ButtonStyle = ImmediateActionStyle.RadioButton;
            this.m_lowGainBtn.SetMultilineLabels(SoftpanelResources.LowGain);
            this.m_lowGainBtn.SetMultilineSupplemental(SoftpanelResources.BestforLargeSignals);
            this.m_lowGainBtn.ButtonData = FftIfGainUI.Low;
            this.m_lowGainBtn.Click = delegate (object sender, EventArgs e) {
                this.Previous();
            };
            base.Add(this.m_lowGainBtn);
            this.m_highGainBtn.Name = "m_highGainBtn";
            this.m_highGainBtn.ButtonStyle = ImmediateActionStyle.RadioButtonLastInGroup;
            this.m_highGainBtn.SetMultilineLabels(SoftpanelResources.HighGain);
            this.m_highGainBtn.SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
            this.m_highGainBtn.ButtonData = FftIfGainUI.High;
            this.m_highGainBtn.Click = delegate (object sender, EventArgs e) {
                this.Previous();
            };
            // This runs when the disabled High key is pressed. It posts a SettingsConflict error
            // with the common NotAvailable message and, unlike Click, does not call Previous().
            this.m_highGainBtn.DisabledClick = delegate (object sender, EventArgs e) {
                IMessageService service = InstrumentServiceProvider.GetService<IMessageService>();
                service.PostErrorMsg(ScpiStatusNumber.SettingsConflict, ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.NotAvailable));
            };
            base.Add(this.m_highGainBtn);
            // The Auto key is left out of the list, so it carries no ButtonData and is not part of
            // the one-of-N selection bound to FftIFGain.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { this.m_autorangeBtn, this.m_lowGainBtn, this.m_highGainBtn }) {
                BindParameter = this.m_fftIFGain
            };
            base.OneOfNInfoListCollection.Add(list);
        }

        private void FftIfGainEnableChanged(object sender, EventArgs e)
        {
            EnumMemberInfo info = this.m_fftIFGain.GetEnumMemberInfo(FftIfGainUI.High);
            // GetEnumMemberInfo can return null here, and in that case the key's Enabled is left
            // as it was.
            if (info != null)
            {
                this.m_highGainBtn.Enabled = info.Enabled;
            }
        }

        protected override void ConnectEvents()
        {
            // This subscribes to the High member info itself rather than the whole parameter, so
            // only enabling or disabling High triggers the handler.
            this.m_fftIFGain.GetEnumMemberInfo(FftIfGainUI.High).EnabledChanged += new EventHandler(this.FftIfGainEnableChanged);
            base.ConnectEvents();
            // The handler and the Auto copy run once on connect so the panel reflects changes made
            // while it was disconnected.
            this.FftIfGainEnableChanged(this, EventArgs.Empty);
            this.m_autoBtn.Auto = this.m_fftIFGainAuto.Value;
        }

        protected override void DisconnectEvents()
        {
            this.m_fftIFGain.GetEnumMemberInfo(FftIfGainUI.High).EnabledChanged -= new EventHandler(this.FftIfGainEnableChanged);
            base.DisconnectEvents();
        }
    }
}
