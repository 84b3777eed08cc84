/*
 * Builds the Modulation sub-panel that is opened from the Meas Type panel. It holds a single
 * On/Off rotary key bound to the FastAverage boolean and is titled Modulation. The constructor
 * builds the key first, then uses the MeasMode in args[0] to set help ids for both the panel and
 * the key.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Utils;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data.BlockMemory;
using Agilent.TMFramework;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Orfs
{
    /// <summary>
    /// Modulation panel info.
    /// </summary>
    public class PanelInfoMeasTypeModulation : SoftPanelInfo
    {
         #region fields
 
        /// <summary>
        /// Visible to derived classes. It is created in InitializeMeasSetupPanel, which must run
        /// before the constructor assigns the key its help id.
        /// </summary>
        protected IRotarySoftKeyInfo m_fastAverageButton;

        #endregion fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public PanelInfoMeasTypeModulation(IDataDictionary dic, Object[] args)
            : base(dic, args)
        {
            //Initialize Meas Setup panel
            InitializeMeasSetupPanel();

            if (args != null && args[0] != null)
            {
                // Only BasicOrfs and Lte set help ids here. Any other mode, like a null args or a
                // null args[0], keeps whatever HelpContext values were already set.
                switch ((MeasMode)args[0]) // args[0] contains MeasMode.
                {
                    case MeasMode.BasicOrfs:
                        this.HelpContext = 14069;
                        m_fastAverageButton.HelpContext = 14031;
                        break;
                    case MeasMode.Lte:
                        this.HelpContext = 11069;
                        m_fastAverageButton.HelpContext = 11031;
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
            // m_fastAverageButton
            // 
            m_fastAverageButton = SoftKeyInfoFactory.CreateInstance(this.m_fastAverageButton);
            this.m_fastAverageButton.ButtonStyle = RotaryStyle.OnOff;
            this.m_fastAverageButton.Enabled = true;
            this.m_fastAverageButton.KeyState = SoftKeyStates.Normal;
            this.m_fastAverageButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FastAvg);
            this.m_fastAverageButton.Name = "m_fastAverageButton";
            this.m_fastAverageButton.UserEnabled = false;
            this.m_fastAverageButton.Visible = true;
            this.m_fastAverageButton.InAllPages = false;
            // Without a FastAverage parameter, the key gets no On/Off elements and no binding, and
            // stays enabled from the earlier assignment. With the parameter, On maps to true and
            // Off to false, and the key's enabled state is copied once from the parameter at this
            // point.
            var fastAveragingParameter = _dataDictionary.SafeGet<IBooleanParameter>("FastAverage");
            if (fastAveragingParameter!=null){
                this.m_fastAverageButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.On), true);
                this.m_fastAverageButton.AddElement(ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Off), false);
                this.m_fastAverageButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("FastAverage");
                m_fastAverageButton.Enabled = fastAveragingParameter.Enabled;
            }

            //Add the controls to the MultiSoftKeyContainer
            Add(m_fastAverageButton);

            // Set the title
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Modulation);

        }
        #endregion


    }
}
