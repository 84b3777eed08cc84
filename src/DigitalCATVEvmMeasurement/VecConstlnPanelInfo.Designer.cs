using System;

using Keysight.SA.Data;
using Keysight.SA.GpsaTypes;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Collection = System.Collections.Generic;

namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
	/// <summary>
	/// Panel info for the vector / constellation display selection softkeys
	/// </summary>
	public  class VecConstlnPanelInfo : SoftPanelInfo
	{
		private IDataDictionary m_data;

		protected IOneOfNSelectionSoftKeyInfo _vectorBtn;

		protected IOneOfNSelectionSoftKeyInfo _vecAndConstlnBtn;

		protected IOneOfNSelectionSoftKeyInfo _constlnBtn;

		public VecConstlnPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			m_data = data;
			InitializePanelInfo1();
			BindData();
		}

		public void InitializePanelInfo1()
		{
			HelpContext = 41821;

			System.Resources.ResourceManager resourceManager = new System.Resources.ResourceManager(typeof(VecConstlnPanelInfo));

			_vectorBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_vectorBtn);
			_vecAndConstlnBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_vecAndConstlnBtn);
			_constlnBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(_constlnBtn);

			// create softkeys
			_vectorBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneLineCentered;
			_vectorBtn.LabelText1 = resourceManager.GetString("VectorBtnLabelText1");
			_vectorBtn.KeyState = SoftKeyStates.Active;
			_vectorBtn.SelectedKeyState = false;
			_vectorBtn.Name = "_vectorBtn";
			_vectorBtn.UserEnabled = false;
			_vectorBtn.Position = 1;
			(_vectorBtn as IOneOfNSelectionInfo).ButtonData = VecConstlnEnum.Vector;

			(_vectorBtn as ISoftKeyInfo).Click += new EventHandler(VectorBtn_Clicked);
			_vectorBtn.HelpContext = 41821;
			_vecAndConstlnBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.TwoLinesCentered;
			_vecAndConstlnBtn.LabelText1 = resourceManager.GetString("VecAndConstlnBtnLabelText1");
			_vecAndConstlnBtn.LabelText2 = resourceManager.GetString("VecAndConstlnBtnLabelText2");
			_vecAndConstlnBtn.Enabled = true;
			_vecAndConstlnBtn.KeyState = SoftKeyStates.Active;
			_vecAndConstlnBtn.SelectedKeyState = false;
			_vecAndConstlnBtn.Name = "_vecAndConstlnBtn";
			_vecAndConstlnBtn.UserEnabled = false;
			_vecAndConstlnBtn.Visible = true;
			_vecAndConstlnBtn.Position = 2;
			(_vecAndConstlnBtn as IOneOfNSelectionInfo).ButtonData = VecConstlnEnum.Both;

			(_vecAndConstlnBtn as ISoftKeyInfo).Click += new EventHandler(VecAndConstlnBtn_Clicked);

			_vecAndConstlnBtn.HelpContext = 41821;
			_constlnBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneLineCentered;
			_constlnBtn.LabelText1 = resourceManager.GetString("_constlnBtnLabelText1");
			_constlnBtn.KeyState = SoftKeyStates.Active;
			_constlnBtn.SelectedKeyState = false;
			_constlnBtn.Name = "_constlnBtn";
			_constlnBtn.UserEnabled = false;
			_constlnBtn.Position = 3;
			(_constlnBtn as IOneOfNSelectionInfo).ButtonData = VecConstlnEnum.Constln;

			(_constlnBtn as ISoftKeyInfo).Click += new EventHandler(ConstlnBtn_Clicked);
			_constlnBtn.HelpContext = 41821;



			// Add soft keys to the branch panel
			Add(_vectorBtn);
			Add(_vecAndConstlnBtn);
			Add(_constlnBtn);

			Title = resourceManager.GetString("Title");
			Name = "Vec/Constln";

			ActiveContext += new System.EventHandler(OnActiveContext);


		}
		private void BindData()
		{
			Agilent.SA.Application.OneOfNInfoList vecConstlnList = new Agilent.SA.Application.OneOfNInfoList(new Agilent.SA.Application.IOneOfNSelectionInfo[] { _vectorBtn, _vecAndConstlnBtn, _constlnBtn });
			vecConstlnList.BindParameter = (IParameter)_dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("VecConstln");
			OneOfNInfoListCollection.Add(vecConstlnList);
		}
		#region ISoftPanelInfo Members
		private void OnActiveContext(object sender, EventArgs e)
		{

		}

		private void VectorBtn_Clicked(object sender, EventArgs e)
		{
			Previous();
		}


		private void VecAndConstlnBtn_Clicked(object sender, EventArgs e)
		{
			Previous();
		}
		private void ConstlnBtn_Clicked(object sender, EventArgs e)
		{
            Previous();
        }

        public IOneOfNSelectionSoftKeyInfo VectorButton { get { return _vectorBtn; } }

		public IOneOfNSelectionSoftKeyInfo VecAndConstlnButton { get { return _vecAndConstlnBtn; } }

		public IOneOfNSelectionSoftKeyInfo ConstlnButton { get { return _constlnBtn; } }

		#endregion
	}
}
