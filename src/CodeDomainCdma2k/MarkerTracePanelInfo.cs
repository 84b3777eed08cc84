/*
 * Builds a marker trace panel of eight one-of-N keys, one for each MarkerTrace value, and binds
 * that key list to the MarkerTraceEnum array entry of the selected marker. The constructor creates
 * the keys before binding, because the binding step reaches the list through
 * OneOfNInfoListCollection[0]. Binding is redone whenever SelectedMarker changes and whenever the
 * panel becomes active, so the highlighted key follows the current marker. Each key's Click calls
 * Previous().
 */
using System;

using Agilent.SA.Types;
using Agilent.SA.Graph;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;

using PNameStrings = Agilent.SA.Application.PropertyNameStrings;
using TypeNameStrings = Agilent.SA.Application.TypeNameStrings;
using ResCat = Agilent.SA.Application.ResourceCatalog.SoftpanelResources;

namespace Agilent.SA.Measurements.CodeDomainCdma2k
{
	internal class MarkerTracePanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_keyCodeDomainPower = null;
		private IOneOfNSelectionSoftKeyInfo m_keyCodeDomainError = null;
		private IOneOfNSelectionSoftKeyInfo m_keySymbolPower = null;
		private IOneOfNSelectionSoftKeyInfo m_keyChipPower = null;
        private IOneOfNSelectionSoftKeyInfo m_keyEvm = null;
        private IOneOfNSelectionSoftKeyInfo m_keyPhaseError = null;
        private IOneOfNSelectionSoftKeyInfo m_keyMagError = null;
		private IOneOfNSelectionSoftKeyInfo m_keyPolar = null;
		/// <summary>
		/// Used only to subscribe to changes. OnSelectedMarkerChanged looks the parameter up again
		/// instead of reading this field.
		/// </summary>
		private IIntParameter _selectedMarker;

		public MarkerTracePanelInfo(IDataDictionary data)
			: base(data)
		{
			_selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			AddKeys();
			// The subscription is made only when the parameter was found. ActiveContext rebinds on
			// each activation either way.
			if (_selectedMarker != null)
			{
				AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
			}
			ActiveContext = (sender, e) =>
			{
				OnSelectedMarkerChanged(sender, e);
			};
		}

		/// <summary>
		/// Rebinds the only key list to the enum parameter of the selected marker. Markers are
		/// numbered from 1 and the array is indexed from 0, so marker 3 maps to element 2.
		/// </summary>
		private void OnSelectedMarkerChanged(object sender, EventArgs e)
		{
			IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			OneOfNInfoList infoList = OneOfNInfoListCollection[0]; //there is only one OneOfNInfoList
			infoList.BindParameter = (_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[selectedMarker.Value - 1]);
		}

		private void AddKeys()
		{
			Title = ResCat.MarkerTrace;
			Name = "_markerTrace";
			HelpContext = 26270;

			// The two-label keys get the TypeB style and the single-label keys get TypeA, as
			// AddOneOfN decides.
			m_keyCodeDomainPower = AddOneOfN("m_keyCodeDomainPower", "Code Domain", "Power");
			m_keyCodeDomainError = AddOneOfN("m_keyCodeDomainError", "Code Domain", "Error");
			m_keySymbolPower = AddOneOfN("m_keySymbolPower", "Symbol Power");
			m_keyChipPower = AddOneOfN("m_keyChipPower", "Chip Power");
            m_keyEvm = AddOneOfN("m_keyEvm", "EVM");
            m_keyPhaseError = AddOneOfN("m_keyPhaseError", "Phase Error");
            m_keyMagError = AddOneOfN("m_keyMagError", "Mag Error");
            m_keyPolar = AddOneOfN("m_keyPolar", "Polar");

			m_keyCodeDomainPower.ButtonData = MarkerTrace.CodeDomainPower;
			m_keyCodeDomainError.ButtonData = MarkerTrace.CodeDomainError;
			m_keySymbolPower.ButtonData = MarkerTrace.SymbolPower;
			m_keyChipPower.ButtonData = MarkerTrace.ChipPower;
            m_keyEvm.ButtonData = MarkerTrace.Evm;
            m_keyPhaseError.ButtonData = MarkerTrace.PhaseError;
            m_keyMagError.ButtonData = MarkerTrace.MagError;
			m_keyPolar.ButtonData = MarkerTrace.Polar;

			// The list order matches the key creation order. No BindParameter is set here, because
			// OnSelectedMarkerChanged supplies one for each marker.
			OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_keyCodeDomainPower, m_keyCodeDomainError, m_keySymbolPower, m_keyChipPower, m_keyEvm, m_keyPhaseError, m_keyMagError, m_keyPolar });
			 
			OneOfNInfoListCollection.Add(infoList);
			
		}

		/// <summary>
		/// Creates a one-of-N key, adds it to the panel and returns it so the caller can set
		/// ButtonData. Passing label2 switches to the two-line TypeB style.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
		{
			IOneOfNSelectionSoftKeyInfo keyInfo = null;
			keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
			keyInfo.Name = name;
			if (label2 == null)
			{
				keyInfo.ButtonStyle = ImmediateActionStyle.TypeA;
				keyInfo.LabelText1 = label;
			}
			else
			{
				keyInfo.ButtonStyle = ImmediateActionStyle.TypeB;
				keyInfo.LabelText1 = label;
				keyInfo.LabelText2 = label2;
			}
			keyInfo.Click = (sender, e) => { Previous(); };
			Add(keyInfo);

			return keyInfo;
		}
	}
}
