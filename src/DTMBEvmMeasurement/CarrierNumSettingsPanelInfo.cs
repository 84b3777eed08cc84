/*
 * Builds a soft-key panel with two data keys bound to the integer parameters "StartCarrNum" and
 * "StopCarrNum" in the shared data dictionary. The constructor runs InitializeComponent, which
 * creates and configures both keys, adds them to the panel and registers OnActiveContext as the
 * active-context handler. Each time the panel becomes active, that handler reads the "Mode"
 * parameter and switches both keys off for Multicarrier and on for any other format.
 */
using System;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.FrameworkUtil;
using Agilent.SA.MeasCore;
using Agilent.SA.Measurements;
using Keysight.SA.Data.Rfconn;
using Agilent.SA.Vsa.LTE.UI.PropertyEditor;
using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Serialize;
using Keysight.NativeMemory.Arrays;
using Agilent.SA.Types;
using Agilent.SA.PlatformDatabase;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    public class CarrierNumSettingsPanelInfo: SoftPanelInfo
    {
        #region Variable declaration      
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_StartCarrNum;
        protected Agilent.SA.Application.IActiveFunctionSoftKeyInfo m_StopCarrNum;
        #endregion

        #region Constructor
        public CarrierNumSettingsPanelInfo(IDataDictionary data) : base(data)
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        public  void InitializeComponent()
        {
			ResourceManager resourceManager = new ResourceManager(typeof(CarrierNumSettingsPanelInfo));
            this.HelpContext = 31000;
            m_StartCarrNum = SoftKeyInfoFactory.CreateInstance(m_StartCarrNum);
            m_StopCarrNum = SoftKeyInfoFactory.CreateInstance(m_StopCarrNum);
            // 
            // m_StartCarrNum
            // 
            m_StartCarrNum.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Data;
            m_StartCarrNum.LabelText1 = resourceManager.GetString("StartCarrNumLabelText1");
            m_StartCarrNum.UserEnabled = true;
			m_StartCarrNum.SelectedDataParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("StartCarrNum");
			m_StartCarrNum.Position = 0;
            m_StartCarrNum.HelpContext = 31001;
            // 
            // m_StopCarrNum
            // 
            m_StopCarrNum.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.Data;
            m_StopCarrNum.LabelText1 = resourceManager.GetString("StopCarrNumLabelText1");
            m_StopCarrNum.UserEnabled = true;
			m_StopCarrNum.SelectedDataParameter = (Keysight.SA.Data.IParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("StopCarrNum");
			m_StopCarrNum.Position = 1;
            m_StopCarrNum.HelpContext = 31002;
            // 
            // CarrierNumSettingsPanelInfo
            // 
            this.Add(m_StartCarrNum);
            this.Add(m_StopCarrNum);
            this.Title = resourceManager.GetString("Title");
            this.Name = "Carrier Settings";
            this.ActiveContext = new System.EventHandler(this.OnActiveContext);

        }
       
        /// <summary>
        /// Ignores sender and arguments; it only re-evaluates the key enable state on activation.
        /// </summary>
        private void OnActiveContext(object sender, System.EventArgs e)
        {
            CarrierFormat_ValueChanged();
        }

        /// <summary>
        /// Mode is read fresh from the dictionary on each call, so the keys follow the value held
        /// at activation time: Multicarrier disables both keys, and any other DTMBCarrierFormat
        /// value enables both.
        /// </summary>
        private void CarrierFormat_ValueChanged()
        {
            DTMBCarrierFormat Mode = (DTMBCarrierFormat)this._dataDictionary.SafeGet<IEnumParameter>("Mode").Value;
            if (Mode == DTMBCarrierFormat.Multicarrier)
            {
                m_StartCarrNum.Enabled = false;
                m_StopCarrNum.Enabled = false;
            }
            else
            {
                m_StartCarrNum.Enabled = true;
                m_StopCarrNum.Enabled = true;
            }
        }
        #endregion

        #region Properties
        public Agilent.SA.Application.IActiveFunctionSoftKeyInfo StartCarrNumButton
        {
            get
            {
                return m_StartCarrNum;
            }
        }
        public Agilent.SA.Application.IActiveFunctionSoftKeyInfo StopCarrNumButton
        {
            get
            {
                return m_StopCarrNum;
            }
        }
        #endregion
    }
}
