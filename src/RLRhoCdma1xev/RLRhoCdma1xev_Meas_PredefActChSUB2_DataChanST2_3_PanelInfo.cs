using System;
using System.Windows.Forms; 
using System.Resources;

using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.RLRhoCdma1xev;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.RLRhoCdma1xev 
{
	/// <summary>
	/// The MeasSubSoftPanelInfo for the Data Chan ST2.3 soft panels.
	/// </summary>
	public class RLRhoCdma1xev_Meas_PredefActChSUB2_DataChanST2_3_PanelInfo : SoftPanelInfo
	{
		#region Fields

		// Create a resource manager to access strings for English or other languages.
		private ResourceManager _res;

		// Soft key buttons
		private IOneOfNSelectionSoftKeyInfo _b4Button;
		private IOneOfNSelectionSoftKeyInfo _q4Button;
		private IOneOfNSelectionSoftKeyInfo _q2Button;
		private IOneOfNSelectionSoftKeyInfo _q4Q2Button;
		private IOneOfNSelectionSoftKeyInfo _e4E2Button;
		private IOneOfNSelectionSoftKeyInfo _offButton;

		// Data Chan (Soft Key selection: Data Chan ST2.3)
		private IEnumParameter _DataChanST23;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new PanelInfo, taking an IDataDictionary as an input.
		/// </summary>
        /// <param name="data">IDataDictionary, containing the data to show in the panel</param>
		public RLRhoCdma1xev_Meas_PredefActChSUB2_DataChanST2_3_PanelInfo(IDataDictionary data) : base(data)
		{
			// Generate a resource manager for English strings.
			_res = new System.Resources.ResourceManager( "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly() );		
			
			// Obtain the IEnumParameter for the Meas:Data Chan ST2.3 for this instance
			// of a RLRhoCdma1xev_Meas_PredefActChSUB2_DataChanST2_3_PanelInfo.
			_DataChanST23 = 
				_dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3");

			// The parameter lookup must precede this call, since the click handlers wired here
			// write to _DataChanST23.
			InitializeSoftPanelInfo(data);

			HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
		}

		/// <summary>
		/// Built when the parent panel branches here; args carries the parent's measurement, but
		/// this panel reads only the data dictionary.
		/// </summary>
		public RLRhoCdma1xev_Meas_PredefActChSUB2_DataChanST2_3_PanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			// Generate a resource manager for English strings.
			_res = new System.Resources.ResourceManager( "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly() );		
			
			// Obtain the IEnumParameter for the Meas:Data Chan ST2.3 for this instance
			// of a RLRhoCdma1xev_Meas_PredefActChSUB2_DataChanST2_3_PanelInfo.
			_DataChanST23 = 
				_dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3");

			InitializeSoftPanelInfo(data);

			HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
		}

		#endregion

		#region InitializeSoftPanelInfo
		
		/// <summary>
		/// Builds six one-of-N keys, one per value of the Data Chan ST2.3 enum, in display order
		/// B4, Q4, Q2, Q4Q2, E4E2, Off.
		/// </summary>
		private void InitializeSoftPanelInfo(IDataDictionary data) 
		{
			// Create the SoftKeys
			_b4Button = SoftKeyInfoFactory.CreateInstance(_b4Button);
			// CreateInstance receives each still-null field only to pick the soft key type; the
			// returned instance replaces it.
			_q4Button = SoftKeyInfoFactory.CreateInstance(_q4Button);
			_q2Button = SoftKeyInfoFactory.CreateInstance(_q2Button);
			_q4Q2Button = SoftKeyInfoFactory.CreateInstance(_q4Q2Button);
			_e4E2Button = SoftKeyInfoFactory.CreateInstance(_e4E2Button);
			_offButton = SoftKeyInfoFactory.CreateInstance(_offButton);

			_b4Button.SetMultilineLabels(_res.GetString("B4"));
			_b4Button.SetMultilineSupplemental(_res.GetString("W42QSupp"));
			_b4Button.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._B4;
			_b4Button.Click = new EventHandler(On_B4Button_Clicked);
			_b4Button.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
			// Positions 0 to 5 must stay unique and match the Add order below, or keys overlap or
			// render out of sequence.
			_b4Button.Position = 0;

			_q4Button.SetMultilineLabels(_res.GetString("Q4"));
			_q4Button.SetMultilineSupplemental(_res.GetString("W42Supp"));
			_q4Button.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q4;
			_q4Button.Click = new EventHandler(On_Q4Button_Clicked);
			_q4Button.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
			_q4Button.Position = 1;

			_q2Button.SetMultilineLabels(_res.GetString("Q2"));
			_q2Button.SetMultilineSupplemental(_res.GetString("W21Supp"));
			_q2Button.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q2;
			_q2Button.Click = new EventHandler(On_Q2Button_Clicked);
			_q2Button.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
			_q2Button.Position = 2;
         
			_q4Q2Button.SetMultilineLabels(_res.GetString("Q4Q2"));
			// Q4Q2 and E4E2 share one supplemental string, so both keys show the same supplemental
			// text.
			_q4Q2Button.SetMultilineSupplemental(_res.GetString("W42W21Supp"));
			_q4Q2Button.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q4Q2;
			_q4Q2Button.Click = new EventHandler(On_Q4Q2Button_Clicked);
			_q4Q2Button.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
			_q4Q2Button.Position = 3;

			_e4E2Button.SetMultilineLabels(_res.GetString("E4E2"));
			_e4E2Button.SetMultilineSupplemental(_res.GetString("W42W21Supp"));
			_e4E2Button.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._E4E2;
			_e4E2Button.Click = new EventHandler(On_E4E2Button_Clicked);
			_e4E2Button.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
			_e4E2Button.Position = 4;	
		
			// Off takes its label from the shared catalog rather than _res and sets no
			// supplemental line.
			_offButton.SetMultilineLabels(ResourceCatalog.SoftpanelResources.Off);
		
			// ButtonData ties each key to one enum value; the one-of-N list uses it to highlight
			// the key matching the bound parameter.
			_offButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._OFF;
			_offButton.Click = new EventHandler(On_OffButton_Clicked);
			_offButton.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.RLResults_RP_DataChan_Select;
			_offButton.Position = 5;

			// Add the soft keys to the StartInfo
			Add(_b4Button);
			Add(_q4Button);
			Add(_q2Button);
			Add(_q4Q2Button);
			Add(_e4E2Button);
			Add(_offButton);

			// Give this button a name and title so the basicview
			// and snapshot will know how to format it.
			this.Name = _res.GetString("DataChanST23"); 
			this.Title = _res.GetString("DataChanST23"); 

			//	Tell 1 of N Info collection about 1 of N buttons
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();

			// Every selection key must join this list, or it will not be highlighted when the
			// parameter holds its value.
			oneOfNInfoList.Add( _b4Button );

			oneOfNInfoList.Add( _q4Button );

			oneOfNInfoList.Add( _q2Button );

			oneOfNInfoList.Add( _q4Q2Button );

			oneOfNInfoList.Add( _e4E2Button );

			oneOfNInfoList.Add( _offButton );
          
			//	Bind 1 of N Info collection to MSV
			oneOfNInfoList.BindParameter = data.SafeGet<IParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3");

			//	Add 1 of N Info collection to 1 of N Info Collection
			OneOfNInfoListCollection.Add( oneOfNInfoList );
			
		}
		#endregion

		/// <summary>
		/// Each handler writes its own enum value and then leaves the panel; the parent panel's
		/// readback updates from the parameter's change event.
		/// </summary>
		private void On_B4Button_Clicked(object sender, EventArgs e)
		{
			_DataChanST23.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._B4;
			Previous();		// return to basic view
		}

		private void On_Q4Button_Clicked(object sender, EventArgs e)
		{
			_DataChanST23.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q4;
			Previous();     // return to basic view
		}

		private void On_Q2Button_Clicked(object sender, EventArgs e)
		{
			_DataChanST23.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q2;
			Previous();     // return to basic view
		}

		private void On_Q4Q2Button_Clicked(object sender, EventArgs e)
		{
			_DataChanST23.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._Q4Q2;
			Previous();     // return to basic view
		}

		private void On_E4E2Button_Clicked(object sender, EventArgs e)
		{
			_DataChanST23.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._E4E2;
			Previous();     // return to basic view
		}

		private void On_OffButton_Clicked(object sender, EventArgs e)
		{
			_DataChanST23.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23._OFF;
			Previous();     // return to basic view
		}
	}
}
