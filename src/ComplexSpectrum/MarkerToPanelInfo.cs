using System;
using Agilent.SA.Application;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.LTE.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Soft panel with immediate-action keys that copy the selected marker's value to the center
    /// frequency or to the reference level.
    /// </summary>
    class MarkerToPanelInfo: SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo _markerToCFBtn = null;
        private IImmediateActionSoftKeyInfo _markerToRefValBtn = null;
        
        // the parameter containing the currently selected marker
        protected IIntParameter m_selectedMarker; 
        // the parameter containing an array of which traces should be the target of the marker
        protected IEnumParameterArray m_markerTraceArray; 

        public MarkerToPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            this.Name = "MarkerToPanelInfo";
            this.Title = SoftpanelResources.MarkerTo;
            this.HelpContext = 10057;

            // Both lookups happen before CreateKeys, so overrides of CreateKeys can already use
            // them.
            m_markerTraceArray = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            m_selectedMarker = data.SafeGet<IIntParameter>("SPEC_SelectedMarker");


            CreateKeys(args);

            AddKeys(args);
        }

        /// <summary>
        /// This method was created so that it could be overridden by a children without lots of leg work
        /// </summary>
        /// <param name="args"></param>
        protected virtual void CreateKeys(object[] args)
        {
            _markerToCFBtn = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(_markerToCFBtn);

            _markerToCFBtn.Name = "nextpeakkey";
            _markerToCFBtn.ButtonStyle = ImmediateActionStyle.LikeButton;
            _markerToCFBtn.SetMultilineLabels(SoftpanelResources.MarkerToCF);
            _markerToCFBtn.HelpContext = 10040;
            _markerToCFBtn.Click += MarkerToCFClick;

            _markerToRefValBtn = SoftKeyInfoFactory.CreateInstance<IImmediateActionSoftKeyInfo>(_markerToRefValBtn);

            _markerToRefValBtn.Name = "_markerToRefValBtn";
            _markerToRefValBtn.ButtonStyle = ImmediateActionStyle.LikeButton;
            _markerToRefValBtn.SetMultilineLabels(SoftpanelResources.MarkerToRefVal);
            _markerToRefValBtn.HelpContext = 10041;
            _markerToRefValBtn.Click += MarkerToRefLvlClick;
        }

        /// <summary>
        /// This method was created so that subclasses can just add keys w/out have to re-implement
        /// the entire Add Keys method. 
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            if (_markerToCFBtn != null)
            {
                Add(_markerToCFBtn);
            }
            if (_markerToRefValBtn != null)
            {
                Add(_markerToRefValBtn);
            }

        }

        /// <summary>
        /// The selected marker is read again at click time, so the action uses the marker selected
        /// at that moment.
        /// </summary>
        private void MarkerToCFClick(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoCenterFreqToMarker(_dataDictionary, selectedMarker.Value);            
        }


        private void MarkerToRefLvlClick(object sender, EventArgs e)
        {
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
            MarkerImmediate.DoRefLevelToMarker(_dataDictionary, selectedMarker.Value);
        }
    }
}
