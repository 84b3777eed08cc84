/*
 * Builds the Freq/Channel soft panel with five keys: channel number, center frequency, an LMH
 * channel submenu, geography and CF step, each bound to a data-dictionary parameter. While the
 * panel's events are connected, changes to the channel number or center frequency rewrite the
 * channel key's displayed text, and the LMH parameter's enabled state is copied to its key. The
 * constructor fetches the parameters before creating the keys. It then sets the default active
 * function and the help contexts, which replace the -1 values set while the keys were built.
 */
using System;
using Agilent.SA.FrameworkCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Keysight.SA.Drawing;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.Plugin;
using System.Windows.Forms;
using System.Resources;
using Keysight.NativeMemory.Arrays;
using Agilent.SA.Vsa.Native;


namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The soft panel for Frequency and Channel
    /// </summary>
    public class BtFrequencyPanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_channelNumKey;//Channel Number Key
        protected IActiveFunctionSoftKeyInfo m_centerFrequencyKey;//Center Frequency Key
        protected IBranchSoftKeyInfo m_LMHChannelKey;//LMH Channel Key
        protected IRotarySoftKeyInfo m_geographyKey;//Geography State Key
        protected IActiveFunctionSoftKeyInfo m_cfStepKey;//Center Frequency Step Key

        //These are not direct members of the soft panel info, but used to get access to the data objects in the main measurement
        protected IFrequencyParameter m_centerFrequency;
        /// <summary>
        /// m_channelNum and m_centerFrequency feed ChannelNumChanged; the EnabledChanged event of
        /// m_lmhChannel drives the LMH key.
        /// </summary>
        protected IDoubleParameter m_channelNum;
        protected IEnumParameter m_lmhChannel;
        /// <summary>
        /// Passed with the dictionary to the LMH channel submenu when that branch opens.
        /// </summary>
        protected IMeasurement _meas;

        /// <summary>
        /// const
        /// </summary>
        /// <param name="dd"></param>
        /// <param name="meas"></param>
        public BtFrequencyPanelInfo(IDataDictionary dd, IMeasurement meas)
            : base(dd, new object[] { dd, meas })
        {
            _meas = meas;
            // These fields are fetched here because ConnectEvents subscribes to them directly and
            // ChannelNumChanged reads their values.
            InitializeObjests();
            InitializeKeys();
            ActiveFunction = m_centerFrequencyKey;//set the default active function at the entry of this softpanel
            Name = "FrequencyPanel";
            Title = "Freq/Channel";
            // Runs after InitializeKeys so its help contexts replace the -1 values set there.
            // Because it is virtual, a subclass can supply its own.
            InitializeHelpID();
        }

        private void InitializeObjests()
        {
            m_channelNum = _dataDictionary["ChannelNum"] as IDoubleParameter;
            m_centerFrequency = _dataDictionary["Center Frequency"] as IFrequencyParameter;
            m_lmhChannel = _dataDictionary["LMHChannel"] as IEnumParameter;
        }

        private void InitializeKeys()
        {
            m_channelNumKey = SoftKeyInfoFactory.CreateInstance(m_channelNumKey);
            m_channelNumKey.Name = "ChannelNum";
            m_channelNumKey.ButtonStyle = ActiveFunctionStyle.Standard;
            m_channelNumKey.Position = 0;
            m_channelNumKey.LabelText1 = "Channel";
            m_channelNumKey.KeyState = SoftKeyStates.Normal;
            m_channelNumKey.HelpContext = -1;
            m_channelNumKey.UserEnabled = false;
            m_channelNumKey.Visible = true;
            m_channelNumKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("ChannelNum");
            Add(m_channelNumKey);

            m_centerFrequencyKey = SoftKeyInfoFactory.CreateInstance(m_centerFrequencyKey);
            m_centerFrequencyKey.Name = "CenterFrequency";
            m_centerFrequencyKey.ButtonStyle = ActiveFunctionStyle.Standard;
            m_centerFrequencyKey.Position = 1;
            m_centerFrequencyKey.LabelText1 = "Center Freq";

            m_centerFrequencyKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Center Frequency");
            m_centerFrequencyKey.HelpContext = -1;
            Add(m_centerFrequencyKey);

            m_LMHChannelKey = SoftKeyInfoFactory.CreateInstance(m_LMHChannelKey);
            m_LMHChannelKey.Name = "LMHChannelKey";
            m_LMHChannelKey.ButtonStyle = BranchStyle.SubMenu;
            m_LMHChannelKey.LabelText1 = "LMH Channel";
            m_LMHChannelKey.Position = 2;
            // Opening this key shows LMHChannelPanelInfo, constructed with the same dictionary and
            // measurement.
            m_LMHChannelKey.BranchContext = new SoftPanelActivationInfo(typeof(LMHChannelPanelInfo), new object[] { _dataDictionary, _meas });


            m_LMHChannelKey.UserEnabled = true;   

            // Must call this to force order of user enabled calculation!
            m_LMHChannelKey.ApplyProperties();

            Add(m_LMHChannelKey);

            m_geographyKey = SoftKeyInfoFactory.CreateInstance(m_geographyKey);
            m_geographyKey.ButtonStyle = RotaryStyle.RotaryVertical;
            m_geographyKey.LabelText1 = "Geography";
            m_geographyKey.AddElement("France", BtModeStateFactory.Geography.French);
            m_geographyKey.AddElement("Others", BtModeStateFactory.Geography.Others);
            // The geography key gets no help context here; InitializeHelpID sets it.
            m_geographyKey.SelectedEnumParameter = _dataDictionary["Geography"] as IEnumParameter;
            m_geographyKey.Position = 3;
            m_geographyKey.UserEnabled = false;
            Add(m_geographyKey);

            m_cfStepKey = SoftKeyInfoFactory.CreateInstance(m_cfStepKey);
            // The AutoMan style pairs the step value with the "Center Frequency Step State"
            // boolean bound below.
            m_cfStepKey.ButtonStyle = ActiveFunctionStyle.AutoMan;
            m_cfStepKey.HelpContext = -1;
            m_cfStepKey.LabelText1 = ResourceCatalog.SoftpanelResources.CFStep;
            m_cfStepKey.Enabled = true;
            m_cfStepKey.UserEnabled = false;
            m_cfStepKey.Name = "CFStepKey";
            m_cfStepKey.Position = 4;
            m_cfStepKey.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Center Frequency Step");
            m_cfStepKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_cfStepKey.Visible = true;
            Add(m_cfStepKey);
        }

        /// <summary>
        /// connect events
        /// </summary>
        protected override void ConnectEvents()
        {
            // The channel number and center frequency both call the same handler, since the
            // channel key text depends on both.
            base.ConnectEvents();
            m_channelNum.AfterValueChanged += ChannelNumChanged;
            m_centerFrequency.AfterValueChanged += ChannelNumChanged;
            m_lmhChannel.EnabledChanged += LmhChannelEnableChanged;
            // Calls each handler once with null arguments, so the key text and the LMH enabled
            // state match the current values as soon as events are connected.
            ChannelNumChanged(this, null);
            LmhChannelEnableChanged(this, null);
        }

        /// <summary>
        /// disconnect events
        /// </summary>
        protected override void DisconnectEvents()
        {
            // Unsubscribes exactly the three handlers added in ConnectEvents.
            base.DisconnectEvents();
            m_channelNum.AfterValueChanged -= ChannelNumChanged;
            m_centerFrequency.AfterValueChanged -= ChannelNumChanged;
            m_lmhChannel.EnabledChanged -= LmhChannelEnableChanged;
        }

        /// <summary>
        /// Copies the LMH parameter's enabled state onto its branch key.
        /// </summary>
        private void LmhChannelEnableChanged(object sender, EventArgs e)
        {
            m_LMHChannelKey.Enabled = m_lmhChannel.Enabled;
        }

        /// <summary>
        /// Sets the channel key's text from the channel number and the center frequency; nothing
        /// changes while the input port is ConSMA. Frequencies below 2402 MHz show "&lt; 0" and
        /// frequencies above 2480 MHz show "&gt; i". Inside that range, an exact integer such as 5
        /// shows "5", a value rounded up such as 3.6 shows "&lt; 4", and a value rounded down such
        /// as 3.2 shows "&gt; 3".
        /// </summary>
        protected virtual void ChannelNumChanged(object sender, EventArgs e)
        {
            if(IoUtils.InputPortValue == SignalInput.ConSMA)
            {
                return;
            }
            if (m_channelNumKey != null)
            {
                #region between the first and last channel(including)
                double tmpNum = m_channelNum.Value;
                int f = (int)Math.Floor(tmpNum);

                // Creates the soft key if it does not exist yet, since DataText is written to it
                // below.
                if (null == m_channelNumKey.SoftKey)
                    m_channelNumKey.CreateSoftKey();
                
                // Truncating toward zero and then testing the fraction rounds non-negative values
                // half up: 3.5 gives 3, then 0.5 >= 0.5 makes it 4.
                int i = (int)m_channelNum.Value;
                if (m_channelNum.Value - i >= 0.5)
                    i++;

                if (m_centerFrequency.Value < 2402 * 1000000.0)
                {
                    m_channelNumKey.SoftKey.DataText = "< 0";
                }
                else if (m_centerFrequency.Value > 2480 * 1000000.0)
                {
                    m_channelNumKey.SoftKey.DataText = "> " + i.ToString();
                }
                else if(i == m_channelNum.Value)
                {
                    m_channelNumKey.SoftKey.DataText = "" + i.ToString();
                }
                else if(i > m_channelNum.Value)
                {
                    m_channelNumKey.SoftKey.DataText = "< " + i.ToString();
                }
                else
                {
                    m_channelNumKey.SoftKey.DataText = "> " + i.ToString();
                }

                // Forces a redraw so the new text appears.
                m_channelNumKey.SoftKey.Invalidate();
                #endregion
            }
        }

        /// <summary>
        /// initialize help id
        /// </summary>
        protected virtual void InitializeHelpID()
        {
            // Panel-level help context. Each key's context is set only if that key exists, and it
            // replaces the -1 value assigned in InitializeKeys.
            HelpContext = 35871;

            if (m_channelNumKey != null)
            {
                m_channelNumKey.HelpContext = 35850;
            }
            if (m_centerFrequencyKey != null)
            {
                m_centerFrequencyKey.HelpContext = 35851;
            }
            if (m_LMHChannelKey != null)
            {
                m_LMHChannelKey.HelpContext = 35852;
            }
            if (m_geographyKey != null)
            {
                m_geographyKey.HelpContext = 35853;
            }
            if (m_cfStepKey != null)
            {
                m_cfStepKey.HelpContext = 35854;
            }
        }


    }


}
