/*
 * Builds the "Interval" soft-key panel, which has three data-entry keys labelled Prefix, Burst and
 * Suffix. Each key is bound to one element of a time-parameter array in the data dictionary. The
 * constructor runs Initialize once. Initialize creates each key, styles it, and binds it to the
 * array element picked by the current BurstIndex. It then adds the three keys and sets the panel's
 * own name, title and help context. BurstIndex is read while the panel is built, so the bindings
 * stay on that element afterwards.
 */
namespace Agilent.SA.Measurements.CombinedFixWimax
{
    using Agilent.SA.Application;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.AppCommon;
    using Keysight.SA.Data;

    #region BurstIntervalPanelInfo
    /// <summary>
    /// Implementation class for SoftPanelInfo
    /// </summary>
    public class BurstIntervalPanelInfo : SoftPanelInfo
	{

        //The following variable are linked to GUI Elements
        IActiveFunctionSoftKeyInfo m_burstPrefixBtn;
        IActiveFunctionSoftKeyInfo m_burstLengthBtn;
        IActiveFunctionSoftKeyInfo m_burstSuffixBtn;


        #region constructor
        ///<summary>
        /// This constructor is called for all non-GUI PanelInfo
        ///</summary>
        public BurstIntervalPanelInfo(IDataDictionary data) : base(data)
        {
            Initialize();
        }
        #endregion

        #region GetBurstIndex

        /// <summary>
        /// Looks up "BurstIndex" on every call rather than caching it, so each key is bound using
        /// the value at that moment. Callers treat the result as 1-based.
        /// </summary>
        private int getBurstIndex()
        {
            IIntParameter oBurstIndex = _dataDictionary.SafeGet<IIntParameter>("BurstIndex");
            return oBurstIndex.Value;
        }
        #endregion

        #region Initialize
        private void Initialize()
		{
			// Each field is still null before this point. The factory returns the instance that
			// the rest of Initialize configures and later adds to the panel.
			m_burstPrefixBtn = SoftKeyInfoFactory.CreateInstance((IActiveFunctionSoftKeyInfo)(m_burstPrefixBtn));
			m_burstLengthBtn = SoftKeyInfoFactory.CreateInstance((IActiveFunctionSoftKeyInfo)(m_burstLengthBtn));
			m_burstSuffixBtn = SoftKeyInfoFactory.CreateInstance((IActiveFunctionSoftKeyInfo)(m_burstSuffixBtn));

			IActiveFunctionSoftKeyInfo button = m_burstPrefixBtn;
			button.ButtonStyle = ActiveFunctionStyle.Data; 
			button.KeyState = SoftKeyStates.Normal;
			button.LabelText1 = "Prefix";
			button.Name = "m_burstPrefixBtn";
			button.HelpContext = -1; 
			// BurstIndex is 1-based, so subtracting one gives the array slot. For example, a
			// BurstIndex of 3 binds element 2 of BurstPrefixArray. BurstIndex must therefore be
			// between 1 and the array length.
			button.SelectedDataParameter = ((ITimeParameterArray)_dataDictionary.SafeGet("BurstPrefixArray"))[getBurstIndex() - 1];

			button = m_burstLengthBtn;
			button.ButtonStyle = ActiveFunctionStyle.Data; 
			button.KeyState = SoftKeyStates.Normal;
			button.LabelText1 = "Burst";
			button.Name = "m_burstLengthBtn";
			button.HelpContext = -1; 
			button.SelectedDataParameter = ((ITimeParameterArray)_dataDictionary.SafeGet("BurstLengthArray"))[getBurstIndex() - 1]; 

			button = m_burstSuffixBtn;
			button.ButtonStyle = ActiveFunctionStyle.Data; 
			button.KeyState = SoftKeyStates.Normal;
			button.LabelText1 = "Suffix";
			button.Name = "m_burstSuffixBtn";
			button.HelpContext = -1; 
			button.SelectedDataParameter = ((ITimeParameterArray)_dataDictionary.SafeGet("BurstSuffixArray"))[getBurstIndex() - 1]; 

			// The keys are added only after all of their properties and bindings are set.
			this.Add(m_burstPrefixBtn);
			this.Add(m_burstLengthBtn);
			this.Add(m_burstSuffixBtn);

			this.Name = "BurstIntervalPanelInfo"; 
			this.Title = "Interval";
            this.HelpContext = -1;

        }
		#endregion

	} 
    #endregion
} 
