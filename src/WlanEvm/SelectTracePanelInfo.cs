/*
 * Builds the "Select Trace" soft panel: ten one-of-N keys, each carrying a MarkerTrace value,
 * grouped into a single selection list. The list is bound to the element of the "MarkerTraceEnum"
 * parameter array that belongs to the currently selected marker. The binding is made once at
 * construction and again whenever "SelectedMarker" changes while events are connected, so pressing
 * a key writes its trace choice for whichever marker is selected at that moment.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.WlanEvm
{
	/// <summary>
	/// This define the SoftPanel information, including panel name, title, help,
	/// as well as what is on the panel. It also defines the help context
	/// </summary>

	internal class SelectTracePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Each key's ButtonData is the MarkerTrace value written to the bound marker parameter
		/// when that key is chosen.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo m_polarTraceButton;
		private IOneOfNSelectionSoftKeyInfo m_errVsSymbolButton;
		private IOneOfNSelectionSoftKeyInfo m_errVsCarrButton;
		private IOneOfNSelectionSoftKeyInfo m_magErrorButton;
		private IOneOfNSelectionSoftKeyInfo m_phaseErrorButton;
		private IOneOfNSelectionSoftKeyInfo m_evmErrorButton;
		private IOneOfNSelectionSoftKeyInfo m_preFreqErrorButton;
		private IOneOfNSelectionSoftKeyInfo m_iqGainButton;
		private IOneOfNSelectionSoftKeyInfo m_iqQuadSkewButton;
		private IOneOfNSelectionSoftKeyInfo m_unUsedToneErrorButton;


		/// <summary>
		/// Passes null arguments, so no EventHandler callbacks run during construction.
		/// </summary>
		public SelectTracePanelInfo(IDataDictionary dic)
			: this(dic, null)
		{
		}

		/// <summary>
		/// The steps run in a fixed order: Initialize builds the keys and the selection list, the
		/// caller's handlers run, and BindParameter runs last. BindParameter reads
		/// OneOfNInfoListCollection[0], so it depends on Initialize having added that list first.
		/// </summary>
		public SelectTracePanelInfo(IDataDictionary dic, object[] args)
			: base(dic, args)
		{           
            // create the panel properties
            Initialize();

            // if any callback interface, add them here.
            // if any init message (normally its result), pass them here. 
			if (args != null)
			{
				// Arguments that are not EventHandler delegates are skipped. Each handler receives
				// this fully built panel before the list is bound.
				foreach (object obj in args)
				{
					EventHandler method = obj as EventHandler;
					if (method != null)
						method(this, EventArgs.Empty);
				}
			}
            // connect events
            BindParameter();

		    // Set after Initialize, so 46335 replaces the 20322 that Initialize assigned and is
		    // the panel's final help context.
		    HelpContext = 46335;
		}

		/// <summary>
		/// Rebinding on marker changes keeps the keys pointed at the selected marker's trace
		/// setting. Without this, they would keep writing to the marker that was selected when the
		/// panel was built.
		/// </summary>
		protected override void ConnectEvents()
		{
			base.ConnectEvents();
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            selectedMarker.AfterValueChanged += new EventHandler(SelectedMarkerValueChanged);
		}

		/// <summary>
		/// A newly created delegate removes the earlier one because .NET delegate equality compares
		/// target and method.
		/// </summary>
		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            selectedMarker.AfterValueChanged -= new EventHandler(SelectedMarkerValueChanged);
		}

        private void SelectedMarkerValueChanged(object sender, EventArgs e)
        {
            BindParameter();
        }     

		/// <summary>
		/// Builds the keys and sets their fixed properties, then registers them both as panel keys
		/// and as one mutually exclusive group. All keys use help context 20322 and
		/// ReturnToPrevious, so picking a trace also leaves the panel.
		/// </summary>
		private void Initialize()
		{
			// create all keys
			m_polarTraceButton = SoftKeyInfoFactory.CreateInstance(m_polarTraceButton);
			m_errVsCarrButton = SoftKeyInfoFactory.CreateInstance(m_errVsCarrButton);
			m_errVsSymbolButton = SoftKeyInfoFactory.CreateInstance(m_errVsSymbolButton);
			m_magErrorButton = SoftKeyInfoFactory.CreateInstance(m_magErrorButton);
			m_phaseErrorButton = SoftKeyInfoFactory.CreateInstance(m_phaseErrorButton);
			m_evmErrorButton = SoftKeyInfoFactory.CreateInstance(m_evmErrorButton);
			m_preFreqErrorButton = SoftKeyInfoFactory.CreateInstance(m_preFreqErrorButton);
			m_iqGainButton = SoftKeyInfoFactory.CreateInstance(m_iqGainButton);
			m_iqQuadSkewButton = SoftKeyInfoFactory.CreateInstance(m_iqQuadSkewButton);
			m_unUsedToneErrorButton = SoftKeyInfoFactory.CreateInstance(m_unUsedToneErrorButton);

			// assign constant properties

			m_polarTraceButton.ButtonData = MarkerTrace.PolarTrace;
			m_polarTraceButton.ButtonStyle = ImmediateActionStyle.FixedTwoLabel;
			m_polarTraceButton.BranchContext = ReturnToPrevious;
			m_polarTraceButton.HelpContext = 20322;
			m_polarTraceButton.LabelText1 = "IQ Measured";
			m_polarTraceButton.LabelText2 = "Polar Constln";
			m_polarTraceButton.Name = "m_PolarTraceButton";

			m_errVsCarrButton.ButtonData = MarkerTrace.PreambleErrorVsCarrier;
			m_errVsCarrButton.BranchContext = ReturnToPrevious;
			m_errVsCarrButton.HelpContext = 20322;
			m_errVsCarrButton.ButtonStyle = ImmediateActionStyle.FixedTwoLabel;
			m_errVsCarrButton.LabelText1 = "EVM vs.";
			m_errVsCarrButton.LabelText2 = "Carrier";
			m_errVsCarrButton.Name = "m_ErrVsCarrButton";

			m_errVsSymbolButton.BranchContext = ReturnToPrevious;
			m_errVsSymbolButton.ButtonData = MarkerTrace.ErrVsSymbolAvg;
			m_errVsSymbolButton.ButtonStyle = ImmediateActionStyle.FixedTwoLabel;
			m_errVsSymbolButton.HelpContext = 20322;
			m_errVsSymbolButton.LabelText1 = "EVM vs.";
			m_errVsSymbolButton.LabelText2 = "Symbol";
			m_errVsSymbolButton.Name = "m_ErrVsSymbolButton";

			// The single-label keys use Normal style and set only LabelText1. Selecting "Mag
			// Error" writes ErrVsSymbolSingle, "Phase Error" writes ErrVsSymbolDouble and "EVM"
			// writes ErrVsSymbolTotal.
			m_magErrorButton.ButtonData = MarkerTrace.ErrVsSymbolSingle;
			m_magErrorButton.BranchContext = ReturnToPrevious;
			m_magErrorButton.ButtonStyle = ImmediateActionStyle.Normal;
			m_magErrorButton.HelpContext = 20322;
			m_magErrorButton.LabelText1 = "Mag Error";
			m_magErrorButton.Name = "m_MagErrorButton";

			m_phaseErrorButton.ButtonData = MarkerTrace.ErrVsSymbolDouble;
			m_phaseErrorButton.BranchContext = ReturnToPrevious;
			m_phaseErrorButton.ButtonStyle = ImmediateActionStyle.Normal;
			m_phaseErrorButton.HelpContext = 20322;
			m_phaseErrorButton.LabelText1 = "Phase Error";
			m_phaseErrorButton.Name = "m_PhaseErrorButton";

			m_evmErrorButton.ButtonData = MarkerTrace.ErrVsSymbolTotal;
			m_evmErrorButton.BranchContext = ReturnToPrevious;
			m_evmErrorButton.ButtonStyle = ImmediateActionStyle.Normal;
			m_evmErrorButton.HelpContext = 20322;
			m_evmErrorButton.LabelText1 = "EVM";
			m_evmErrorButton.Name = "m_EVMErrorButton";

			m_preFreqErrorButton.ButtonData = MarkerTrace.PreambleFreqError;
			m_preFreqErrorButton.BranchContext = ReturnToPrevious;
			m_preFreqErrorButton.ButtonStyle = ImmediateActionStyle.FixedTwoLabel;
			m_preFreqErrorButton.HelpContext = 20322;
			m_preFreqErrorButton.LabelText1 = "Preamble";
			m_preFreqErrorButton.LabelText2 = "Freq Error";
			m_preFreqErrorButton.Name = "m_PFEButton";

			m_iqGainButton.ButtonData = MarkerTrace.IqGainImbalanceVsCarrier;
			m_iqGainButton.BranchContext = ReturnToPrevious;
			m_iqGainButton.ButtonStyle = ImmediateActionStyle.FixedTwoLabel;
			m_iqGainButton.HelpContext = 20322;
			m_iqGainButton.LabelText1 = "IQ Gain";
			m_iqGainButton.LabelText2 = "vs. Carrier";
			m_iqGainButton.Name = "m_iqGainButton";

			m_iqQuadSkewButton.ButtonData = MarkerTrace.IqQuadSkewVsCarrier;
			m_iqQuadSkewButton.BranchContext = ReturnToPrevious;
			m_iqQuadSkewButton.ButtonStyle = ImmediateActionStyle.FixedTwoLabel;
			m_iqQuadSkewButton.HelpContext = 20322;
			m_iqQuadSkewButton.LabelText1 = "IQ Quad Skew";
			m_iqQuadSkewButton.LabelText2 = "vs. Carrier";
			m_iqQuadSkewButton.Name = "m_iqQuadSkewButton";

			m_unUsedToneErrorButton.ButtonData = MarkerTrace.UnUsedToneError;
			m_unUsedToneErrorButton.ButtonStyle = ImmediateActionStyle.FixedTwoLabel;
			m_unUsedToneErrorButton.BranchContext = ReturnToPrevious;
			m_unUsedToneErrorButton.HelpContext = 20322;
			m_unUsedToneErrorButton.LabelText1 = "Unused Tone";
			m_unUsedToneErrorButton.LabelText2 = "Error";
			m_unUsedToneErrorButton.Name = "m_unUsedToneErrorButton";

			// build the panel

            Add(m_polarTraceButton);
            Add(m_errVsSymbolButton);
            Add(m_errVsCarrButton);
            Add(m_magErrorButton);
            Add(m_phaseErrorButton);
            Add(m_evmErrorButton);
            Add(m_preFreqErrorButton);
            Add(m_iqGainButton);
            Add(m_iqQuadSkewButton);
            Add(m_unUsedToneErrorButton);

			// add properties
			Name = "SelectTracePanelInfo";
			Title = "Select Trace";
			HelpContext = 20322;

            // add to ooff list
            OneOfNInfoList list = new OneOfNInfoList();
            list.AddRange(new IOneOfNSelectionInfo[] {
                 m_polarTraceButton,
                m_errVsSymbolButton,
                m_errVsCarrButton,
                m_magErrorButton,
                m_phaseErrorButton,
                m_evmErrorButton,
                m_preFreqErrorButton,
                m_iqGainButton,
				 m_iqQuadSkewButton,
					m_unUsedToneErrorButton
                });
            OneOfNInfoListCollection.Add(list);
        }

        private void BindParameter()
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");

            OneOfNInfoList oneOfNInfoList = OneOfNInfoListCollection[0];
            // Marker numbers are 1-based and the array is 0-based. For example, SelectedMarker 1
            // binds element 0 and SelectedMarker 3 binds element 2, so the marker value must be at
            // least 1.
            oneOfNInfoList.BindParameter = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[selectedMarker.Value - 1];       
        }
	}
}
