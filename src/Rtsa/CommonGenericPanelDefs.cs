/*
 * Builds the trace-selection soft panels that RTSA uses to save and recall traces, and their
 * parent panels. GenericTracePanelInfo asks a subclass for the keys of each page through GetKeys.
 * It adds them with page breaks and routes each key click to OnTraceKeyClicked.
 * RtsaTraceSaveRecallPanelInfo puts spectrum traces on page 0, PVT traces on page 1 and an
 * optional All key on page 2, and it writes the 1-based choice into the shared RtsaSaveTrace and
 * RtsaRecallTrace parameters. The Save and Recall trace panels watch those parameters to refresh
 * their supplemental text, and they convert the choice into the TraceSave or TraceRecall enum
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.GPSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Common;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Rtsa
{
	[System.ComponentModel.DesignerCategory("")]
	public abstract class GenericTracePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Holds every key added by InitializePanelInfo across all pages, so that state updates can
		/// walk one flat list.
		/// </summary>
		protected IList<IOneOfNSelectionSoftKeyInfo> _keyList = new List<IOneOfNSelectionSoftKeyInfo>();
		protected abstract IOneOfNSelectionSoftKeyInfo[] GetKeys(int pageNum);
		public IIntParameter SelectedTrace { get; protected set; }
		/// <summary>
		/// Stays 0 until a subclass constructor sets it, so it must be set before
		/// InitializePanelInfo runs or the panel gets no keys.
		/// </summary>
		public int PageCount { get; protected set; }

		public GenericTracePanelInfo(IDataDictionary data)
			: base(data)
		{
			PageCount = 0;
		}

		public GenericTracePanelInfo(IDataDictionary data, IIntParameter selectedTrace)
			: base(data, data, selectedTrace)
		{
			PageCount = 0;
		}

		public sealed override void InitializePanelInfo()
		{
			for (int pageNum = 0; pageNum < PageCount; pageNum++)
			{
				IOneOfNSelectionSoftKeyInfo[] keys = GetKeys(pageNum);
				foreach (var key in keys)
				{
					_keyList.Add(key);
					Add(key);
				}

				// A break goes after a page that has keys, except the last page, so the panel
				// never ends with a trailing break.
				if (keys.Length != 0 && pageNum < PageCount - 1)
				{
					AddPageBreak();
				}
			}
		}

		protected IOneOfNSelectionSoftKeyInfo CreateKey(int keyNumber, string keyLabel, int helpId)
		{
			IOneOfNSelectionSoftKeyInfo key = new OneOfNSelectionSoftKeyInfo();
			// The key number makes each name unique within the panel.
			key.Name = "_traceKey" + keyNumber.ToString();
			key.SetMultilineLabels(keyLabel);
			// ButtonData carries the zero-based key number back to OnClickKey, which passes it to
			// OnTraceKeyClicked.
			key.ButtonData = keyNumber;
			key.HelpContext = helpId;
			key.Click = (sender, e) => OnClickKey(sender, e);

			return key;
		}

		private void OnClickKey(object sender, EventArgs e)
		{
			var oneOfNBtn = sender as OneOfNSelectionButton;
			OnTraceKeyClicked(Convert.ToInt32(oneOfNBtn.ButtonData));
			// Previous runs only after the trace parameter has been written by OnTraceKeyClicked.
			Previous();
		}

		protected virtual void OnTraceKeyClicked(int keyNumber)
		{
			if (SelectedTrace != null)
			{
				// Key numbers are zero-based and the parameter is 1-based, so key 0 sets the value
				// 1.
				SelectedTrace.Value = keyNumber + 1;
			}
		}
	}

	[System.ComponentModel.DesignerCategory("")]
	public class RtsaTraceSaveRecallPanelInfo : GenericTracePanelInfo
	{
		private int m_numOfSpectrumTraces;
		private int m_numOfTraces;
		protected IIntParameter _traceSave;
		protected IIntParameter _traceRecall;
		private bool _hasAllKey;
		private IDictionary<int, List<IOneOfNSelectionSoftKeyInfo>> _keyDict = new Dictionary<int, List<IOneOfNSelectionSoftKeyInfo>>();

		public RtsaTraceSaveRecallPanelInfo(IDataDictionary data, IIntParameter selectedTrace, string title, bool addAllKey)
			: base(data, selectedTrace)
		{
			m_numOfTraces = (int)data["NUM_TRACES"];
			// Without a spectrum count, every trace counts as a spectrum trace and the PVT page
			// has no keys.
			m_numOfSpectrumTraces = data.Contains("NUM_SPECTRUM_TRACES") ? (int)data["NUM_SPECTRUM_TRACES"] : m_numOfTraces;
			_traceSave = data.SafeGet<IIntParameter>("RtsaSaveTrace");
			_traceRecall = data.SafeGet<IIntParameter>("RtsaRecallTrace");
			Title = title;

			// Add the spectrum traces as the first page keys
			_keyDict.Add(0, new List<IOneOfNSelectionSoftKeyInfo>());
			for (int i = 0; i < m_numOfSpectrumTraces; i++)
			{
				_keyDict[0].Add(CreateKey(i, string.Format(SoftpanelResources.SpectrumTraceFormat, i + 1), (int)InstrumentHelp.RtsaSpectrumTraceDataSoftkey));
			}

			// Add the PVT traces as the second page keys
			_keyDict.Add(1, new List<IOneOfNSelectionSoftKeyInfo>());
			// PVT labels restart at 1. With 8 traces and 6 spectrum traces, keys 6 and 7 are
			// labelled PVT 1 and PVT 2.
			for (int i = m_numOfSpectrumTraces; i < m_numOfTraces; i++)
			{
				_keyDict[1].Add(CreateKey(i, string.Format(SoftpanelResources.PvtTraceFormat, i + 1 - m_numOfSpectrumTraces), (int)InstrumentHelp.RtsaSpectrumTraceDataSoftkey));
			}

			if (addAllKey)
			{
				// For trace Save, add the All key as the third page key
				_keyDict.Add(2, new List<IOneOfNSelectionSoftKeyInfo>());
				// The All key's number is m_numOfTraces, one past the last trace index, so with 8
				// traces it is 8 and the parameter value becomes 9.
				_keyDict[2].Add(CreateKey(m_numOfTraces, SoftpanelResources.All, (int)InstrumentHelp.RtsaSpectrumTraceSaveSoftkey));
			}

			// The page count is 2 without the All key and 3 with it.
			PageCount = _keyDict.Count;
			_hasAllKey = addAllKey;
			// Key highlighting is recomputed from the parameter value each time ActiveContext is
			// invoked, not only on click.
			ActiveContext = (sender, e) => UpdateButtonState();
		}

		protected override IOneOfNSelectionSoftKeyInfo[] GetKeys(int pageNum)
		{
			return _keyDict.ContainsKey(pageNum) ? _keyDict[pageNum].ToArray() : new IOneOfNSelectionSoftKeyInfo[0];
		}

		protected override void OnTraceKeyClicked(int traceIndex)
		{
			_traceSave.Value = traceIndex + 1;

			// Clicking All changes only the save trace, because recall has no All choice and the
			// recall value keeps its last real trace.
			if (traceIndex != m_numOfTraces)
			{
				_traceRecall.Value = traceIndex + 1;
			}
		}

		private void UpdateButtonState()
		{
			// With 8 traces, a save value of 9 selects the key whose ButtonData is 8, which is the
			// All key.
			var selected = _hasAllKey ? _traceSave : _traceRecall; // Only Trace Save has the All key

			foreach (var key in _keyList)
			{
				var softKeyInfo = key as ISoftKeyInfo;
				// Each key is reset to Normal first, so at most the key matching the current value
				// ends up Selected.
				softKeyInfo.KeyState = SoftKeyStates.Normal;

				if (((int)key.ButtonData) == selected.Value - 1)
				{
					softKeyInfo.KeyState = SoftKeyStates.Selected;
					softKeyInfo.SelectedKeyState = true;
				}
			}
		}
	}

	[System.ComponentModel.DesignerCategory("")]
	public class RtsaFromTracePanelInfo : RtsaTraceSaveRecallPanelInfo
	{
		public RtsaFromTracePanelInfo(IDataDictionary data, IIntParameter selectedTrace)
			: base(data, selectedTrace, SoftpanelResources.FromTraceTitle, true)
		{ //Since the Trace Save has an All key, we want to use the same instance of the SelectedTrace
		}
	}

	[System.ComponentModel.DesignerCategory("")]
	public class RtsaSaveTracePanelInfo : SaveTracePanelInfo
	{
		/// <summary>
		/// The From Trace panel is the one built with the All key, so the save selection can
		/// include All.
		/// </summary>
		protected override Type TraceSelectionPanelType
		{
			get { return typeof(RtsaFromTracePanelInfo); }
		}

		private IEnumParameterArray _traceResultTypes;
		private int _numOfSpectrumTraces;
		private int _numOfTraces;
		private IIntParameter _traceSave;
		private EventConnectionManager _ecm = new EventConnectionManager();

		public RtsaSaveTracePanelInfo(IDataDictionary data)
			: base(data)
		{
			_traceResultTypes = data.SafeGet<IEnumParameterArray>("TraceResultType");
			// This allows one value past the last trace, the slot the All choice takes.
			_surrogateTraceSelected.MaxValue = _traceResultTypes.Size + 1;
			_numOfSpectrumTraces = (int)data["NUM_SPECTRUM_TRACES"];
			_traceSave = data.SafeGet<IIntParameter>("RtsaSaveTrace");
			_numOfTraces = (int)data["NUM_TRACES"];

			_ecm.Add(_traceSave, TraceSaveChanged);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			_ecm.ConnectEvents();
			// Called once on connect so the key text matches the current value before any change
			// event arrives.
			TraceSaveChanged(this, EventArgs.Empty);
		}

		protected override void DisconnectEvents()
		{
			// Teardown runs in the reverse order of ConnectEvents.
			_ecm.DisconnectEvents();
			base.DisconnectEvents();
		}

		protected override void SelectedTraceChanged()
		{
			// We don't need to do anything here since user selection is on the From Trace panel
		}

		protected override void UpdateTraceKeyText()
		{
			if (_traceSave != null && _traceResultTypes != null)
			{
				// A value of NUM_TRACES + 1 is the All choice, which has no entry in the
				// result-type array.
				if (_traceSave.Value == _numOfTraces + 1)
				{
					m_trace.SupplementalText = SoftpanelResources.All;
				}
				else
				{
					var selected = _traceSave.Value;
					// The 1-based value indexes the zero-based result-type array, so a value of 7
					// reads entry 6.
					switch ((TraceResultType)_traceResultTypes[selected - 1].Value)
					{
						case TraceResultType.SpectrumTrace:
							m_trace.SetMultilineSupplemental(string.Format(SoftpanelResources.SpectrumTrace, selected));
							break;
						case TraceResultType.PvtTrace:
							// PVT traces are renumbered after the spectrum traces. With 6 spectrum
							// traces, a value of 7 shows as PVT 1.
							m_trace.SetMultilineSupplemental(string.Format(SoftpanelResources.PvtTrace, selected - _numOfSpectrumTraces));
							break;
						default:
							// Result types other than spectrum and PVT fall back to the prefix
							// plus the base panel's selected trace.
							m_trace.SetMultilineSupplemental(SaveRecallRegister.TracePrefix + _selectedTrace.Value);
							break;
					}
				}
			}
		}

		protected override void SetTraceSaveFlag()
		{
			var traceSaveFlag = _dataDictionary.SafeGet("TraceSave", true) as IEnumParameter;
			// The 1-based save value is turned into a zero-based index before conversion, and the
			// trace count lets the converter recognise All.
			traceSaveFlag.Value = RtsaCommon.ConvertToTraceWAll(_traceSave.Value - 1, _numOfTraces);
		}

		/// <summary>
		/// Convert the given number into the corresponding TraceWAll enum type.
		/// </summary>
		/// <param name="traceNum">Zero-based integer that represents a trace number.</param>
		private TraceWAll ConvertToTraceWAll(int traceNum)
		{
			bool isAll = traceNum == _surrogateTraceSelected.MaxValue - 1;

			if (isAll)
			{
				return TraceWAll.All;
			}

			var value = traceNum < 6
							? traceNum
							: traceNum + 2; // Adjust for the unused enum values in TraceWAll to make it compatible with ITraceManager

			return (TraceWAll)Enum.ToObject(typeof(TraceWAll), value);
		}

		private void TraceSaveChanged(object sender, EventArgs e)
		{
			UpdateTraceKeyText();
		}
	}

	[System.ComponentModel.DesignerCategory("")]
	public class RtsaSavePanelInfo : SavePanelInfo
	{
		/// <summary>
		/// The Save panel opens the RTSA trace panel in place of the generic one.
		/// </summary>
		protected override Type TracePanelType
		{
			get { return typeof(RtsaSaveTracePanelInfo); }
		}
		public RtsaSavePanelInfo(IDataDictionary data)
			: base(data)
		{
		}
	}

	[System.ComponentModel.DesignerCategory("")]
	public class RtsaToTracePanelInfo : RtsaTraceSaveRecallPanelInfo
	{
		/// <summary>
		/// This panel is built without the All key, so UpdateButtonState highlights from the recall
		/// parameter.
		/// </summary>
		public RtsaToTracePanelInfo(IDataDictionary data, IIntParameter selectedTrace)
			: base(data, selectedTrace, SoftpanelResources.ToTraceTitle, false)
		{
		}
	}

	[System.ComponentModel.DesignerCategory("")]
	public class RtsaRecallTracePanelInfo : RecallTracePanelInfo
	{
		private IEnumParameterArray _traceResultTypes;
		private int _numOfSpectrumTraces;
		private IIntParameter _traceRecall;
		private EventConnectionManager _ecm = new EventConnectionManager();

		public RtsaRecallTracePanelInfo(IDataDictionary data)
			: base(data)
		{
			_traceResultTypes = data.SafeGet<IEnumParameterArray>("TraceResultType");
			_numOfSpectrumTraces = (int)data["NUM_SPECTRUM_TRACES"];
			_traceRecall = data.SafeGet<IIntParameter>("RtsaRecallTrace");

			// Changes to the recall trace refresh the key text once ConnectEvents has connected
			// the manager.
			_ecm.Add(_traceRecall, TraceRecallChanged);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
			_ecm.ConnectEvents();
			// Called once on connect so the key text matches the current value before any change
			// event arrives.
			TraceRecallChanged(this, EventArgs.Empty);
		}

		protected override void DisconnectEvents()
		{
			_ecm.DisconnectEvents();
			base.DisconnectEvents();
		}

		protected override void SetTraceRecallFlag()
		{
			var traceRecallFlag = _dataDictionary.SafeGet("TraceRecall", true) as IEnumParameter;
			// Converts the 1-based recall value to a zero-based index, so a value of 1 becomes 0.
			traceRecallFlag.Value = RtsaCommon.ConvertToTraceWOAll(_traceRecall.Value - 1);
		}

		protected override void SelectedTraceChanged()
		{
			// We don't need to do anything here since user selection is on the To Trace panel
		}

		protected override void UpdateTraceKeyText()
		{
			if (_traceRecall != null && _traceResultTypes != null)
			{
				var selected = _traceRecall.Value;
				// Result types other than spectrum and PVT leave the supplemental text as it was,
				// because the switch has no default branch.
				switch ((TraceResultType)_traceResultTypes[selected - 1].Value)
				{
					case TraceResultType.SpectrumTrace:
						m_trace.SupplementalText = string.Format(SoftpanelResources.SpectrumTrace, selected);
						break;
					case TraceResultType.PvtTrace:
						m_trace.SupplementalText = string.Format(SoftpanelResources.PvtTrace, selected - _numOfSpectrumTraces);
						break;
				}
			}
		}

		protected override Type TraceSelectionPanelType
		{
			// Recall opens the To Trace panel, which offers only real traces.
			get { return typeof(RtsaToTracePanelInfo); }
		}

		private void TraceRecallChanged(object sender, EventArgs e)
		{
			UpdateTraceKeyText();
		}

		/// <summary>
		/// Convert the given number into the corresponding TraceWOAll enum type.
		/// </summary>
		/// <param name="traceIndex">Zero-based integer that represents a trace number.</param>
		private TraceWOAll ToTraceWOAll(int traceIndex)
		{
			// e.g. TraceWOAll doesn't support T7, so need adjustment
			int maxTraceWithoutAdjustment = 6;
			int value = traceIndex < maxTraceWithoutAdjustment
							? traceIndex
							: traceIndex + 1; // Adjust for the unused enum values in TraceWOAll to make it compatible with ITraceManager

			return (TraceWOAll)Enum.ToObject(typeof(TraceWOAll), value);
		}
	}

	[System.ComponentModel.DesignerCategory("")]
	public class RtsaRecallPanel : RecallPanel
	{
		protected override Type RecallTracePanelType
		{
			// The Recall panel opens the RTSA trace panel for trace recall.
			get { return typeof(RtsaRecallTracePanelInfo); }
		}
	}
}
