using System;
using System.Windows.Forms;

using System.Resources;

using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	/// <summary>
	/// The RhoCdma1xev_Meas_ViewDisplay_CodeOrder_PanelInfo for the Code Order soft panel.
	/// </summary>
	public class RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo : SoftPanelInfo
	{
		#region Fields

		// Create a resource manager to access strings for English or other languages.
		private ResourceManager _res;

		// Code Order (Soft Key selection: Code Order)
		private IEnumParameter _CodeOrder;

		// Soft Keys
		private IOneOfNSelectionSoftKeyInfo _hadamardButton;
		private IOneOfNSelectionSoftKeyInfo _bitReverseButton;
		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new PanelInfo, taking an IDataDictionary as an input.
		/// </summary>
        /// <param name="data">IDataDictionary, containing the data to show in the panel</param>
		public RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo(IDataDictionary data) : base(data)
		{
			// Generate a resource manager for English strings.
			_res = new System.Resources.ResourceManager( "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly() );		
			
			// Obtain the IEnumParameter for the Disp:Code Order for this instance
			// of a RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo.
			_CodeOrder = 
				_dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");

			// The parameter lookup must precede this call, because the click handlers write to
			// _CodeOrder.
			InitializeSoftPanelInfo(data);

			HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.ViewDisplay_CodeOrder;
		}

		public RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			// Generate a resource manager for English strings.
			_res = new System.Resources.ResourceManager( "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly() );		
			
			// Obtain the IEnumParameter for the Disp:Code Order for this instance
			// of a RhoCdma1xev_Meas___ViewDisplay_ViewDisplay_ViewSetting_CodeOrder_PanelInfo.
			_CodeOrder = 
				_dataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");

			InitializeSoftPanelInfo(data);

			HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.ViewDisplay_CodeOrder;
		}

		#endregion

		#region InitializeSoftPanelInfo
		
		/// <summary>
		/// Builds two one-of-N keys, Hadamard and Bit Reverse, bound to the display code order
		/// parameter.
		/// </summary>
		private void InitializeSoftPanelInfo(IDataDictionary data) 
		{
			// Create the SoftKeys
			_hadamardButton = SoftKeyInfoFactory.CreateInstance(_hadamardButton);
			// CreateInstance receives the still-null field only to pick the soft key type.
			_bitReverseButton = SoftKeyInfoFactory.CreateInstance(_bitReverseButton);

			_hadamardButton.SetMultilineLabels(_res.GetString("Hadamard"));
			// ButtonData lets the one-of-N list highlight the key whose enum value matches the
			// parameter.
			_hadamardButton.ButtonData = Enum_RhoCdma1xev_Disp_CodeOrder._Hadamard;
			_hadamardButton.Click = new EventHandler(On_HadamardButton_Clicked);
			_hadamardButton.Position = 0;
			_hadamardButton.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.ViewDisplay_CodeOrder;

			_bitReverseButton.SetMultilineLabels(_res.GetString("BitReverse"));
			_bitReverseButton.ButtonData = Enum_RhoCdma1xev_Disp_CodeOrder._BitReverse;
			_bitReverseButton.Click = new EventHandler(On_BitReverseButton_Clicked);
			_bitReverseButton.Position = 1;
			_bitReverseButton.HelpContext = Agilent.SA.Measurements.RLRhoCdma1xev.HelpContext.ViewDisplay_CodeOrder;

			// Add the soft keys to the StartInfo
			Add(_hadamardButton);
			Add(_bitReverseButton);

			// Give this button a name and title so the basicview
			// and snapshot will know how to format it.
			this.Name = _res.GetString("CodeOrder"); 
			this.Title = _res.GetString("CodeOrder"); 

			//	Tell 1 of N Info collection about 1 of N buttons
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();

			// Both keys must join the list, or one will not be highlighted when the parameter
			// holds its value.
			oneOfNInfoList.Add( _hadamardButton );

			oneOfNInfoList.Add( _bitReverseButton );
          
			//	Bind 1 of N Info collection to MSV
			oneOfNInfoList.BindParameter = data.SafeGet<IParameter>("RhoCdma1xev_Disp_Code Order");

			// Add 1 of N Info collection to 1 of N Info Collection
			OneOfNInfoListCollection.Add( oneOfNInfoList );
			
		}
		#endregion

		/// <summary>
		/// Writing the value and then calling Previous returns to the parent panel with the choice
		/// already stored.
		/// </summary>
		private void On_HadamardButton_Clicked(object sender, EventArgs e)
		{
			_CodeOrder.Value = Enum_RhoCdma1xev_Disp_CodeOrder._Hadamard;
			Previous();		// return to basic view
		}

		private void On_BitReverseButton_Clicked(object sender, EventArgs e)
		{
			_CodeOrder.Value = Enum_RhoCdma1xev_Disp_CodeOrder._BitReverse;
			Previous();     // return to basic view
		}
	}
}
