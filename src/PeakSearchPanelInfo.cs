/*
 * Builds the peak search soft panel from a positional argument array holding help numbers, click
 * handlers, a continuous search boolean parameter and optional extras. Each standard key is
 * created only when its help number is positive; otherwise a blank key keeps its slot, so the
 * later keys keep their positions. CreateKeys fixes the order: four navigation keys, a page break,
 * two slots chosen by the digital video and noise figure flags, continuous peak search, an
 * optional blank, peak-to-peak and minimum search. The peak-to-peak key is disabled while
 * "CoupleMarkers" is true, checked at build time and on each change while events are connected.
 */
using	System;
using	System.Globalization;

using	Agilent.SA.InstInterfaces;			// for IDataDictionary

using	Agilent.SA.AppCommon;
using	Agilent.SA.Application;
using	Agilent.SA.Utils;

using	Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	public class PeakSearchPanelInfo : SoftPanelInfo
	{
		public PeakSearchPanelInfo ( IDataDictionary dic, object[] args )
			: base ( dic, args )
		{
			// Expected layout: 0 is the panel help, 1-7 are key help numbers, 8-11 are click
			// handlers for next peak, next right, next left and marker delta, 12 is the continuous
			// search parameter, and 13 and 14 are the handlers for peak-to-peak and minimum
			// search; 15 to 17 are optional and read only where their length checks pass.
			AssertUtil.DebugAssert ( "PeakSearchPanelInfo" , args.Length >= 15, "", "", null );
			
			// Assert that each argument is the right type
			for ( int i=0; i<8; i++ )
				AssertUtil.DebugAssert ( "PeakSearchPanelInfo" , args[i] is Int32, "", "", null );
			for ( int i=8; i<=11; i++ )
				AssertUtil.DebugAssert ( "PeakSearchPanelInfo" , ( args[i] == null || args[i] is EventHandler ), "", "", null );
			for ( int i=12; i<=12; i++ )
				AssertUtil.DebugAssert ( "PeakSearchPanelInfo" , ( args[i] == null || args[i] is IBooleanParameter ), "", "", null );
			for ( int i = 13; i <= 14; i++ )
				AssertUtil.DebugAssert ( "PeakSearchPanelInfo" , ( args[i] == null || args[i] is EventHandler ), "", "", null );

			CreateKeys ( args );

            Title = ResourceCatalog.SoftpanelResources.PeakSearchTitle;
            // HelpContext is set only after CreateKeys has run, and args[0] must be convertible to
            // an integer with the invariant culture.
            HelpContext = Convert.ToInt32(args[0], CultureInfo.InvariantCulture);
        }


        #region Protected properties

        private IImmediateActionSoftKeyInfo _NextPeakButton;
        private IImmediateActionSoftKeyInfo _NextRightButton;
        private IImmediateActionSoftKeyInfo _NextLeftButton;
        private IImmediateActionSoftKeyInfo _MarkerDeltaButton;
        protected IRotarySoftKeyInfo _ContinuousPeakSearchButton;
        private IImmediateActionSoftKeyInfo _PkToPkSearchButton;
        private IImmediateActionSoftKeyInfo _MinSearchButton;
        protected IBranchSoftKeyInfo _PeakCriteriaButton;

        /// <summary>
        /// Both flags are read only by CreateKeys, which runs from the constructor, so a derived
        /// class must change them before that point, for example in its CreateKeys override ahead
        /// of calling the base; at most one may be true.
        /// </summary>
        protected bool _DisplayPeakTableAndCriteriaButtonsForDigitalVideo = false;
        protected bool _DisplayPeakCriteriaForNoiseFigure = false;

        #endregion

        #region Protected Methods
        protected virtual void CreateKeys ( object[] args )
        {
            AddNextPeakKey ( args );
            AddNextPeakRightKey ( args );
            AddNextPeakLeftKey ( args );
            AddMarkerDeltaKey ( args );
            // Each of the four calls above adds exactly one key, real or blank, so the page break
            // always falls after the fourth slot.
            AddPageBreak ();

            // These two slots hold the digital video criteria and table keys, or the noise figure
            // criteria key plus a blank, or else two blanks.
            if ( _DisplayPeakTableAndCriteriaButtonsForDigitalVideo )
            {
                AssertUtil.DebugAssert ( "PeakSearchPanelInfo", !_DisplayPeakCriteriaForNoiseFigure, "", "", null );

                AddPeakCriteriaKeyDVB ( args );
                AddPeakTableKeyDVB ( args );
            }
            else if ( _DisplayPeakCriteriaForNoiseFigure )
            {
                AddPeakCriteriaKeyNoiseFigure ( args );
                AddBlankKey ();
            }
            else
            {
                AddBlankKey ();
                AddBlankKey ();
            }

            AddContinuousPeakSearchKey ( args );

            // Index 15 is optional; when present it must be a boxed bool, and true inserts a blank
            // that moves peak-to-peak and minimum search one slot later.
            if ( args.Length >= 16 && (bool)( args[15] ) )
            {
                AddBlankKey ();
            }

            AddPeakToPeakKey ( args );

            AddMinSearchKey ( args );

            // Initialize enable state of peak-to-peak search
            SetPkToPkSearchEnabled ( this, EventArgs.Empty );
        }

        private void AddNextPeakKey ( object[] args )
        {
            int helpVal = Convert.ToInt32(args[1], CultureInfo.InvariantCulture);

            // Example: args[1] = 0 puts a blank in the first slot and leaves _NextPeakButton null,
            // while a positive value creates the key with that number as its help context.
            if ( helpVal > 0 )
            {
                _NextPeakButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _NextPeakButton );

                _NextPeakButton.ButtonStyle = ImmediateActionStyle.oneState;
                _NextPeakButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.NextPeak );
                _NextPeakButton.HelpContext = helpVal;
                // A null or non-EventHandler value in args[8] leaves the key with no click
                // handler.
                EventHandler clickHandler = args[8] as EventHandler;

                _NextPeakButton.Click = clickHandler;

                Add ( _NextPeakButton );
            }
            else
            {
                AddBlankKey ();
            }
        }

        private void AddNextPeakRightKey ( object[] args )
        {
            int helpVal = Convert.ToInt32(args[2], CultureInfo.InvariantCulture);

            if ( helpVal > 0 )
            {
                _NextRightButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _NextRightButton );

                _NextRightButton.ButtonStyle = ImmediateActionStyle.oneState;
                _NextRightButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.NextPeakRight );
                _NextRightButton.HelpContext = helpVal;
                EventHandler clickHandler = args[9] as EventHandler;

                _NextRightButton.Click = clickHandler;

                Add ( _NextRightButton );
            }
            else
            {
                AddBlankKey ();
            }
        }

        private void AddNextPeakLeftKey ( object[] args )
        {
            int helpVal = Convert.ToInt32(args[3], CultureInfo.InvariantCulture);

            if ( helpVal > 0 )
            {
                _NextLeftButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _NextLeftButton );

                _NextLeftButton.ButtonStyle = ImmediateActionStyle.oneState;
                _NextLeftButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.NextPeakLeft );
                _NextLeftButton.HelpContext = helpVal;
                EventHandler clickHandler = args[10] as EventHandler;

                _NextLeftButton.Click = clickHandler;

                Add ( _NextLeftButton );
            }
            else
            {
                AddBlankKey ();
            }
        }

        private void AddMarkerDeltaKey ( object[] args )
        {
            int helpVal = Convert.ToInt32(args[4], CultureInfo.InvariantCulture);

            if ( helpVal > 0 )
            {
                _MarkerDeltaButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _MarkerDeltaButton );

                _MarkerDeltaButton.ButtonStyle = ImmediateActionStyle.oneState;
                _MarkerDeltaButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.MarkerDelta );
                _MarkerDeltaButton.HelpContext = helpVal;
                EventHandler clickHandler = args[11] as EventHandler;

                _MarkerDeltaButton.Click = clickHandler;

                Add ( _MarkerDeltaButton );
            }
            else
            {
                AddBlankKey ();
            }
        }

        private void AddContinuousPeakSearchKey ( object[] args )
        {
            int helpVal = Convert.ToInt32(args[5], CultureInfo.InvariantCulture);

            if ( helpVal > 0 )
            {
                // The rotary key has On and Off positions and takes its state from the boolean
                // parameter at args[12]; a null there leaves it unbound.
                _ContinuousPeakSearchButton = (IRotarySoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _ContinuousPeakSearchButton );

				// Set arg as BooleanParameter
				_ContinuousPeakSearchButton.SelectedBooleanParameter = args[12] as IBooleanParameter;

                _ContinuousPeakSearchButton.ButtonStyle = RotaryStyle.twoPosition;
                _ContinuousPeakSearchButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.ContPeakSearch );
				_ContinuousPeakSearchButton.AddElement ( ResourceCatalog.SoftpanelResources.On, ResourceCatalog.SoftpanelResources.Off );
                _ContinuousPeakSearchButton.HelpContext = helpVal;

                Add ( _ContinuousPeakSearchButton );
            }
            else
            {
                AddBlankKey ();
            }
        }

        private void AddPeakToPeakKey ( object[] args )
        {
            int helpVal = Convert.ToInt32(args[6], CultureInfo.InvariantCulture);

            if ( helpVal > 0 )
            {
                // If this key is not created, _PkToPkSearchButton stays null and
                // SetPkToPkSearchEnabled does nothing.
                _PkToPkSearchButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _PkToPkSearchButton );

                _PkToPkSearchButton.ButtonStyle = ImmediateActionStyle.oneState;
                _PkToPkSearchButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.PeakToPeakSearch );
                _PkToPkSearchButton.HelpContext = helpVal;
                EventHandler clickHandler = args[13] as EventHandler;

                _PkToPkSearchButton.Click = clickHandler;

                Add ( _PkToPkSearchButton );
            }
            else
            {
                AddBlankKey ();
            }
        }

        private void AddMinSearchKey ( object[] args )
        {
            int helpVal = Convert.ToInt32(args[7], CultureInfo.InvariantCulture);

            if ( helpVal > 0 )
            {
                _MinSearchButton = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _MinSearchButton );

                _MinSearchButton.ButtonStyle = ImmediateActionStyle.oneState;
                _MinSearchButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.MinSearch );
                _MinSearchButton.HelpContext = helpVal;

				EventHandler clickHandler = args[14] as EventHandler;

                _MinSearchButton.Click = clickHandler;

                Add ( _MinSearchButton );
            }
            else
            {
                AddBlankKey ();
            }
        }

        private void AddPeakCriteriaKeyNoiseFigure ( object[] args )
        {
            // Needs indices 16 and 17: 16 is the help number and 17 must be a Type naming the
            // panel to branch to. With fewer arguments no key is added, not even a blank, so the
            // following keys move up one slot.
            if ( args.Length >= 18 )
            {
                int helpVal = Convert.ToInt32(args[16], CultureInfo.InvariantCulture);
                Type branchType = (Type)args[17];

                _PeakCriteriaButton = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( _PeakCriteriaButton );
                _PeakCriteriaButton.Name = "m_PeakCriteriaKeyNF";
                _PeakCriteriaButton.BranchContext = new SoftPanelActivationInfo ( branchType );
                _PeakCriteriaButton.ButtonStyle = BranchStyle.verticalButton;
                _PeakCriteriaButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.PeakCriteria );
                _PeakCriteriaButton.HelpContext = helpVal;

                Add ( _PeakCriteriaButton );
            }
        }

        protected void AddPeakCriteriaKeyDVB ( object[] args )
        {
            // Only index 16 is needed here, while the peak table key uses index 17 as a help
            // number, so in this mode args[17] is an integer, unlike the noise figure case where
            // it is a Type.
            if ( args.Length >= 17 )
            {
                IBranchSoftKeyInfo branchButton = null;
                int helpVal = Convert.ToInt32 ( args[16], CultureInfo.InvariantCulture );

                branchButton = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( branchButton );
                // The branch targets are fixed panel types rather than taken from args.
                branchButton.BranchContext = new SoftPanelActivationInfo ( typeof ( ModAccuracyMeasurement.PeakCriteriaPanelInfo ) );
                branchButton.ButtonStyle = BranchStyle.oneState;
                branchButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.PeakCriteria );
                branchButton.HelpContext = helpVal;

                Add ( branchButton );
            }
        }

        protected void AddPeakTableKeyDVB ( object[] args )
        {
            // Like the criteria key, this adds nothing when the array is too short, so with
            // exactly 17 arguments the digital video layout fills only one of its two slots.
            if ( args.Length >= 18 )
            {
                IBranchSoftKeyInfo branchButton = null;
                int helpVal = Convert.ToInt32 ( args[17], CultureInfo.InvariantCulture );

                branchButton = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance ( branchButton );
                branchButton.BranchContext = new SoftPanelActivationInfo ( typeof ( ModAccuracyMeasurement.PeakTablePanelInfo ) );
                branchButton.ButtonStyle = BranchStyle.oneState;
                branchButton.SetMultilineLabels ( ResourceCatalog.SoftpanelResources.PeakTable );
                branchButton.HelpContext = helpVal;

                Add ( branchButton );
            }
        }

        protected override void ConnectEvents ()
        {
            // Subscribing and unsubscribing both test for CoupleMarkers in the same way, so each
            // side acts on the same condition.
            if ( _dataDictionary.Contains ( "CoupleMarkers" ) )
            {
                IBooleanParameter coupleMarkersParam = _dataDictionary.SafeGet<IBooleanParameter> ( "CoupleMarkers" );
                coupleMarkersParam.AfterValueChanged += this.SetPkToPkSearchEnabled;
            }
        }

        protected override void DisconnectEvents ()
        {
            if ( _dataDictionary.Contains ( "CoupleMarkers" ) )
            {
                IBooleanParameter coupleMarkersParam = _dataDictionary.SafeGet<IBooleanParameter> ( "CoupleMarkers" );
                coupleMarkersParam.AfterValueChanged -= this.SetPkToPkSearchEnabled;
            }
        }

        /// <summary>
        /// Example: CoupleMarkers true disables the key and false enables it; with no peak-to-peak
        /// key or no CoupleMarkers entry the current state is left as it is. The sender and event
        /// arguments are ignored, which lets CreateKeys call this directly.
        /// </summary>
        private void SetPkToPkSearchEnabled ( object sender, EventArgs e )
        {
            // Disable peak-to-peak search if markers use auto-couple to trace
            if ( _PkToPkSearchButton != null && _dataDictionary.Contains ( "CoupleMarkers" ) )
            {
                IBooleanParameter coupleMarkersParam = _dataDictionary.SafeGet<IBooleanParameter> ( "CoupleMarkers" );
                _PkToPkSearchButton.Enabled = !coupleMarkersParam.Value;
            }
        }
		#endregion
		
	}
}
