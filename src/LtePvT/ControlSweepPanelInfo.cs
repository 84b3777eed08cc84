/*
 * Builds the Sweep/Control panel with one Pause key that toggles a pausing flag read from the data
 * dictionary. The key's label doubles as its state: the click handler reads the label to decide
 * whether to set or clear the flag. A change handler on the flag rewrites the label to Resume or
 * Pause. That handler is hooked in ConnectEvents and unhooked in DisconnectEvents, in both cases
 * only when the flag exists.
 */
using System;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;


namespace Agilent.SA.Measurements.LtePvT
{
    /// <summary>
    /// SoftPanelInfo for control and sweep
    /// </summary>
    public class ControlSweepPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// May be null when the dictionary has no m_isPausing entry; the event hookups and the
        /// click handler check for this.
        /// </summary>
        IBooleanParameter m_IsPausing;
        /// <summary>
        /// Returns the SoftKeyinfo of the Pause soft key
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_Pause_Btn;

        #region added
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">Data Container</param> 
        public ControlSweepPanelInfo(IDataDictionary data):base(data)
        {
            // Read before AddKeys, so the click handler closes over a field that is already set.
            m_IsPausing = data.SafeGet<IBooleanParameter>("m_isPausing");
            AddKeys();
        }
        #endregion

        protected override void ConnectEvents()
        {
            if (m_IsPausing != null)
            {
                m_IsPausing.AfterValueChanged += this.OnPausingValueChanged;
            }

            base.ConnectEvents();
        }

        private void OnPausingValueChanged(object sender, EventArgs e)
        {
            // This is only reached when m_IsPausing is non-null, because ConnectEvents hooks this
            // handler only in that case.
            if (m_IsPausing.Value)
            {
                m_Pause_Btn.LabelText1 = "Resume";
            }
            else
            {
                m_Pause_Btn.LabelText1 = "Pause";
            }
        }

        protected override void DisconnectEvents()
        {
            if (m_IsPausing != null)
            {
                m_IsPausing.AfterValueChanged -= this.OnPausingValueChanged;
            }

            base.DisconnectEvents();
        }


        private void AddKeys()
        {
            this.Title = "Sweep/Control";

            m_Pause_Btn = SoftKeyInfoFactory.CreateInstance(m_Pause_Btn);
            ((ISoftKeyInfo)m_Pause_Btn).Name = "m_Pause_Btn";
            m_Pause_Btn.ButtonStyle = ImmediateActionStyle.Action;
            m_Pause_Btn.LabelText1 = "Pause";
            ((ISoftKeyInfo)m_Pause_Btn).Click = delegate(Object sender, EventArgs e)
            {
                if (m_IsPausing == null)
                {
                    return;
                }
                // The label, not the flag, picks the new value. For example, a label of Resume
                // clears the flag, and the change handler then sets the label back to Pause.
                if (m_Pause_Btn.LabelText1 == "Resume")
                {
                    m_IsPausing.Value = false;
                }
                else
                {
                    m_IsPausing.Value = true;
                }
            };
            ((ISoftKeyInfo)m_Pause_Btn).Position = 2;
            this.Add(((ISoftKeyInfo)m_Pause_Btn));

            this.HelpContext = 40685;
            m_Pause_Btn.HelpContext = 3290;


        }

    }
}
