/*
 * Builds the Select Trace soft panel: four mutually exclusive keys, Trace 1 to Trace 4, grouped in
 * one one-of-N list. The list is bound to the MarkerTraceEnum entry for the currently selected
 * marker. Initialize creates the keys and the list once, and BindParameter points the list at the
 * right array element. ConnectEvents re-runs BindParameter whenever SelectedMarker changes, so the
 * selected trace follows the active marker.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Data;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Resources;
using System;
using System.Runtime.CompilerServices;
namespace Agilent.SA.Measurements.WlanEvmMimo
{
	internal class SelectTracePanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo _trace1;
		private IOneOfNSelectionSoftKeyInfo _trace2;
		private IOneOfNSelectionSoftKeyInfo _trace3;
		private IOneOfNSelectionSoftKeyInfo _trace4;
		private IEnumParameter _mimoType;
		private IEnumParameter _viewSelected;
		private IIntParameter _currentSelectedTrace;
		/// <summary>
		/// Delegates with null args, so no handlers are invoked.
		/// </summary>
		public SelectTracePanelInfo(IDataDictionary dic)
			: this(dic, null)
		{
		}
		public SelectTracePanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{
			// The keys and the one-of-N list are built first because BindParameter reads
			// OneOfNInfoListCollection[0]. Any EventHandler in args is then invoked with this
			// panel as sender, before the first bind.
			this.Initialize();
			if (args != null)
			{
				foreach (object obj in args)
				{
					EventHandler eventHandler = obj as EventHandler;
					if (eventHandler != null)
					{
						eventHandler(this, EventArgs.Empty);
					}
				}
			}
			this.BindParameter();
			// Set after Initialize, so it replaces the panel help context assigned there.
			base.HelpContext = 46335;
		}
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			// Rebinding on each SelectedMarker change keeps the trace selection tied to whichever
			// marker is active; DisconnectEvents removes the same handler.
			IIntParameter intParameter = base._dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			intParameter.AfterValueChanged += new EventHandler(this.SelectedMarkerValueChanged);
		}
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
			IIntParameter intParameter = base._dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			intParameter.AfterValueChanged -= new EventHandler(this.SelectedMarkerValueChanged);
		}
		private void SelectedMarkerValueChanged(object sender, EventArgs e)
		{
			this.BindParameter();
		}
		private void Initialize()
		{
			// Each key carries one MarkerTrace value as its ButtonData. All four share help
			// context 10000 and the ReturnToPrevious branch context.
			this._trace1 = SoftKeyInfoFactory.CreateInstance(this._trace1);
			this._trace1.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this._trace1.ButtonData = MarkerTrace.Trace1;
			this._trace1.ButtonStyle = ImmediateActionStyle.NoStyle;
			this._trace1.SetMultilineLabels("Trace 1");
			this._trace1.Name = "_Trace1";
			this._trace1.UserEnabled = true;
			this._trace1.HelpContext = 10000;
			this._trace2 = SoftKeyInfoFactory.CreateInstance(this._trace2);
			this._trace2.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this._trace2.ButtonData = MarkerTrace.Trace2;
			this._trace2.ButtonStyle = ImmediateActionStyle.NoStyle;
			this._trace2.SetMultilineLabels("Trace 2");
			this._trace2.Name = "_Trace2";
			this._trace2.UserEnabled = true;
			this._trace2.HelpContext = 10000;
			this._trace3 = SoftKeyInfoFactory.CreateInstance(this._trace3);
			this._trace3.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this._trace3.ButtonData = MarkerTrace.Trace3;
			this._trace3.ButtonStyle = ImmediateActionStyle.NoStyle;
			this._trace3.SetMultilineLabels("Trace 3");
			this._trace3.Name = "_Trace3";
			this._trace3.UserEnabled = true;
			this._trace3.HelpContext = 10000;
			this._trace4 = SoftKeyInfoFactory.CreateInstance(this._trace4);
			this._trace4.BranchContext = SoftPanelInfo.ReturnToPrevious;
			this._trace4.ButtonData = MarkerTrace.Trace4;
			this._trace4.ButtonStyle = ImmediateActionStyle.NoStyle;
			this._trace4.SetMultilineLabels("Trace 4");
			this._trace4.Name = "_Trace4";
			this._trace4.UserEnabled = true;
			this._trace4.HelpContext = 10000;
			base.Add(this._trace1);
			base.Add(this._trace2);
			base.Add(this._trace3);
			base.Add(this._trace4);
			base.Name = "SelectTracePanelInfo";
			base.Title = "Select Trace";
			base.HelpContext = 20322;
			// Grouping the four keys in one OneOfNInfoList makes them a single selection. It is
			// the only list added here, so BindParameter finds it at index 0.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();
			oneOfNInfoList.AddRange(new IOneOfNSelectionInfo[]
			{
				this._trace1,
				this._trace2,
				this._trace3,
				this._trace4
			});
			base.OneOfNInfoListCollection.Add(oneOfNInfoList);
		}
		/// <summary>
		/// SelectedMarker is 1-based: marker 1 binds element 0 of MarkerTraceEnum, and marker 4
		/// binds element 3.
		/// </summary>
		private void BindParameter()
		{
			this._mimoType = base._dataDictionary.SafeGet<IEnumParameter>(NameStrings.MimoType);
			this._viewSelected = base._dataDictionary.SafeGet<IEnumParameter>(Agilent.SA.Measurements.WlanEvm.NameStrings.ViewSelect);
			this._currentSelectedTrace = base._dataDictionary.SafeGet<IIntParameter>("WLAN_EVM_Mimo_CurrentSelectedTrace");
			IIntParameter intParameter = base._dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			OneOfNInfoList oneOfNInfoList = base.OneOfNInfoListCollection[0];
			oneOfNInfoList.BindParameter = base._dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[(int)intParameter.Value - 1];
		}
	}
}
