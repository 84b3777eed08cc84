/*
 * Presents a three-key sideband selector (lower, upper, double) whose binding follows the DUT type
 * and system downconversion settings. The constructor decides once whether the DSB key is enabled
 * and builds the keys. BindDynamicKeys then binds them to the sideband parameter returned by
 * NoiseFigureFunctions. ConnectEvents subscribes to changes of "DUT" and "SysDownConv" so that
 * each change rebinds the list, and DisconnectEvents removes those handlers.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using Keysight.SA.Data;
    using Agilent.SA.Types;
    using InstInterfaces = Agilent.SA.InstInterfaces;
    using SAUtilities = Agilent.SA.Utilities;
    using System;
    using Agilent.SA.AppCommon;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using System.Runtime.CompilerServices;

    public class SidebandPanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_Button1;
        private IOneOfNSelectionSoftKeyInfo m_Button2;
        private IOneOfNSelectionSoftKeyInfo m_Button3;
        private OneOfNInfoList m_List;
        private SoftPanelContainer m_CurrentSoftPanelContainer;
        private bool m_EnableDsb;
        private bool m_IsSysDownconv;

        public SidebandPanelInfo(InstInterfaces.IDataDictionary dd, object[] parameters) : base(dd, parameters)
        {
            IEnumParameter enumParameter = dd.SafeGet<IEnumParameter>("DUT");
            IBooleanParameter sysDownConv = dd.SafeGet<IBooleanParameter>("SysDownConv");
            m_IsSysDownconv = (bool) parameters[0];
            // For the non-system panel, DSB is enabled when the DUT is a frequency converter, or a
            // small-signal amplifier with system downconversion on; for example, a small-signal
            // amplifier with SysDownConv false leaves it false.
            if (((DUTTypes) enumParameter.Value == DUTTypes.FrequencyConverter) || (((DUTTypes) enumParameter.Value == DUTTypes.SMALLSIGNALAMP) && (sysDownConv.Value == true)))
            {
                if (m_IsSysDownconv == false)
                {
                    m_EnableDsb = true;
                }
            }
            // For the system panel this overwrites the result above: DSB is enabled only for a
            // small-signal amplifier DUT.
            if (m_IsSysDownconv == true)
            {
                m_EnableDsb = (DUTTypes) enumParameter.Value == DUTTypes.SMALLSIGNALAMP;
            }
            this.InitializeComponent();
            this.BindDynamicKeys();
            this.m_Button1.ButtonData = SideBandTypes.Lower;
            this.m_Button2.ButtonData = SideBandTypes.Upper;
            this.m_Button3.ButtonData = SideBandTypes.DSB;
            this.m_Button3.Enabled = m_EnableDsb;
        }

        protected override void ConnectEvents()
        {
            IEnumParameter enumParameter = _dataDictionary.SafeGet<IEnumParameter>("DUT");
            IBooleanParameter sysDownConv = _dataDictionary.SafeGet<IBooleanParameter>("SysDownConv");
            base.ConnectEvents();
            enumParameter.AfterValueChanged += new EventHandler(this.FrequencyConverterTypeChanged);
            sysDownConv.AfterValueChanged += new EventHandler(this.FrequencyConverterTypeChanged);
            // From here on BindDynamicKeys also updates the active function, since the container
            // is no longer null.
            this.m_CurrentSoftPanelContainer = base.ParentControl as SoftPanelContainer;
            ActiveFunctionControl activeFunction = this.m_CurrentSoftPanelContainer.ActiveFunction;
            activeFunction.SelectedObject = (m_IsSysDownconv == true) ? NoiseFigureFunctions.GetSysDownconvSideband(_dataDictionary) : NoiseFigureFunctions.GetDUTSideband(_dataDictionary);
        }

        protected override void DisconnectEvents()
        {
            IEnumParameter enumParameter = _dataDictionary.SafeGet<IEnumParameter>("DUT");
            IBooleanParameter sysDownConv = _dataDictionary.SafeGet<IBooleanParameter>("SysDownConv");
            base.DisconnectEvents();
            // A new delegate still removes the earlier subscription, because C# delegate equality
            // compares target and method.
            enumParameter.AfterValueChanged -= new EventHandler(this.FrequencyConverterTypeChanged);
            sysDownConv.AfterValueChanged -= new EventHandler(this.FrequencyConverterTypeChanged);
        }

        private void InitializeComponent()
        {
            this.m_Button1 = (IOneOfNSelectionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_Button1);
            this.m_Button2 = (IOneOfNSelectionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_Button2);
            this.m_Button3 = (IOneOfNSelectionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_Button3);
            this.m_Button1.ButtonStyle = ImmediateActionStyle.Fixed;
            this.m_Button1.Enabled = true;
            this.m_Button1.HelpContext = -1;
            this.m_Button1.KeyState = SoftKeyStates.Title | SoftKeyStates.Term;
            this.m_Button1.SetMultilineLabels(SoftpanelResources.LSB);
            this.m_Button1.Name = "m_button1";
            this.m_Button1.Position = 0;
            this.m_Button1.UserEnabled = false;
            this.m_Button1.Visible = true;
            this.m_Button1.HelpContext = (m_IsSysDownconv == true) ? 0x6d6d : 0x6b04;
            base.Add(this.m_Button1);
            this.m_Button2.ButtonStyle = ImmediateActionStyle.Fixed;
            this.m_Button2.Enabled = true;
            this.m_Button2.HelpContext = -1;
            this.m_Button2.KeyState = SoftKeyStates.Title;
            this.m_Button2.SetMultilineLabels(SoftpanelResources.UpperSideBandAbbreviation);
            this.m_Button2.Name = "m_button2";
            this.m_Button2.Position = 1;
            this.m_Button2.UserEnabled = false;
            this.m_Button2.Visible = true;
            this.m_Button2.HelpContext = (m_IsSysDownconv == true) ? 0x6d6d : 0x6b04;
            base.Add(this.m_Button2);
            this.m_Button3.ButtonStyle = ImmediateActionStyle.Fixed;
            this.m_Button3.Enabled = true;
            this.m_Button3.HelpContext = -1;
            this.m_Button3.KeyState = SoftKeyStates.Title;
            this.m_Button3.SetMultilineLabels(SoftpanelResources.DSB);
            this.m_Button3.Name = "m_button2";
            this.m_Button3.Position = 2;
            this.m_Button3.UserEnabled = false;
            this.m_Button3.Visible = true;
            this.m_Button3.HelpContext = (m_IsSysDownconv == true) ? 0x6d6d : 0x6b04;
            base.Add(this.m_Button3);
            if (m_IsSysDownconv == true)
            {
                base.Name = "Sys Sideband";
            }
            else
            {
                base.Name = "Sideband";
            }
            base.Title = SoftpanelResources.SidebandTitle;
            base.HelpContext = (m_IsSysDownconv == true) ? 0x6d6d : 0x6b04;
        }

        private void BindDynamicKeys()
        {
            IEnumParameter item;
            if (this.m_IsSysDownconv == true)
            {
                item = NoiseFigureFunctions.GetSysDownconvSideband(_dataDictionary);
            }
            else
            {
                item = NoiseFigureFunctions.GetDUTSideband(_dataDictionary);
            }
            // Removing the previous list first keeps exactly one sideband list in the collection
            // when this runs again after a parameter change.
            if (base.OneOfNInfoListCollection.Contains(this.m_List))
            {
                base.OneOfNInfoListCollection.Remove(this.m_List);
            }
            this.m_List = new OneOfNInfoList(new IOneOfNSelectionInfo[] { this.m_Button1, this.m_Button2, this.m_Button3 });
            this.m_List.BindParameter = item;
            base.OneOfNInfoListCollection.Add(this.m_List);
            // The container is null while the constructor runs, so the first binding skips the
            // active function.
            if (this.m_CurrentSoftPanelContainer != null)
            {
                ActiveFunctionControl activeFunction = this.m_CurrentSoftPanelContainer.ActiveFunction;
                activeFunction.SelectedObject = item;
            }
        }

        private void FrequencyConverterTypeChanged(object sender, EventArgs e)
        {
            // Only the binding is refreshed here; the DSB key's Enabled state keeps the value
            // computed in the constructor.
            this.BindDynamicKeys();
        }
    }
}
