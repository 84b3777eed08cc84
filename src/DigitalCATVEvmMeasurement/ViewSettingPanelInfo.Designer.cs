using System;

using Keysight.SA.Data;
using Keysight.SA.GpsaTypes;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
	/// <summary>
	/// Panel info for the view setting softkeys
	/// </summary>
	public  class ViewSettingPanelInfo : SoftPanelInfo
	{
		private IDataDictionary m_data;

		// Soft key info objects
		protected IOneOfNBranchSoftKeyInfo _vecConstlnSelectionBtn;

		public ViewSettingPanelInfo(IDataDictionary data)
			: base(data)
		{
			m_data = data;
			InitializePanelInfo1();
			BindData();
		}

		public void InitializePanelInfo1()
		{
			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(ViewSettingPanelInfo));

			HelpContext = 41820;

			// The following soft keys are supported:  _vecConstlnSelectionBtn
			_vecConstlnSelectionBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_vecConstlnSelectionBtn);

			// create softkeys
			_vecConstlnSelectionBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.TwoLinesCentered;
			_vecConstlnSelectionBtn.LabelText1 = resourceManager.GetString("VecConstlnSelectionBtnLabelText1");
			_vecConstlnSelectionBtn.LabelText2 = resourceManager.GetString("VecConstlnSelectionBtnLabelText2");
			_vecConstlnSelectionBtn.KeyState = SoftKeyStates.Active;
			_vecConstlnSelectionBtn.SelectedKeyState = false;
			_vecConstlnSelectionBtn.Name = "_vecConstlnSelectionBtn";
			_vecConstlnSelectionBtn.UserEnabled = false;
			_vecConstlnSelectionBtn.Position = 1;
			_vecConstlnSelectionBtn.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("VecConstln");
			_vecConstlnSelectionBtn.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(VecConstlnPanelInfo), new object[] { this as ISoftPanelInfo });
			_vecConstlnSelectionBtn.HelpContext = 41821;


			// Add soft keys to the branch panel
			Add(_vecConstlnSelectionBtn);

			Title = resourceManager.GetString("Title");
			Name = "ViewSetting";

			ActiveContext += new System.EventHandler(OnActiveContext);


		}
		private void BindData()
		{

		}
		#region ISoftPanelInfo Members
		private void OnActiveContext(object sender, EventArgs e)
		{

		}

		public IOneOfNBranchSoftKeyInfo VecConstlnSelectionBtn { get { return _vecConstlnSelectionBtn; } }

		#endregion
	}
}
