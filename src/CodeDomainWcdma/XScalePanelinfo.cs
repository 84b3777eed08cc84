/*
 * Builds the x-axis scale softkey panels for code-domain result windows. CdpXScalePanelInfo, built
 * on XScalePanelInfo, assigns help context ids and replaces the reference-position key with a
 * three-choice rotary of Left, Center and Right. Each trace-specific subclass runs that
 * constructor first. It then fetches four parameters from the data dictionary, one each for scale
 * division, reference, reference position and auto-scale, under keys formed by appending one trace
 * suffix to each base name, and binds them to the matching keys. CdpCodeSpanPanelInfo keeps the
 * base code-span panel but moves its expand key to the center position.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// Represents the x-axis scale header panel, which appears at position 1 of the "Panel" dynamic softpanel.
    /// </summary>
	internal class CdpXScalePanelInfo : XScalePanelInfo
	{

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="data">data dictionary</param>
		public CdpXScalePanelInfo(IDataDictionary data)
            : base(data)
		{
            //set help context Ids
            HelpContext = 16501;

            // RefValue, ScalePerDiv, RefPosition and AutoScaling are read straight after
            // base(data) returns, so they have to be non-null by then or this constructor throws
            // before any subclass binding runs.
            RefValue.HelpContext = 16505;
            ScalePerDiv.HelpContext = 16512;
            RefPosition.HelpContext = 16519;
            AutoScaling.HelpContext = 16526;
		}

        #endregion

        #region Public Methods

		#endregion

        #region Non Public Methods

		/// <summary>
		/// Create the ref position softkey and add possible registered values.
		/// </summary>
        protected override void CreateAndInitRefPos()
        {

            // The factory receives the current field and its result replaces the field, so every
            // setting below applies to the returned instance rather than the one passed in.
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            // The key is styled as a three-position rotary, and exactly three elements are added
            // at the end of this method.
            _refPosition.ButtonStyle = RotaryStyle.ThreeChoice;
		    _refPosition.SetMultilineLabels(SoftpanelResources.ReferencePosition);
		    _refPosition.Enabled = true;
		    _refPosition.KeyState = SoftKeyStates.Enabled;
		    _refPosition.Name = "_refPosition";
		    _refPosition.UserEnabled = false;
		    _refPosition.Visible = true;
            // Each element pairs a display label with a WcdmaEnums.XRefPosition value, so picking
            // a choice on the key maps to that enum value; the choices are added in the order
            // Left, Center, Right.
            _refPosition.AddElement (SoftpanelResources.Left, WcdmaEnums.XRefPosition.Left);
            _refPosition.AddElement (SoftpanelResources.Center, WcdmaEnums.XRefPosition.Center);
            _refPosition.AddElement(SoftpanelResources.Right, WcdmaEnums.XRefPosition.Right);
        }

		#endregion

	}

	/// <summary>
    ///  Represents the magnitude error x-axis scale header panel, which appears at position 1 of the "Panel" dynamic soft panel.
    /// </summary>
	internal class CdpMagXScalePanelInfo : CdpXScalePanelInfo
	{
		#region Constructors

        /// <summary>
        /// constructor.
        /// </summary>
        /// <param name="data">data dictionary</param>
		public CdpMagXScalePanelInfo (IDataDictionary data) 
			:base (data)
		{
			
			// Each lookup key is a base name plus the trace suffix; for example, this panel's
			// scale-per-division parameter is fetched under XScaleDiv followed by
			// MagErrorInSymbol, so every trace gets its own four parameters while sharing the base
			// names.
			IDoubleParameter scaleDivData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.MagErrorInSymbol);
			IDoubleParameter scaleRefData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.MagErrorInSymbol);
			IEnumParameter scaleRefPosData = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.MagErrorInSymbol);
			IBooleanParameter scaleAutoData = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.MagErrorInSymbol);
			
			// Binding runs after both base constructors finish, so the keys already carry their
			// help ids and the reference-position choices. The reference value goes to RefValue
			// and the division value to ScalePerDiv, although they were fetched in the opposite
			// order.
			RefValue.SelectedDataParameter = scaleRefData;
			ScalePerDiv.SelectedDataParameter = scaleDivData;
			RefPosition.SelectedEnumParameter = scaleRefPosData;
			AutoScaling.SelectedBooleanParameter = scaleAutoData;
		}

		#endregion
	}

	/// <summary>
    ///  Represents the phase error x-axis scale header panel, which appears at position 1 of the "Panel" dynamic soft panel.
    /// </summary>
	internal class CdpPhaseXScalePanelInfo : CdpXScalePanelInfo
	{
		#region Constructors

		/// <summary>
		/// Same pattern as the magnitude panel, but every key uses the phase-error suffix, so this
		/// panel edits a separate set of phase-error scale parameters.
		/// </summary>
		public CdpPhaseXScalePanelInfo (IDataDictionary data) 
			:base (data)
		{
			IDoubleParameter scaleDivData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.PhaseErrorInSymbol);
			IDoubleParameter scaleRefData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.PhaseErrorInSymbol);
			IEnumParameter scaleRefPosData = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.PhaseErrorInSymbol);
			IBooleanParameter scaleAutoData = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.PhaseErrorInSymbol);
			
			RefValue.SelectedDataParameter = scaleRefData;
			ScalePerDiv.SelectedDataParameter = scaleDivData;
			RefPosition.SelectedEnumParameter = scaleRefPosData;
			AutoScaling.SelectedBooleanParameter = scaleAutoData;
		}

		#endregion
	}
	
	/// <summary>
    ///  Represents the EVM error x-axis scale header panel, which appears at position 1 of the "Panel" dynamic soft panel.
    /// </summary>
	internal class CdpEvmXScalePanelInfo : CdpXScalePanelInfo
	{
		#region Constructors

		// constructor
		public CdpEvmXScalePanelInfo (IDataDictionary data) 
			:base (data)
		{
			// Keys use the EVM suffix; each lookup must stay paired with its key by name, since
			// swapping for example the reference and division lookups would bind the wrong
			// parameter to a key.
			IDoubleParameter scaleDivData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.EvmInSymbol);
			IDoubleParameter scaleRefData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.EvmInSymbol);
			IEnumParameter scaleRefPosData = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.EvmInSymbol);
			IBooleanParameter scaleAutoData = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.EvmInSymbol);
			
			RefValue.SelectedDataParameter = scaleRefData;
			ScalePerDiv.SelectedDataParameter = scaleDivData;
			RefPosition.SelectedEnumParameter = scaleRefPosData;
			AutoScaling.SelectedBooleanParameter = scaleAutoData;
		}

		#endregion
	}

	/// <summary>
	/// Scale panel whose four parameters are keyed with the SymbolPower1 suffix; the SymbolPower2
	/// and SymbolPower3 classes below differ only in that suffix, so each of the three symbol-power
	/// panels edits its own scale settings.
	/// </summary>
	internal class CdpSymbolPower1XScalePanelInfo : CdpXScalePanelInfo
	{
		public CdpSymbolPower1XScalePanelInfo (IDataDictionary data) 
			:base (data)
		{
			IDoubleParameter scaleDivData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower1);
			IDoubleParameter scaleRefData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower1);
			IEnumParameter scaleRefPosData = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower1);
			IBooleanParameter scaleAutoData = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower1);
			
			RefValue.SelectedDataParameter = scaleRefData;
			ScalePerDiv.SelectedDataParameter = scaleDivData;
			RefPosition.SelectedEnumParameter = scaleRefPosData;
			AutoScaling.SelectedBooleanParameter = scaleAutoData;
		}
	}

	/// <summary>
	/// Uses the SymbolPower2 suffix; otherwise it matches the SymbolPower1 panel step for step.
	/// </summary>
	internal class CdpSymbolPower2XScalePanelInfo : CdpXScalePanelInfo
	{
		public CdpSymbolPower2XScalePanelInfo (IDataDictionary data) 
			:base (data)
		{
			IDoubleParameter scaleDivData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower2);
			IDoubleParameter scaleRefData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower2);
			IEnumParameter scaleRefPosData = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower2);
			IBooleanParameter scaleAutoData = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower2);
			
			RefValue.SelectedDataParameter = scaleRefData;
			ScalePerDiv.SelectedDataParameter = scaleDivData;
			RefPosition.SelectedEnumParameter = scaleRefPosData;
			AutoScaling.SelectedBooleanParameter = scaleAutoData;
		}
	}

	/// <summary>
	/// Uses the SymbolPower3 suffix; otherwise it matches the SymbolPower1 panel step for step.
	/// </summary>
	internal class CdpSymbolPower3XScalePanelInfo : CdpXScalePanelInfo
	{
		public CdpSymbolPower3XScalePanelInfo (IDataDictionary data) 
			:base (data)
		{
			IDoubleParameter scaleDivData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleDiv + DisplayNameStrings.SymbolPower3);
			IDoubleParameter scaleRefData = _dataDictionary.SafeGet<IDoubleParameter>(DisplayNameStrings.XScaleRef + DisplayNameStrings.SymbolPower3);
			IEnumParameter scaleRefPosData = _dataDictionary.SafeGet<IEnumParameter>(DisplayNameStrings.XScaleRefPos + DisplayNameStrings.SymbolPower3);
			IBooleanParameter scaleAutoData = _dataDictionary.SafeGet<IBooleanParameter>(DisplayNameStrings.XScaleAuto + DisplayNameStrings.SymbolPower3);
			
			RefValue.SelectedDataParameter = scaleRefData;
			ScalePerDiv.SelectedDataParameter = scaleDivData;
			RefPosition.SelectedEnumParameter = scaleRefPosData;
			AutoScaling.SelectedBooleanParameter = scaleAutoData;
		}
	}

	/// <summary>
    ///  Represents the Wcdma code span x-axis scale header panel, which appears at position 1 of the "Panel" dynamic soft panel.
    /// </summary>
	internal class CdpCodeSpanPanelInfo : CodeSpanPanelInfo
	{
		/// <summary>
		/// All arguments pass unchanged to CodeSpanPanelInfo; this class changes behavior only
		/// through AddExpandKey.
		/// </summary>
		public CdpCodeSpanPanelInfo (IDataDictionary data, int[] helpids, string startcodename, string stopcodename, string expandname)
			:base (data, helpids, startcodename, stopcodename, expandname)
		{
		}

		/// <summary>
        /// Sets up the expand Code Span soft key.  
        /// </summary>
        protected override void AddExpandKey()
        {
            // m_keyExpand is touched only after the base method has run, so the center position
            // set next replaces any position the base assigned.
            base.AddExpandKey();
			m_keyExpand.Position = (int)SoftpanelKeyPostions.Center;
        }
	}

}
