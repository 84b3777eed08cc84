/*
 * Builds the offset-and-limits soft panel for a SemMeasurement, laying out offset frequency, sweep
 * and bandwidth keys over pages. Branch keys open OffsetPanelInfo for choosing an offset and
 * OffsetLimitsKeyPanelInfo for editing limits. Each constructor calls InitializePanel inside a
 * try/catch, and only the args overload reads a measurement into _semMeas first. Key labels and
 * one help id change when SemUtilities.SupportNonContiguous accepts the measurement mode. The
 * property overrides return fixed key strings in matched BTS/MS pairs, while OffsetFreqDefine
 * fetches an array from the data dictionary.
 */
#region Using Directives

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System;
using System.Diagnostics;



#endregion Using Directives

namespace Agilent.SA.Measurements.Sem
{
    //============================================================
    public class OffsetLimitsPanelInfo : OffsetLimitsPanelInfoBase
    {
        #region Constructors (2)

        //============================================================
        public OffsetLimitsPanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // This overload never reads a measurement, so InitializePanel depends on whatever
            // _semMeas the base left. If that is null, the first _semMeas.MeasurementMode read
            // inside AddOffsetKey throws.
            try
            {
                InitializePanel();
            }
            catch (Exception ex)
            {
                // Exceptions from building the panel are only written to the trace and swallowed,
                // so the object is still created, holding just the keys added before the failure.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

		//============================================================
		public OffsetLimitsPanelInfo(IDataDictionary dict, object[] args)
            : base(dict, args)
        {
            // The measurement is extracted before the try block because InitializePanel and
            // AddOffsetKey both read _semMeas.MeasurementMode.
            ExtractArgs(args);
            try
            {
                InitializePanel();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        #endregion Constructors
        #region Methods (4)

        // Private/Protected Methods (4) 

		//============================================================
		private void ExtractArgs(object[] args)
        {
            // Only a SemMeasurement at index 0 is taken; a null array, an empty one, or any other
            // object there leaves _semMeas unchanged.
            if (args != null && args.Length > 0)
            {
                SemMeasurement meas = args[0] as SemMeasurement;
                if (meas != null)
                {
                    _semMeas = meas;
                }
            }
        }

		//============================================================
		protected virtual void InitializePanel()
        {
            // The calls below append keys in sequence, with each AddPageBreak starting a new page.
            Name = "OffsetLimitsPanel";
            Title = SoftpanelResources.OffsetLimitsTitle;
            HelpContext = 9065;

            // AddOffsetKey has to come first: it configures _offset, which is added a second time
            // after the page break.
            AddOffsetKey(9019);
            AddOffsetStartFreqKey(9020);
            AddOffsetStopFreqKey(9021);
            AddOffsetSweepTimeKey(9025);
            AddOffsetSweepTypeKey(9112);
            AddOffsetSideKey(9023);

            AddPageBreak();
            // Re-adds the same offset selector so it appears on the second page too; this relies
            // on _offset having been set up by the AddOffsetKey call above.
            Add(_offset);
            AddOffsetResBWKey(9026);
            AddOffsetMeasBWKey(9024);
            AddOffsetVbwKey(9027);
            AddOffsetVbwRbwRatioKey(9028);

            // 9066 is also the help id that OffsetLimitsKeyPanelInfo gives itself, and this branch
            // key opens that panel.
            AddLimitsBranchKey(9066);
            AddPageBreak();

            // Example: a measurement mode that SupportNonContiguous accepts gives the define key
            // help id 9083, and any other mode gives 9080. The same test picks the offset key
            // labels in AddOffsetKey.
            var offsetHelpKey = SemUtilities.SupportNonContiguous(_semMeas.MeasurementMode) 
                ? 9083 
                : 9080;

            AddOffsetFreqDefineKey(offsetHelpKey);

            // Runs after every key above has been added.
            AddEventInfos();
        }

		//============================================================
		protected override void AddOffsetKey(int helpContext)
        {
            // The base call sets up _offset, and the lines after it replace its branch target,
            // help id and labels. The branch opens OffsetPanelInfo with the data dictionary, the
            // fixed id 9019 and OffsetSelectionKey regardless of helpContext, while the key's own
            // HelpContext takes the parameter.
            base.AddOffsetKey(helpContext);
            _offset.BranchContext = new SoftPanelActivationInfo(typeof(OffsetPanelInfo), new object[] { _dataDictionary, 9019, OffsetSelectionKey });
            _offset.HelpContext = helpContext;
			// Non-contiguous modes get a two-line label, Select over Outer Offset. Other modes
			// switch to the condensed one-of-N style with the single label Select Offset.
			if (SemUtilities.SupportNonContiguous(_semMeas.MeasurementMode))
			{
				_offset.LabelText1 = "Select";
				_offset.LabelText2 = "Outer Offset";				
			}
			else
			{
				_offset.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Condensed;
				_offset.LabelText1 = "Select Offset";
			}
		}

		//============================================================
		protected override void AddLimitsBranchKey(int helpContext)
        {
            base.AddLimitsBranchKey(helpContext);
            // Hands OffsetLimitsKeyPanelInfo a one-element array holding _semMeas, which that
            // panel's ExtractArgs reads at index 0. A null _semMeas is passed as it is and leaves
            // the other panel's field untouched.
            _limitsBranchKey.BranchContext = new SoftPanelActivationInfo(typeof(OffsetLimitsKeyPanelInfo), new object[] { _semMeas });
        }

        #endregion Methods
        #region Properties (33)

        // Protected (17) 

		//============================================================
		protected override string OffsetSelectionKey
        {
            // Same string that OffsetLimitsKeyPanelInfo returns; AddOffsetKey passes it to
            // OffsetPanelInfo.
            get { return "OffsetSelection"; }
        }
        
		//============================================================
		protected override string OffsetStartFrequencyBtsKey
        {
            // Each BTS key here has an MS twin with the same stem below. The strings use
            // upper-case BW and BTS while the property names use Bw and Bts, so search by the
            // string when tracing a key.
            get { return "OffsetStartFrequencyBTS"; }
        }

		//============================================================
		protected override string OffsetStateBtsKey
        {
            get { return "OffsetStateBTS"; }
        }

		//============================================================
		protected override string OffsetStopFrequencyBtsKey
        {
            get { return "OffsetStopFrequencyBTS"; }
        }

		//============================================================
		protected override string OffsetSweepTimeBtsKey
        {
            get { return "OffsetSweepTimeBTS"; }
        }

		//============================================================
		protected override string OffsetSweepTimeAutoBtsKey
        {
            get { return "OffsetSweepTimeAutoBTS"; }
        }

		//============================================================
		protected override string OffsetSideBtsKey
        {
            get { return "OffsetSideBTS"; }
        }
        
		//============================================================
		protected override string OffsetResolutionBwBtsKey
        {
            get { return "OffsetResolutionBWBTS"; }
        }

		//============================================================
		protected override string OffsetResolutionBwAutoBtsKey
        {
            get { return "OffsetResolutionBWAutoBTS"; }
        }

		//============================================================
		protected override string OffsetMeasBwBtsKey
        {
            get { return "OffsetMeasBWBTS"; }
        }

		//============================================================
		protected override string OffsetVideoBwBtsKey
        {
            get { return "OffsetVideoBWBTS"; }
        }

		//============================================================
		protected override string OffsetVideoBwAutoBtsKey
        {
            get { return "OffsetVideoBWAutoBTS"; }
        }
        
		//============================================================
		protected override string OffsetVbwRbwRatioBtsKey
        {
            get { return "OffsetVbwRbwRatioBTS"; }
        }
        
		//============================================================
		protected override string OffsetVbwRbwRatioAutoBtsKey
        {
            get { return "OffsetVbwRbwRatioAutoBTS"; }
        }
        
		//============================================================
		protected override string OffsetSweepTypeBtsKey
        {
            get { return "OffsetSweepTypeBTS"; }
        }
        
		//============================================================
		protected override string OffsetSweepTypeAutoBtsKey
       {
            get { return "OffsetSweepTypeAutoBTS"; }
        }

        
        // Private/Protected (16) 
        
		//============================================================
		protected override string OffsetStartFrequencyMsKey
        {
            // MS counterparts of the BTS keys above, in the same order. OffsetFreqDefine at the
            // end has no BTS partner.
            get { return "OffsetStartFrequencyMS"; }
        }

		//============================================================
		protected override string OffsetStateMsKey
        {
            get { return "OffsetStateMS"; }
        }

		//============================================================
		protected override string OffsetStopFrequencyMsKey
        {
            get { return "OffsetStopFrequencyMS"; }
        }

		//============================================================
		protected override string OffsetSweepTimeMsKey
        {
            get { return "OffsetSweepTimeMS"; }
        }

		//============================================================
		protected override string OffsetSweepTimeAutoMsKey
        {
            get { return "OffsetSweepTimeAutoMS"; }
        }

		//============================================================
		protected override string OffsetSideMsKey
        {
            get { return "OffsetSideMS"; }
        }

		//============================================================
		protected override string OffsetResolutionBwMsKey
        {
            get { return "OffsetResolutionBWMS"; }
        }

		//============================================================
		protected override string OffsetResolutionBwAutoMsKey
        {
            get { return "OffsetResolutionBWAutoMS"; }
        }

		//============================================================
		protected override string OffsetMeasBwMsKey
        {
            get { return "OffsetMeasBWMS"; }
        }

		//============================================================
		protected override string OffsetVideoBwMsKey
        {
            get { return "OffsetVideoBWMS"; }
        }

		//============================================================
		protected override string OffsetVideoBwAutoMsKey
        {
            get { return "OffsetVideoBWAutoMS"; }
        }
        
		//============================================================
		protected override string OffsetVbwRbwRatioMsKey
        {
            get { return "OffsetVbwRbwRatioMS"; }
        }
        
		//============================================================
		protected override string OffsetVbwRbwRatioAutoMsKey
        {
            get { return "OffsetVbwRbwRatioAutoMS"; }
        }

		//============================================================
		protected override string OffsetSweepTypeMsKey
        {
            get { return "OffsetSweepTypeMS"; }
        }
        
		//============================================================
		protected override string OffsetSweepTypeAutoMsKey
        {
            get { return "OffsetSweepTypeAutoMS"; }
        }

		//============================================================
		protected override IEnumParameterArray OffsetFreqDefine
        {
            // Unlike the key properties, this reads a value: the IEnumParameterArray stored under
            // OffsetFreqDefineArray, fetched through SafeGet on each access.
            get { return _dataDictionary.SafeGet<IEnumParameterArray>("OffsetFreqDefineArray"); }
        }

        #endregion Properties
    }
}
