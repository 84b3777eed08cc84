/*
 * Builds the carrier settings panel with three integer active-function keys: start carrier, stop
 * carrier and timeslot index. Start carrier is the initial active function. Each time the panel
 * becomes active, OnActiveContext disables the timeslot-index key if the EVM measurement type is
 * NonTS0_ALL_TS or the trigger source is free run, and enables it otherwise.
 */
using System;
using System.Data;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Keysight.SA.InstConfInterfaces;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
	public class CarrierNumSettingsPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// OnActiveContext reads the measurement type and trigger source from this dictionary.
        /// </summary>
        private IDataDictionary m_data;

        protected IActiveFunctionSoftKeyInfo m_StartCarrNum;
        protected IActiveFunctionSoftKeyInfo m_StopCarrNum;
        protected IActiveFunctionSoftKeyInfo m_TSIndex;
        

        public CarrierNumSettingsPanelInfo(IDataDictionary data)
            : base(data)
		{
            m_data = data;
			InitializeComponent();

		}

		public void InitializeComponent()
		{
            #region ===== 1. Initial setting =====
			HelpContext = 40202;
            ResourceManager resourceManager = new ResourceManager(typeof(CarrierNumSettingsPanelInfo));

            m_StartCarrNum = SoftKeyInfoFactory.CreateInstance(m_StartCarrNum);
            m_StopCarrNum = SoftKeyInfoFactory.CreateInstance(m_StopCarrNum);
            m_TSIndex = SoftKeyInfoFactory.CreateInstance(m_TSIndex);
            #endregion

			#region ===== 2. Attribute setting =====

            m_StartCarrNum.ButtonStyle = ActiveFunctionStyle.Default;
            m_StartCarrNum.LabelText1 = resourceManager.GetString("StartCarrNumLabelText1");
            m_StartCarrNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Start Carrier Number");
            m_StartCarrNum.Position = 0;
            m_StartCarrNum.HelpContext = 40203;			

            m_StopCarrNum.ButtonStyle = ActiveFunctionStyle.Default;
            m_StopCarrNum.LabelText1 = resourceManager.GetString("StopCarrNumLabelText1");
            m_StopCarrNum.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Stop Carrier Number");
            m_StopCarrNum.Position = 1;
            m_StopCarrNum.HelpContext = 40204;
                                   
            m_TSIndex.ButtonStyle = ActiveFunctionStyle.Default;            
            m_TSIndex.UserEnabled = true;
            m_TSIndex.Enabled = true;
            m_TSIndex.LabelText1 = resourceManager.GetString("TSIndexLabelText1");
            m_TSIndex.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("Timeslot Index");
            m_TSIndex.Position = 2;
            m_TSIndex.HelpContext = 40228;

            #endregion

			#region ===== 4. Add controls to the collection =====


			Add(m_StartCarrNum);
            Add(m_StopCarrNum);
            Add(m_TSIndex);
			#endregion

			#region ===== 5. Panel default setting =====
            this.Title = resourceManager.GetString("Title");
            this.Name = "Carrier Settings";
			if(m_StartCarrNum != null)
			{
				this.ActiveFunction = m_StartCarrNum;
			}            
            ActiveContext = new EventHandler(OnActiveContext);
			#endregion
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            if(m_data.SafeGet<IEnumParameter>("EVM Meas Type").Value.Equals(enumEVMMeasType.NonTS0_ALL_TS) ||
                m_data.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.FreeRun))
            {
                m_TSIndex.Enabled = false;
            }
            else
            {
                m_TSIndex.Enabled = true;
            }
        }
    }
}
