/*
 * Builds the carrier-settings panel from two active-function keys at positions 0 and 1, bound to
 * the "StartCarrNum" and "StopCarrNum" integer parameters and labelled from this class's
 * resources. The constructor sets up both keys once, and the read-only properties then hand those
 * same key objects to other code.
 */
#region Using Directives

using System.Text;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GlobalDef;

using Agilent.SA.Logging;

#endregion

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
	/// <summary>
	/// First panel for the carrier numbers panel
	/// </summary>
	public class CarrierNumSettingsPanelInfo : SoftPanelInfo
	{
        #region Constructors
        public CarrierNumSettingsPanelInfo(IDataDictionary data)
            : base(data)
        {
            InitializeComponent();
        }
        #endregion

        #region InitializeComponent

        public void InitializeComponent()
		{
			this.HelpContext = 40392;
            System.Resources.ResourceManager mgr = new System.Resources.ResourceManager(typeof(CarrierNumSettingsPanelInfo));

            m_StartCarrNum = SoftKeyInfoFactory.CreateInstance(m_StartCarrNum);
            m_StopCarrNum = SoftKeyInfoFactory.CreateInstance(m_StopCarrNum);

			m_StartCarrNum.ButtonStyle = AppCommon.ActiveFunctionStyle.ActiveFunctionWithHardkey;
			m_StartCarrNum.LabelText1 = mgr.GetString("StartCarrNumLabelText1");
			m_StartCarrNum.SelectedDataParameter = this._dataDictionary.SafeGet<IIntParameter>("StartCarrNum");
			m_StartCarrNum.Position = 0;
               m_StartCarrNum.HelpContext = 40393;
			m_StopCarrNum.ButtonStyle = AppCommon.ActiveFunctionStyle.ActiveFunctionWithHardkey;
			m_StopCarrNum.LabelText1 = mgr.GetString("StopCarrNumLabelText1");
			m_StopCarrNum.SelectedDataParameter = this._dataDictionary.SafeGet<IIntParameter>("StopCarrNum");
			m_StopCarrNum.Position = 1;
            m_StopCarrNum.HelpContext = 40394;



			this.Add(m_StartCarrNum);
			this.Add(m_StopCarrNum);

			this.Title = mgr.GetString("Title");
			base.Name = "Carrier Settings";

		}
        #endregion
        #region Properties
        public IActiveFunctionSoftKeyInfo StartCarrNumButton
		{
			get{return m_StartCarrNum;}
		}
		public IActiveFunctionSoftKeyInfo StopCarrNumButton
		{
			get{return m_StopCarrNum;}
		}
		#endregion
        #region Protected data members
        protected IActiveFunctionSoftKeyInfo m_StartCarrNum;
		protected IActiveFunctionSoftKeyInfo m_StopCarrNum;		
		#endregion //Protected DataMembers
	}
}
