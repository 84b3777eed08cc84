/*
 * Builds a soft panel of nine one-of-N keys, each tagged with an FFTStartPosEnum value and grouped
 * by BindData into a list bound to the "FFTStartPos" enum parameter. Every key starts with
 * UserEnabled false and branches back to the previous panel. A page break after the sixth key
 * splits the panel, so Position restarts at 0 for 6/8 through 8/8.
 */
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	using Agilent.SA.InstInterfaces;
	using Keysight.SA.Data;
	using Agilent.SA.Application;
	using Agilent.SA.AppCommon;
	using System.Resources;
	using Agilent.SA.GpsaTypes;

	/// <summary>Summary description for FFTStartPosPanelInfo.</summary>
	internal class FFTStartPosPanelInfo : SoftPanelInfo
	{
		#region "Fields"
		protected IOneOfNSelectionSoftKeyInfo m_CP0of8;
		protected IOneOfNSelectionSoftKeyInfo m_CP1of8;
		protected IOneOfNSelectionSoftKeyInfo m_CP2of8;
		protected IOneOfNSelectionSoftKeyInfo m_CP3of8;
		protected IOneOfNSelectionSoftKeyInfo m_CP4of8;
		protected IOneOfNSelectionSoftKeyInfo m_CP5of8;
		protected IOneOfNSelectionSoftKeyInfo m_CP6of8;
		protected IOneOfNSelectionSoftKeyInfo m_CP7of8;
		protected IOneOfNSelectionSoftKeyInfo m_CP8of8;
		#endregion

		#region "Constructors/Initializers"
		public FFTStartPosPanelInfo(IDataDictionary data) : base(data)
	    {
			// InitializeComponent must run first, because it creates the key fields that BindData
			// groups into the list.
			InitializeComponent();
			BindData();
	     }

		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(FFTStartPosPanelInfo));
			this.HelpContext = 41557;
			
			this.m_CP0of8 = SoftKeyInfoFactory.CreateInstance(m_CP0of8);
			this.m_CP1of8 = SoftKeyInfoFactory.CreateInstance(m_CP1of8);
			this.m_CP2of8 = SoftKeyInfoFactory.CreateInstance(m_CP2of8);
			this.m_CP3of8 = SoftKeyInfoFactory.CreateInstance(m_CP3of8);
			this.m_CP4of8 = SoftKeyInfoFactory.CreateInstance(m_CP4of8);
			this.m_CP5of8 = SoftKeyInfoFactory.CreateInstance(m_CP5of8);
			this.m_CP6of8 = SoftKeyInfoFactory.CreateInstance(m_CP6of8);
			this.m_CP7of8 = SoftKeyInfoFactory.CreateInstance(m_CP7of8);
			this.m_CP8of8 = SoftKeyInfoFactory.CreateInstance(m_CP8of8);
			// 
			// m_CP0of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP0of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP0of8).LabelText1 = resources.GetString("CP0of8LabelText1");
			((ISoftKeyInfo)m_CP0of8).Name = "0/8";
			((ISoftKeyInfo)m_CP0of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP0of8).ButtonData = FFTStartPosEnum.CP0of8;
			((IBranchInfo)m_CP0of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP0of8).Position = 0;
			// 
			// m_CP1of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP1of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP1of8).LabelText1 = resources.GetString("CP1of8LabelText1");
			((ISoftKeyInfo)m_CP1of8).Name = "1/8";
			((ISoftKeyInfo)m_CP1of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP1of8).ButtonData = FFTStartPosEnum.CP1of8;
			((IBranchInfo)m_CP1of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP1of8).Position = 1;
			// 
			// m_CP2of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP2of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP2of8).LabelText1 = resources.GetString("CP2of8LabelText1");
			((ISoftKeyInfo)m_CP2of8).Name = "2/8";
			((ISoftKeyInfo)m_CP2of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP2of8).ButtonData = FFTStartPosEnum.CP2of8;
			((IBranchInfo)m_CP2of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP2of8).Position = 2;
			// 
			// m_CP3of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP3of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP3of8).LabelText1 = resources.GetString("CP3of8LabelText1");
			((ISoftKeyInfo)m_CP3of8).Name = "3/8";
			((ISoftKeyInfo)m_CP3of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP3of8).ButtonData = FFTStartPosEnum.CP3of8;
			((IBranchInfo)m_CP3of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP3of8).Position = 3;
			// 
			// m_CP4of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP4of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP4of8).LabelText1 = resources.GetString("CP4of8LabelText1");
			((ISoftKeyInfo)m_CP4of8).Name = "4/8";
			((ISoftKeyInfo)m_CP4of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP4of8).ButtonData = FFTStartPosEnum.CP4of8;
			((IBranchInfo)m_CP4of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP4of8).Position = 4;
			// 
			// m_CP5of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP5of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP5of8).LabelText1 = resources.GetString("CP5of8LabelText1");
			((ISoftKeyInfo)m_CP5of8).Name = "5/8";
			((ISoftKeyInfo)m_CP5of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP5of8).ButtonData = FFTStartPosEnum.CP5of8;
			((IBranchInfo)m_CP5of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP5of8).Position = 5;
			// 
			// m_CP6of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP6of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP6of8).LabelText1 = resources.GetString("CP6of8LabelText1");
			((ISoftKeyInfo)m_CP6of8).Name = "6/8";
			((ISoftKeyInfo)m_CP6of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP6of8).ButtonData = FFTStartPosEnum.CP6of8;
			((IBranchInfo)m_CP6of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP6of8).Position = 0;
			// 
			// m_CP7of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP7of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP7of8).LabelText1 = resources.GetString("CP7of8LabelText1");
			((ISoftKeyInfo)m_CP7of8).Name = "7/8";
			((ISoftKeyInfo)m_CP7of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP7of8).ButtonData = FFTStartPosEnum.CP7of8;
			((IBranchInfo)m_CP7of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP7of8).Position = 1;
			// 
			// m_CP8of8
			// 
			((IImmediateActionSoftKeyInfo)m_CP8of8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_CP8of8).LabelText1 = resources.GetString("CP8of8LabelText1");
			((ISoftKeyInfo)m_CP8of8).Name = "8/8";
			((ISoftKeyInfo)m_CP8of8).UserEnabled = false;
			((IOneOfNSelectionInfo)m_CP8of8).ButtonData = FFTStartPosEnum.CP8of8;
			((IBranchInfo)m_CP8of8).BranchContext = SoftPanelInfo.ReturnToPrevious;
			((ISoftKeyInfo)m_CP8of8).Position = 2;

			this.Add(m_CP0of8);
			this.Add(m_CP1of8);
			this.Add(m_CP2of8);
			this.Add(m_CP3of8);
			this.Add(m_CP4of8);
			this.Add(m_CP5of8);
			this.AddPageBreak();
			this.Add(m_CP6of8);
			this.Add(m_CP7of8);
			this.Add(m_CP8of8);

			this.Title = resources.GetString("FFTStartPosTitle");
			this.Name = "FFT Start Pos";
		}
		#endregion

		private void BindData()
		{
			OneOfNInfoList list = new OneOfNInfoList(
				m_CP0of8, m_CP1of8, m_CP2of8, m_CP3of8, m_CP4of8, m_CP5of8, m_CP6of8, m_CP7of8, m_CP8of8);
			list.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>(
				"FFTStartPos");
			this.OneOfNInfoListCollection.Add(list);
		}
	}
}
