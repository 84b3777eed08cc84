/*
 * Builds the Switching sub-panel that is opened from the Meas Type panel. It holds one On/Off
 * rotary key bound to the FastPeakDet boolean and is titled Switching. The help ids for the panel
 * and key are chosen from the MeasMode passed in args[0].
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data.BlockMemory;
using Agilent.TMFramework;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Switching panel info.
    /// </summary>
    public class PanelInfoMeasTypeSwitching : SoftPanelInfo
    {
         #region fields

        /// <summary>
        /// Visible to derived classes. It is created in InitializeMeasSetupPanel, which runs before
        /// the constructor assigns the key its help id.
        /// </summary>
        protected IRotarySoftKeyInfo m_fastPeakDetButton;

        #endregion fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PanelInfoMeasTypeSwitching(IDataDictionary dic, Object[] args)
            : base(dic, args)
        {
            //Initialize Meas Setup panel
            InitializeMeasSetupPanel();

            if (args != null && args[0] != null)
            {
                // BasicOrfs and Lte each get their own pair of help ids. Other modes, and a
                // missing args[0], leave HelpContext untouched.
                switch ((MeasMode)args[0]) // args[0] contains MeasMode.
                {
                    case MeasMode.BasicOrfs:
                        this.HelpContext = 14070;
                        m_fastPeakDetButton.HelpContext = 14050;
                        break;
                    case MeasMode.Lte:
                        this.HelpContext = 11070;
                        m_fastPeakDetButton.HelpContext = 11050;
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Initialize the measurement setup soft panel info.
        /// </summary>
        private void InitializeMeasSetupPanel()
        {
            // 
            // m_fastPeakDetButton
            // 
            m_fastPeakDetButton = SoftKeyInfoFactory.CreateInstance(this.m_fastPeakDetButton);
            this.m_fastPeakDetButton.ButtonStyle = RotaryStyle.OnOff;
            this.m_fastPeakDetButton.Enabled = true;
            this.m_fastPeakDetButton.KeyState = SoftKeyStates.Normal;
            this.m_fastPeakDetButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FastPeakDet);
            this.m_fastPeakDetButton.Name = "m_fastPeakDetButton";
            this.m_fastPeakDetButton.UserEnabled = false;
            this.m_fastPeakDetButton.Visible = true;
            // On is paired with true and Off with false, so the rotary positions map directly onto
            // the boolean. These elements are added whether or not FastPeakDet exists.
            this.m_fastPeakDetButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On), true);
            this.m_fastPeakDetButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off), false);
            // The as cast yields null when the entry is not an IBooleanParameter, which leaves the
            // key without a bound parameter.
            this.m_fastPeakDetButton.SelectedBooleanParameter = _dataDictionary["FastPeakDet"] as IBooleanParameter;

            //Add the controls to the MultiSoftKeyContainer
            Add(m_fastPeakDetButton);

            // Set the title
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Switching);
        }
        #endregion

    }
}
