/*
 * Presents Normal and SNS auto as a one-of-N pair bound to the NoiseSourceType parameter, and
 * keeps the SNS choice enabled only while an SNS is reported present. The constructor takes the
 * GpsaEngine from the GPSAMeasurement, builds the keys and sets an ActiveContext delegate that
 * resyncs them from SNSAttachedState. While events are connected, the engine's SNS-connected,
 * EEPROM-read-complete and EEPROM-read-failure notifications all pass a true or false flag to
 * UpdateSNSSoftkey. That method alone enables or disables the SNS key and sets both key states.
 * When no SNS is present, it also writes Normal to the parameter and to the engine.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Types;
using Agilent.SA.Application;
using Agilent.SA.Application.Remoting;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.PlatformTypesNative;
using Agilent.SA.FpgaData;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Application.AmplitudeSpec;
using Agilent.SA.Measurements;
using Agilent.SA.GpsaEngine;
using Agilent.SA.VSA.Util;
using Agilent.SAPhysics;

namespace Agilent.SA.GPSA
{
    using SoftpanelResources = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
    /// <summary>
    /// Soft panel for selecting the noise source type.
    /// </summary>
    internal class NoiseSourceTypePanelInfo : SoftPanelInfo
    {
        #region Fields

        private IOneOfNSelectionSoftKeyInfo m_normal;
        private IOneOfNSelectionSoftKeyInfo m_SNS;

        private SA.Measurements.GPSAMeasurement _gpsaMeas;
        private GpsaEngine _gpsaEngine;

        /// <summary>
        /// Connection flag taken from the latest SNSConnected event; it is written and read only in
        /// EventHandle_SNSAttached.
        /// </summary>
        bool m_SNSConnected = false;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="data">Instrument Data Dictionary</param>
        /// <param name="meas">Owning measurement</param>
        public NoiseSourceTypePanelInfo(IDataDictionary data, IMeasurement meas)
            :base(data, data, meas)
        {
            // The panel requires a GPSAMeasurement. With any other IMeasurement, the 'as' cast
            // gives null and reading Engine on the next line throws.
            _gpsaMeas = meas as Agilent.SA.Measurements.GPSAMeasurement;
            _gpsaEngine = _gpsaMeas.Engine;
            AddKeys();
            // The delegate rereads SNSAttachedState each time the base class invokes
            // ActiveContext, so the keys are resynced then, not only when engine events arrive.
            base.ActiveContext = delegate(object sender, EventArgs e)
            {
                UpdateSNSSoftkey((_gpsaMeas.SNSAttachedState));
            };
        }

        #endregion


        #region virtual functions
        /// <summary>
        /// OnConnectEvents
        /// </summary>
        protected override void ConnectEvents()
        {
            // The engine events are attached here and detached in DisconnectEvents, so
            // UpdateSNSSoftkey is driven by the engine only while the panel is connected.
            _gpsaEngine.SNSConnected += new EventHandler(EventHandle_SNSAttached);
            _gpsaEngine.EEPROMReadComplete += new EventHandler(EventHandle_EEPROMReadComplete);
            _gpsaEngine.EEPROMReadFailure += new EventHandler(EventHanle_EEPROMReadFailure);
            base.ConnectEvents();
        }

        /// <summary>
        /// DisconnectEvents
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Removing a newly built EventHandler works because delegates compare equal by target
            // and method, so each of these removes the handler added in ConnectEvents.
            _gpsaEngine.SNSConnected -= new EventHandler(EventHandle_SNSAttached);
            _gpsaEngine.EEPROMReadComplete -= new EventHandler(EventHandle_EEPROMReadComplete);
            _gpsaEngine.EEPROMReadFailure -= new EventHandler(EventHanle_EEPROMReadFailure);
            base.DisconnectEvents();
        }
        #endregion

        #region Private Methods

        private void AddKeys()
        {
            Title = SoftpanelResources.NoiseSourceTypeTitle;
            m_normal = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_normal);
            m_SNS = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_SNS);

            m_normal.HelpContext = 3811;
            m_SNS.HelpContext = 3811;
            HelpContext = 3811;

            m_normal.Name = "m_normal";
            m_normal.ButtonStyle = ImmediateActionStyle.Standard;
            m_normal.SetMultilineLabels(SoftpanelResources.Normal);
            // ButtonData is the NoiseSourceEnumType value that this key stands for within the
            // group bound to NoiseSourceType.
            m_normal.ButtonData = NoiseSourceEnumType.Normal;
            // Handle Click event
            m_normal.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };

            Add(m_normal);

            m_SNS.Name = "m_SNS";
            m_SNS.ButtonStyle = ImmediateActionStyle.Standard;
            m_SNS.SetMultilineLabels(SoftpanelResources.SNSAuto);
            m_SNS.ButtonData = NoiseSourceEnumType.SNS;
            //Disabled Click
            m_SNS.DisabledClick += delegate(object sender, EventArgs e)
            {
                // Pressing the SNS key while it is disabled only posts an advisory message; it
                // changes no parameter and no key state.
                IMessageService ms = InstrumentServiceProvider.GetService<IMessageService>();
                ms.PostAdvisoryMsg(SoftpanelResources.ConnectAnSns);
            };
            // Handle Click event
            m_SNS.Click += delegate(object sender, EventArgs e)
            {
                Previous();
            };

            Add(m_SNS);

            OneOfNInfoList noiseSourceTypeOneOfNInfoList = new OneOfNInfoList(m_normal, m_SNS);
            var noisesourceTypeParam = _dataDictionary.SafeGet<IEnumParameter>("NoiseSourceType");
            // Both keys are bound to the NoiseSourceType parameter, the same entry that
            // UpdateSNSSoftkey reads and writes by direct indexing.
            noiseSourceTypeOneOfNInfoList.BindParameter = noisesourceTypeParam;
            OneOfNInfoListCollection.Add(noiseSourceTypeOneOfNInfoList);
        }

        /// <summary>
        /// With false, the SNS key is disabled, NoiseSourceType is written to Normal, the Normal
        /// key is shown down and the engine is told the type is Normal. With true, the SNS key is
        /// enabled and the key states follow the parameter's current value without writing it.
        /// </summary>
        public void UpdateSNSSoftkey(bool SNSConnectedState)
        {
            IEnumParameter noisesourceType = _dataDictionary["NoiseSourceType"] as IEnumParameter;
            IEnumParameter noisesourceState = _dataDictionary["NoiseSourceState"] as IEnumParameter;

             if (SNSConnectedState==false)
             {            
                 // The parameter is written before the key states are set, so handlers attached to
                 // this parameter's AfterValueChanged see Normal.
                 noisesourceType.Value = NoiseSourceEnumType.Normal;
                 m_SNS.Enabled = false;
                 m_SNS.KeyState = SoftKeyStates.KeyUp;
                 // Set Noise Source type To Normal
                 m_normal.KeyState = SoftKeyStates.KeyDown;
                 // Besides the parameter write above, the engine is told the type directly; the
                 // connected branch below makes no engine call.
                 SetNoiseSourceType(NoiseSource.NoiseSourceType.Normal);
             }
             else
             {
                 m_SNS.Enabled = true;
                 // Any value other than Normal puts SNS down. For example, with an SNS attached
                 // and the parameter at SNS, SNS shows down and Normal up.
                 if ((NoiseSourceEnumType)noisesourceType.Value == NoiseSourceEnumType.Normal)
                 {
                     m_SNS.KeyState = SoftKeyStates.KeyUp;
                     m_normal.KeyState = SoftKeyStates.KeyDown;  
                 }
                 else
                 {
                     m_SNS.KeyState = SoftKeyStates.KeyDown;
                     m_normal.KeyState = SoftKeyStates.KeyUp;                 
                 }                      
             }
		}
        #endregion

        #region Private methods
        private void SetNoiseSourceType(NoiseSource.NoiseSourceType type)
        {
            _gpsaEngine.NoiseSourceTypeUpdate(type);
        }
        #endregion

        #region Event handlers
        private void EventHandle_SNSAttached(object sender, EventArgs e)
        {
            // Only PhysicsStatus.CompleteEventArgs carries the SNSConnected flag; events with any
            // other argument type leave the keys unchanged.
            if (e is PhysicsStatus.CompleteEventArgs)
            {
                m_SNSConnected = (e as PhysicsStatus.CompleteEventArgs).SNSConnected;
                UpdateSNSSoftkey(m_SNSConnected);
            }
        }
        /// <summary>
        /// A completed EEPROM read counts as an attached SNS and enables the SNS key. A failed
        /// read, below, counts as no SNS and forces the type back to Normal.
        /// </summary>
        private void EventHandle_EEPROMReadComplete(object sender, EventArgs e)
        { 
            UpdateSNSSoftkey(true);     
        }
        private void EventHanle_EEPROMReadFailure(object sender, EventArgs e)
        {
            UpdateSNSSoftkey(false);
        }
        #endregion
    }
}
