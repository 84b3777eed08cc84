/*
 * Builds the marker soft-key panels for the WCDMA code domain measurement. CdpMarkerPanelInfo maps
 * marker lookup keys to data dictionary names and creates a Properties branch key that opens
 * CdpMarkerPropertiesPanelInfo, handing it help IDs, the trace panel info and that name map. The
 * properties panel shows the selected marker's trace as readback text and recomputes it when the
 * panel becomes active and when the selected marker changes. MarkerTracePanelInfo offers one
 * selection key per trace kind, bound to the selected marker's element of the marker trace enum
 * array. CdpMarkerToPanelInfo only sets help contexts.
 */
using System;
using System.Collections.Generic;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Graph;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SAPhysics;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    namespace CodeDomainWcdma
    {
        class CdpMarkerPanelInfo : MarkerPanelInfo
        {
            // Contructor.
            public CdpMarkerPanelInfo(IDataDictionary data, object[] args)
                : base(data, args)
            {
            }

            // Create strings.
            protected override void CreateMarkerStrings()
            {
                // Keys are the fixed lookup names that the properties panel reads back in
                // OnActiveContext and OnSelectedMarkerChanged; values are the data dictionary
                // parameter names those lookups resolve to.
                m_MarkerStrings = new Dictionary<string, string>();
                m_MarkerStrings.Add("SelectedMarker", "SelectedMarker");
                m_MarkerStrings.Add("CoupleMarkers", NameStrings.MarkerCoupling);
                m_MarkerStrings.Add("MarkerTypeEnum", NameStrings.MarkerType);
                m_MarkerStrings.Add("ReferenceTo", NameStrings.MarkerRefTrace);
                m_MarkerStrings.Add("MarkerTraceEnum", NameStrings.MarkerTrace);
            }

            protected override void CreateProperties()
            {
                // CdpMarkerPropertiesPanelInfo receives this array through its base constructor,
                // so the order of these six entries has to match what that constructor expects.
                object[] args = new object[]{_propertiesPanelHelpIDs, _selectMarkerPanelHelpIDs, _relativeToPanelHelpIDs, _selectTracePanelInfo,
                                            _markerTraceKeyHelpID, m_MarkerStrings};
                   
                _properties = SoftKeyInfoFactory.CreateInstance(_properties);
                _properties.BranchContext =
                    new SoftPanelActivationInfo(typeof(CdpMarkerPropertiesPanelInfo), args);
                _properties.ButtonStyle = BranchStyle.Standard;
                _properties.LabelText1 = "Properties";
                _properties.Name = "_properties";
                // The help context is taken from element 0 of the properties panel help ID array,
                // so that array needs at least one entry.
                _properties.HelpContext = _propertiesPanelHelpIDs[0];
            }
        }

        internal class CdpMarkerPropertiesPanelInfo : MarkerPropertiesPanelInfo
        {
            public CdpMarkerPropertiesPanelInfo(IDataDictionary data, object[] args)
                : base(data, args)
            {
                // The Marker Trace key is not bound to an enum parameter; its readback text is
                // written explicitly by OnActiveContext instead.
                _markerTrace.SelectedEnumParameter = null;
                // Every time this panel becomes the active context, the trace readback is
                // recomputed for the currently selected marker.
                ActiveContext = (sender, e)=>{
                    this.OnActiveContext(sender, e);
                };
            }

            /// <summary>
            /// Replaces the base key creation so the Marker Trace key branches to the panel held in
            /// _markerTracePanelInfo and again stays unbound.
            /// </summary>
            protected override void  AddMarkerTraceKey()
            {
                this._markerTrace = SoftKeyInfoFactory.CreateInstance(this._markerTrace);
                _markerTrace.BranchContext =
                    new SoftPanelActivationInfo(_markerTracePanelInfo);
                _markerTrace.ButtonStyle = OneOfNBranchStyle.SoftOne;
                _markerTrace.LabelText1 = SoftpanelResources.MarkerTrace;
                _markerTrace.Name = "_markerTrace";
                _markerTrace.HelpContext = _markerTraceKeyHelpID;
                _markerTrace.SelectedEnumParameter = null;
            }

            private void OnActiveContext(object sender, EventArgs e)
            {
                IIntParameter markerSelected = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
                IEnumParameterArray markerTrace = _dataDictionary.SafeGet(m_MarkerStrings["MarkerTraceEnum"]) as IEnumParameterArray;
                
                const string CdpMarkerName = "Code Domain";
                // Readback2 is cleared first so one-line traces do not keep "Power" or "Error"
                // from an earlier selection.
                _markerTrace.Readback2 = "";
                // The selected marker number is 1-based, so marker 1 reads array element 0. For
                // example CdpError gives "Code Domain" over "Error", and EvmVsChip gives "EVM"
                // with an empty second line. A trace value not listed here leaves Readback1 as it
                // was.
                if ((MarkerTrace)markerTrace[markerSelected.Value - 1].Value == MarkerTrace.CdpPowerSpectrum)
                {
                    _markerTrace.Readback1 = CdpMarkerName;
                    _markerTrace.Readback2 = "Power";
                }
                else if ((MarkerTrace)markerTrace[markerSelected.Value - 1].Value == MarkerTrace.CdpError)
                {
                    _markerTrace.Readback1 = CdpMarkerName;
                    _markerTrace.Readback2 = "Error";
                }
                else if ((MarkerTrace)markerTrace[markerSelected.Value - 1].Value == MarkerTrace.SymbolPowerVsSymbol)
                {
                    _markerTrace.Readback1 = "Symbol Power";
                }
                else if ((MarkerTrace)markerTrace[markerSelected.Value - 1].Value == MarkerTrace.ChipPowerVsChip)
                {
                    _markerTrace.Readback1 = "Chip Power";
                }
                else if ((MarkerTrace)markerTrace[markerSelected.Value - 1].Value == MarkerTrace.EvmVsChip)
                {
                    _markerTrace.Readback1 = "EVM";
                }
                else if ((MarkerTrace)markerTrace[markerSelected.Value - 1].Value == MarkerTrace.PolarVector)
                {
                    _markerTrace.Readback1 = "Polar";
                }
                else if ((MarkerTrace)markerTrace[markerSelected.Value - 1].Value == MarkerTrace.PhaseErrorVsSymbol)
                {
                    _markerTrace.Readback1 = "Phase Error";
                }
                else if ((MarkerTrace)markerTrace[markerSelected.Value - 1].Value == MarkerTrace.MagError)
                {
                    _markerTrace.Readback1 = "Mag Error";
                }
            }

            /// <summary>
            /// Runs when the selected marker changes: rebinds the Relative To key to the new
            /// marker's element, keeps the trace key unbound and refreshes its readback. If the
            /// selected marker parameter is missing, nothing happens.
            /// </summary>
            protected override void OnSelectedMarkerChanged(object sender, EventArgs e)
            {
                IIntParameter markerSelected = _dataDictionary.SafeGet(m_MarkerStrings["SelectedMarker"]) as IIntParameter;
                if (markerSelected != null)
                {
                    // Converts the 1-based marker number to an array index, so marker 3 uses index
                    // 2.
                    int index = markerSelected.Value - 1;
                    IIntParameterArray relativeTo = _dataDictionary.SafeGet(m_MarkerStrings["ReferenceTo"]) as IIntParameterArray;
                    if (relativeTo != null)
                    {
                        // Display the selected reference marker.
                        _relativeTo.SelectedDataParameter = relativeTo[index];
                    }
                    if (_markerTrace != null)
                    {
                        // Cleared again so the key stays unbound and shows the text that
                        // OnActiveContext writes next.
                        _markerTrace.SelectedEnumParameter = null;
                    }
                    OnActiveContext(sender, e);
                }
            }
        }

        /// <summary>
        /// One-of-N panel of eight trace keys. Each key's ButtonData holds the MarkerTrace value
        /// that selecting it writes to the bound parameter.
        /// </summary>
        class MarkerTracePanelInfo : SoftPanelInfo
        {
            IOneOfNSelectionSoftKeyInfo m_keyCodeDomainPower = null;
            IOneOfNSelectionSoftKeyInfo m_keyCodeDomainError = null;
            IOneOfNSelectionSoftKeyInfo m_keySymbolPower = null;
            IOneOfNSelectionSoftKeyInfo m_keyChipPower = null;
            IOneOfNSelectionSoftKeyInfo m_keyEvm = null;
            IOneOfNSelectionSoftKeyInfo m_keyPhaseError = null;
            IOneOfNSelectionSoftKeyInfo m_keyMagError = null;
            IOneOfNSelectionSoftKeyInfo m_keyPolar = null;

            IIntParameter _selectedMarker = null;
            IEnumParameterArray _markerTraceArray = null;

            public MarkerTracePanelInfo(IDataDictionary data) :base(data)
            {
                _selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
                _markerTraceArray = data.SafeGet<IEnumParameterArray>(NameStrings.MarkerTrace);
                // Subscribes to AfterValueChanged so that switching markers rebinds the selection
                // list to that marker's trace element.
                AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);

                AddKeys();
            }

            void OnSelectedMarkerChanged(object sender, EventArgs e)
            {
                // Element 0 is the single list that AddKeys adds; the index into the trace array
                // is again the 1-based marker number minus one.
                OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
            }

            void AddKeys()
            {
                Title = SoftpanelResources.MarkerTrace;
                Name = "_markerTrace";
                HelpContext = 16661;

                // Passing a second label switches the key to the two-line SoftTwo style, which
                // only the Code Domain keys use.
                m_keyCodeDomainPower = AddOneOfn("m_keyCodeDomainPower", "Code Domain", "Power");
                m_keyCodeDomainError = AddOneOfn("m_keyCodeDomainError", "Code Domain", "Error");
                m_keySymbolPower = AddOneOfn("m_keySymbolPower", "Symbol Power");
                m_keyChipPower = AddOneOfn("m_keyChipPower", "Chip Power");
                m_keyEvm = AddOneOfn("m_keyEvm", "EVM");
                m_keyPhaseError = AddOneOfn("m_keyPhaseError", "Phase Error");
                m_keyMagError = AddOneOfn("m_keyMagError", "Mag Error");
                m_keyPolar = AddOneOfn("m_keyPolar", "Polar");

                m_keyCodeDomainPower.ButtonData = MarkerTrace.CdpPowerSpectrum;
                m_keyCodeDomainError.ButtonData = MarkerTrace.CdpError;
                m_keySymbolPower.ButtonData = MarkerTrace.SymbolPowerVsSymbol;
                m_keyChipPower.ButtonData = MarkerTrace.ChipPowerVsChip;
                m_keyEvm.ButtonData = MarkerTrace.EvmVsChip;
                m_keyPhaseError.ButtonData = MarkerTrace.PhaseErrorVsSymbol;
                m_keyMagError.ButtonData = MarkerTrace.MagError;
                m_keyPolar.ButtonData = MarkerTrace.PolarVector;

                // The order of this array sets the order of the keys in the one-of-N list.
                OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
                    {m_keyCodeDomainPower, m_keyCodeDomainError, m_keySymbolPower, m_keyChipPower,
                    m_keyEvm, m_keyPhaseError, m_keyMagError, m_keyPolar});
                // Initial binding uses the marker selected when the panel is built; later changes
                // are handled by OnSelectedMarkerChanged.
                infoList.BindParameter = _markerTraceArray[_selectedMarker.Value - 1];

                OneOfNInfoListCollection.Add(infoList);
                
            }

            IOneOfNSelectionSoftKeyInfo AddOneOfn(string name, string label, string label2 = null)
            {
                IOneOfNSelectionSoftKeyInfo keyInfo = null;
                keyInfo = SoftKeyInfoFactory.CreateInstance(keyInfo);
                keyInfo.Name = name;
                keyInfo.ButtonStyle = ImmediateActionStyle.SoftOne;
                keyInfo.LabelText1 = label;
                if (label2 != null)
                {
                    keyInfo.ButtonStyle = ImmediateActionStyle.SoftTwo;
                    keyInfo.LabelText2 = label2;
                }

                // Choosing any trace returns to the previous panel straight away.
                keyInfo.Click = (sender, e)=>{
                    this.Previous();
                };

                this.Add(keyInfo);

                return keyInfo;
            }
        }

        /// <summary>
        /// Only replaces the help contexts of the panel and of its MarkerDespread key.
        /// </summary>
        internal class CdpMarkerToPanelInfo : MarkerToPanelInfo
        {
            public CdpMarkerToPanelInfo(IDataDictionary data, object[] args)
                : base(data, args)
            {
                HelpContext = 16671;
                MarkerDespread.HelpContext = 16672;
            }
        }
    }
}
