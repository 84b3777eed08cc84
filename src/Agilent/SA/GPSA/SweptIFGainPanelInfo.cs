/*
 * Builds the swept IF gain soft panel. An Auto key sets "Swept IF Gain Auto" to true and goes
 * back, and Low and High radio keys form a one-of-N list bound to the "Swept IF Gain" enum
 * parameter. The two constructors differ only in the measurement they keep, which AddKeys uses to
 * choose the title. While events are connected, every change of the auto parameter is copied into
 * the Auto key's Auto state. The key fields are protected, so subclasses can reach them.
 */
namespace Agilent.SA.GPSA
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;
    using Agilent.SA.InstInterfaces;
    using System;

    public class SweptIFGainPanelInfo : SoftPanelInfo
    {
        protected IAutoSoftKeyInfo m_autoBtn;
        protected IOneOfNSelectionSoftKeyInfo m_lowGainBtn;
        protected IOneOfNSelectionSoftKeyInfo m_highGainBtn;
        private IBooleanParameter m_sweptIFGainAuto;
        private SweptIFGainEnumParam m_sweptIFGain;
        private IMeasurement m_meas;

        public SweptIFGainPanelInfo(IDataDictionary data) : base(data)
        {
            this.m_sweptIFGainAuto = base._dataDictionary["Swept IF Gain Auto"] as Keysight.SA.Data.IBooleanParameter;
            this.m_sweptIFGain = base._dataDictionary["Swept IF Gain"] as SweptIFGainEnumParam;
            this.AddKeys();
        }

        /// <summary>
        /// This constructor also passes data and meas to the base as an object array. m_meas is set
        /// before AddKeys so the title check can see it.
        /// </summary>
        public SweptIFGainPanelInfo(IDataDictionary data, IMeasurement meas) : base(data, new object[] { data, meas })
        {
            this.m_meas = meas;
            this.m_sweptIFGainAuto = base._dataDictionary["Swept IF Gain Auto"] as Keysight.SA.Data.IBooleanParameter;
            this.m_sweptIFGain = base._dataDictionary["Swept IF Gain"] as SweptIFGainEnumParam;
            this.AddKeys();
        }

        private void AddKeys()
        {
            // A null measurement, as left by the one-argument constructor, or one named "GPSA"
            // gets the swept IF gain title. Any other measurement gets the plain IF gain title.
            if ((this.m_meas == null) || (this.m_meas.Name == "GPSA"))
            {
                base.Title = SoftpanelResources.SweptIfGainTitle;
            }
            else
            {
                base.Title = SoftpanelResources.IfGain;
            }
            this.m_autoBtn = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(this.m_autoBtn);
            this.m_lowGainBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_lowGainBtn);
            this.m_highGainBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_highGainBtn);
            base.HelpContext = 0xc97;
            this.m_autoBtn.HelpContext = 0xc98;
            this.m_lowGainBtn.HelpContext = 0xc99;
            this.m_highGainBtn.HelpContext = 0xf1d;
            this.m_autoBtn.Name = "m_autoBtn";
            this.m_autoBtn.SetMultilineLabels(SoftpanelResources.Auto);
            this.m_autoBtn.ButtonStyle = ImmediateActionStyle.SingleActionButton;
            this.m_autoBtn.Click = delegate (object sender, EventArgs e) {
                this.m_sweptIFGainAuto.Value = true;
                this.Previous();
            };
            // This is the initial snapshot. Later changes arrive through UpdateSweptIFGainAuto
            // once ConnectEvents has subscribed it.
            this.m_autoBtn.Auto = this.m_sweptIFGainAuto.Value;
            base.Add(this.m_autoBtn);
            this.m_lowGainBtn.Name = "m_lowGainBtn";
            this.m_lowGainBtn.ButtonStyle = ImmediateActionStyle.RadioButton;
            this.m_lowGainBtn.SetMultilineLabels(SoftpanelResources.LowGain);
            this.m_lowGainBtn.SetMultilineSupplemental(SoftpanelResources.BestforLargeSignals);
            this.m_lowGainBtn.ButtonData = LowHigh.Low;
            this.m_lowGainBtn.Click = delegate (object sender, EventArgs e) {
                base.Previous();
            };
            base.Add(this.m_lowGainBtn);
            this.m_highGainBtn.Name = "m_highGainBtn";
            this.m_highGainBtn.ButtonStyle = ImmediateActionStyle.RadioButtonLastInGroup;
            this.m_highGainBtn.SetMultilineLabels(SoftpanelResources.HighGain);
            this.m_highGainBtn.SetMultilineSupplemental(SoftpanelResources.BestNoiseLevelSupp);
            this.m_highGainBtn.ButtonData = LowHigh.High;
            this.m_highGainBtn.Click = delegate (object sender, EventArgs e) {
                base.Previous();
            };
            base.Add(this.m_highGainBtn);
            // The Auto key stays outside the list, so clicking it changes only the auto parameter
            // and not Swept IF Gain.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { this.m_lowGainBtn, this.m_highGainBtn }) {
                BindParameter = this.m_sweptIFGain
            };
            base.OneOfNInfoListCollection.Add(list);
        }

        protected override void ConnectEvents()
        {
            // Unlike the FFT panel, there is no refresh on connect, so the Auto key keeps the
            // constructor snapshot until the parameter next changes.
            this.m_sweptIFGainAuto.AfterValueChanged += new EventHandler(this.UpdateSweptIFGainAuto);
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            // Removing with a fresh delegate works because delegates over the same method and
            // instance compare equal.
            this.m_sweptIFGainAuto.AfterValueChanged -= new EventHandler(this.UpdateSweptIFGainAuto);
            base.DisconnectEvents();
        }

        private void UpdateSweptIFGainAuto(object sender, EventArgs e)
        {
            this.m_autoBtn.Auto = this.m_sweptIFGainAuto.Value;
        }
    }
}
