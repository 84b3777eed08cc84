using System;
using System.Resources;

using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Keysight.SA.Data;
using Agilent.SA.Utils;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.GmskPfer
{
	/// <summary>
	/// This softpanel info class contains soft keys for the Marker Trace panel.
	/// </summary>
	class MarkerTracePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Constructor for the MarkerTracePanelInfo class.
		/// </summary>
		/// <param name="data">DataDictionary object.</param>
		public MarkerTracePanelInfo(IDataDictionary data): base(data)
		{
			//Get the appropriate options
			m_markerTrace = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			// SelectedMarker is fetched here; AddKeys binds the keys to its marker's trace and binds
			// them again whenever it changes.
			m_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
			AddKeys();	
		}
		private void AddKeys()
		{
			Title = "Marker Trace";
			Name = "_markerTrace";
			HelpContext = 14544;

			// Both "Phase Error" keys share their first label; only the second line "w/Freq" tells
			// them apart.
			m_keyIqPolar = AddOneOfN("m_keyIqPolar", "IQ Polar", null);
			m_keyPhaseError = AddOneOfN("m_keyPhaseError", "Phase Error", null);
			m_keyPhaseErrWithFreq = AddOneOfN("m_keyPhaseErrWithFreq", "Phase Error", "w/Freq");
			m_keyRfEnvelope = AddOneOfN("m_keyRfEnvelope", "RF Envelope", null);

			// ButtonData is the enum value each key writes into the bound marker trace parameter.
			m_keyIqPolar.ButtonData = MarkerTrace.IqPolar;
			m_keyPhaseError.ButtonData = MarkerTrace.Phase;
			m_keyPhaseErrWithFreq.ButtonData = MarkerTrace.PhaseFreq;
			m_keyRfEnvelope.ButtonData = MarkerTrace.RFEnv;
			m_keyIqPolar.HelpContext = 14544;
			m_keyPhaseError.HelpContext = 14544;
			m_keyPhaseErrWithFreq.HelpContext = 14544;
			m_keyRfEnvelope.HelpContext = 14544;

			_keylist = new OneOfNInfoList(
				m_keyIqPolar, m_keyPhaseError, m_keyPhaseErrWithFreq, m_keyRfEnvelope);
			OneOfNInfoListCollection.Add(_keylist);

			// SelectedMarker is treated as 1-based. For example, marker 1 binds element 0 of the
			// trace array. A marker value of 0 or below would index out of range.
			if (m_markerTrace != null)
			{
				_keylist.BindParameter = m_markerTrace[m_selectedMarker.Value - 1] as IEnumParameter;
				// Bound again whenever the selected marker changes or the menu is shown again.
				AddEventInfo(m_selectedMarker, (sender, e) => _keylist.BindParameter = m_markerTrace[m_selectedMarker.Value - 1] as IEnumParameter, "AfterValueChanged", true);
			}
		}

		private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
		{
			IOneOfNSelectionSoftKeyInfo ret = null;
			ret = SoftKeyInfoFactory.CreateInstance(ret);

			ret.Name = name;
			// A null label2 gives a single-line key; any other value, including an empty string,
			// gives a two-line key.
			if (label2 == null)
			{
				ret.ButtonStyle = ImmediateActionStyle.SingleLine;
				ret.LabelText1 = label;
			}
			else
			{
				ret.ButtonStyle = ImmediateActionStyle.TwoLines;
				ret.LabelText1 = label;
				ret.LabelText2 = label2;
			}
			// Choosing any trace returns to the previous panel, so a selection both sets the trace
			// and closes this menu.
			ret.Click = delegate(object sender, EventArgs e)
			{
				this.Previous();
			};

			Add(ret);
			return ret;
		}

		private IOneOfNSelectionSoftKeyInfo m_keyIqPolar;
		private IOneOfNSelectionSoftKeyInfo m_keyPhaseError = null;
		private IOneOfNSelectionSoftKeyInfo m_keyPhaseErrWithFreq;
		private IOneOfNSelectionSoftKeyInfo m_keyRfEnvelope;

		private IEnumParameterArray m_markerTrace;
		private IIntParameter m_selectedMarker;
		private OneOfNInfoList _keylist;
	}
}
