/*
 * Builds the guard interval soft panel. Four one-of-N keys, for 1/4 through 1/32 at positions 0 to
 * 3, are labelled from resources and grouped into one list. That list is bound to the "Guard
 * Interval" enum parameter, whose values are matched against each key's ButtonData. Any key click
 * calls Previous().
 */
using System;
using System.Text;
using System.Resources;
using System.Windows.Forms;
using Agilent.CommandAutomation.Data;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
	#region GIPanelInfo
	/// <summary>
	/// Guard Interval Panel
	/// </summary>
	internal class GIPanelInfo : Agilent.SA.Application.SoftPanelInfo
	{
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_GI4;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_GI8;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_GI16;
		protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_GI32;

		public GIPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data) : base(data)
		{
			// Must come before BindData, because the key fields it wraps stay null until this call
			// assigns them.
			InitializeComponent();
			BindData();
		}
		
		private void InitializeComponent()
		{
			ResourceManager resmanager = new ResourceManager(typeof(GIPanelInfo));

			HelpContext = 31118;
			m_GI4 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_GI4);
			m_GI8 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_GI8);
			m_GI16 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_GI16);
			m_GI32 = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_GI32);
			
			m_GI4.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_GI4.LabelText1 = resmanager.GetString("GI4LabelText1");
			m_GI4.Name = "GI = 1/4";
			m_GI4.UserEnabled = true;
			m_GI4.ButtonData = enumGaurdInterval._4;
			m_GI4.Click = new EventHandler(Key_Clicked);
			m_GI4.Position = 0;
			
			m_GI8.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_GI8.LabelText1 = resmanager.GetString("GI8LabelText1");
			m_GI8.Name = "GI = 1/8";
			m_GI8.UserEnabled = true;
			m_GI8.ButtonData = enumGaurdInterval._8;
			m_GI8.Click = new EventHandler(Key_Clicked);
			m_GI8.Position = 1;
			
			m_GI16.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_GI16.LabelText1 = resmanager.GetString("GI16LabelText1");
			m_GI16.Name = "GI = 1/16";
			m_GI16.UserEnabled = true;
			m_GI16.ButtonData = enumGaurdInterval._16;
			m_GI16.Click = new EventHandler(Key_Clicked);
			m_GI16.Position = 2;
			
			m_GI32.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
			m_GI32.LabelText1 = resmanager.GetString("GI32LabelText1");
			m_GI32.Name = "GI = 1/32";
			m_GI32.UserEnabled = true;
			m_GI32.ButtonData = enumGaurdInterval._32;
			m_GI32.Click = new EventHandler(Key_Clicked);
			m_GI32.Position = 3;
			
			Add(m_GI4);
			Add(m_GI8);
			Add(m_GI16);
			Add(m_GI32);
			
			this.Title = resmanager.GetString("Title");
			this.Name = "Guard Interval";
		}

		private void BindData()
		{
			Agilent.SA.Application.OneOfNInfoList guardIntervalInfoList = new Agilent.SA.Application.OneOfNInfoList(new Agilent.SA.Application.IOneOfNSelectionInfo[] { m_GI4, m_GI8, m_GI16, m_GI32 });

			guardIntervalInfoList.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Guard Interval");
			OneOfNInfoListCollection.Add(guardIntervalInfoList);
		}

		private void Key_Clicked(object sender, EventArgs e)
		{
			Previous();
		}
	}
	#endregion GIPanelInfo
}
