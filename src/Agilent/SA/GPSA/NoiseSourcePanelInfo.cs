/*
 * Builds a noise-source panel with a Type branch key, two blank keys and a State rotary key. The
 * constructor keeps the measurement and the "NoiseSourceType" enum parameter, then creates the
 * keys. While the panel's events are connected, each change to that parameter rewrites the Type
 * key's supplemental text to either the Normal or the SNS auto label. ConnectEvents also runs that
 * update once so the text matches the current value. The Type key opens NoiseSourceTypePanelInfo,
 * which is built with the same data dictionary and measurement.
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
using Agilent.SA.GpsaEngine;
using Agilent.SAPhysics;

namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Soft panel for the noise source type and state.
    /// </summary>
    internal class NoiseSourcePanelInfo : SoftPanelInfo
    {
        #region Fields

        private IRotarySoftKeyInfo m_state;
        private IBranchSoftKeyInfo m_type;

        private IEnumParameter _noisesourcetype;
        private IMeasurement _gpsaMeas;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="data">Instrument Data Dictionary</param>
        /// <param name="meas">Owning measurement</param>
        public NoiseSourcePanelInfo(IDataDictionary data, IMeasurement meas)
            : base(data, data, meas)
        {
            // Must be set before AddKeys, because the Type key's branch context captures it as a
            // constructor argument for the child panel.
            _gpsaMeas = meas;
            _noisesourcetype = _dataDictionary["NoiseSourceType"] as IEnumParameter;
            AddKeys();
        }

        #endregion

        #region Connect & disconnect methods
        /// <summary>
        /// ConnectEvents
        /// </summary>
        protected override void ConnectEvents()
        {
            // The handler is attached first and then invoked directly, so the supplemental text
            // shows the present value even if no change event follows.
            _noisesourcetype.AfterValueChanged += OnNoiseTypeValueChanged;
            base.ConnectEvents();
            this.OnNoiseTypeValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// On Noise Source Type Value Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNoiseTypeValueChanged(object sender, System.EventArgs e)
        {
            // Only Normal maps to the Normal label; any other NoiseSourceEnumType value, SNS
            // included, shows the SNS auto text.
            if ((NoiseSourceEnumType)_noisesourcetype.Value == NoiseSourceEnumType.Normal)
            {
                m_type.SetMultilineSupplemental(SoftpanelResources.Normal);
            }
            else
            {
                m_type.SetMultilineSupplemental(SoftpanelResources.SNSAuto);
            }
        }
        
        /// <summary>
        /// DisconnectEvents
        /// </summary>
        protected override void DisconnectEvents()
        {        
            // Removes the same handler added in ConnectEvents, so the parameter stops calling into
            // this panel once the panel is disconnected.
            _noisesourcetype.AfterValueChanged -= this.OnNoiseTypeValueChanged;           
            base.DisconnectEvents();          
        }
        #endregion  

        #region Private Methods

        /// <summary>
        /// Add the noise source type and state keys
        /// </summary>
        private void AddKeys()
        {
            m_state = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_state);
            m_type = SoftKeyInfoFactory.CreateInstance<IBranchSoftKeyInfo>(m_type);

            Title = SoftpanelResources.NoiseSourceTitle;
            //Interlock HelpContextValue=3811 CustomHelp=3811.htm
            HelpContext = 3811;
            m_type.HelpContext = 3811;
            m_state.HelpContext = 3812;

            m_type.Name = "m_type";
            m_type.ButtonStyle = BranchStyle.BranchToSides;
            m_type.SetMultilineLabels(SoftpanelResources.Type);
            //Type
            m_type.BranchContext = new SoftPanelActivationInfo(typeof(NoiseSourceTypePanelInfo), new object [] { _dataDictionary, _gpsaMeas});
            // The two blank keys that follow sit between Type and State, which makes State the
            // fourth key in add order.
            Add(m_type);

            // blank 2
            AddBlankKey();
            // blank 3
            AddBlankKey();

            // State
            m_state.Name = "m_state";
            m_state.ButtonStyle = RotaryStyle.Default;
            m_state.SetMultilineLabels(SoftpanelResources.State);
            // The entry is read as IOnOffParameter and then explicitly cast to IEnumParameter. A
            // missing entry passes through as null, but an IOnOffParameter that is not also an
            // IEnumParameter throws InvalidCastException here.
            m_state.SelectedEnumParameter = (IEnumParameter)(_dataDictionary["NoiseSourceState"] as IOnOffParameter);
            Add(m_state);
        }
        #endregion

    }
}
