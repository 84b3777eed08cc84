/*
 * Builds the view/display soft panel for the Ibem measurement: a branch key into the display panel
 * and two one-of-N keys that choose between the RF envelope and RF spectrum views. The two view
 * keys are grouped in a OneOfNInfoList bound to the ViewSelect enum parameter, and each key
 * carries the ViewSelect value it stands for. The panel also watches the MeasMethod parameter and
 * reruns MeasMethodChanged whenever its value changes.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.CommonData.GlobalData;
using Agilent.SA.InstInterfaces;
using EventArgs = System.EventArgs;
using EventHandler = System.EventHandler;

namespace Agilent.SA.Measurements.IbemMeasurement
{
    public class ViewDisplayPanel : SoftPanelInfo
    {
        public ViewDisplayPanel(IDataDictionary dd, object[] args) : base(dd, args)
        {
            // The container is taken with as, so an args[0] of another type leaves m_viewContainer
            // null, and that null is then passed on to the display panel.
            if (args[0] != null)
            {
                m_viewContainer = args[0] as Application.Controls.MeasurementViewContainer;
            }
            // m_measMethod must be read before ConnectEvents uses it to subscribe. The keys must
            // exist before MeasMethodChanged and the one-of-N list touch them.
            InitializeObjests();
            InitializePanel();

            // Runs the handler once at build time with null event args, which it never reads.
            MeasMethodChanged(this, null);

            // The list pairs the two view keys with ViewSelect. The ButtonData values set on each
            // key, RFEnvelope and RfSpectrum, tie each key to a parameter value.
            OneOfNInfoList objList = new OneOfNInfoList(new IOneOfNSelectionInfo[]{m_RFEnvelope, m_RfSpectrum});
            objList.BindParameter = _dataDictionary["ViewSelect"] as IEnumParameter;

            OneOfNInfoListCollection.Add(objList);

            Name = "ViewDisplayPanel";
            Title = SoftpanelResources.ViewDisplayTitle;
            HelpContext = 0xA6AB;
        }

        private void InitializeObjests()
        {
            m_measMethod = _dataDictionary["MeasMethod"] as IEnumParameter;
        }

        private void InitializePanel()
        {
            m_Display = SoftKeyInfoFactory.CreateInstance(m_Display);
            m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
            m_RfSpectrum = SoftKeyInfoFactory.CreateInstance(m_RfSpectrum);

            // The display panel receives the dictionary and the view container as its args, in
            // that order.
            m_Display.BranchContext = new SoftPanelActivationInfo(typeof(DisplayPanelInfo), new object[]{_dataDictionary, m_viewContainer});
            m_Display.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Normal;
            m_Display.Enabled = true;
            m_Display.LabelText1 = "Display";
            m_Display.Name = "m_Display";
            m_Display.Position = 0;
            m_Display.Visible = true;
            m_Display.HelpContext = 0x0D70;
            
            
            m_RFEnvelope.ButtonStyle = ImmediateActionStyle.Normal;
            m_RFEnvelope.KeyState = SoftKeyStates.Normal;
            m_RFEnvelope.ButtonData = ViewSelect.RFEnvelope; 
            m_RFEnvelope.LabelText1 = IbemResources.RFEnvelope;
            m_RFEnvelope.Name = "m_RFEnvelope";
            m_RFEnvelope.HelpContext = 0xA6AE;
            m_RFEnvelope.UserEnabled = true;
            
            m_RfSpectrum.ButtonStyle = ImmediateActionStyle.Normal;
            m_RfSpectrum.KeyState = SoftKeyStates.Normal;
            m_RfSpectrum.ButtonData = ViewSelect.RfSpectrum; 
            m_RfSpectrum.LabelText1 = IbemResources.RfSpectrum;
            m_RfSpectrum.Name = "m_RfSpectrum";
            m_RfSpectrum.HelpContext = 0xA6AF;

            // We need to add the OneOfN keys before the OneOfNInfoList to SoftPanelInfo
            // so the OneOfNInfoList object can recognize the soft keys.
            Add(m_Display);
            Add(m_RFEnvelope);
            Add(m_RfSpectrum);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            m_measMethod.AfterValueChanged += new EventHandler(MeasMethodChanged);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            m_measMethod.AfterValueChanged -= new EventHandler(MeasMethodChanged);
        }

        private void MeasMethodChanged(object sender, EventArgs e)
        {
            // The method is read again by name through SafeGet rather than through the cached
            // m_measMethod field, and its value is cast to the Bluetooth MeasureMethod enum.
            IEnumParameter paraMethod = (IEnumParameter)_dataDictionary.SafeGet("MeasMethod");
            BluetoothEnums.MeasureMethod method = (BluetoothEnums.MeasureMethod)paraMethod.Value;

            if (method == BluetoothEnums.MeasureMethod.BurstSpectrum)
            {
                m_RFEnvelope.Enabled = true;
            }
            else
            {
                m_RFEnvelope.Enabled = true;
            }
        }

        IBranchSoftKeyInfo m_Display = null;
        IOneOfNSelectionSoftKeyInfo m_RFEnvelope = null;
        IOneOfNSelectionSoftKeyInfo m_RfSpectrum = null;

        Keysight.SA.Data.IEnumParameter m_measMethod = null;

        Application.Controls.MeasurementViewContainer m_viewContainer = null;
    }
}
