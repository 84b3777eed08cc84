/*
 * Adapts the sweep control panel for the real-time analyzer. It hides the sweep setup, gate and
 * sweep points keys, relabels the sweep time key as acquisition time, and adds a pause key that
 * toggles the "m_isPausing" boolean, labelled Resume while paused and Pause otherwise. Whenever
 * the "RtsaVirtualMeas" enum changes, the sweep time key is rebound to either the PVT sweep time
 * pair or the plain sweep time pair.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstConfInterfaces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Rtsa;
using Agilent.SA.Types;
using Agilent.SA.GPSA;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Rtsa
{
    internal class RtsaSweepControlPanelInfo : Agilent.SA.GPSA.SweepPanelInfo
    {
      
        protected IImmediateActionSoftKeyInfo m_pauseSoftkey;
        private Keysight.SA.Data.IBooleanParameter m_isPausing;

        private Keysight.SA.Data.ITimeParameter m_SweepTime;
        private Keysight.SA.Data.IBooleanParameter m_SweepTimeAuto;
        private Keysight.SA.Data.ITimeParameter m_PvtSweepTime;
        private Keysight.SA.Data.IBooleanParameter m_PvtSweepTimeAuto;
        private Keysight.SA.Data.IEnumParameter m_virMeas;

        public RtsaSweepControlPanelInfo(IDataDictionary data, System.Collections.Hashtable theParamGroup, Agilent.SA.Application.Controls.MeasurementViewContainer measView)
            : base(data, theParamGroup, measView)
        {
            
            // BindParams must run before AddKeys, because AddKeys reads m_isPausing and m_virMeas.
            BindParams(data);
            ConfigBasePanel();
            AddKeys();
        }

        private void BindParams(IDataDictionary data)
        {
            m_isPausing = data.SafeGet<IBooleanParameter>("m_isPausing");
            m_SweepTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>("Sweep Time");
            m_SweepTimeAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("Sweep Time Auto");
            m_PvtSweepTime = data.SafeGet<Keysight.SA.Data.ITimeParameter>("PvtSweepTime");
            m_PvtSweepTimeAuto = data.SafeGet<Keysight.SA.Data.IBooleanParameter>("PvtSweepTimeAuto");
            m_virMeas = data.SafeGet<IEnumParameter>("RtsaVirtualMeas");
        }

        private void ConfigBasePanel()
        {
            _sweepSetupBranchSoftkey.Visible = false;
            _gateSoftkey.Visible = false;
        }
 
        private void AddKeys()
        {
            this.m_pauseSoftkey = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this.m_pauseSoftkey);
            this.m_pauseSoftkey.Name = "m_pauseSoftkey";
            this.m_pauseSoftkey.ButtonStyle = ImmediateActionStyle.Immediate;
            this.m_pauseSoftkey.SetMultilineLabels(
                m_isPausing.Value ? SoftpanelResources.Resume : SoftpanelResources.Pause);
            this.m_pauseSoftkey.Position = 2;
            this.m_pauseSoftkey.HelpContext = 52039;
            this.m_pauseSoftkey.Click = (sender, e) =>
                {
                    // The click flips the pause state. When resuming and the dictionary holds a
                    // "ResumeIO" boolean, that flag is set to true before m_isPausing is written.
                    var newisPaused = !m_isPausing.Value;

                    // Contains is checked first, so a dictionary without "ResumeIO" just leaves
                    // resumeIO null.
                    var resumeIO = (_dataDictionary.Contains("ResumeIO") == true)
                    ? _dataDictionary.SafeGet<IBooleanParameter>("ResumeIO") : null;

                    if (!newisPaused && resumeIO != null)
                    {
                        resumeIO.Value = true;
                    }

                    m_isPausing.Value = newisPaused;
                };

            this.Add(this.m_pauseSoftkey);

            // The click does not relabel the key; this AfterValueChanged handler does, so a pause
            // change made from anywhere else also updates the label.
            this.AddEventInfo(m_isPausing, new EventHandler(OnPausingAfterValueChanged), "AfterValueChanged", true);
            _sweepSetupBranchSoftkey.Visible = false;
            _gateSoftkey.Visible = false;
            _sweepPointsSoftkey.Visible = false;
            _sweepPointsSoftkey.Enabled = false;

            _sweepTimeSoftkey.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AcqTime);
            // The help context is chosen once, at construction: 52038 for Rtpvt and 52037
            // otherwise. It is not updated when the virtual measurement changes later.
            _sweepTimeSoftkey.HelpContext = m_virMeas.Value.Equals(RtsaVirtualMeas.Rtpvt) ? 52038 : 52037;

        }
         
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            if (m_virMeas != null)
            {
                m_virMeas.AfterValueChanged += new EventHandler(OnVirMeas_AfterValueChanged);
            }
            // Calling the handler directly binds the sweep time key for the current virtual
            // measurement as soon as events connect.
            OnVirMeas_AfterValueChanged(this, EventArgs.Empty); // to init the operation
        }
        protected override void DisconnectEvents()
        {
                base.DisconnectEvents();
               
            if (m_virMeas != null)
                m_virMeas.AfterValueChanged -= new EventHandler(OnVirMeas_AfterValueChanged);

        }

        private void OnVirMeas_AfterValueChanged(object sender, EventArgs e)
        {
            // The rebinding is wrapped in a delegate and handed to ControlsHelper.SafeBeginInvoke
            // with the parent control, rather than being run inline in the event handler.
            MethodInvoker AfterVirMeasChanged = delegate
            {
                // Rtpvt selects the PvtSweepTime and PvtSweepTimeAuto parameters; every other
                // value uses the "Sweep Time" and "Sweep Time Auto" pair.
                if (m_virMeas.Value.Equals(RtsaVirtualMeas.Rtpvt))
                {
                    _sweepTimeSoftkey.SelectedDataParameter = m_PvtSweepTime;
                    _sweepTimeSoftkey.SelectedBooleanParameter = m_PvtSweepTimeAuto;
                }
                else
                {
                    _sweepTimeSoftkey.SelectedDataParameter = m_SweepTime;
                    _sweepTimeSoftkey.SelectedBooleanParameter = m_SweepTimeAuto;
                }
            };
            ControlsHelper.SafeBeginInvoke((Control)this.ParentControl, AfterVirMeasChanged);
         }

        #region Event

        private void OnPausingAfterValueChanged(object sender, EventArgs e)
        {
            this.m_pauseSoftkey.SetMultilineLabels(
                m_isPausing.Value ? SoftpanelResources.Resume : SoftpanelResources.Pause);
        }
  
        #endregion
          
    }
}
