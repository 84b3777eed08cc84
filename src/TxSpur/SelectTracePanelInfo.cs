using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Cls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Vsa.ScpiExecuter;
using Keysight.SA.Data;
using System;
namespace Agilent.SA.Measurements.TxSpur
{
    ///<summary>
    ///</summary>
    internal class SelectTracePanelInfo :SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_spectrumButton = null;
        private IOneOfNSelectionSoftKeyInfo m_upperLimitButton = null;
        IIntParameter _selectedMarker;
        IEnumParameterArray _markerTraceArray;
        /// <summary>
        /// Panel that lets the selected marker follow either the spectrum trace or the upper limit
        /// trace, bound to that marker's entry in MarkerTraceEnum.
        /// </summary>
        public SelectTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            _selectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
            _markerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

            AddKeys();

            if (_selectedMarker != null)
            {
                // Registered after AddKeys so the handler sees the one-of-N list already built; it
                // indexes OneOfNInfoListCollection[0].
                AddEventInfo(_selectedMarker, OnSelectedMarkerChnaged, "AfterValueChanged", true); // register here instead in the base ctor, for the calling sequence is not proper that the AddKeys is called in the base ctor before the event registry, thus leads to error
            }

            // Runs the same rebinding when the panel becomes active, so a marker chosen elsewhere
            // is shown with its own trace choice.
            ActiveContext = (sender, e) => OnSelectedMarkerChnaged(sender, e); // used for from the marker mode to select the trace mode.
        }

        /// <summary>
        /// SelectedMarker is 1-based while the array is 0-based, so marker 3 binds to entry 2.
        /// </summary>
        private void OnSelectedMarkerChnaged(object sender, EventArgs e)
        { // synchronize marker trace when the selected marker has been changed from the marker mode.
          // the array is IEnumParamterArray
            this.OneOfNInfoListCollection[0].BindParameter = _markerTraceArray[_selectedMarker.Value - 1] as IParameter;
        }

        private void AddKeys()
        {
            Title = SoftpanelResources.MarkerTrace;
            HelpContext = 12025;
            Name = "_markerTrace";

            m_spectrumButton = AddOneOfN("m_spectrumButton", "Spectrum", MarkerTraces.spectrum);
            m_upperLimitButton = AddOneOfN("m_upperLimitButton", "Upper Limit", MarkerTraces.upperLimit);
       
            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_spectrumButton, m_upperLimitButton });
            this.OneOfNInfoListCollection.Add(oneOfNInfoList);
        }
        
        /// <summary>
        /// Each key returns to the previous panel once pressed; the choice itself comes from the
        /// bound parameter and ButtonData.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, object btndata)
        {
            IOneOfNSelectionSoftKeyInfo softkeyInfo = null;
            softkeyInfo = SoftKeyInfoFactory.CreateInstance(softkeyInfo);
            softkeyInfo.Name = name;
            softkeyInfo.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            softkeyInfo.LabelText1 = label;
            softkeyInfo.ButtonData = btndata;
            softkeyInfo.Click = (sender, e) => Previous(); 
            base.Add(softkeyInfo);
            return softkeyInfo;
        }
    }
}
