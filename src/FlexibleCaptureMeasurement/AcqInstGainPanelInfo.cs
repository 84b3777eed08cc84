/*
 * Builds the panel for choosing the list-sequence instrument gain (Low, Zero or High) and keeps
 * two of its keys in step with the active frequency. The constructor reads the gain, frequency and
 * auto-RF-level parameters, plus two frequency boundaries from the platform database. It then
 * creates the keys and puts them in one group tied to the gain parameter. While events are
 * connected, each frequency change reruns the checks used at setup: the Low key's enabled state is
 * tested against the electrical attenuator boundary, and the High key's supplemental label against
 * the preamp boundary.
 */
using System;
using System.Collections;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.FrameworkPresentation;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{
    internal class AcqInstGainPanelInfo : SoftPanelInfo
    {
        #region Fields

        private IEnumParameter m_InstGainEnumValue;
        private IFrequencyParameter m_Frequency;
        private IBooleanParameter m_AutoSetRfLevel;
        private ResourceManager m_ResourceManager;
        /// <summary>
        /// A frequency strictly above this value disables the Low key.
        /// </summary>
        private double m_EAttenFreqBandBoundary;
        /// <summary>
        /// Frequencies at or below this value get the +20 dB High label; frequencies above it get
        /// the +35 dB label.
        /// </summary>
        private double m_PreAmpFreqBandBoundary;
        /// <summary>
        /// Low is an active one-of-N key that also carries its own selected-data parameter, unlike
        /// Zero and High.
        /// </summary>
        private IActiveOneOfNSelectionSoftKeyInfo m_Low;
        private IOneOfNSelectionSoftKeyInfo m_Zero;
        private IOneOfNSelectionSoftKeyInfo m_High;
        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public AcqInstGainPanelInfo(IDataDictionary _dataDictionary)
            : base(_dataDictionary)
        {
            m_ResourceManager = new ResourceManager(typeof(FlexCapAcquisitionSetupPanelInfo));
            m_InstGainEnumValue = _dataDictionary.SafeGet<IEnumParameter>("List Seq Active Inst Gain Enum");
            m_Frequency = _dataDictionary.SafeGet<IFrequencyParameter>("List Seq Active Frequency");
            m_AutoSetRfLevel =_dataDictionary.SafeGet<IBooleanParameter>("Auto Set RF Levels");
            // Unlike the input trigger panel, this panel takes the platform database from its own
            // dictionary.
            Hashtable m_platformDatabase = (Hashtable)_dataDictionary.SafeGet("PlatformDatabase");
            // The (Double) casts unbox, so the stored values must be boxed doubles; a missing key
            // or any other type throws and stops construction.
            m_PreAmpFreqBandBoundary = (Double)m_platformDatabase["PreampLowBandMaxFreq"];
            m_EAttenFreqBandBoundary = (Double)m_platformDatabase["ElectricalAttenMaxFreq"];

            // Needs m_Frequency and both boundaries set first, because the Low key's state and the
            // High key's label are computed from them.
            this.InitializeSoftkeys();

            //Initialize One of N List
            OneOfNInfoList instGainList = new OneOfNInfoList();
            instGainList.AddRange(new ISoftKeyInfo[] { m_Low, m_Zero, m_High });
            instGainList.BindParameter = m_InstGainEnumValue;
            this.OneOfNInfoListCollection.Add(instGainList);
            // When auto RF levels is on, the gain parameter itself is disabled. This panel sets
            // that only here, at construction, and does not subscribe to changes of
            // m_AutoSetRfLevel.
            if(m_AutoSetRfLevel.Value)
                m_InstGainEnumValue.Enabled = false;
            else
                m_InstGainEnumValue.Enabled = true;
        }//end constructor

        #endregion //Constructors

        #region Methods

        /// <summary>
        /// Initialize the layout of the SoftPanel.
        /// </summary> 
        private void InitializeSoftkeys()
        {
            ImmediateActionStyle style = ImmediateActionStyle.Default;
            //Low
            m_Low = SoftKeyInfoFactory.CreateInstance(m_Low);
            m_Low.ButtonStyle = ActiveOneOfNSelectionStyle.OnOff;
            m_Low.LabelText1 = m_ResourceManager.GetString("Low");
            m_Low.ButtonData = ListSequencerInstrumentGain.Low;
            // This is the parameter the active Low key reports as its selected data, separate from
            // the group's gain enum.
            m_Low.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("List Seq Inst Gain Low");
            m_Low.KeyState = SoftKeyStates.Compatible;
            m_Low.HelpContext = 35183;
            //
            if (m_Frequency.Value > m_EAttenFreqBandBoundary)
            {
                m_Low.UserEnabled = true;
                m_Low.Enabled = false;
            }
            else
            {
                m_Low.UserEnabled = false;
                m_Low.Enabled = true;
            }
            this.Add(m_Low);

            //Zero
            m_Zero = SoftKeyInfoFactory.CreateInstance(m_Zero);
            // Zero uses the local Default style, while Low and High set their own styles.
            m_Zero.ButtonStyle = style;
            m_Zero.LabelText1 = m_ResourceManager.GetString("Zero_dB");
            m_Zero.ButtonData = ListSequencerInstrumentGain.Zero;
            m_Zero.KeyState = SoftKeyStates.Compatible;
            m_Zero.HelpContext = 35184;
            this.Add(m_Zero);

            //High
            m_High = SoftKeyInfoFactory.CreateInstance(m_High);
            m_High.ButtonStyle = ImmediateActionStyle.AnnunciationText;
            m_High.LabelText1 = m_ResourceManager.GetString("High");
            // Depends on the frequency at construction; UpdateHighBandInstGainInfo refreshes it
            // afterwards.
            m_High.SupplementalText = GetHighInstGainLabel();
            m_High.ButtonData = ListSequencerInstrumentGain.High;
            m_High.KeyState = SoftKeyStates.Compatible;
            m_High.HelpContext = 35185;
            this.Add(m_High);

            //Panel
            this.Name = "InstGainPanel";
            this.Title = m_ResourceManager.GetString("InstrumentGain"); ;
            this.HelpContext = 35110;
        }//end InitializeSoftkeys      
        
        /// <summary>
        /// Connect to events
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribed here rather than in the constructor, so updates arrive only while the
            // panel's events are connected.
            m_Frequency.AfterValueChanged += new EventHandler(this.UpdateHighBandInstGainInfo);
        }//end ConnectEvents

        /// <summary>
        /// Disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a newly created delegate works because delegates for the same method on the
            // same instance compare equal.
            m_Frequency.AfterValueChanged -= new EventHandler(this.UpdateHighBandInstGainInfo);
        }//end Disconnect Events

        /// <summary>
        /// Callback function to handle updating high band instrument gain information in response
        /// to changes in center frequency value.
        /// </summary>
        protected void UpdateHighBandInstGainInfo(object sender, EventArgs e)
        {
            // Recomputed on every frequency change, so the label switches as soon as the frequency
            // crosses the preamp boundary.
            m_High.SupplementalText = GetHighInstGainLabel();
            // Both sides of the boundary are handled here, matching the initial key setup.
            if (m_Frequency.Value > m_EAttenFreqBandBoundary)
            {
                m_Low.UserEnabled = true;
                m_Low.Enabled = false;
            }
            else
            {
                m_Low.UserEnabled = false;
                m_Low.Enabled = true;
            }
        }//end UpdateHighBandInstGainInfo

        /// <summary>
        /// Get high gain label
        /// </summary>
        /// <returns>+20 or +35 dB</returns>
        private string GetHighInstGainLabel()
        {
            // Example: if PreampLowBandMaxFreq were 3.6e9, a frequency of exactly 3.6e9 returns
            // the High_Plus_20_dB string, and 3.7e9 returns High_Plus_35_dB.
            if (m_Frequency.Value <= m_PreAmpFreqBandBoundary)
            {
                return m_ResourceManager.GetString("High_Plus_20_dB");
            }
            else // bigger than m_PreAmpFreqBandBoundary
            {
                return m_ResourceManager.GetString("High_Plus_35_dB");
            }

        }//end GetHighInstGainLabel
        #endregion //Methods
    }//end class
}//end namespace
