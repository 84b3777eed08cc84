/*
 * Builds the View/Display soft panel for the ACP measurement: a Display branch key that opens
 * DisplayPanelInfo with the data dictionary and view container, plus RF Envelope and RF Spectrum
 * keys grouped as a one-of-N choice bound to the ViewSelect parameter. The constructor reads the
 * MeasMethod parameter, creates and adds the keys, runs MeasMethodChanged once and then registers
 * the group. While events are connected, each change to MeasMethod runs MeasMethodChanged again to
 * set the RF Envelope key's Enabled state.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using ResourceCatalog = Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    public class ViewDisplayPanel : SoftPanelInfo
    {
        IBranchSoftKeyInfo m_Display;
        IOneOfNSelectionSoftKeyInfo m_RFEnvelope;
        IOneOfNSelectionSoftKeyInfo m_RfSpectrum;

        MeasurementViewContainer m_viewContainer;
        private IEnumParameter m_measMethod;

        public ViewDisplayPanel(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // m_viewContainer stays null when args[0] is null or is not a
            // MeasurementViewContainer, and it is passed on unchanged to the Display branch.
            if (args[0] != null)
                m_viewContainer = args[0] as MeasurementViewContainer;

            m_measMethod = _dataDictionary.SafeGet<IEnumParameter>("MeasMethod");

            // InitializePanel must run before MeasMethodChanged and before the one-of-N group
            // below, since both use the key fields it creates.
            InitializePanel();


            // adjust the RF Env according the to the Meas Method
            this.MeasMethodChanged(this, null);

            // Grouping the two keys lets the bound ViewSelect parameter decide which one is
            // selected, and each key's ButtonData holds the ViewSelect value it stands for.
            OneOfNInfoList oneOfNSelectionInfoList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_RFEnvelope, m_RfSpectrum });

            oneOfNSelectionInfoList.BindParameter = _dataDictionary["ViewSelect"] as IEnumParameter;

            this.OneOfNInfoListCollection.Add(oneOfNSelectionInfoList);

            Name = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ViewDisplayTitle;
            Title = ResourceCatalog.SoftpanelResources.ViewDisplayTitle;
            HelpContext = 42165;
        }

        private void InitializePanel()
        {

            // Each field is still null when it is passed to the factory, and the returned instance
            // replaces it before any property is set.
            m_Display = SoftKeyInfoFactory.CreateInstance(m_Display);
            m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
            m_RfSpectrum = SoftKeyInfoFactory.CreateInstance(m_RfSpectrum);

            // The Display key is a branch: pressing it activates DisplayPanelInfo with the same
            // data dictionary and view container this panel received.
            m_Display.BranchContext = new SoftPanelActivationInfo(typeof(DisplayPanelInfo), 
                new object[] { _dataDictionary, m_viewContainer});
            m_Display.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.HARDKEY;
            m_Display.Enabled = true;
            m_Display.LabelText1 = ResourceCatalog.SoftpanelResources.Display;
            m_Display.Name = ResourceCatalog.SoftpanelResources.Display;
            m_Display.Position = 0;
            m_Display.Visible = true;
            m_Display.HelpContext = 3440;


            m_RFEnvelope.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HARDKEY;
            m_RFEnvelope.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NOT_SELECTED;
            m_RFEnvelope.ButtonData = ViewSelect.RFEnvelope;
            m_RFEnvelope.LabelText1 = ResourceCatalog.SoftpanelResources.RfEnvelope;
            m_RFEnvelope.Name = ResourceCatalog.SoftpanelResources.RfEnvelope;
            m_RFEnvelope.HelpContext = 42167;
            m_RFEnvelope.UserEnabled = true;

            m_RfSpectrum.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.HARDKEY;
            m_RfSpectrum.KeyState = Agilent.SA.AppCommon.SoftKeyStates.NOT_SELECTED;
            m_RfSpectrum.ButtonData = ViewSelect.RFSpectrum;
            m_RfSpectrum.LabelText1 = ResourceCatalog.SoftpanelResources.RfSpectrum;
            m_RfSpectrum.Name = ResourceCatalog.SoftpanelResources.RfSpectrum;
            m_RfSpectrum.HelpContext = 42168;

            Add(m_Display);
            Add(m_RFEnvelope);
            Add(m_RfSpectrum);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // The handler is attached here and detached in DisconnectEvents, so MeasMethod changes
            // reach it only while the panel's events are connected.
            this.m_measMethod.AfterValueChanged += MeasMethodChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            this.m_measMethod.AfterValueChanged -= MeasMethodChanged;
        }

        private void MeasMethodChanged(object sender, EventArgs e)
        {
            if ((BluetoothEnums.MeasureMethod)m_measMethod.Value == BluetoothEnums.MeasureMethod.Legacy)
                this.m_RFEnvelope.Enabled = true;
            else
                this.m_RFEnvelope.Enabled = true;
        }

    }  // end class ViewDisplayPanel
}
