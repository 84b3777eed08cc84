/*
 * Builds a sweep-control panel with one Pause/Resume key that toggles a boolean parameter named by
 * the caller. Clicking flips the parameter, and a value-changed handler relabels the key, so the
 * label follows the parameter whether the click or another source changed it.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
    public class PlainSweepControlPanelInfo : SoftPanelInfo
    {
        protected IImmediateActionSoftKeyInfo m_pauseBtn;        
        protected IBooleanParameter _pauseParam;


        public PlainSweepControlPanelInfo(IDataDictionary data, string pauseKey, int panelHelp, int pauseHelp)
            : base(data, new object[] { data, pauseKey, panelHelp, pauseHelp })
        {
            // A null pauseKey leaves _pauseParam null; clicks then do nothing and no change
            // handler is registered.
            if (pauseKey != null || !string.IsNullOrEmpty(pauseKey))
                _pauseParam = data.SafeGet<IBooleanParameter>(pauseKey);

            // AddKeys must run first so m_pauseBtn exists when its help context is set. An
            // override that skips AddPauseKey leaves the button null, and that assignment is then
            // skipped.
            AddKeys();            
            HelpContext = panelHelp;
            if (m_pauseBtn != null)
                m_pauseBtn.HelpContext = pauseHelp;

            if (_pauseParam != null)
                AddEventInfo(_pauseParam, OnPauseValueChanged, "AfterValueChanged", true);

        }
        
        protected void OnPauseValueChanged(object sender, EventArgs e)
        {
            if (_pauseParam != null && m_pauseBtn != null)
            {
                // A true value means paused, so the key offers Resume; false offers Pause.
                if (_pauseParam.Value)
                {
                    m_pauseBtn.SetMultilineLabels(SoftpanelResources.Resume);
                }
                else
                {
                    m_pauseBtn.SetMultilineLabels(SoftpanelResources.Pause);
                }
            }
        }

        #region Methods
        #region Protected Methods
        
        #region Key Creation Virtual Methods

        protected virtual void AddKeys()
        {
            Title = SoftpanelResources.SweepControlTitle;
            Name = "_sweepControl";
            AddPauseKey();
        }


        //need to create custom pause key so we can replay softkey macro
        protected void AddPauseKey()
        {
            m_pauseBtn = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(m_pauseBtn);
            m_pauseBtn.Name = "m_pauseBtn";
                m_pauseBtn.ButtonStyle = ImmediateActionStyle.Standard;
            m_pauseBtn.SetMultilineLabels(SoftpanelResources.Pause);
            m_pauseBtn.Position = 2;
            // The click does not touch the label: OnPauseClick only flips the parameter, and the
            // relabelling happens in OnPauseValueChanged.
            m_pauseBtn.Click = delegate(object sender, EventArgs e) { OnPauseClick(sender, e); };

            Add(m_pauseBtn);
        }

        protected void OnPauseClick(object sender, EventArgs e)
        {
            if (_pauseParam != null)
            {
                _pauseParam.Value = !(_pauseParam.Value);
            }
        }

        #endregion
        #endregion
        #endregion
    }
}
