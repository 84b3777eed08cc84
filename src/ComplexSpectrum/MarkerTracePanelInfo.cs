/*
 * Builds a soft panel that chooses which trace the currently selected marker uses, offering
 * Spectrum, averaged Spectrum, Real (I) and Imaginary (Q) keys. The four keys share one
 * OneOfNInfoList whose bound parameter is the per-marker entry of "SPEC_MarkerTrace" picked by
 * "SPEC_SelectedMarker". RebindSelectedTrace points that binding at the right entry once during
 * key creation, and again whenever the selected marker or any marker's trace value changes while
 * the panel's events are connected. CreateKeys must run before AddKeys, since AddKeys registers
 * the list and the keys that CreateKeys makes.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

using Agilent.SA.LTE.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
    class MarkerTracePanelInfo: SoftPanelInfo
    {
        protected OneOfNInfoList m_selections; // the object that manages the behavior of the one of N soft keys

        protected IIntParameter m_selectedMarker; //the parameter containing the currently selected marker
        protected IEnumParameterArray m_markerTraceArray; //the parameters containing which trace should recieve the marker
        // for each virtual marker

        protected IOneOfNSelectionSoftKeyInfo _Spectrum;

        protected IOneOfNSelectionSoftKeyInfo _AvgSpectrum;

        protected IOneOfNSelectionSoftKeyInfo _RealI ;

        protected IOneOfNSelectionSoftKeyInfo _ImaginaryQ;

        /// <summary>
        /// Delegates with an empty args array, so CreateKeys and AddKeys receive an empty array
        /// rather than null.
        /// </summary>
        public MarkerTracePanelInfo(IDataDictionary data)
            : this(data, new object[0])
        { }

        /// <summary>
        /// CreateKeys and AddKeys are virtual and are called here. A subclass override therefore
        /// runs before the subclass constructor body has set any of its own fields.
        /// </summary>
        public MarkerTracePanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            this.Name = "MarkerTrace";
            this.Title = SoftpanelResources.MarkerTraceTitle;
            this.HelpContext = 10034;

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
            // RebindSelectedTrace writes m_selections.BindParameter, so the list has to exist
            // before the call on the next line, or that call would dereference null.
            m_selections = new OneOfNInfoList(_Spectrum, _RealI, _ImaginaryQ);

            // Binds the list to the trace entry of whichever marker is selected now. Later changes
            // are followed only after ConnectEvents has subscribed the handler.
            RebindSelectedTrace(this, EventArgs.Empty);


            _Spectrum = SoftKeyInfoFactory.CreateInstance <IOneOfNSelectionSoftKeyInfo>(_Spectrum);
            _Spectrum.ButtonStyle = ImmediateActionStyle.LikeButton;
            _Spectrum.SetMultilineLabels(SoftpanelResources.Spectrum);
            // Position comes from the key-position enum cast to int, while ButtonData is the
            // trace-type value this key writes to the bound parameter.
            _Spectrum.Position = (int)MarkerTraceKeyPosition.Spectrum;
            _Spectrum.HelpContext = 10034;
            _Spectrum.ButtonData = MarkerTraceType.Spectrum;
            _Spectrum.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_selections.Add(_Spectrum);


            _AvgSpectrum = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_AvgSpectrum);
            _AvgSpectrum.ButtonStyle = ImmediateActionStyle.LikeButton;
            _AvgSpectrum.SetMultilineLabels(SoftpanelResources.SpectrumAvg);
            _AvgSpectrum.Position = (int)MarkerTraceKeyPosition.AvgSpectrum;
            _AvgSpectrum.HelpContext = 10034;
            _AvgSpectrum.ButtonData = MarkerTraceType.AvgSpectrum;
            _AvgSpectrum.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_selections.Add(_AvgSpectrum);

            _RealI = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_RealI);
            _RealI.ButtonStyle = ImmediateActionStyle.LikeButton;
            _RealI.SetMultilineLabels(SoftpanelResources.RealI);
            _RealI.Position = (int)MarkerTraceKeyPosition.RealI;
            _RealI.HelpContext = 10034;
            _RealI.ButtonData = MarkerTraceType.RealI;
            _RealI.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_selections.Add(_RealI);

            _ImaginaryQ = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(_ImaginaryQ);
            _ImaginaryQ.ButtonStyle = ImmediateActionStyle.LikeButton;
            _ImaginaryQ.SetMultilineLabels(SoftpanelResources.ImaginaryQ);
            _ImaginaryQ.Position = (int)MarkerTraceKeyPosition.ImaginaryQ;
            _ImaginaryQ.HelpContext = 10034;
            _ImaginaryQ.ButtonData = MarkerTraceType.ImaginaryQ;
            _ImaginaryQ.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_selections.Add(_ImaginaryQ);
        }


        /// <summary>
        /// This method was created so that subclasses can just add keys w/out have to re-implement
        /// the entire Add Keys method. 
        /// </summary>
        protected virtual void AddKeys(object[] args)
        {
            // The list is registered before the individual keys are added.
            this.OneOfNInfoListCollection.Add(m_selections);

            if (_Spectrum != null)
            {
                Add(_Spectrum);
            }

            if (_AvgSpectrum != null)
            {
                Add(_AvgSpectrum);
            }

            if (_RealI != null)
            {
                Add(_RealI);
            }

            if (_ImaginaryQ != null)
            {
                Add(_ImaginaryQ);
            }

        }

        /// <summary>
        /// Subscribes to the selected-marker parameter and to every element of the trace array.
        /// Changing the selected marker, or any marker's trace, re-targets the list's binding.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            m_selectedMarker.AfterValueChanged += RebindSelectedTrace;

            foreach (IEnumParameter trace in m_markerTraceArray)
            {
                trace.AfterValueChanged += RebindSelectedTrace;                
            }
        }

        /// <summary>
        /// Mirrors ConnectEvents handler for handler, so no subscription outlives the connected
        /// period.
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            m_selectedMarker.AfterValueChanged -= RebindSelectedTrace;

            foreach (IEnumParameter trace in m_markerTraceArray)
            {
                trace.AfterValueChanged -= RebindSelectedTrace;
            }
        }

        private void RebindSelectedTrace(Object sender, EventArgs arg)
        {
            // The selected marker value is 1-based, while the array index is 0-based. For example,
            // marker 1 binds element 0, and marker 4 binds element 3.
            m_selections.BindParameter = m_markerTraceArray[m_selectedMarker.Value - 1];
        }
    }
}
