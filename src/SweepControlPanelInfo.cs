/*
 * Builds a sweep control panel with one key that toggles a boolean pause parameter, which it
 * fetches from the data dictionary by key. The key's label follows the parameter through its
 * AfterValueChanged event, showing Resume while pausing and Pause otherwise.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.SAApp.Presentation;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Application;

namespace Agilent.SA.Measurements
{
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        IImmediateActionSoftKeyInfo m_keyPause;
        IBooleanParameter m_isPausing;
        int _pauseHelpId;

        
        /// <summary>
        /// Initializes a new instance of the <see cref="SweepControlPanelInfo"/> class.
        /// </summary>
        public SweepControlPanelInfo(IDataDictionary data, string pauseParamKey, int panelhelpId, int pausehelpid)
            : base(data, data, pauseParamKey, panelhelpId, pausehelpid)
        {           
            m_isPausing = data[pauseParamKey] as IBooleanParameter;
            // Stored before AddKeys, because AddPauseKey reads it when it sets the key's help
            // context.
            _pauseHelpId = pausehelpid;
            Title = SoftpanelResources.SweepControlTitle;
            Name = "_sweepControl";
            HelpContext = panelhelpId;
            // The keys must exist before the event registration below, because the handler
            // relabels m_keyPause.
            AddKeys();
            // are we in pause or resume mode now (we may be)
            if (m_isPausing != null)
                AddEventInfo(m_isPausing, new EventHandler(OnPausingAfterValueChanged), "AfterValueChanged", true);
        }

        void OnPausingAfterValueChanged(object sender, EventArgs e)
        {
            // True means the sweep is paused, so the key offers Resume.
            if (m_isPausing.Value) // Pause has been entered
                m_keyPause.SetMultilineLabels(SoftpanelResources.Resume);
            else
                m_keyPause.SetMultilineLabels(SoftpanelResources.Pause);
        }
        
        protected virtual void AddKeys()
        {          
            AddPauseKey();
        }
       
        protected virtual void AddPauseKey()
        {
            m_keyPause = SoftKeyInfoFactory.CreateInstance(m_keyPause);
            m_keyPause.Name = "m_keyPause";
            m_keyPause.ButtonStyle = ImmediateActionStyle.Default;
            m_keyPause.SetMultilineLabels(SoftpanelResources.Pause);
            m_keyPause.Position = 2;
            m_keyPause.HelpContext = _pauseHelpId;
            // The click only flips the parameter; the label changes later, through the
            // AfterValueChanged handler.
            m_keyPause.Click = delegate{
                m_isPausing.Value = ! m_isPausing.Value;
            };
            
            Add(m_keyPause);
        }
    }
}
