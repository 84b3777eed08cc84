/*
 * Builds the Marker Trace soft panel, which offers one key per trace type (EVM, magnitude error,
 * phase error, code domain power and I/Q polar) as a single one-of-N group. The group is bound to
 * the element of the MarkerTraceEnum parameter array that belongs to the currently selected
 * marker. That element is rebound whenever SelectedMarker changes and whenever the panel becomes
 * the active context, so the highlighted key follows the marker being edited. The keys must exist
 * before the first rebind, because the rebind reaches the group through
 * OneOfNInfoListCollection[0].
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System;
using System.Reflection;
using System.Resources;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	internal class MarkerTracePanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_PolarButton;

		private IOneOfNSelectionSoftKeyInfo m_EvmButton;

		private IOneOfNSelectionSoftKeyInfo m_MagErrorButton;

		private IOneOfNSelectionSoftKeyInfo m_PhaseErrorButton;

		private IOneOfNSelectionSoftKeyInfo m_CDPButton;

		private IEnumParameterArray _markerTraceArray;

		private IIntParameter _selectedMarker;

		private ResourceManager _res;

		public MarkerTracePanelInfo(IDataDictionary data) : base(data)
		{
			this._res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			// Either lookup may come back null; only a null SelectedMarker is guarded against
			// later.
			this._markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			this._selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
			// AddKeys runs before any handler is attached, so the one-of-N group is in place when
			// OnSelectedMarkerChanged first indexes the collection.
			this.AddKeys();
			if (this._selectedMarker != null)
			{
				// The final true argument is passed to AddEventInfo along with the
				// AfterValueChanged event name; changing the marker rebinds the group to that
				// marker's trace parameter.
				base.AddEventInfo(this._selectedMarker, new EventHandler(this.OnSelectedMarkerChanged), "AfterValueChanged", true);
			}
			// Activating the panel runs the same rebind, so a marker change made while the panel
			// was not shown is picked up.
			base.ActiveContext = new EventHandler((object sender, EventArgs e) => this.OnSelectedMarkerChanged(sender, EventArgs.Empty));
		}

		private void AddKeys()
		{
			base.Title = SoftpanelResources.MarkerTrace;
			base.Name = SoftpanelResources.MarkerTrace;
			base.HelpContext = 28715;
			this.m_EvmButton = this.AddOneOfN(SoftpanelResources.EVM);
			this.m_MagErrorButton = this.AddOneOfN(SoftpanelResources.MagError);
			this.m_PhaseErrorButton = this.AddOneOfN(SoftpanelResources.PhaseError);
			this.m_CDPButton = this.AddOneOfN(SoftpanelResources.CodeDomain);
			// The polar label comes from this panel's own resource set rather than from
			// SoftpanelResources.
			this.m_PolarButton = this.AddOneOfN(this._res.GetString("IQPolar2"));
			// ButtonData carries the MarkerTrace value that each key stands for in the bound enum
			// parameter.
			this.m_PolarButton.ButtonData = MarkerTrace.Polar;
			this.m_EvmButton.ButtonData = MarkerTrace.CompositeEvm;
			this.m_MagErrorButton.ButtonData = MarkerTrace.MagError;
			this.m_PhaseErrorButton.ButtonData = MarkerTrace.PhaseError;
			this.m_CDPButton.ButtonData = MarkerTrace.CodePower;
			// The array order sets the key order in the group, with EVM first and Polar last,
			// which differs from the order in which ButtonData is assigned above.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { this.m_EvmButton, this.m_MagErrorButton, this.m_PhaseErrorButton, this.m_CDPButton, this.m_PolarButton });
			base.OneOfNInfoListCollection.Add(oneOfNInfoList);
		}

		private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name)
		{
			IOneOfNSelectionSoftKeyInfo oneOfNSelectionSoftKeyInfo = null;
			// The typed null local only tells the factory which kind of soft key to create.
			oneOfNSelectionSoftKeyInfo = SoftKeyInfoFactory.CreateInstance(oneOfNSelectionSoftKeyInfo);
			oneOfNSelectionSoftKeyInfo.Name = name;
			oneOfNSelectionSoftKeyInfo.SetMultilineLabels(name);
			oneOfNSelectionSoftKeyInfo.UserEnabled = true;
			// Every key in the group gets the same click handler, which calls Previous.
			oneOfNSelectionSoftKeyInfo.Click = new EventHandler((object sender, EventArgs e) => this.Previous());
			base.Add(oneOfNSelectionSoftKeyInfo);
			return oneOfNSelectionSoftKeyInfo;
		}

		private void OnSelectedMarkerChanged(object sender, EventArgs e)
		{
			if (this._selectedMarker == null)
			{
				return;
			}
			// SelectedMarker is 1-based and the array is 0-based, so marker 2 binds element 1.
			base.OneOfNInfoListCollection[0].BindParameter = this._markerTraceArray[this._selectedMarker.Value - 1];
		}
	}
}
