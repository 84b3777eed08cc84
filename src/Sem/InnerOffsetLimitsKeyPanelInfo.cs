/*
 * Builds the limits softpanel for inner offsets of a SEM measurement. The constructor stores the
 * SemMeasurement passed as the first argument. It then adds the offset, absolute start/stop,
 * relative start/stop and fail mask keys, each with its help ID. The overridden properties supply
 * the parameter names for these limits, each prefixed "Inner" and given in BTS and MS variants.
 * The fail key opens a menu of four FailMask choices. After the base BS or MS context update, that
 * menu's state object is pointed at the fail key's selected enum parameter.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.MAC.Sem;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;


using Agilent.SA.MeasPresentation.Sem.SoftPanelInfos;

namespace Agilent.SA.Measurements.Sem
{
    public class InnerOffsetLimitsKeyPanelInfo : OffsetLimitsKeyPanelInfoBase
    {
        public InnerOffsetLimitsKeyPanelInfo(IDataDictionary dic, object[] args)
            : base(dic,args)
        {
            // ExtractArgs runs after the base constructor has finished, and InitializePanel
            // follows it.
            ExtractArgs(args);
            InitializePanel();
        }

        protected void ExtractArgs(object[] args)
        {
            // Null or empty args, or a first element that is not a SemMeasurement, leave _semMeas
            // unchanged.
            if (args != null && args.Length > 0)
            {
                SemMeasurement semMeas = args[0] as SemMeasurement;
                if (semMeas != null)
                {
                    _semMeas = semMeas;
                }
            }
        }

        private void InitializePanel()
        {
            // The offset key's help ID 9092 matches the value OffsetPanelHelpId returns.
            AddOffsetKey(9092);
            AddAbsLimitStartKey(9102);
            AddAbsLimitStopKey(9103);
            AddRelLimitStartKey(9104);
            AddRelLimitStopKey(9105);
            AddFailKey(9106);
            
            this.Title = ResourceCatalog.SoftpanelResources.LimitsTitle;
            this.Name = "Limits";
            this.HelpContext = 9101;
        }

        /// <summary>
        /// Replaces the base fail key with a one-of-N key whose menu lists the four fail mask
        /// combinations. The key and every menu entry share the help ID passed in.
        /// </summary>
        protected override void AddFailKey(int helpContext)
        {
            _fail = SoftKeyInfoFactory.CreateInstance(_fail);
            _fail.ButtonStyle = OneOfNBranchStyle.None;
            _fail.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FailMask);
            _fail.HelpContext = helpContext;
            _fail.Enabled = true;
            _fail.KeyState = SoftKeyStates.None;

            OneOfNMenuInfo fails = new OneOfNMenuInfo();
            fails.HelpContext = helpContext;
            fails.Title = ResourceCatalog.SoftpanelResources.FailMaskTitle;
            // Each entry pairs a FailMask value with its resource label; the three null arguments
            // are left unset for every entry.
            fails.Add(FailMask.Absolute, ResourceCatalog.SoftpanelResources.Absolute, null, null, helpContext, null);
            fails.Add(FailMask.Relative, ResourceCatalog.SoftpanelResources.Relative, null, null, helpContext, null);
            fails.Add(FailMask.AbsoluteAndRelative, ResourceCatalog.SoftpanelResources.AbsAndRel, null, null, helpContext, null);            
            fails.Add(FailMask.AbsoluteOrRelative, ResourceCatalog.SoftpanelResources.AbsOrRel, null, null, helpContext, null);
            _fail.OneOfNMenuInfo = fails;
            _fail.AutoExpandOneOfNMenu = true;

            _fail.Name = "_fail";
            this.Add(this._fail);
        }

        protected override void UpdateContextWithBS()
        {
            base.UpdateContextWithBS();
            // Refreshed after the base update, so the menu state follows whichever enum parameter
            // the fail key holds at that point.
            _fail.OneOfNMenuInfo.StateObject = _fail.SelectedEnumParameter;
        }

        protected override void UpdateContextWithMS()
        {
            base.UpdateContextWithMS();
            // The same refresh as the BS path, done for the MS context.
            _fail.OneOfNMenuInfo.StateObject = _fail.SelectedEnumParameter;
        }
        #region IDataIdBindable
        /// <summary>
        /// Returns the same help ID given to the offset key in InitializePanel.
        /// </summary>
        protected override int OffsetPanelHelpId() 
        { 
            return 9092; 
        }
        /// <summary>
        /// These names are the "Inner" forms; the Bts and MS pairs name the same limit for the two
        /// contexts.
        /// </summary>
        protected override string OffsetSelectionKey
        {
            get { return "InnerOffsetSelection"; }
        }

        protected override string OffsetLimitFailMaskBtsKey
        {
            get { return "InnerOffsetLimitFailMaskBTS"; }
        }

        protected override string OffsetLimitRelStopAutoBtsKey
        {
            get { return "InnerOffsetLimitRelStopAutoBTS"; }
        }

        protected override string OffsetLimitRelStopBtsKey
        {
            get { return "InnerOffsetLimitRelStopBTS"; }
        }

        protected override string OffsetLimitRelStartBtsKey
        {
            get { return "InnerOffsetLimitRelStartBTS"; }
        }

        protected override string OffsetLimitAbsStopAutoBtsKey
        {
            get { return "InnerOffsetLimitAbsStopAutoBTS"; }
        }

        protected override string OffsetLimitAbsStopBtsKey
        {
            get { return "InnerOffsetLimitAbsStopBTS"; }
        }

        protected override string OffsetLimitAbsStartBtsKey
        {
            get { return "InnerOffsetLimitAbsStartBTS"; }
        }

        protected override string OffsetLimitAbsStartMSKey
        {
            get { return "InnerOffsetLimitAbsStartMS"; }
        }

        protected override string OffsetLimitAbsStopMSKey
        {
            get { return "InnerOffsetLimitAbsStopMS"; }
        }

        protected override string OffsetLimitAbsStopAutoMSKey
        {
            get { return "InnerOffsetLimitAbsStopAutoMS"; }
        }

        protected override string OffsetLimitRelStartMSKey
        {
            get { return "InnerOffsetLimitRelStartMS"; }
        }

        protected override string OffsetLimitRelStopMSKey
        {
            get { return "InnerOffsetLimitRelStopMS"; }
        }

        protected override string OffsetLimitRelStopAutoMSKey
        {
            get { return "InnerOffsetLimitRelStopAutoMS"; }
        }

        protected override string OffsetLimitFailMaskMSKey
        {
            get { return "InnerOffsetLimitFailMaskMS"; }
        }
        #endregion

    }
}
