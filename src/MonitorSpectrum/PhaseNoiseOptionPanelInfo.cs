/*
 * Selection panel with two latching keys, grouped as one-of-N and bound to the "Phase Noise Opt"
 * enum parameter. Key 1 carries Normal and starts Down, and key 2 carries WideOffsetPhaseNoiseOpt.
 * Both keys return to the previous panel. The args constructor takes a ComboBox from args[0].
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class PhaseNoiseOptionPanelInfo : SoftPanelInfo
    {
        public PhaseNoiseOptionPanelInfo(IDataDictionary dd, Object[] args)
            : this(dd)
        {
            // This throws if args is null or empty, or if its first element is not a ComboBox.
            m_PhaseNoiseOptionBox = (ComboBox)args[0];
        }
        public PhaseNoiseOptionPanelInfo(IDataDictionary dd)
            : base(dd)
        {

            InitializeComponent();
            // List order matches positions 0 and 1 and the ButtonData values below.
            var list = new OneOfNInfoList(new[] { m_Button1, m_Button2 });
            list.BindParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Phase Noise Opt");
            OneOfNInfoListCollection.Add(list);
            m_Button1.ButtonData = Types.PhaseNoiseOption.Normal;
            // These are the values whose supplemental text AdvancedPanelInfo shows.
            m_Button2.ButtonData = Types.PhaseNoiseOption.WideOffsetPhaseNoiseOpt;

            this.Name = "PhaseNoiseOption";
            this.Title = SoftpanelResources.PhaseNoiseOptionTitle;
            this.HelpContext = 18075;
        }
        private void InitializeComponent()
        {
            m_Button1 = SoftKeyInfoFactory.CreateInstance(m_Button1);
            m_Button2 = SoftKeyInfoFactory.CreateInstance(m_Button2);
            
            // 
            // m_Button1
            // 
            m_Button1.ButtonStyle = ImmediateActionStyle.LatchOff;
            m_Button1.Enabled = true;
            m_Button1.HelpContext = 18075;
            m_Button1.KeyState = SoftKeyStates.Down;
            m_Button1.SetMultilineLabels(SoftpanelResources.Normal);
            m_Button1.Name = "m_button1";
            m_Button1.Position = 0;
            m_Button1.UserEnabled = false;
            m_Button1.Visible = true;
            m_Button1.BranchContext = ReturnToPrevious;
            Add(m_Button1);
            // 
            // m_Button2
            // 
            m_Button2.ButtonStyle = ImmediateActionStyle.LatchOff;
            m_Button2.Enabled = true;
            m_Button2.HelpContext = 18075;
            m_Button2.KeyState = SoftKeyStates.Normal;
            m_Button2.SetMultilineLabels(SoftpanelResources.BestWideoffsetPhNoise);
            m_Button2.Name = "m_button2";
            m_Button2.Position = 1;
            m_Button2.UserEnabled = false;
            m_Button2.Visible = true;
            m_Button2.BranchContext = ReturnToPrevious;
            Add(m_Button2);
            

        }
        #region member variables

        private ComboBox m_PhaseNoiseOptionBox;

        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;
        #endregion
    }
}
