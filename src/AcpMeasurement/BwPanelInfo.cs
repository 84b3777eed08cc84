/*
 * Builds the bandwidth softkey panel with resolution bandwidth, video bandwidth and a filter type
 * selector, each bound to a data dictionary parameter. The measurement method gates the two
 * bandwidth keys: they are disabled in Parallel mode and enabled otherwise. That check runs once
 * in the constructor and again on each method change while events are connected.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Utils;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    /// <summary>
    /// Provides panel for controlling BW measurement parameters
    /// </summary>
    public class BwPanelInfo : Agilent.SA.Application.SoftPanelInfo
    {
        // soft keys
        IActiveFunctionSoftKeyInfo m_rbw;
        IActiveFunctionSoftKeyInfo m_vbw;
        IOneOfNMenuSoftKeyInfo m_filterTypeButton;
        /// <summary>
        /// Kept so ConnectEvents and DisconnectEvents can subscribe to its change event; it is
        /// fetched with as, so a missing entry leaves it null and those subscriptions throw.
        /// </summary>
        IEnumParameter m_measMethod;

        public BwPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitializeObjests();
            InitializeKeys();
            // Must follow InitializeKeys because it writes Enabled on the bandwidth keys; calling
            // it here sets their initial state without waiting for a method change.
            MeasMethodChanged(this, null);
            ActiveFunction = m_rbw;
            this.Name = SoftpanelResources.BandWidth;
            this.Title = SoftpanelResources.BandWidth;
            this.HelpContext = 42105;
        }

        private void InitializeObjests()
        {
            m_measMethod = _dataDictionary["MeasMethod"] as IEnumParameter;
        }

        private void InitializeKeys()
        {
            // Res BW
            m_rbw = SoftKeyInfoFactory.CreateInstance(m_rbw);
            m_rbw.ButtonStyle = ActiveFunctionStyle.NumericTextEntry;
            m_rbw.HelpContext = 42106;
            m_rbw.LabelText1 = SoftpanelResources.ResBw;
            m_rbw.Position = 0;
            // Starts disabled; the MeasMethodChanged call in the constructor sets the real Enabled
            // state right after the keys are built.
            m_rbw.UserEnabled = true;
            m_rbw.Enabled = false;
            m_rbw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Resolution Band Width");
            m_rbw.ApplyProperties();
            Add(m_rbw);

            // Video BW
            m_vbw = SoftKeyInfoFactory.CreateInstance(m_vbw);
            m_vbw.ButtonStyle = ActiveFunctionStyle.NumericTextEntry;
            m_vbw.HelpContext = 42107;
            m_vbw.LabelText1 = SoftpanelResources.VideoBw;
            m_vbw.Position = 1;
            m_vbw.UserEnabled = true;
            m_vbw.Enabled = false;
            m_vbw.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Video Bandwidth");
            m_vbw.ApplyProperties();
            Add(m_vbw);

            // Filter Type
            m_filterTypeButton = SoftKeyInfoFactory.CreateInstance(m_filterTypeButton);
            m_filterTypeButton.Name = "filterTypeButton ";
            m_filterTypeButton.ButtonStyle = OneOfNBranchStyle.OneOfNEnumerated;
            m_filterTypeButton.LabelText1 = "Filter Type";
            m_filterTypeButton.Position = 4;
            m_filterTypeButton.AutoReturn = 1;
            m_filterTypeButton.HelpContext = 42108;
            m_filterTypeButton.Param = _dataDictionary.SafeGet<IEnumParameter>("Resolution BW Shape");
            // Gaussian gets explicit label and sub-label text, while FlatTop uses the overload
            // that takes only the value and a help context.
            m_filterTypeButton.Add(FilterType.Gaussian, "Gaussian", "(Normal)", 42109);
            m_filterTypeButton.Add(FilterType.FlatTop, 42110);
            m_filterTypeButton.ApplyProperties();
            Add(m_filterTypeButton);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_measMethod.AfterValueChanged += new System.EventHandler(MeasMethodChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a newly built delegate works because delegates compare equal by target and
            // method, so this undoes the subscription added in ConnectEvents.
            m_measMethod.AfterValueChanged -= new System.EventHandler(MeasMethodChanged);
        }

        private void MeasMethodChanged(object sender, System.EventArgs e)
        {
            // Any method other than Parallel enables both bandwidth keys; the Filter Type key is
            // never changed here.
            if (((BluetoothEnums.MeasureMethod)_dataDictionary.SafeGet<IEnumParameter>("MeasMethod").Value).Equals(BluetoothEnums.MeasureMethod.Parallel))
            {
                m_vbw.Enabled = false;
                m_rbw.Enabled = false;
            }
            else
            {
                m_vbw.Enabled = true;
                m_rbw.Enabled = true;
            }

        }
    }
}
