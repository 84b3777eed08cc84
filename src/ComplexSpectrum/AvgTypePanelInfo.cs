/*
 * Builds the average type selection panel. It holds an Auto key bound to "Average Type Auto" and
 * five mutually exclusive keys for power, log power, voltage, maximum and minimum averaging,
 * grouped in a one-of-N list bound to the "Average Type" parameter. The constructor sets the name,
 * title and help context, then calls CreateKeys and then AddKeys, because AddKeys registers the
 * list and keys that CreateKeys builds. Every key has ReturnToPrevious as its branch context.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Measurements;


namespace Agilent.SA.Measurements.ComplexSpectrum
{
	/// <summary>
	/// Summary description for AvgTypePanel.
	/// </summary>
	/// 
	internal class AvgTypePanelInfo : SoftPanelInfo
	{
		#region Class Members
		/// <summary>
		/// One-of-N group holding the five averaging type keys; the Auto key is kept outside it.
		/// </summary>
		protected OneOfNInfoList m_selections;
		protected IAutoSoftKeyInfo _AutoBtn   ;
		protected IOneOfNSelectionSoftKeyInfo _PwrAvgBtn;
		protected IOneOfNSelectionSoftKeyInfo _LogPwrAvgBtn;
		protected IOneOfNSelectionSoftKeyInfo _VoltageAvgBtn;
		protected IOneOfNSelectionSoftKeyInfo _MaximumBtn;
		protected IOneOfNSelectionSoftKeyInfo _MinimumBtn;
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public AvgTypePanelInfo( IDataDictionary data ) : this( data, new Object[]{} )
		{}

		public AvgTypePanelInfo( IDataDictionary data, object[] args)
			: base( data, args )
		{
			Name  = "AvgType";
			Title = SoftpanelResources.AvgTypeTitle;
            // Help Mappings
			HelpContext = 10016;
			// Both calls are virtual and run from the constructor, so an override in a subclass
			// runs before that subclass's own constructor body.
			CreateKeys( args );
			AddKeys( args );
		}
		#endregion 

		#region Protected Methods

		/// <summary>
		/// Create all the key infos.
		/// </summary>
		/// <param name="args"></param>
		protected virtual void CreateKeys( Object[] args )
		{
			// Create the list we'll be using
			m_selections = new OneOfNInfoList(
				new IOneOfNSelectionInfo[]{	_PwrAvgBtn, _LogPwrAvgBtn, _VoltageAvgBtn, _MaximumBtn, _MinimumBtn } );
			// The list is bound to the "Average Type" parameter, and each key below carries an
			// AverageStateFactory.AverageType value in ButtonData that identifies it in this list.
			m_selections.BindParameter = 
				_dataDictionary.SafeGet<IParameter>("Average Type");

			_AutoBtn = SoftKeyInfoFactory.CreateInstance(_AutoBtn) ;
			_AutoBtn.Name = "m_auto";
			_AutoBtn.ButtonStyle = ImmediateActionStyle.Standard;
			_AutoBtn.SetMultilineLabels(SoftpanelResources.Auto);
			_AutoBtn.Position = 0;
			// Auto is bound to its own boolean parameter rather than to the one-of-N list.
			_AutoBtn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("Average Type Auto");
			_AutoBtn.BranchContext		 = SoftPanelInfo.ReturnToPrevious;
            _AutoBtn.HelpContext = 10016;

			_PwrAvgBtn = SoftKeyInfoFactory.CreateInstance(_PwrAvgBtn);
			// Only the power and log power keys use the on/off style and carry supplemental
			// labels; the voltage, maximum and minimum keys use the standard style.
			_PwrAvgBtn.ButtonStyle = ImmediateActionStyle.Onoff;
			_PwrAvgBtn.SetMultilineLabels(SoftpanelResources.PwrAvg);
			_PwrAvgBtn.SetMultilineSupplemental(SoftpanelResources.Rms);
			_PwrAvgBtn.Position = 1;
            _PwrAvgBtn.HelpContext = 10016;
			// Positions 1 through 5 follow Auto at 0 and match the order in which the keys are
			// added to the list and to the panel.
			_PwrAvgBtn.ButtonData      = AverageStateFactory.AverageType.PwrAvg;
			_PwrAvgBtn.BranchContext   = SoftPanelInfo.ReturnToPrevious;
			m_selections.Add( _PwrAvgBtn );

			_LogPwrAvgBtn = SoftKeyInfoFactory.CreateInstance(_LogPwrAvgBtn);
			_LogPwrAvgBtn.ButtonStyle = ImmediateActionStyle.Onoff;
			_LogPwrAvgBtn.SetMultilineLabels(SoftpanelResources.LogPwrAvg);
			_LogPwrAvgBtn.SetMultilineSupplemental(SoftpanelResources.Video);
			_LogPwrAvgBtn.Position = 2;
            _LogPwrAvgBtn.HelpContext = 10016;
			_LogPwrAvgBtn.ButtonData    = AverageStateFactory.AverageType.Log;
			_LogPwrAvgBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_selections.Add( _LogPwrAvgBtn );

			_VoltageAvgBtn = SoftKeyInfoFactory.CreateInstance(_VoltageAvgBtn);
			_VoltageAvgBtn.ButtonStyle = ImmediateActionStyle.Standard;
			_VoltageAvgBtn.SetMultilineLabels(SoftpanelResources.VoltAvg);
			_VoltageAvgBtn.Position = 3;
            _VoltageAvgBtn.HelpContext = 10016;
			_VoltageAvgBtn.ButtonData = AverageStateFactory.AverageType.Voltage;
			_VoltageAvgBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_selections.Add( _VoltageAvgBtn );

			_MaximumBtn = SoftKeyInfoFactory.CreateInstance(_MaximumBtn);
			_MaximumBtn.ButtonStyle = ImmediateActionStyle.Standard;
			_MaximumBtn.SetMultilineLabels(SoftpanelResources.MaxAvg);
			_MaximumBtn.Position = 4;
            _MaximumBtn.HelpContext = 10016;
			_MaximumBtn.ButtonData = AverageStateFactory.AverageType.MaxHold;
			_MaximumBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_selections.Add( _MaximumBtn );

			_MinimumBtn = SoftKeyInfoFactory.CreateInstance(_MinimumBtn);
			_MinimumBtn.ButtonStyle = ImmediateActionStyle.Standard;
			_MinimumBtn.SetMultilineLabels(SoftpanelResources.MinAvg);
			_MinimumBtn.Position = 5;
            _MinimumBtn.HelpContext = 10016;
			_MinimumBtn.ButtonData = AverageStateFactory.AverageType.MinHold;
			_MinimumBtn.BranchContext = SoftPanelInfo.ReturnToPrevious;
			m_selections.Add( _MinimumBtn );

		}

		/// <summary>
		/// add keys to the panel.
		/// </summary>
		/// <param name="args"></param>
		protected virtual void AddKeys( Object[] args )
		{
			// The list is registered with the panel before any of its keys are added.
			OneOfNInfoListCollection.Add( m_selections );

			// The null checks let a subclass whose CreateKeys leaves a key unset still build the
			// panel without that key.
			if ( _AutoBtn != null )
			{
				Add( _AutoBtn );
			}
			if ( _PwrAvgBtn != null )
			{
				Add( _PwrAvgBtn );
			}

			if ( _LogPwrAvgBtn != null )
			{
				Add( _LogPwrAvgBtn );
			}
			if ( _VoltageAvgBtn != null )
			{
				Add( _VoltageAvgBtn );
			}

			if ( _MaximumBtn != null )
			{
				Add( _MaximumBtn );
			}

			if ( _MinimumBtn != null )
			{
				Add( _MinimumBtn );
			}
		}
		#endregion
	}
}
