/*
 * Builds the guard-interval soft panel from seven enabled one-of-N keys, each tagged with an
 * enumGaurdInterval value and grouped by BindData into a list bound to the "GI" enum parameter.
 * Each key's Click is wired to Key_Clicked, so choosing any value leaves this panel. Positions run
 * 0 to 6 on a single page with no page break.
 */
namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	using System;
	using Agilent.SA.InstInterfaces;
	using Keysight.SA.Data;
	using Agilent.SA.Dsp;

	using Agilent.SA.Application;
	using Agilent.SA.AppCommon;
	using System.Resources;

	/// <summary>Summary description for GIPanelInfo.</summary>
	internal class GIPanelInfo : SoftPanelInfo
	{
		#region "Fields"
		protected IOneOfNSelectionSoftKeyInfo m_GI4;
		protected IOneOfNSelectionSoftKeyInfo m_GI19_128;
		protected IOneOfNSelectionSoftKeyInfo m_GI8;
		protected IOneOfNSelectionSoftKeyInfo m_GI19_256;
		protected IOneOfNSelectionSoftKeyInfo m_GI16;
		protected IOneOfNSelectionSoftKeyInfo m_GI32;
		protected IOneOfNSelectionSoftKeyInfo m_GI128;
		
		#endregion
		#region "Constructors/Initializers"
		public GIPanelInfo(IDataDictionary data) : base(data)
	    {
			// Order matters, because BindData reads the key fields that InitializeComponent
			// creates.
			InitializeComponent();
			BindData();
	     }

		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(GIPanelInfo));
			this.HelpContext = 41442;

			this.m_GI4 = SoftKeyInfoFactory.CreateInstance(m_GI4);
			this.m_GI19_128 = SoftKeyInfoFactory.CreateInstance(m_GI19_128);
			this.m_GI8 = SoftKeyInfoFactory.CreateInstance(m_GI8);
			this.m_GI19_256 = SoftKeyInfoFactory.CreateInstance(m_GI19_256);
			this.m_GI16 = SoftKeyInfoFactory.CreateInstance(m_GI16);
			this.m_GI32 = SoftKeyInfoFactory.CreateInstance(m_GI32);
			this.m_GI128 = SoftKeyInfoFactory.CreateInstance(m_GI128);

			// 
			// m_GI4
			// 
			((IImmediateActionSoftKeyInfo)m_GI4).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_GI4).LabelText1 = resources.GetString("GI4LabelText1");
			((ISoftKeyInfo)m_GI4).Name = "GI = 1/4";
			((ISoftKeyInfo)m_GI4).UserEnabled = true;
			((IOneOfNSelectionInfo)m_GI4).ButtonData = enumGaurdInterval.FourBlocks;
			((ISoftKeyInfo)m_GI4).Click += new EventHandler(Key_Clicked);
			((ISoftKeyInfo)m_GI4).Position = 0;
			// 
			// m_GI19_128
			// 
			((IImmediateActionSoftKeyInfo)m_GI19_128).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_GI19_128).LabelText1 = resources.GetString("GI19_128LabelText1");
			((ISoftKeyInfo)m_GI19_128).Name = "GI = 19/128";
			((ISoftKeyInfo)m_GI19_128).UserEnabled = true;
			((IOneOfNSelectionInfo)m_GI19_128).ButtonData = enumGaurdInterval._128over19;
			((ISoftKeyInfo)m_GI19_128).Click += new EventHandler(Key_Clicked);
			((ISoftKeyInfo)m_GI19_128).Position = 1;
			// 
			// m_GI8
			// 
			((IImmediateActionSoftKeyInfo)m_GI8).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_GI8).LabelText1 = resources.GetString("GI8LabelText1");
			((ISoftKeyInfo)m_GI8).Name = "GI = 1/8";
			((ISoftKeyInfo)m_GI8).UserEnabled = true;
			((IOneOfNSelectionInfo)m_GI8).ButtonData = enumGaurdInterval.EightBlocks;
			((ISoftKeyInfo)m_GI8).Click += new EventHandler(Key_Clicked);
			((ISoftKeyInfo)m_GI8).Position = 2;
			// 
			// m_GI19_256
			// 
			((IImmediateActionSoftKeyInfo)m_GI19_256).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_GI19_256).LabelText1 = resources.GetString("GI19_256LabelText1");
			((ISoftKeyInfo)m_GI19_256).Name = "GI = 19/256";
			((ISoftKeyInfo)m_GI19_256).UserEnabled = true;
			((IOneOfNSelectionInfo)m_GI19_256).ButtonData = enumGaurdInterval._256over19;
			((ISoftKeyInfo)m_GI19_256).Click += new EventHandler(Key_Clicked);
			((ISoftKeyInfo)m_GI19_256).Position = 3;
			// 
			// m_GI16
			// 
			((IImmediateActionSoftKeyInfo)m_GI16).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_GI16).LabelText1 = resources.GetString("GI16LabelText1");
			((ISoftKeyInfo)m_GI16).Name = "GI = 1/16";
			((ISoftKeyInfo)m_GI16).UserEnabled = true;
			((IOneOfNSelectionInfo)m_GI16).ButtonData = enumGaurdInterval.SixteenBlocks;
			((ISoftKeyInfo)m_GI16).Click += new EventHandler(Key_Clicked);
			((ISoftKeyInfo)m_GI16).Position = 4;
			// 
			// m_GI32
			// 
			((IImmediateActionSoftKeyInfo)m_GI32).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_GI32).LabelText1 = resources.GetString("GI32LabelText1");
			((ISoftKeyInfo)m_GI32).Name = "GI = 1/32";
			((ISoftKeyInfo)m_GI32).UserEnabled = true;
			((IOneOfNSelectionInfo)m_GI32).ButtonData = enumGaurdInterval.ThirtyTwoBlocks;
			((ISoftKeyInfo)m_GI32).Click += new EventHandler(Key_Clicked);
			((ISoftKeyInfo)m_GI32).Position = 5;
			// 
			// m_GI128
			// 
			((IImmediateActionSoftKeyInfo)m_GI128).ButtonStyle = ImmediateActionStyle.Button;
			((IImmediateActionSoftKeyInfo)m_GI128).LabelText1 = resources.GetString("GI128LabelText1");
			((ISoftKeyInfo)m_GI128).Name = "GI = 1/128";
			((ISoftKeyInfo)m_GI128).UserEnabled = true;
			((IOneOfNSelectionInfo)m_GI128).ButtonData = enumGaurdInterval.OneTwentyEightBlocks;
			((ISoftKeyInfo)m_GI128).Click += new EventHandler(Key_Clicked);
			((ISoftKeyInfo)m_GI128).Position = 6;

			this.Add(m_GI4);
			this.Add(m_GI19_128);
			this.Add(m_GI8);
			this.Add(m_GI19_256);
			this.Add(m_GI16);
			this.Add(m_GI32);
			this.Add(m_GI128);

			this.Title = resources.GetString("Title");
			this.Name = "Guard Interval";
		}
		#endregion
		private void BindData()
		{
			OneOfNInfoList list = new OneOfNInfoList(
				m_GI4, m_GI19_128, m_GI8, m_GI19_256, m_GI16, m_GI32, m_GI128);
			list.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>(
				"GI");
			this.OneOfNInfoListCollection.Add(list);
		}

		/// <summary>
		/// Return to the previous soft panel when any soft key is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Key_Clicked(object sender, EventArgs e)
		{
			Previous();
		}

	}
}
