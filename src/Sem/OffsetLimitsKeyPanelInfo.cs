/*
 * Builds the Limits soft panel for a SemMeasurement. The constructor lets the base class set up
 * first, then takes the measurement from the activation arguments, then adds the offset selector,
 * the absolute and relative start/stop limit keys and the fail key. The remaining members only
 * return fixed key strings and a help id to overrides declared by OffsetLimitsKeyPanelInfoBase.
 * OffsetLimitsPanelInfo opens this panel through its limits branch key, passing the measurement as
 * the only element of the argument array.
 */
#region Using Directives

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.MeasPresentation.Sem.SoftPanelInfos;



#endregion Using Directives

namespace Agilent.SA.Measurements.Sem
{
    //============================================================
    public class OffsetLimitsKeyPanelInfo : OffsetLimitsKeyPanelInfoBase
    {
        #region Constructors (1)
        
		//============================================================
        public OffsetLimitsKeyPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Arguments are read before the panel is built, so _semMeas already holds the caller's
            // measurement when the Add*Key calls run.
            ExtractArgs(args);
            InitializePanel();
        }
        
		#endregion Constructors
        #region Methods (2)

        // Private/Protected Methods (2) 
		
		//============================================================
        protected void ExtractArgs(object[] args)
        {
            // Only a SemMeasurement in the first slot is taken. A null or empty array, or any
            // other object at index 0, leaves _semMeas as it was, and any further elements are
            // ignored. OffsetLimitsPanelInfo passes a one-element array holding its own _semMeas
            // here.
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
		private void InitializePanel()
        {
            // 9019 is the same id that OffsetPanelHelpId returns and that OffsetLimitsPanelInfo
            // passes for its own offset key, so the offset selector is numbered alike on both
            // panels.
            AddOffsetKey(9019);

            // Only the stop limits have Auto key variants (OffsetLimitAbsStopAuto… and
            // OffsetLimitRelStopAuto…); the start limits have none.
            AddAbsLimitStartKey(9029);
            AddAbsLimitStopKey(9030);
            AddRelLimitStartKey(9031);
            AddRelLimitStopKey(9032);
            
            AddFailKey(9033);

            Title = SoftpanelResources.LimitsTitle;
            Name = "Limits";
			// 9066 matches the help id that OffsetLimitsPanelInfo gives the limits branch key that
			// opens this panel.
			HelpContext = 9066;
        }

        #endregion Methods
        #region Properties (15)

        // Protected (9) 

		//============================================================
        //============================================================
        protected override int OffsetPanelHelpId()
        {
            // Kept equal to the value passed to AddOffsetKey in InitializePanel; change both
            // together.
            return 9019;
        }
            
		//============================================================
		protected override string OffsetSelectionKey
        {
            // OffsetLimitsPanelInfo returns the same string and hands it to OffsetPanelInfo, so
            // both panels name the same selection entry.
            get { return "OffsetSelection"; }
        }

		//============================================================
		protected override string OffsetLimitFailMaskBtsKey
       {
           // Each BTS key below has an MS counterpart with the same stem further down; keep the
           // two sets paired when adding or renaming a limit key.
           get { return "OffsetLimitFailMaskBTS"; }
       }

		//============================================================
		protected override string OffsetLimitRelStopAutoBtsKey
        {
            get { return "OffsetLimitRelStopAutoBTS"; }
        }

		//============================================================
		protected override string OffsetLimitRelStopBtsKey
        {
            get { return "OffsetLimitRelStopBTS"; }
        }
        
		//============================================================
		protected override string OffsetLimitRelStartBtsKey
        {
            get { return "OffsetLimitRelStartBTS"; }
        }

		//============================================================
		protected override string OffsetLimitAbsStopAutoBtsKey
        {
            get { return "OffsetLimitAbsStopAutoBTS"; }
        }

		//============================================================
		protected override string OffsetLimitAbsStopBtsKey
        {
            get { return "OffsetLimitAbsStopBTS"; }
        }
        
		//============================================================
		protected override string OffsetLimitAbsStartBtsKey
        {
            get { return "OffsetLimitAbsStartBTS"; }
        }


        // Private/Protected Properties (7) 

		//============================================================
        protected override string OffsetLimitAbsStartMSKey
        {
            // MS counterparts of the BTS keys above. The returned strings, not these property
            // names, are what the base class receives, so a rename of the property alone changes
            // no key.
            get { return "OffsetLimitAbsStartMS"; }
        }

		//============================================================
		protected override string OffsetLimitAbsStopMSKey
        {
            get { return "OffsetLimitAbsStopMS"; }
        }

		//============================================================
		protected override string OffsetLimitAbsStopAutoMSKey
        {
            get { return "OffsetLimitAbsStopAutoMS"; }
        }

		//============================================================
		protected override string OffsetLimitRelStartMSKey
        {
            get { return "OffsetLimitRelStartMS"; }
        }

		//============================================================
		protected override string OffsetLimitRelStopMSKey
        {
            get { return "OffsetLimitRelStopMS"; }
        }

		//============================================================
		protected override string OffsetLimitRelStopAutoMSKey
        {
            get { return "OffsetLimitRelStopAutoMS"; }
        }
        
		//============================================================
		protected override string OffsetLimitFailMaskMSKey
        {
            get { return "OffsetLimitFailMaskMS"; }
        }

        #endregion Properties
    }
}
