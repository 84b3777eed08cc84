/*
 * Builds the user-defined noise source panel, which the uncertainty calculator's user-defined key
 * opens. It holds two active-function keys, bound to the ENR uncertainty and noise source match
 * double parameters. The constructor runs InitPage1, which creates both keys and then adds them,
 * and read-only properties expose each key.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
	/// <summary>Supports defining the ENR Uncertainty and NS match used when computing the uncertainty.</summary>
	internal class UncertaintyCalculatorUserDefinedPanelInfo : SoftPanelInfo
	{
		#region PanelInfos

		#region Slot1

		#region Row2

		private IActiveFunctionSoftKeyInfo m_ENRUncertainty;

		/// <summary>
		/// Assigned only during construction, so the key is non-null once the panel exists.
		/// </summary>
		public IActiveFunctionSoftKeyInfo ENRUncertaintyKey
		{
			get { return m_ENRUncertainty; }
		}

		private IActiveFunctionSoftKeyInfo m_NsMatch;

		public IActiveFunctionSoftKeyInfo NSMatchKey
		{
			get { return m_NsMatch; }
		}

		#endregion Row2

		#endregion Slot1

		#endregion	

		#region Constructors

		/// <summary>Constructor</summary>
		public UncertaintyCalculatorUserDefinedPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dd)
			: base(dd)
		{
			// InitPage1 is the only place the key fields are assigned.
			InitPage1();

			this.Name = "_userdefined";
			this.Title = SoftpanelResources.UserDefinedTitle;
			this.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_Task;

		}

		#endregion

		#region Methods

		/// <summary>
		/// Initialization for the first page.
		/// </summary>
		private void InitPage1()
		{
			ENRUncertainty();

			NSMatch();

			// The key builders do not add their keys, so the order here sets the panel order: ENR
			// uncertainty first, then the match key.
			Add(m_ENRUncertainty);
			Add(m_NsMatch);
		}

		/// <summary>
		/// Creates the ENR Uncertainty softkey.
		/// </summary>
		private void ENRUncertainty()
		{
			m_ENRUncertainty = SoftKeyInfoFactory.CreateInstance(m_ENRUncertainty);
			m_ENRUncertainty.ButtonStyle = SoftKeyPrivateContext.ActiveFunction.ActiveFunctionStyle;

			m_ENRUncertainty.SetMultilineLabels(SoftpanelResources.ENRUncertainty);
			m_ENRUncertainty.Name = "_ENRUncertainty";
			m_ENRUncertainty.Position = 0;
			// Connects this key to the ENRUncertainty double parameter in the data dictionary.
			m_ENRUncertainty.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.ENRUncertainty);
			m_ENRUncertainty.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_ENRUncertainty_Task;
		}

		/// <summary>
		/// Creates the NSMatch softkey.
		/// </summary>
		private void NSMatch()
		{
			m_NsMatch = SoftKeyInfoFactory.CreateInstance(m_NsMatch);
			m_NsMatch.ButtonStyle = SoftKeyPrivateContext.ActiveFunction.ActiveFunctionStyle;

			m_NsMatch.SetMultilineLabels(SoftpanelResources.NoiseSourceMatch);
			m_NsMatch.Name = "_NSMatch";
			m_NsMatch.Position = 1;
			// Position 1 places this key after the ENR key at position 0, and it is bound to the
			// NoiseSourceMatch double.
			m_NsMatch.SelectedDataParameter = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.NoiseSourceMatch);
			m_NsMatch.HelpContext = (int)EnumHelpFileID.UncertaintyCalculatorNoiseSource_NSMatch_Task;
		}
		#endregion
	}
}
