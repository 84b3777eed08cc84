/*
 * Builds a two-key selection panel for the BER count type. Each key carries an enum value in
 * ButtonData. BindData groups both keys into one one-of-N list bound to the BERCountType enum
 * parameter, and the selection is tied to that parameter through the list. The constructor builds
 * the keys before binding, because the list is given the key objects themselves. Clicking either
 * key only returns to the previous panel.
 */
using System;
using System.Resources;

using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph;
using Agilent.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

using Agilent.SA.Vsa.LTE.UI.ObjectModel;
using Agilent.SA.Vsa.LTE;

using Keysight.SA;
using Keysight.SA.Data;
namespace Agilent.SA.Measurements.DigitalCATVEvmMeasurement
{
	public class BerCountTypePanelInfo:SoftPanelInfo
	{
		private IDataDictionary m_data;
		
		#region Component Designer generated code
		
		private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo _beforeRSBtn;
		private  Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo  _afterRSBtn;
		#endregion
		
		
		public BerCountTypePanelInfo(IDataDictionary  data): base(data)
		{
			m_data = data;
			
			// Must run before BindData, which wraps _beforeRSBtn and _afterRSBtn in the list; if
			// the order were reversed, the list would receive null entries.
			InitializePanelInfo1();
			BindData();
			
		}
		
		public void InitializePanelInfo1()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BerCountTypePanelInfo));
			this._beforeRSBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._beforeRSBtn);
			this._afterRSBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(this._afterRSBtn);
			
			// 
			// _beforeRSBtn
			// 
			this._beforeRSBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Momentary;
            this._beforeRSBtn.LabelText1 = resources.GetString("_beforeRSBtnLabelText1");
			this._beforeRSBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Up;
			this._beforeRSBtn.SelectedKeyState = false;
			this._beforeRSBtn.Name = "_beforeRSBtn";
			this._beforeRSBtn.UserEnabled = false;
			this._beforeRSBtn.Enabled = true;
			this._beforeRSBtn.Visible = true;
			this._beforeRSBtn.Position = 0;
			// The enum value this key stands for in the bound BERCountType list; the other key
			// uses AfterRs.
			this._beforeRSBtn.ButtonData = BERCountType.BeforeRs;
			this._beforeRSBtn.Click = new System.EventHandler(BeforeRSBtn_Clicked);
			this._beforeRSBtn.HelpContext = 41764;
			// 
			// _afterRSBtn
			// 
			this._afterRSBtn.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Momentary;
			this._afterRSBtn.LabelText1 = resources.GetString("_afterRSBtnLabelText1");
			this._afterRSBtn.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Up;
			this._afterRSBtn.SelectedKeyState = false;
			this._afterRSBtn.Name = "_afterRSBtn";
			this._afterRSBtn.UserEnabled = false;
			this._afterRSBtn.Enabled = true;
			this._afterRSBtn.Visible = true;
			this._afterRSBtn.Position = 1;
			this._afterRSBtn.ButtonData = BERCountType.AfterRs;
			this._afterRSBtn.Click = new System.EventHandler(AfterRSBtn_Clicked);
			this._afterRSBtn.HelpContext = 41765;
			// 
			// BerCountTypePanelInfo
			// 
			this.Add(this._beforeRSBtn);
			this.Add(this._afterRSBtn);
			this.Title = resources.GetString("Title");
			this.Name = "BER Count Type";
			this.HelpContext = 41763;
			this.ActiveContext = new System.EventHandler(OnActiveContext);
		}
		private void BindData()
		{
			// bind OneOfN objects to data parameter object
			OneOfNInfoList infoList = new OneOfNInfoList(
				new IOneOfNSelectionInfo[] {   _beforeRSBtn, _afterRSBtn});
			
			// One parameter backs both keys, so choosing one key is a choice between BeforeRs and
			// AfterRs rather than two independent flags.
			infoList.BindParameter =  _dataDictionary.SafeGet<IEnumParameter>("BERCountType");
			OneOfNInfoListCollection.Add(infoList);
		}
		
		#region event handlers
		
		private void OnActiveContext(object sender, EventArgs e)
		{
		}              
		
		/// <summary>
		/// Does not set BERCountType itself; the handler only navigates back to the previous panel.
		/// The after-RS handler does the same.
		/// </summary>
		private void BeforeRSBtn_Clicked(object sender, EventArgs e)
		{
			Previous();
		}
		
		private void AfterRSBtn_Clicked(object sender, EventArgs e) 			
		{
			Previous();
		}
		
		#endregion

		#region Properties

		/// <summary>
		/// Replacing a key through this setter after construction does not change the array handed
		/// to the one-of-N list in BindData, which still holds the earlier key object.
		/// </summary>
		protected IOneOfNSelectionSoftKeyInfo BeforeRSBtn
		{	get { return _beforeRSBtn; }
			set{ _beforeRSBtn = value; }
		}
		protected IOneOfNSelectionSoftKeyInfo AfterRSBtn
		{	get { return _afterRSBtn; }
			set{ _afterRSBtn = value; }
		}
		 
		#endregion
	}
}
