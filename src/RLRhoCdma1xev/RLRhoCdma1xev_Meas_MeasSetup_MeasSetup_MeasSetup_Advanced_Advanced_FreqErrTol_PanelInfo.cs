/*
 * Builds the frequency error tolerance range soft panel with three mutually exclusive keys,
 * Narrow, Normal and Wide, at positions 0 to 2. Each constructor caches the
 * "RLRhoCdma1xev_Meas_Freq Error Tol Range" enum parameter in _FreqErrorTolRange before
 * InitializeSoftPanelInfo runs, then sets the panel help context. Initialization labels and adds
 * the keys and groups them in a one-of-N list bound to a parameter looked up with the same key. A
 * click writes that key's enum value through the cached field and then calls Previous.
 */
using System;
using System.Resources;
using System.Reflection;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using SPR = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;
using Agilent.SA.AppCommon;
using ARS = Agilent.SA.Application.ResourceCatalog.ApplicationResources;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	public class RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_Advanced_FreqErrTol_PanelInfo : SoftPanelInfo
    {
        #region member
        private ResourceManager _res;
        private IOneOfNSelectionSoftKeyInfo _narrowButton;
        private IOneOfNSelectionSoftKeyInfo _normalButton;
        private IOneOfNSelectionSoftKeyInfo _wideButton;
        /// <summary>
        /// Cached once per instance and shared by all three click handlers, which never look the
        /// parameter up again.
        /// </summary>
        private IEnumParameter _FreqErrorTolRange;
        #endregion member
	
		public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_Advanced_FreqErrTol_PanelInfo(IDataDictionary data) : base(data) 
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());
			// Read from the inherited _dataDictionary after the base constructor has run with
			// data.
			_FreqErrorTolRange = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range");
			InitializeSoftPanelInfo(data);
			HelpContext = 28656;
		}

		public RLRhoCdma1xev_Meas_MeasSetup_MeasSetup_MeasSetup_Advanced_Advanced_FreqErrTol_PanelInfo(IDataDictionary data, object[] args) : base(data, args) 
		{
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",Assembly.GetExecutingAssembly());
			_FreqErrorTolRange = _dataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range");
			InitializeSoftPanelInfo(data);
			HelpContext = 28656;
		}

        #region SoftPanelInfo InitializeSoftPanelInfo

		/// <summary>
		/// The data argument is used only for the binding lookup at the end; the labels and
		/// handlers rely on fields set earlier.
		/// </summary>
		private void InitializeSoftPanelInfo(IDataDictionary data) 
		{

			//	Create each of the SoftKeyInfo objects.
			_narrowButton = SoftKeyInfoFactory.CreateInstance(_narrowButton);
			_normalButton = SoftKeyInfoFactory.CreateInstance(_normalButton);
			_wideButton = SoftKeyInfoFactory.CreateInstance(_wideButton);

			_narrowButton.SetMultilineLabels(_res.GetString("Narrow"));
			// Each key's ButtonData equals the value its handler writes, so the bound list and the
			// handlers agree on which key stands for which range.
			_narrowButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange._Narrow; // NOT LOCALIZABLE
			_narrowButton.Click += new EventHandler(On_NarrowButton_Clicked);
			_narrowButton.HelpContext = 28656;
			_narrowButton.Position = 0;

			_normalButton.SetMultilineLabels(_res.GetString("Normal"));
			_normalButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange._Normal; // NOT LOCALIZABLE
			_normalButton.Click += new EventHandler(On_NormalButton_Clicked);
			_normalButton.HelpContext = 28656;
			_normalButton.Position = 1;

			_wideButton.SetMultilineLabels(_res.GetString("Wide"));
			_wideButton.ButtonData = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange._Wide; // NOT LOCALIZABLE
			_wideButton.Click += new EventHandler(On_WideButton_Clicked);
			_wideButton.HelpContext = 28656;
			_wideButton.Position = 2;

            Add(_narrowButton);
            Add(_normalButton);
            Add(_wideButton);

            Name = _res.GetString("FreqErrTol");
            Title = _res.GetString("FreqErrTol");
            OneOfNInfoList list = new OneOfNInfoList();
            list.Add(_narrowButton);
            list.Add(_normalButton);
            list.Add(_wideButton);

            // A second lookup with the same key as the cached field, made through data rather than
            // _dataDictionary.
            list.BindParameter = data.SafeGet<IParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range"); // NOT LOCALIZABLE
            OneOfNInfoListCollection.Add(list);
        }

        #endregion

        #region EventHandlers
		private void On_NarrowButton_Clicked(object sender, EventArgs e) 
		{
			// The value is set before Previous is called, so it is already in place when Previous
			// runs.
			_FreqErrorTolRange.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange._Narrow;
			Previous();
		}

		private void On_NormalButton_Clicked(object sender, EventArgs e) 
		{
			_FreqErrorTolRange.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange._Normal;
			Previous();
		}

		private void On_WideButton_Clicked(object sender, EventArgs e) 
		{
			_FreqErrorTolRange.Value = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange._Wide;
			Previous();
		}
		#endregion
	}
}
