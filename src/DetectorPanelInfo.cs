using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using ResCatalog = Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Panel that defines the items on the Detector panel.
	/// </summary>
    public class DetectorPanelInfo : SoftPanelInfo
    {
        #region Constructor
        public DetectorPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        /// <summary>
		/// Constructor for Detector Panel
		/// </summary>
        public DetectorPanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
		{
			// Keys are created and added before the optional callback runs, so a handler passed in
			// constructorArgs[0] sees a fully built panel and can bind parameters or help ids on
			// it.
			InitializePanel();

			// The callback is optional: a null array, an empty array, a null first element or a
			// first element that is not an EventHandler all skip it without error.
			if((constructorArgs != null) && (constructorArgs.Length > 0) && (constructorArgs[0] != null) )
			{
				EventHandler d = constructorArgs[0] as EventHandler;
				if (d != null)
				{
					d(this, EventArgs.Empty);
				}
			}

		}
		#endregion

        #region Bind Parameters
        /// <summary>
		/// Binds the info object to DataParameters
		/// </summary>
        public virtual void BindParameter(string detMode, string detAuto)
        {
            // Auto is bound on its own boolean parameter; it is not part of the one-of-N list, so
            // choosing a mode key does not clear Auto through this list.
            _auto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(detAuto);

            // The order here has to match the detector enum bound below; Auto is deliberately left
            // out because it is a separate on/off state.
            OneOfNInfoList detModeList = new OneOfNInfoList(_normal, _average, _peak, _sample, _negPeak);
            detModeList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(detMode) as IParameter;
           
            // Each call adds another list, so calling this twice binds the mode keys twice.
            this.OneOfNInfoListCollection.Add(detModeList);                      
        }
        #endregion

        #region Bind Help Context
        /// <summary>
        /// ids[0] is the help topic for the panel and every mode key, and ids[1] is for the Auto
        /// key only; with null or fewer than two ids nothing changes.
        /// </summary>
        public virtual void BindHelpContext(params int[] ids)
        {
            if ((ids != null) && (ids.Length > 1))
            {
                _auto.HelpContext = ids[1];

                _normal.HelpContext = ids[0];
                _average.HelpContext = ids[0];
                _peak.HelpContext = ids[0];
                _sample.HelpContext = ids[0];
                _negPeak.HelpContext = ids[0];

                this.HelpContext = ids[0];
            }
        }
        #endregion

		#region Initialization
		/// <summary>
		/// Protected method to initialize the panel and soft keys. Can be overridden if necessary.
		/// </summary>
		protected virtual void InitializePanel()
		{
			// create the soft keys
            _auto = SoftKeyInfoFactory.CreateInstance(_auto);
            // Each CreateInstance call gets the current field value, which is still null the first
            // time the panel is built.
            _normal = SoftKeyInfoFactory.CreateInstance(_normal);
            _average = SoftKeyInfoFactory.CreateInstance(_average);
			_peak = SoftKeyInfoFactory.CreateInstance(_peak);
            _sample = SoftKeyInfoFactory.CreateInstance(_sample);
            _negPeak = SoftKeyInfoFactory.CreateInstance(_negPeak);
		
			// set up the Auto key
			_auto.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
			// Auto carries no ButtonData because it is not a mode value; its state comes from the
			// boolean parameter bound in BindParameter.
			_auto.SetMultilineLabels(ResCatalog.SoftpanelResources.DetectorAuto);
			_auto.Name = "_auto";
            _auto.BranchContext = SoftPanelInfo.ReturnToPrevious;
			Add(_auto);

			// set up the Normal key
			_normal.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
			_normal.SetMultilineLabels(ResCatalog.SoftpanelResources.DetectorNormal);
			_normal.Name = "_normal";
			// ButtonData is the detector value this key writes to the bound enum parameter when it
			// is chosen.
			_normal.ButtonData = Detector.Normal;
            _normal.BranchContext = SoftPanelInfo.ReturnToPrevious; 
            Add(_normal);

			// set up the Average key
			_average.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Multiline;
			_average.SetMultilineLabels(ResCatalog.SoftpanelResources.DetectorAverage);
			_average.Name = "_average";
			_average.SetMultilineSupplemental(ResCatalog.SoftpanelResources.Rms);
			_average.ButtonData = Detector.Average;
            _average.BranchContext = SoftPanelInfo.ReturnToPrevious;
            Add(_average);
            
            // set up the Peak key
			_peak.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
			_peak.SetMultilineLabels(ResCatalog.SoftpanelResources.DetectorPeak);
			_peak.Name = "_peak";
			_peak.ButtonData = Detector.Peak;
            _peak.BranchContext = SoftPanelInfo.ReturnToPrevious; 
            Add(_peak);

            // set up the Sample key
            _sample.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
            _sample.SetMultilineLabels(ResCatalog.SoftpanelResources.DetectorSample);
            _sample.Name = "_sample";
            _sample.ButtonData = Detector.Sample;
            _sample.BranchContext = SoftPanelInfo.ReturnToPrevious; 
            Add(_sample);

            // set up the Negative Peak key
			_negPeak.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Immediate;
			_negPeak.SetMultilineLabels(ResCatalog.SoftpanelResources.DetectorNegativePeak);
			_negPeak.Name = "_negPeak";
            _negPeak.ButtonData = Detector.NegPeak;
            _negPeak.BranchContext = SoftPanelInfo.ReturnToPrevious; 
            Add(_negPeak);

			// set up the panel
			Title = ResCatalog.SoftpanelResources.DetectorTitle;
			// Name is a fixed identifier and is not localized, unlike Title.
			Name = "Detector";
		}
		#endregion


		#region properties

		/// <summary>
		/// Returns the Auto keyinfo
		/// </summary>
		public IAutoSoftKeyInfo AutoKeyInfo
		{
			get{ return _auto;}
		}

		/// <summary>
		/// Returns the Normal keyinfo
		/// </summary>
		public IOneOfNSelectionSoftKeyInfo NormalKeyInfo
		{
			get{ return _normal;}
		}

		/// <summary>
		/// Returns the Average keyinfo
		/// </summary>
		public IOneOfNSelectionSoftKeyInfo AverageKeyInfo
		{
			get{ return _average;}
		}

		/// <summary>
		/// Returns the Peak keyinfo
		/// </summary>
		public IOneOfNSelectionSoftKeyInfo PeakKeyInfo
		{
			get{ return _peak;}
		}

		/// <summary>
		/// Returns the Sample keyinfo
		/// </summary>
		public IOneOfNSelectionSoftKeyInfo SampleKeyInfo
		{
			get{ return _sample;}
		}

        /// <summary>
        /// Returns the Negative Peak keyinfo
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo NegPeakKeyInfo
        {
            get{ return _negPeak;}
        }

		#endregion
		#region Protected Members
		#region Local variables
        protected IAutoSoftKeyInfo _auto;
        protected IOneOfNSelectionSoftKeyInfo _normal;
        protected IOneOfNSelectionSoftKeyInfo _average;
		protected IOneOfNSelectionSoftKeyInfo _peak;
		protected IOneOfNSelectionSoftKeyInfo _sample;
        protected IOneOfNSelectionSoftKeyInfo _negPeak;
		#endregion
		#endregion

	}
}
