/*
 * Builds the marker trace panel, where five one-of-N keys choose a marker trace type: average
 * envelope, upper or lower mask, or max or min hold envelope. Their single list is rebound to the
 * selected marker's entry in the MarkerTraceEnum array. Hold and limit mask state parameters
 * decide which keys are enabled. Handlers are registered on each parameter's AfterValueChanged
 * event, and ActiveContext reruns all four so the panel reflects current values.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using System.Resources;

namespace Agilent.SA.Measurements.PvT1xev
{
    class MarkerTracePanelInfo : SoftPanelInfo
    {
        IOneOfNSelectionSoftKeyInfo m_AverageTraceButton;   //AVGTrace_btn
        IOneOfNSelectionSoftKeyInfo m_MaxHoldTraceButton;     //MaxHoldTrace_btn
        IOneOfNSelectionSoftKeyInfo m_MinHoldTraceButton;     //MinHoldTrace_btn
        IOneOfNSelectionSoftKeyInfo m_UpperLimitMask_Btn;      //UpperLimitMask_btn
        IOneOfNSelectionSoftKeyInfo m_LowerLimitMask_Btn;      //LowerLimitMask_btn

        private IEnumParameterArray _markerTraceArray;
        private IIntParameter _selectedMarker;
        ResourceManager _res;

        public MarkerTracePanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());

	        _markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");   
			_selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            IBooleanParameter maxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            IBooleanParameter minHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            IBooleanParameter limitMaskState = data.SafeGet<IBooleanParameter>("PVT_LimitMaskState");

            // Keys are created before the handlers are registered, since every handler writes to a
            // key field or to the list that AddKeys adds.
            AddKeys();
            // The null checks skip registration for any parameter the lookup did not return; the
            // handlers themselves look the parameter up again each time they run.
            if (maxHoldState != null)
            {
                this.AddEventInfo(maxHoldState, OnMaxHoldStateValueChanged, "AfterValueChanged", true);
            }
            if (minHoldState != null)
            {
                this.AddEventInfo(minHoldState, OnMinHoldStateValueChanged, "AfterValueChanged", true);    
            }
            if (limitMaskState != null)
            {
                this.AddEventInfo(limitMaskState, OnLimitMaskStateValueChanged, "AfterValueChanged", true);    
            }
            if (_selectedMarker != null)
            {
                this.AddEventInfo(_selectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);
            }
            // All four handlers are called here with empty event args. This sets the list binding
            // and key enablement from the current parameter values, not only on later changes.
            this.ActiveContext = (sender, e) =>
            {
                OnSelectedMarkerChanged(sender, EventArgs.Empty);
                OnMaxHoldStateValueChanged(sender, EventArgs.Empty);
                OnMinHoldStateValueChanged(sender, EventArgs.Empty);
                OnLimitMaskStateValueChanged(sender, EventArgs.Empty);
            };
        }

        private void AddKeys()
        {            
            Title = SoftpanelResources.MarkerTrace;
            Name = this.ToString();
            HelpContext = 20754;

            m_AverageTraceButton = AddOneOfN(SoftpanelResources.RfEnvelope);
            m_UpperLimitMask_Btn = AddOneOfN(_res.GetString("UpperMask"));
            m_LowerLimitMask_Btn = AddOneOfN(_res.GetString("LowerMask"));
            // The hold keys get a two-line label, with the hold name above the envelope name,
            // joined by a CRLF.
            m_MaxHoldTraceButton = AddOneOfN(SoftpanelResources.MaxHold + "\r\n" + SoftpanelResources.RfEnvelope);
            m_MinHoldTraceButton = AddOneOfN(SoftpanelResources.MinHold + "\r\n" + SoftpanelResources.RfEnvelope);
            m_AverageTraceButton.ButtonData = MarkerTraceTypeEvdo.Average;
            m_MaxHoldTraceButton.ButtonData = MarkerTraceTypeEvdo.MaxHold;
            m_MinHoldTraceButton.ButtonData = MarkerTraceTypeEvdo.MinHold;
            m_UpperLimitMask_Btn.ButtonData = MarkerTraceTypeEvdo.UpperMask;
            m_LowerLimitMask_Btn.ButtonData = MarkerTraceTypeEvdo.LowerMask;
            
            // Key order in the list matches the order the keys were added above. No BindParameter
            // is set here because OnSelectedMarkerChanged supplies it.
            OneOfNInfoList list = new OneOfNInfoList(
                    m_AverageTraceButton,
                    m_UpperLimitMask_Btn,
                    m_LowerLimitMask_Btn,
                    m_MaxHoldTraceButton,
                    m_MinHoldTraceButton
                );

            this.OneOfNInfoListCollection.Add(list);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(String name)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.SetMultilineLabels(name);
            key.UserEnabled = true;
            key.Click = delegate(object sender, EventArgs e)
            {
                Previous();
            };
            Add(key);
            return key;
        }

        #region EventHandlers
        /// <summary>
        /// Enables the max hold key exactly when PVT_MaxHoldState is true; the min hold handler
        /// below does the same for its own key.
        /// </summary>
        private void OnMaxHoldStateValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter maxHoldState = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
            this.m_MaxHoldTraceButton.Enabled = maxHoldState.Value;
        }
        private void OnMinHoldStateValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter minHoldState = _dataDictionary.SafeGet<IBooleanParameter>("PVT_MinHoldState");
            this.m_MinHoldTraceButton.Enabled = minHoldState.Value;
        }
        /// <summary>
        /// One limit mask state enables or disables both mask keys together.
        /// </summary>
        private void OnLimitMaskStateValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter limitMaskState = _dataDictionary.SafeGet<IBooleanParameter>("PVT_LimitMaskState");
            this.m_UpperLimitMask_Btn.Enabled = limitMaskState.Value;
            this.m_LowerLimitMask_Btn.Enabled = limitMaskState.Value;
        }
        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            // Marker numbers are treated as one-based: a SelectedMarker value of 3 binds the list
            // to element 2 of MarkerTraceEnum. Index 0 is the list AddKeys adds, the only one this
            // class adds.
            OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1];
        }
        #endregion
    }
}
