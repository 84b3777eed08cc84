/*
 * Builds the HP code rate soft panel with five one-of-N keys for 1/2, 2/3, 3/4, 5/6 and 7/8 at
 * positions 0 to 4. Each key is created with UserEnabled false and carries an HP enumCodeRate
 * value as ButtonData. BindData groups the keys into one list bound to the "HPCodeRate" enum
 * parameter. Read-only properties expose four of the keys, and any key click calls Previous().
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using Agilent.CommandAutomation.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	#region HPCodeRatePanelInfo
	/// <summary>
	/// HP Code Rate Panel
	/// </summary>
	internal class HPCodeRatePanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_CR1of2;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_CR2of3;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_CR3of4;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_CR5of6;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_CR7of8;

		public HPCodeRatePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
		{
			// Must run before BindData, because the list it builds holds the key fields that this
			// call fills in.
			InitializeComponent();
			BindData();
		}
		
		private void InitializeComponent()
		{
			ResourceManager resManager = new ResourceManager(typeof(HPCodeRatePanelInfo));

			HelpContext = 31134;
			m_CR1of2 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_CR1of2);
			m_CR2of3 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_CR2of3);
			m_CR3of4 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_CR3of4);
			m_CR5of6 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_CR5of6);
			m_CR7of8 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_CR7of8);
			
			m_CR1of2.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_CR1of2.LabelText1 = resManager.GetString("CR1of2LabelText1");
			m_CR1of2.Name = "CR = 1/2";
			m_CR1of2.UserEnabled = false;
			m_CR1of2.ButtonData = enumCodeRate.HP_One_divide_Two;
			m_CR1of2.Click = new EventHandler(OnClicked);
			m_CR1of2.Position = 0;
			
			m_CR2of3.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_CR2of3.LabelText1 = resManager.GetString("CR2of3LabelText1");
			m_CR2of3.Name = "CR = 2/3";
			m_CR2of3.UserEnabled = false;
			m_CR2of3.ButtonData = enumCodeRate.HP_Two_divide_Three;
			m_CR2of3.Click = new EventHandler(OnClicked);
			m_CR2of3.Position = 1;
			
			m_CR3of4.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_CR3of4.LabelText1 = resManager.GetString("CR3of4LabelText1");
			m_CR3of4.Name = "CR = 3/4";
			m_CR3of4.UserEnabled = false;
			m_CR3of4.ButtonData = enumCodeRate.HP_Three_divide_Four;
			m_CR3of4.Click = new EventHandler(OnClicked);
			m_CR3of4.Position = 2;
			
			m_CR5of6.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_CR5of6.LabelText1 = resManager.GetString("CR5of6LabelText1");
			m_CR5of6.Name = "CR = 5/6";
			m_CR5of6.UserEnabled = false;
			m_CR5of6.ButtonData = enumCodeRate.HP_Five_divide_Six;
			m_CR5of6.Click = new EventHandler(OnClicked);
			m_CR5of6.Position = 3;
			
			m_CR7of8.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_CR7of8.LabelText1 = resManager.GetString("CR7of8LabelText1");
			m_CR7of8.Name = "CR = 7/8";
			m_CR7of8.UserEnabled = false;
			m_CR7of8.ButtonData = enumCodeRate.HP_Seven_divide_Eight;
			m_CR7of8.Click = new EventHandler(OnClicked);
			m_CR7of8.Position = 4;
			
			Add(m_CR1of2);
			Add(m_CR2of3);
			Add(m_CR3of4);
			Add(m_CR5of6);
			Add(m_CR7of8);
			
			this.Title = resManager.GetString("Title");
			this.Name = "Code Rate";
		}


		private void BindData()
		{
			Agilent.SA.Application.OneOfNInfoList guardIntervalInfoList = new Agilent.SA.Application.OneOfNInfoList(new Agilent.SA.Application.IOneOfNSelectionInfo[] { m_CR1of2, m_CR2of3, m_CR3of4, m_CR5of6, m_CR7of8 });

			// The string key selects the enum parameter whose current value is compared with each
			// key's ButtonData.
			guardIntervalInfoList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("HPCodeRate");
			OneOfNInfoListCollection.Add(guardIntervalInfoList);
		}


		/// <summary>
		/// Returns the same key object that the panel shows, so other code works on the live key
		/// and not on a copy.
		/// </summary>
		public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo CR1of2Button
		{
			get {return m_CR1of2;}
		}
		
		public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo CR2of3Button
		{
			get {return m_CR2of3;}
		}
		
		public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo CR5of6Button
		{
			get {return m_CR5of6;}
		}
		
		public Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo CR7of8Button
		{
			get {return m_CR7of8;}
		}

		private void OnClicked(object sender, EventArgs e)
		{
			Previous();
		}
	}
	#endregion HPCodeRatePanelInfo
}
