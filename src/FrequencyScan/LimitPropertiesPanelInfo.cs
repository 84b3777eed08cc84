/*
 * Builds the properties soft panel for one of six limit lines. It has a popup chooser for the
 * selected limit, a chooser for the trace that limit tests, and branch keys opening the
 * interpolation, fixed/relative, description and comment sub-panels. The Update methods read the
 * selected limit's settings from the data dictionary and show a summary on each branch key as
 * supplemental text. When SelectedLimit changes, OnSelectedLimitNumberChanged rebinds the trace
 * key and editor contexts, refreshes every summary, and moves the per-element change handlers from
 * the old limit's elements to the new one's. SelectedLimit is 1-based, so every array access
 * subtracts one.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.Diagnostics;
using Keysight.Ccl.Api;

namespace Agilent.SA.Measurements.FrequencyScan
{
	public class LimitPropertiesPanelInfo : SoftPanelInfo
	{
		IOneOfNMenuSoftKeyInfo m_selectLimit;
		IOneOfNMenuSoftKeyInfo m_testTrace;
		IBranchSoftKeyInfo m_interpolation;
		IBranchSoftKeyInfo m_fixedRelative;
		IBranchSoftKeyInfo m_description;
		IBranchSoftKeyInfo m_comment;
		IIntParameter m_selectedLimit;
		IIntParameterArray m_limitTrace;
		FreqScanViewContainer m_vc;
		/// <summary>
		/// Maximum character count handed to each AlphaEditorPanel opened from the description and
		/// comment keys.
		/// </summary>
		const int m_alphaEditorMaxChars = 60;

        public LimitPropertiesPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
            // args[0] must be a FreqScanViewContainer; it is forwarded to both alpha editor
            // contexts.
            m_vc = (FreqScanViewContainer)args[0];
			m_selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
			m_limitTrace = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace");

			// InitKeys reads m_selectedLimit and m_limitTrace, so both are fetched before it runs.
			InitKeys();
			Title = SoftpanelResources.PropertiesTitle;
			this.HelpContext = 32289;
			AddEventInfo( _dataDictionary["SelectedLimit"], new EventHandler( OnSelectedLimitNumberChanged ), "AfterValueChanged", true );
			AddEventInfo( _dataDictionary["LimitComment"], new EventHandler( Comment_ValueChanged ), "AfterValueChanged", true );
			AddEventInfo( _dataDictionary["LimitDescription"], new EventHandler( Description_ValueChanged ), "AfterValueChanged", true );
			// These element handlers cover only the limit selected now;
			// OnSelectedLimitNumberChanged moves them to a newly selected limit. For example,
			// SelectedLimit 1 gives index 0.
			int arrayIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			IBooleanParameterArray limitRelToCF = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF");
			IBooleanParameterArray limitRelToRL = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL");
			IEnumParameterArray limitControlInterpolate = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate");
			IEnumParameterArray limitAmplitudeInterpolate = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate");
			AddEventInfo( limitRelToCF[arrayIndex], new EventHandler( FixedRelative_ValueChanged ), "AfterValueChanged", true );
			AddEventInfo( limitRelToRL[arrayIndex], new EventHandler( FixedRelative_ValueChanged ), "AfterValueChanged", true );
			AddEventInfo( limitControlInterpolate[arrayIndex], new EventHandler( Interpolation_ValueChanged ), "AfterValueChanged", true );
			AddEventInfo( limitAmplitudeInterpolate[arrayIndex], new EventHandler( Interpolation_ValueChanged ), "AfterValueChanged", true );
		}

		private void InitKeys()
		{
			m_selectLimit = SoftKeyInfoFactory.CreateInstance( m_selectLimit );
            m_selectLimit.AutoReturn = 1;
			m_selectLimit.MenuTitle = SoftpanelResources.SelectLimitTitle;
			m_selectLimit.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Popup;
			// The popup writes the chosen value 1 to 6 straight into SelectedLimit, which raises
			// the AfterValueChanged handled by OnSelectedLimitNumberChanged.
			m_selectLimit.Param = m_selectedLimit;
			m_selectLimit.Position = 0;
			m_selectLimit.SetMultilineLabels( SoftpanelResources.SelectLimit );
			m_selectLimit.Add( 1, SoftpanelResources.Limit + " 1", null, null, -1, null );
			m_selectLimit.Add( 2, SoftpanelResources.Limit + " 2", null, null, -1, null );
			m_selectLimit.Add( 3, SoftpanelResources.Limit + " 3", null, null, -1, null );
			m_selectLimit.Add( 4, SoftpanelResources.Limit + " 4", null, null, -1, null );
			m_selectLimit.Add( 5, SoftpanelResources.Limit + " 5", null, null, -1, null );
			m_selectLimit.Add( 6, SoftpanelResources.Limit + " 6", null, null, -1, null );
			m_selectLimit.HelpContext = 32290;
			Add( m_selectLimit );

			m_testTrace = SoftKeyInfoFactory.CreateInstance( m_testTrace );
            m_testTrace.AutoReturn = 1;
			m_testTrace.MenuTitle = SoftpanelResources.TestTraceTitle;
			m_testTrace.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Popup;
			// Bound to the trace element of the limit selected at construction, taking values 1 to
			// 3; OnSelectedLimitNumberChanged rebinds it.
			m_testTrace.Param = m_limitTrace[ m_selectedLimit.Value - 1 ];
			m_testTrace.Position = 1;
			m_testTrace.SetMultilineLabels( SoftpanelResources.TestTrace );
			m_testTrace.Add( 1, SoftpanelResources.Trace + " 1", null, null, -1, null );
			m_testTrace.Add( 2, SoftpanelResources.Trace + " 2", null, null, -1, null );
			m_testTrace.Add( 3, SoftpanelResources.Trace + " 3", null, null, -1, null );
			m_testTrace.HelpContext = 32291;
			Add( m_testTrace );
			m_interpolation = AddBranchKey( Agilent.SA.AppCommon.BranchStyle.HasBranch, SoftpanelResources.Interpolation, null, null );
			m_interpolation.BranchContext = new SoftPanelActivationInfo( typeof( LimitInterpolationPanelInfo ) );
			m_interpolation.Position = 3;
			m_interpolation.HelpContext = 32292;
			m_fixedRelative = AddBranchKey( Agilent.SA.AppCommon.BranchStyle.Popup, SoftpanelResources.FixedRelative, null, null );
			m_fixedRelative.BranchContext = new SoftPanelActivationInfo( typeof( LimitFixedRelativePanelInfo ) );
			m_fixedRelative.Position = 4;
			m_fixedRelative.HelpContext = 32295;
			m_description = AddBranchKey( Agilent.SA.AppCommon.BranchStyle.Popup, SoftpanelResources.Description, null, null );
			// The editor receives the whole description list plus the 0-based index of the
			// selected limit, so it edits only that entry. The index is captured now, which is why
			// the context is rebuilt on selection change.
			m_description.BranchContext = new SoftPanelActivationInfo( typeof( AlphaEditorPanel ), new object[] { m_vc, _dataDictionary.SafeGet<IListParameter>( "LimitDescription" ), _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1, m_alphaEditorMaxChars } );
			m_description.Position = 5;
			m_description.HelpContext = 32298;
			m_comment = AddBranchKey( Agilent.SA.AppCommon.BranchStyle.Popup, SoftpanelResources.Comment, null, null );
			m_comment.BranchContext = new SoftPanelActivationInfo( typeof( AlphaEditorPanel ), new object[] { m_vc, _dataDictionary.SafeGet<IListParameter>( "LimitComment" ), _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1, m_alphaEditorMaxChars } );
			m_comment.Position = 6;
			m_comment.HelpContext = 32299;

			// Fills every supplemental text once so the keys show current values before any change
			// event arrives.
			UpdateInterpolation();
			UpdateFixedRelative();
			UpdateDescription();
			UpdateComment();
		}

		private void UpdateInterpolation()
		{
			int arrayIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			// Any value other than Linear shows "Log". With linear frequency and log amplitude,
			// the key reads "[Lin Frequency," over " Log Amplitude]".
			string horizontalInterpolation = ( ( EnumLogLin )_dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[ m_selectedLimit.Value - 1 ].Value == EnumLogLin.Linear ) ? "Lin" : "Log";
			string verticalInterpolation = ( ( EnumLogLin )_dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[ m_selectedLimit.Value - 1 ].Value == EnumLogLin.Linear ) ? "Lin" : "Log";
			m_interpolation.SupplementalText = "[" + horizontalInterpolation + " Frequency,";
			m_interpolation.SupplementalText2 = " " + verticalInterpolation + " Amplitude]";
		}

		private void UpdateFixedRelative()
		{
			int arrayIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			// The two flags give four labels: both true gives "[Rel to CF + RL]", CF only gives
			// "[Rel to CF]", RL only gives "[Rel to RL]", and neither gives "[Fixed]".
			if ( _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[ m_selectedLimit.Value - 1 ].Value == true )
			{
				if ( _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[ m_selectedLimit.Value - 1 ].Value == true )
				{
					m_fixedRelative.SupplementalText = "[Rel to CF + RL]";
				}
				else
				{
					m_fixedRelative.SupplementalText = "[Rel to CF]";
				}
			}
			else
			{
				if ( _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[ m_selectedLimit.Value - 1 ].Value == true )
				{
					m_fixedRelative.SupplementalText = "[Rel to RL]";
				}
				else
				{
					m_fixedRelative.SupplementalText = "[Fixed]";
				}
			}
		}

		private void UpdateDescription()
		{
			int arrayIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			// The list holds one entry per limit; the selected entry is converted to text and
			// shortened to fit the key.
			string supplementalText = ( _dataDictionary.SafeGet<IListParameter>("LimitDescription").Value[ arrayIndex ] ).ToString();
			m_description.SupplementalText = AbbrevString( supplementalText );
		}

		private void UpdateComment()
		{
			int arrayIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			string supplementalText = ( _dataDictionary.SafeGet<IListParameter>("LimitComment").Value[ arrayIndex ] ).ToString();
			m_comment.SupplementalText = AbbrevString( supplementalText );
		}

		/// <summary>
		/// Strings longer than 13 characters become their first 10 characters plus "...", which is
		/// 13 in all. For example, a 20-character description shows 10 characters and the ellipsis,
		/// while a 13-character one stays whole.
		/// </summary>
		private static string AbbrevString( string s )
		{
			if ( s.Length > 13 )
			{
				return s.Substring( 0, 10 ) + "...";
			}
			return s;
		}

		private void OnSelectedLimitNumberChanged( object sender, EventArgs e )
		{
			int newValue = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
			// PreviousValue gives the limit selected before this change, also converted to a
			// 0-based index.
			int oldValue = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit").PreviousValue - 1;
			// A repeated value needs no rebinding.
			if ( newValue == oldValue )
				return;

			IIntParameter traceParam = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace")[ newValue ];
			m_testTrace.Param = traceParam;
			// Both editor contexts are rebuilt because the index baked into the old ones still
			// names the previous limit.
			m_description.BranchContext = new SoftPanelActivationInfo( typeof( AlphaEditorPanel ), new object[] { m_vc, _dataDictionary.SafeGet<IListParameter>( "LimitDescription" ), _dataDictionary.SafeGet<IIntParameter>( "SelectedLimit" ).Value - 1, m_alphaEditorMaxChars } );
			UpdateDescription();
			m_comment.BranchContext = new SoftPanelActivationInfo( typeof( AlphaEditorPanel ), new object[] { m_vc, _dataDictionary.SafeGet<IListParameter>( "LimitComment" ), _dataDictionary.SafeGet<IIntParameter>( "SelectedLimit" ).Value - 1, m_alphaEditorMaxChars } );
			UpdateComment();
			UpdateInterpolation();
			UpdateFixedRelative();

			// A PreviousValue of 0 gives -1, which is no array index, so there are no old handlers
			// to remove in that case.
			if ( oldValue != -1 )
			{
				// Handlers are removed from the old limit's elements and added to the new limit's
				// elements below, so later edits to the new limit trigger these refreshes.
				_dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[ oldValue ].AfterValueChanged -= new EventHandler( FixedRelative_ValueChanged );
				_dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[ oldValue ].AfterValueChanged -= new EventHandler( FixedRelative_ValueChanged );
				_dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[ oldValue ].AfterValueChanged -= new EventHandler( Interpolation_ValueChanged );
				_dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[ oldValue ].AfterValueChanged -= new EventHandler( Interpolation_ValueChanged );
			}
			// These subscriptions make edits to the new limit's relative and interpolation
			// settings refresh the key texts.
			_dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[ newValue ].AfterValueChanged += new EventHandler( FixedRelative_ValueChanged );
			_dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[ newValue ].AfterValueChanged += new EventHandler( FixedRelative_ValueChanged );
			_dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[ newValue ].AfterValueChanged += new EventHandler( Interpolation_ValueChanged );
			_dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[ newValue ].AfterValueChanged += new EventHandler( Interpolation_ValueChanged );
		}

		private void Comment_ValueChanged( object sender, EventArgs e )
		{
			UpdateComment();
		}

		private void Description_ValueChanged( object sender, EventArgs e )
		{
			UpdateDescription();
		}

		/// <summary>
		/// Both interpolation elements share this handler, so a change to either one refreshes both
		/// halves of the text.
		/// </summary>
		private void Interpolation_ValueChanged( object sender, EventArgs e )
		{
			UpdateInterpolation();
		}

		/// <summary>
		/// Shared by the CF and RL elements; either change recomputes the whole label.
		/// </summary>
		private void FixedRelative_ValueChanged( object sender, EventArgs e )
		{
			UpdateFixedRelative();
		}
	}
}
