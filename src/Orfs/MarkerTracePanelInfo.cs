/*
 * Shows a panel of four two-line buttons, each standing for one marker trace value, and keeps the
 * choice in step with the entry of the selected marker in the "MarkerTraceEnum" array from the
 * data dictionary. The buttons form one one-of-N group bound to a local enum parameter,
 * m_markerTrace. When the panel becomes active, OnActiveContext copies the selected marker's entry
 * into that parameter and then enables only the buttons that suit the current "MeasMethod" value.
 * Later changes to m_markerTrace are written back to the array by OnMarkerTraceValueChanged, and
 * any button click returns to the previous panel.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.MAC.Orfs;

namespace Agilent.SA.Measurements.Orfs
{
    public class MarkerTracePanelInfo : SoftPanelInfo
    {
        private InstInterfaces.IDataDictionary m_dataDictionary;
        private EventHandler m_onClickEventHandler;

        /// <summary>
        /// Holds a 1-based marker number, so every array access below subtracts one from its value.
        /// </summary>
        private IIntParameter m_selectedMarkerIndex;
        /// <summary>
        /// Holds one marker trace entry per marker; this panel reads and writes only the entry of
        /// the selected marker.
        /// </summary>
        private IEnumParameterArray m_markerTraceArray;
        /// <summary>
        /// Holds the panel's own copy of the selected marker's trace; the one-of-N group is bound
        /// to it.
        /// </summary>
        private IEnumParameter m_markerTrace;
        private IEnumParameter m_measMethod;
        /// <summary>
        /// Set only while OnActiveContext loads the array entry into m_markerTrace, so that the
        /// load is not written straight back.
        /// </summary>
        private bool m_markerTraceValueChangedSuppressed;

        /// <summary>
        /// Each button's ButtonData holds the OrfsMeasurement.MarkerTrace value it stands for.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_rfEnvModButton;
        private IOneOfNSelectionSoftKeyInfo m_rfEnvSwButton;
        private IOneOfNSelectionSoftKeyInfo m_swpSpecModButton;
        private IOneOfNSelectionSoftKeyInfo m_limitModButton;

        public MarkerTracePanelInfo(InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            m_dataDictionary = dic;
            m_selectedMarkerIndex = m_dataDictionary["SelectedMarker"] as IIntParameter;
            m_markerTraceArray = m_dataDictionary["MarkerTraceEnum"] as IEnumParameterArray;
            m_measMethod = m_dataDictionary["MeasMethod"] as IEnumParameter;
            m_onClickEventHandler = new EventHandler(OnClick);

            // base parameter
            m_markerTrace = new EnumParameter<OrfsMeasurement.MarkerTrace>(false, null);
            // The default is set before the handler is attached, so this assignment never reaches
            // OnMarkerTraceValueChanged or the marker array.
            m_markerTrace.Value = OrfsMeasurement.MarkerTrace.RfEnvMod;
            m_markerTrace.AfterValueChanged += new EventHandler(OnMarkerTraceValueChanged);

            // Must run before the one-of-N list is built, because the four button fields are still
            // null until InitializePanel creates them.
            InitializePanel();

            // OneOfN definition
            OneOfNInfoList ofn = new OneOfNInfoList(m_rfEnvModButton, m_rfEnvSwButton, m_swpSpecModButton, m_limitModButton);
            ofn.BindParameter = m_markerTrace;
            OneOfNInfoListCollection.Add(ofn);

            Name = "MarkerTracePanel";
            Title = ResourceCatalog.SoftpanelResources.MarkerTrace;
            ActiveContext = OnActiveContext;

            // Help contexts are set only when a first argument is given, and that argument is cast
            // to MeasMode.
            if ((args != null) && (args[0] != null))
            {
                var meas = (MeasMode)args[0];
                int helpContext;
                // Orfs mode gets one help ID and every other mode gets another; the panel and all
                // four buttons share the same ID.
                if (meas == MeasMode.Orfs)
                {
                    helpContext = 14063;
                }
                else
                {
                    helpContext = 11063;
                }
                HelpContext = helpContext;
                m_rfEnvModButton.HelpContext = helpContext;
                m_rfEnvSwButton.HelpContext = helpContext;
                m_swpSpecModButton.HelpContext = helpContext;
                m_limitModButton.HelpContext = helpContext;
            }
        }

        #region Initialize Panel
        private void InitializePanel()
        {
            // OneOfN style creation
            m_rfEnvModButton = SoftKeyInfoFactory.CreateInstance(m_rfEnvModButton);
            m_rfEnvSwButton = SoftKeyInfoFactory.CreateInstance(m_rfEnvSwButton);
            m_swpSpecModButton = SoftKeyInfoFactory.CreateInstance(m_swpSpecModButton);
            m_limitModButton = SoftKeyInfoFactory.CreateInstance(m_limitModButton);

            // Set RF Envelope/Mod button
            m_rfEnvModButton.ButtonStyle = AppCommon.ImmediateActionStyle.TwoLine;
            m_rfEnvModButton.Enabled = true;
            m_rfEnvModButton.KeyState = AppCommon.SoftKeyStates.Normal;
            m_rfEnvModButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RfEnvelope);
            m_rfEnvModButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
            m_rfEnvModButton.Name = "m_rfEnvModButton";
            m_rfEnvModButton.UserEnabled = false;
            m_rfEnvModButton.Visible = true;
            m_rfEnvModButton.Click = m_onClickEventHandler;
            // Ties this button to the RfEnvMod value; the other three buttons are tied to RfEnvSw,
            // SwpSpecMod and LimitMod.
            m_rfEnvModButton.ButtonData = OrfsMeasurement.MarkerTrace.RfEnvMod;

            // Set RF Envelope/Switching button
            m_rfEnvSwButton.ButtonStyle = AppCommon.ImmediateActionStyle.TwoLine;
            m_rfEnvSwButton.Enabled = true;
            m_rfEnvSwButton.KeyState = AppCommon.SoftKeyStates.Normal;
            m_rfEnvSwButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RfEnvelope);
            m_rfEnvSwButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Switching);
            m_rfEnvSwButton.Name = "m_rfEnvSwButton";
            m_rfEnvSwButton.UserEnabled = false;
            m_rfEnvSwButton.Visible = true;
            m_rfEnvSwButton.Click = m_onClickEventHandler;
            m_rfEnvSwButton.ButtonData = OrfsMeasurement.MarkerTrace.RfEnvSw;

            // Set Sweeping Spectrum/Modulation button
            m_swpSpecModButton.ButtonStyle = AppCommon.ImmediateActionStyle.TwoLine;
            m_swpSpecModButton.Enabled = true;
            m_swpSpecModButton.KeyState = AppCommon.SoftKeyStates.Normal;
            m_swpSpecModButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SwpSpectrum);
            m_swpSpecModButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
            m_swpSpecModButton.Name = "m_swpSpecModButton";
            m_swpSpecModButton.UserEnabled = false;
            m_swpSpecModButton.Visible = true;
            m_swpSpecModButton.Click = m_onClickEventHandler;
            m_swpSpecModButton.ButtonData = OrfsMeasurement.MarkerTrace.SwpSpecMod;

            // Set Limit/Modulation button
            m_limitModButton.ButtonStyle = AppCommon.ImmediateActionStyle.TwoLine;
            m_limitModButton.Enabled = true;
            m_limitModButton.KeyState = AppCommon.SoftKeyStates.Normal;
            m_limitModButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Limit);
            m_limitModButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);
            m_limitModButton.Name = "m_limitModButton";
            m_limitModButton.UserEnabled = false;
            m_limitModButton.Visible = true;
            m_limitModButton.Click = m_onClickEventHandler;
            m_limitModButton.ButtonData = OrfsMeasurement.MarkerTrace.LimitMod;

            // add softkey to panel
            Add(m_rfEnvModButton);
            Add(m_rfEnvSwButton);
            Add(m_swpSpecModButton);
            Add(m_limitModButton);
        }
        #endregion

        #region Event Connect / Disconnect
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Shared by all four buttons: a click only calls Previous(), and the chosen value reaches
        /// the marker array through the bound m_markerTrace and OnMarkerTraceValueChanged.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Without this flag, loading the array entry would fire OnMarkerTraceValueChanged and
            // write the same value back into the array.
            m_markerTraceValueChangedSuppressed = true;
            // For example, with marker 2 selected, element 1 of the array is read.
            m_markerTrace.Value = m_markerTraceArray[m_selectedMarkerIndex.Value - 1].Value;
            m_markerTraceValueChangedSuppressed = false;

            // Runs on every activation, so the enabled buttons match the measurement method in
            // effect at that time.
            SwitchSoftKeyState();
        }

        private void OnMarkerTraceValueChanged(object sender, EventArgs e)
        {
            // Only changes made while no load is in progress are copied to the array.
            if (!m_markerTraceValueChangedSuppressed)
            {
                // For example, with marker 3 selected, element 2 of the array receives the new
                // trace value.
                m_markerTraceArray[m_selectedMarkerIndex.Value - 1].Value = m_markerTrace.Value;
            }
        }

        private void OnMeasMethodValueChanged(object sender, EventArgs e)
        {
            SwitchSoftKeyState();
        }
        #endregion

        #region Private Method
        private void SwitchSoftKeyState()
        {
            // OneToTwo enables only the two RF envelope buttons, and OneToThree enables only the
            // swept spectrum and limit buttons.
            switch ((MeasMethod)m_measMethod.Value)
            {
                case MeasMethod.OneToTwo:
                    m_rfEnvModButton.Enabled = true;
                    m_rfEnvSwButton.Enabled = true;
                    m_swpSpecModButton.Enabled = false;
                    m_limitModButton.Enabled = false;
                    break;

                case MeasMethod.OneToThree:
                    m_rfEnvModButton.Enabled = false;
                    m_rfEnvSwButton.Enabled = false;
                    m_swpSpecModButton.Enabled = true;
                    m_limitModButton.Enabled = true;
                    break;

                // Any other method disables all four buttons.
                default:
                    m_rfEnvModButton.Enabled = false;
                    m_rfEnvSwButton.Enabled = false;
                    m_swpSpecModButton.Enabled = false;
                    m_limitModButton.Enabled = false;
                    break;
            }
        }
        #endregion

    }
}
