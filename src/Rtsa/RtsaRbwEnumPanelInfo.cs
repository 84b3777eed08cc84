/*
 * Builds the resolution bandwidth soft panel for the real-time analyzer: an Auto key tied to the
 * RBW mode flag and up to six preset keys whose selection is bound to the RBW enum parameter. When
 * the filter shape is flat at construction only the first preset key is created, otherwise all six
 * are. Each preset key shows its bandwidth from its own frequency parameter as supplemental text,
 * refreshed at construction and when the shape or the first bandwidth changes. The Auto key's
 * highlight follows the mode flag on change and through ActiveContext.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.UI;

using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Rtsa
{
    public class RtsaRbwEnumPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Auto key; its highlight is driven by m_rbwAuto through RbwAuto_AfterValueChanged.
        /// </summary>
        IAutoSoftKeyInfo m_auto;
        IOneOfNSelectionSoftKeyInfo m_rbw1Btn;
        /// <summary>
        /// Keys 2 to 6 stay null when the shape was flat at construction.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo m_rbw2Btn;
        IOneOfNSelectionSoftKeyInfo m_rbw3Btn;
        IOneOfNSelectionSoftKeyInfo m_rbw4Btn;
        IOneOfNSelectionSoftKeyInfo m_rbw5Btn;
        IOneOfNSelectionSoftKeyInfo m_rbw6Btn;

        IEnumParameter m_rbwEnum;
        IEnumParameter m_rbwShape;
        /// <summary>
        /// Frequency shown on preset key N, one parameter per key.
        /// </summary>
        IFrequencyParameter m_rbwOnKeys1;
        IFrequencyParameter m_rbwOnKeys2;
        IFrequencyParameter m_rbwOnKeys3;
        IFrequencyParameter m_rbwOnKeys4;
        IFrequencyParameter m_rbwOnKeys5;
        IFrequencyParameter m_rbwOnKeys6;
        IBooleanParameter m_rbwAuto;

        public RtsaRbwEnumPanelInfo(IDataDictionary data)
            : base(data, new object[] { data })
        {
            m_rbwEnum = data.SafeGet<IEnumParameter>("RtsaRBWs");
            m_rbwShape = data.SafeGet<IEnumParameter>("RtsaRBWShape");
            m_rbwOnKeys1 = data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys1");
            m_rbwOnKeys2 = data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys2");
            m_rbwOnKeys3 = data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys3");
            m_rbwOnKeys4 = data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys4");
            m_rbwOnKeys5 = data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys5");
            m_rbwOnKeys6 = data.SafeGet<IFrequencyParameter>("RtsaRbwOnKeys6");
            m_rbwAuto = data.SafeGet<IBooleanParameter>("RbwMode");

            // The buttons do not exist yet, so the null checks in the handler make this call do
            // nothing; AddKeys repeats it once the keys are built.
            RbwEnum_ValueChanged(this, null);
            AddKeys();
        }
        protected override void ConnectEvents()
        {
            m_rbwShape.AfterValueChanged += RbwEnum_ValueChanged;
            m_rbwAuto.AfterValueChanged += RbwAuto_AfterValueChanged;
            // A change to the shape or to the first preset frequency refreshes the text of every
            // built key.
            m_rbwOnKeys1.AfterValueChanged += RbwEnum_ValueChanged;
            
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            m_rbwShape.AfterValueChanged -= RbwEnum_ValueChanged;
            m_rbwAuto.AfterValueChanged -= RbwAuto_AfterValueChanged;
            m_rbwOnKeys1.AfterValueChanged -= RbwEnum_ValueChanged;

            base.DisconnectEvents();
        }

        public void RbwEnum_ValueChanged(object sender, System.EventArgs e)
        {
            // Key 1 always exists after AddKeys; this guard only matters for the call made from
            // the constructor.
            if (m_rbw1Btn != null)
            {
                m_rbw1Btn.SupplementalText = m_rbwOnKeys1.FormattedValue;
            }

            // Keys 2 to 6 are created together, so checking key 2 covers all five; a flat shape
            // skips them.
            if (m_rbw2Btn != null)
            {
                m_rbw2Btn.SupplementalText = m_rbwOnKeys2.FormattedValue;
                m_rbw3Btn.SupplementalText = m_rbwOnKeys3.FormattedValue;
                m_rbw4Btn.SupplementalText = m_rbwOnKeys4.FormattedValue;
                m_rbw5Btn.SupplementalText = m_rbwOnKeys5.FormattedValue;
                m_rbw6Btn.SupplementalText = m_rbwOnKeys6.FormattedValue;
            }
        }

        void RbwAuto_AfterValueChanged(object sender, System.EventArgs e)
        {
            // Selected highlights the Auto key while RBW mode is on; Normal clears the highlight
            // when it is off.
            if (m_rbwAuto.Value)
            {
                m_auto.KeyState = SoftKeyStates.Selected;
            }
            else
            {
                m_auto.KeyState = SoftKeyStates.Normal;
            }
        }

        void AddKeys()
        {
            Title = SoftpanelResources.BW;
            Name = "m_rbw";
            HelpContext = 3048;

            m_auto = SoftKeyInfoFactory.CreateInstance(m_auto);
            m_auto.Name = "_auto";
            m_auto.ButtonStyle = ImmediateActionStyle.Normal;
            m_auto.SetMultilineLabels(SoftpanelResources.Auto);
            // Auto is tied to the RBW mode flag through SelectedBooleanParameter and returns to
            // the previous panel, like the preset keys.
            m_auto.SelectedBooleanParameter= m_rbwAuto;
            m_auto.BranchContext = ReturnToPrevious;
            m_auto.HelpContext = 52008;
            this.Add(m_auto);

            m_rbw1Btn = SoftKeyInfoFactory.CreateInstance(m_rbw1Btn);
            m_rbw1Btn.Name = "m_rbw1Btn";
            m_rbw1Btn.ButtonStyle = ImmediateActionStyle.ChangeLabelStatically;
            m_rbw1Btn.SetMultilineLabels(SoftpanelResources.ResBw1);
            // ButtonData carries the RtsaBWType member this key represents within the one-of-N
            // list bound to m_rbwEnum.
            m_rbw1Btn.ButtonData = RtsaBWType.Type1;
            m_rbw1Btn.HelpContext = 52009;
            m_rbw1Btn.BranchContext = ReturnToPrevious;
            this.Add(m_rbw1Btn);

            // Any shape other than Flat gets all six presets, while a flat filter offers only the
            // first. The choice is made only here, so a later shape change updates texts but does
            // not add or remove keys.
            if(!m_rbwShape.Value.Equals(RtsaFilterType.Flat))
            {
                m_rbw2Btn = SoftKeyInfoFactory.CreateInstance(m_rbw2Btn);
                m_rbw2Btn.Name = "m_rbw2Btn";
                m_rbw2Btn.ButtonStyle = ImmediateActionStyle.ChangeLabelStatically;
                m_rbw2Btn.SetMultilineLabels(SoftpanelResources.ResBw2);
                m_rbw2Btn.ButtonData = RtsaBWType.Type2;
                m_rbw2Btn.HelpContext = 52010;
                m_rbw2Btn.BranchContext = ReturnToPrevious;
                this.Add(m_rbw2Btn);

                m_rbw3Btn = SoftKeyInfoFactory.CreateInstance(m_rbw3Btn);
                m_rbw3Btn.Name = "m_rbw3Btn";
                m_rbw3Btn.ButtonStyle = ImmediateActionStyle.ChangeLabelStatically;
                m_rbw3Btn.SetMultilineLabels(SoftpanelResources.ResBw3);
                m_rbw3Btn.ButtonData = RtsaBWType.Type3;
                m_rbw3Btn.HelpContext = 52011;
                m_rbw3Btn.BranchContext = ReturnToPrevious;
                this.Add(m_rbw3Btn);

                m_rbw4Btn = SoftKeyInfoFactory.CreateInstance(m_rbw4Btn);
                m_rbw4Btn.Name = "m_rbw4Btn";
                m_rbw4Btn.ButtonStyle = ImmediateActionStyle.ChangeLabelStatically;
                m_rbw4Btn.SetMultilineLabels(SoftpanelResources.ResBw4);
                m_rbw4Btn.ButtonData = RtsaBWType.Type4;
                m_rbw4Btn.HelpContext = 52012;
                m_rbw4Btn.BranchContext = ReturnToPrevious;
                this.Add(m_rbw4Btn);

                m_rbw5Btn = SoftKeyInfoFactory.CreateInstance(m_rbw5Btn);
                m_rbw5Btn.Name = "m_rbw5Btn";
                m_rbw5Btn.ButtonStyle = ImmediateActionStyle.ChangeLabelStatically;
                m_rbw5Btn.SetMultilineLabels(SoftpanelResources.ResBw5);
                m_rbw5Btn.ButtonData = RtsaBWType.Type5;
                m_rbw5Btn.HelpContext = 52013;
                m_rbw5Btn.BranchContext = ReturnToPrevious;
                this.Add(m_rbw5Btn);

                m_rbw6Btn = SoftKeyInfoFactory.CreateInstance(m_rbw6Btn);
                m_rbw6Btn.Name = "m_rbw6Btn";
                m_rbw6Btn.ButtonStyle = ImmediateActionStyle.ChangeLabelStatically;
                m_rbw6Btn.SetMultilineLabels(SoftpanelResources.ResBw6);
                m_rbw6Btn.ButtonData = RtsaBWType.Type6;
                m_rbw6Btn.HelpContext = 52014;
                m_rbw6Btn.BranchContext = ReturnToPrevious;
                this.Add(m_rbw6Btn);

                OneOfNInfoList list = new OneOfNInfoList(
                m_rbw1Btn,
                m_rbw2Btn,
                m_rbw3Btn,
                m_rbw4Btn,
                m_rbw5Btn,
                m_rbw6Btn);
                // Binding the list to m_rbwEnum links which preset key is selected with the RBW
                // enum value.
                list.BindParameter = m_rbwEnum;
                this.OneOfNInfoListCollection.Add(list);
            }
            else //if flat
            {
                // In the flat case the list holds key 1 alone, still bound to the same enum.
                OneOfNInfoList list = new OneOfNInfoList(
                m_rbw1Btn);
                list.BindParameter = m_rbwEnum;
                this.OneOfNInfoListCollection.Add(list);
            }

            // Fills each built key's bandwidth text now that the keys exist.
            RbwEnum_ValueChanged(this, null);

            // The Auto handler also serves as ActiveContext, so the key's highlight is refreshed
            // from m_rbwAuto through that callback.
            ActiveContext = this.RbwAuto_AfterValueChanged;
        }
    }
}
