/*
 * Selection panel with four latching keys, grouped as one-of-N and bound to the "Freq Conversion
 * Type" enum parameter. Each key's ButtonData holds the enum value it stands for, and every key
 * returns to the previous panel when pressed. The Auto key starts in the Down state.
 */
using System;

using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
    public class FreqConversionTypePanelInfo : SoftPanelInfo
    {
        public FreqConversionTypePanelInfo(IDataDictionary dd, Object[] args)
            : this(dd)
        {
            // args[0] must be a ComboBox. A null array throws NullReferenceException, an empty one
            // throws IndexOutOfRangeException, and any other type throws InvalidCastException.
            m_FreqConversionTypeBox = (ComboBox)args[0];
        }
        public FreqConversionTypePanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitializeComponent();
            // The list order matches key positions 0 to 3 and the ButtonData values set below.
            var list = new OneOfNInfoList(new[] { m_Button1, m_Button2, m_Button3, m_Button4});
            list.BindParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Freq Conversion Type");
            OneOfNInfoListCollection.Add(list);
            // Positions 0 to 3 map to Auto, SingleHighSideLO, SingleLowSideLO and
            // ImageProtectScan. These are the same values AdvancedPanelInfo turns into
            // supplemental text.
            m_Button1.ButtonData = Types.FreqConversionType.Auto;
            m_Button2.ButtonData = Types.FreqConversionType.SingleHighSideLO;
            m_Button3.ButtonData = Types.FreqConversionType.SingleLowSideLO;
            m_Button4.ButtonData = Types.FreqConversionType.ImageProtectScan;

            this.Name = "FreqConversionType";
            this.Title = SoftpanelResources.FreqConversionTitle;
            this.HelpContext = 18074;


        }
        private void InitializeComponent()
        {
            m_Button1 = SoftKeyInfoFactory.CreateInstance(m_Button1);
            m_Button2 = SoftKeyInfoFactory.CreateInstance(m_Button2);
            m_Button3 = SoftKeyInfoFactory.CreateInstance(m_Button3);
            m_Button4 = SoftKeyInfoFactory.CreateInstance(m_Button4);
            // 
            // m_Button1
            // 
            m_Button1.ButtonStyle = ImmediateActionStyle.LatchOff;
            m_Button1.Enabled = true;
            m_Button1.HelpContext = 18074;
            m_Button1.KeyState = SoftKeyStates.Down;
            m_Button1.SetMultilineLabels(SoftpanelResources.Auto);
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
            m_Button2.HelpContext = 18074;
            m_Button2.KeyState = SoftKeyStates.Normal;
            m_Button2.SetMultilineLabels(SoftpanelResources.SingleHighSide);
            m_Button2.Name = "m_button2";
            m_Button2.Position = 1;
            m_Button2.UserEnabled = false;
            m_Button2.Visible = true;
            m_Button2.BranchContext = ReturnToPrevious;
            Add(m_Button2);
            // 
            // m_Button3
            // 
            m_Button3.ButtonStyle = ImmediateActionStyle.LatchOff;
            m_Button3.Enabled = true;
            m_Button3.HelpContext = 18074;
            m_Button3.KeyState = SoftKeyStates.Normal;
            m_Button3.SetMultilineLabels(SoftpanelResources.SingleLowSide);
            m_Button3.Name = "m_button3";
            m_Button3.Position = 2;
            m_Button3.UserEnabled = false;
            m_Button3.Visible = true;
            m_Button3.BranchContext = ReturnToPrevious;
            Add(m_Button3);
            // 
            // m_Button4
            // 
            m_Button4.ButtonStyle = ImmediateActionStyle.LatchOff;
            m_Button4.Enabled = true;
            m_Button4.HelpContext = 18074;
            m_Button4.KeyState = SoftKeyStates.Normal;
            m_Button4.SetMultilineLabels(SoftpanelResources.ImageProtect);
            m_Button4.Name = "m_button4";
            m_Button4.Position = 3;
            m_Button4.UserEnabled = false;
            m_Button4.Visible = true;
            m_Button4.BranchContext = ReturnToPrevious;
            Add(m_Button4);




        }
        #region member variables

        private ComboBox m_FreqConversionTypeBox;

        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;
        private IOneOfNSelectionSoftKeyInfo m_Button3;
        private IOneOfNSelectionSoftKeyInfo m_Button4;

        #endregion
    }
}
