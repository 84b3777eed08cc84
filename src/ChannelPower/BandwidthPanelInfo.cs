/*
 * Builds the channel power bandwidth soft-key panel. The constructor creates and labels the
 * resolution bandwidth, video bandwidth and filter-shape keys, lays them out, and then binds the
 * two bandwidth keys to dictionary parameters. After that it calls every EventHandler found in the
 * constructor arguments once, with this panel as sender, so callers can attach their listeners.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application.ResourceCatalog;  //Resource File
using Agilent.SA.Measurements;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.ChannelPower
{
	public class BandwidthPanelInfo : SoftPanelInfo
	{
		#region Controls
		protected IActiveFunctionSoftKeyInfo ResBWButton;
		protected IActiveFunctionSoftKeyInfo VideoBWButton;
		protected IOneOfNMenuSoftKeyInfo FilterTypeButton;
		#endregion

		public BandwidthPanelInfo(IDataDictionary dic)
			:this(dic, null)
		{			
		}

		public BandwidthPanelInfo(IDataDictionary dic, Object[] args)
			: base(dic, args)
		{
			// BindData sets properties on the key objects that CreatePanels assigns, so this order
			// must be kept.
			CreatePanels();
			BindData();

			// Workaround:
			// Call the hookup function passed in to listen events.
			if (args != null && args.Length >= 1)
			{
				// Arguments that are not EventHandler are ignored; each handler runs
				// synchronously, only after the panel has been fully built and bound.
				foreach (Object arg in args)
				{
					if (arg is EventHandler)
					{
						EventHandler handler = arg as EventHandler;
						if (handler != null)
						{
							handler(this, EventArgs.Empty);
						}
					}
				}
			}
		}

		private void CreatePanels()
		{
			ResBWButton = SoftKeyInfoFactory.CreateInstance(ResBWButton);
			VideoBWButton = SoftKeyInfoFactory.CreateInstance(VideoBWButton);
			FilterTypeButton = SoftKeyInfoFactory.CreateInstance(FilterTypeButton);

            //For new channel power measurements
            ResBWButton.ButtonStyle = ActiveFunctionStyle.DD;
            ResBWButton.SetMultilineLabels(SoftpanelResources.ResBw);
            ResBWButton.Name = "ResBWButton";


            VideoBWButton.ButtonStyle = ActiveFunctionStyle.DD;
            VideoBWButton.SetMultilineLabels(SoftpanelResources.VideoBw);
            VideoBWButton.Name = "VideoBWButton";

			// The help context is read before the key is configured and is reused for both filter
			// choices added below.
			int help = FilterTypeButton.HelpContext;
			FilterTypeButton.ButtonStyle = OneOfNBranchStyle.Vertical;
			FilterTypeButton.SetMultilineLabels(SoftpanelResources.FilterType);
			FilterTypeButton.Name = "FilterTypeButton";
			// The filter choices act on the "Resolution Bandwidth Shape" enum; Normal gets
			// explicit label text, while Flat uses only the help context.
			FilterTypeButton.Param = _dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
			FilterTypeButton.Add(FilterType.Normal, "Gaussian", "(Normal)", "Gaussian", help, null);
			FilterTypeButton.Add(FilterType.Flat, help);

			// The two blank keys put the filter key fifth in the panel.
			Add(ResBWButton);
			Add(VideoBWButton);
			AddBlankKey();
			AddBlankKey();
			Add(FilterTypeButton);

			Name = "BandwidthPanel";
			Title = SoftpanelResources.BandWidthTitle;
		}

		private void BindData()
		{
			// Each bandwidth key takes a value parameter and a matching boolean auto parameter
			// from the same dictionary.
			ResBWButton.SelectedDataParameter =
				_dataDictionary.SafeGet<IParameter>("Resolution Band Width");
			ResBWButton.SelectedBooleanParameter =
				_dataDictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto");

			VideoBWButton.SelectedDataParameter =
				_dataDictionary.SafeGet<IParameter>("Video Bandwidth");
			VideoBWButton.SelectedBooleanParameter =
				_dataDictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto");
		}
	}
}
