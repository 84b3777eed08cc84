/*
 * Builds a detector-selection soft panel that writes the chosen detector type into the "Detector"
 * parameter array entry for the trace named by "SelectedTrace". The constructor looks up four
 * parameters, builds the keys in AddKeys and registers the trace-change handler as the panel's
 * ActiveContext. While events are connected, a change of SelectedTrace rebinds the Auto key to
 * that trace's "Detector Auto" entry and the one-of-N key list to its "Detector" entry. The Normal
 * key and the three EMC keys are added only when the constructor flags ask for them, and the key
 * list is sized to match.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.ApplicationFramework;
using Agilent.SA.ApplicationFramework.Control;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.GPSA
{
	public class DetectorTypePanelInfo : SoftPanelInfo
	{
	    protected IAutoSoftKeyInfo _auto;
	    private IOneOfNSelectionSoftKeyInfo _normal;
	    protected IOneOfNSelectionSoftKeyInfo _average;
	    /// <summary>
	    /// All three EMC keys are created in every case but are configured and added to the panel
	    /// only when emcSupport is true.
	    /// </summary>
	    private IOneOfNSelectionSoftKeyInfo _peak, _sample, _negPeak, _quasiPeak, _emiAverage, _rmsAverage;
		private IIntParameter _selectedTrace;
        private IEnumParameterArray _traceType;
		private IEnumParameterArray _detector;
		private IBooleanParameterArray _detectorAuto;
	    private bool m_emcSupport;
	    protected OneOfNInfoList _keyList;
	    /// <summary>
	    /// Overwritten by the constructor's normal argument before AddKeys reads it.
	    /// </summary>
	    private bool m_normalSupport = true;

        public DetectorTypePanelInfo(IDataDictionary data, bool emcSupport, bool normal)
			: base(data, new object[] { data, emcSupport, normal })
		{
		    _selectedTrace = data.SafeGet<IIntParameter>("SelectedTrace");
			_traceType = data.SafeGet<IEnumParameterArray>("Trace Type");
		    _detector = data.SafeGet<IEnumParameterArray>("Detector");
		    _detectorAuto = data.SafeGet<IBooleanParameterArray>("Detector Auto");

            m_emcSupport = emcSupport;
            m_normalSupport = normal;
			// The parameter lookups above must come first, because AddKeys calls
			// OnSelectedTrace_AfterValueChanged, which reads _selectedTrace and _detectorAuto.
			AddKeys();    

            ActiveContext = OnSelectedTrace_AfterValueChanged;
		}

        protected override void ConnectEvents()
        {
            _selectedTrace.AfterValueChanged += OnSelectedTrace_AfterValueChanged;

            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            _selectedTrace.AfterValueChanged -= OnSelectedTrace_AfterValueChanged;

            base.DisconnectEvents();
        }

		private void AddKeys()
		{
		    Title = SoftpanelResources.DetectorTitle;

            // Each still-null field is passed to the factory and replaced by its result, so every
            // key object exists even if it is never added.
            _auto = SoftKeyInfoFactory.CreateInstance(_auto);
            _normal = SoftKeyInfoFactory.CreateInstance(_normal);
            _average = SoftKeyInfoFactory.CreateInstance(_average);
            _peak = SoftKeyInfoFactory.CreateInstance(_peak);
            _sample = SoftKeyInfoFactory.CreateInstance(_sample);
            _negPeak = SoftKeyInfoFactory.CreateInstance(_negPeak);
            _quasiPeak = SoftKeyInfoFactory.CreateInstance(_quasiPeak);
            _emiAverage = SoftKeyInfoFactory.CreateInstance(_emiAverage);
            _rmsAverage = SoftKeyInfoFactory.CreateInstance(_rmsAverage);

		    HelpContext = 3321;
            _auto.HelpContext = 3323;
		    _normal.HelpContext = 3324;
            _average.HelpContext = 3325;
            _peak.HelpContext = 3326;
            _sample.HelpContext = 3327;
            _negPeak.HelpContext = 3328;
            _quasiPeak.HelpContext = 3329;
            _emiAverage.HelpContext = 3330;
            _rmsAverage.HelpContext = 3863;

            #region AUTO
            _auto.Name = "_auto";
			_auto.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
			_auto.SetMultilineLabels(SoftpanelResources.Auto);
			_auto.BranchContext = ReturnToPrevious;
			_auto.Enabled = true;
			// This overrides the 3323 set above, so the Auto key ends with 3215.
			_auto.HelpContext = 3215;
        
		    // Runs before _keyList exists, so only the Auto key's boolean binding is made here;
		    // the handler's null check skips BindParameter.
		    OnSelectedTrace_AfterValueChanged(this, EventArgs.Empty);
			Add(_auto);
			#endregion

            #region NORMAL
            if (m_normalSupport)
            {
                _normal.Name = "_normal";
                _normal.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
                _normal.SetMultilineLabels(SoftpanelResources.DetectorNormal);
                _normal.ButtonData = Detector.Normal;
                _normal.BranchContext = ReturnToPrevious;
                SetClickBehavior(_normal, Detector.Normal);
                Add(_normal);
            }
            #endregion
            #region AVERAGE
            _average.Name = "_average";
            // Unlike the other detector keys, Average keeps the panel open after a press instead
            // of returning.
            _average.ButtonStyle = ImmediateActionStyle.KeepInCurrentPanel;
            _average.SetMultilineLabels(SoftpanelResources.DetectorAverage);
            _average.SetMultilineSupplemental(SoftpanelResources.LogRMSV);
            _average.ButtonData = Detector.Average;
            _average.BranchContext = ReturnToPrevious;
            SetClickBehavior(_average, Detector.Average);
            Add(_average);
			#endregion

			#region PEAK
			_peak.Name = "_peak";
			_peak.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
			_peak.SetMultilineLabels(SoftpanelResources.DetectorPeak);
            _peak.ButtonData = Detector.Peak;
			_peak.BranchContext = ReturnToPrevious;
			SetClickBehavior(_peak, Detector.Peak);
			Add(_peak);
			#endregion

			#region SAMPLE
			_sample.Name = "_sample";
			_sample.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
			_sample.SetMultilineLabels(SoftpanelResources.Sample);
            _sample.ButtonData = Detector.Sample;
			_sample.BranchContext = ReturnToPrevious;
			SetClickBehavior(_sample, Detector.Sample);
			Add(_sample);
			#endregion

			#region NEGATIVE PEAK
			_negPeak.Name = "_negPeak";
			_negPeak.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
			_negPeak.SetMultilineLabels(SoftpanelResources.NegativePeak);
            _negPeak.ButtonData = Detector.NegativePeak;
			_negPeak.BranchContext = ReturnToPrevious;
			SetClickBehavior(_negPeak, Detector.NegativePeak);
			Add(_negPeak);
			#endregion

            // EMC keys start on a new page, and pressing one while it is disabled posts a
            // not-supported advisory.
            if (m_emcSupport)
            {
                AddPageBreak();
                EventHandler disabledClick = OnDisabledClick;

                #region QUASIPEAK
                _quasiPeak.Name = "_quasiPeak";
                _quasiPeak.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
                _quasiPeak.SetMultilineLabels(SoftpanelResources.DetectorQuasiPeak);
                _quasiPeak.ButtonData = Detector.QuasiPeak;
                _quasiPeak.BranchContext = ReturnToPrevious;
                SetClickBehavior(_quasiPeak, Detector.QuasiPeak);
                _quasiPeak.DisabledClick = disabledClick;
                Add(_quasiPeak);
                #endregion

                #region EMIAVERAGE
                _emiAverage.Name = "_emiAverage";
                _emiAverage.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
                _emiAverage.SetMultilineLabels(SoftpanelResources.EMIAverage);
                _emiAverage.ButtonData = Detector.EMIAverage;
                _emiAverage.BranchContext = ReturnToPrevious;
                SetClickBehavior(_emiAverage, Detector.EMIAverage);
                _emiAverage.DisabledClick = disabledClick;
                Add(_emiAverage);
                #endregion

                #region RMSAVERAGE
                _rmsAverage.Name = "_rmsAverage";
                _rmsAverage.ButtonStyle = ImmediateActionStyle.ReturnsToPrevious;
                _rmsAverage.SetMultilineLabels(SoftpanelResources.RMSAverage);
                _rmsAverage.ButtonData = Detector.RMSAverage;
                _rmsAverage.BranchContext = ReturnToPrevious;
                SetClickBehavior(_rmsAverage, Detector.RMSAverage);
                _rmsAverage.DisabledClick = disabledClick;
                Add(_rmsAverage);
                #endregion

            }

            // With both flags false the list has 4 keys; with only normal true it has 5; with
            // emcSupport true it has 8 and includes _normal even when normal is false and that key
            // was not added.
            if (!m_normalSupport && !m_emcSupport)
            {
                _keyList = new OneOfNInfoList(_average, _peak, _sample, _negPeak);
            }
            else if (!m_emcSupport)
            {
                _keyList = new OneOfNInfoList(_normal, _average, _peak, _sample, _negPeak);
            }
            else
            {
                _keyList = new OneOfNInfoList(_normal, _average, _peak, _sample, _negPeak, _quasiPeak, _emiAverage, _rmsAverage);
            }

			// Must run after _keyList is assigned, because BindParameter writes to it.
			BindParameter();

            OneOfNInfoListCollection.Add(_keyList);
        }

        /// <summary>
        /// SelectedTrace is one-based and the arrays are zero-based, so trace 1 maps to index 0.
        /// This binding is made at construction and again whenever SelectedTrace changes.
        /// </summary>
        protected virtual void BindParameter()
        {
            int waveIndex = _selectedTrace.Value - 1;
            // Only the list binding changes here; the Auto key's binding is updated in
            // OnSelectedTrace_AfterValueChanged.
            _keyList.BindParameter = _detector[waveIndex];
        }

        /// <summary>
        /// Each key's Click captures its own Detector value and looks up SelectedTrace and Detector
        /// again at press time, so the write goes to the trace current at the press; for example,
        /// with SelectedTrace 2, pressing Peak sets Detector[1] to Peak.
        /// </summary>
        protected virtual void SetClickBehavior(IOneOfNSelectionSoftKeyInfo softKey, Detector detector)
        {
            softKey.Click = new EventHandler((sender, e) =>
            {
                var selectedTrace = _dataDictionary.SafeGet<IIntParameter>("SelectedTrace");
                var detectorArray = _dataDictionary.SafeGet<IEnumParameterArray>("Detector");

                int waveIndex = selectedTrace.Value - 1;

                // The value has changed.  We need to update the detector.
                detectorArray[waveIndex].Value = detector;
            });
        }

	    /// <summary>
	    /// Handles presses on a disabled EMC key by posting the localized not-supported message to
	    /// the message service.
	    /// </summary>
	    private void OnDisabledClick(object sender, EventArgs e)
	    {
		    string msg = ApplicationResourceHelper.GetMessage(Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.OOM_Res_Feature_Measure_Not_Supported);
		    IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
			msgService.PostAdvisoryMsg(msg);
	    }

        /// <summary>
        /// Keeps the Auto key and the key list on the same trace index; virtual so derived panels
        /// can extend the rebinding.
        /// </summary>
        protected virtual void OnSelectedTrace_AfterValueChanged(object sender, EventArgs e)
        {
            int waveIndex = _selectedTrace.Value - 1;
            _auto.SelectedBooleanParameter = _detectorAuto[waveIndex];
            // Null on the first call from AddKeys, which happens before the key list is built.
            if (_keyList != null)
                BindParameter();
        }
	}
}
