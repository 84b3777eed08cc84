/*
 * Builds the bandwidth soft panel for the LTE-Advanced EVM measurement, with one three-state key
 * for the aggregated bandwidth and one for the information bandwidth of each of five component
 * carriers. Each key is bound to a boolean mode parameter and a frequency parameter. The
 * aggregated key reads from the measurement's own data dictionary. Each carrier key reads from its
 * own sub-dictionary, fetched by index from LteAdvParamSet. All keys are built and bound in the
 * constructor, and nothing else runs afterwards.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.ApplicationBusiness;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos;
using Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LteAdvEvm
{
    /// <summary>
    /// Panel to control the bandwidth settings of this measurement, defined by
    /// adding and formatting keys.
    /// </summary>
    public class LteAdvEvmBWPanelInfo : SoftPanelInfo
    {
		/// <summary>
		/// Key bound to the measurement-level aggregated bandwidth parameters, not to any single
		/// carrier's dictionary.
		/// </summary>
		private IActiveFunctionSoftKeyInfo _aggregatedBWKey;
		/// <summary>
		/// One key per component carrier, numbered 0 to 4 to match the sub-dictionary it reads
		/// from.
		/// </summary>
		private IActiveFunctionSoftKeyInfo _cc0InfoBWKey;
		private IActiveFunctionSoftKeyInfo _cc1InfoBWKey;
		private IActiveFunctionSoftKeyInfo _cc2InfoBWKey;
		private IActiveFunctionSoftKeyInfo _cc3InfoBWKey;
		private IActiveFunctionSoftKeyInfo _cc4InfoBWKey;
		/// <summary>
		/// Per-carrier sub-dictionaries. They must be assigned before the carrier keys are bound,
		/// because every carrier key pulls its parameters from one of these.
		/// </summary>
		private Keysight.SA.Data.DataDictionary _dataDictionaryCC0;
		private Keysight.SA.Data.DataDictionary _dataDictionaryCC1;
		private Keysight.SA.Data.DataDictionary _dataDictionaryCC2;
		private Keysight.SA.Data.DataDictionary _dataDictionaryCC3;
		private Keysight.SA.Data.DataDictionary _dataDictionaryCC4;


        /// <summary>
        /// Passes null for args, so the base class gets no extra construction arguments.
        /// </summary>
        public LteAdvEvmBWPanelInfo(IDataDictionary data)
            : this(data, null)
        {
        }

		// Constructor - add the bandwidth keys to the panel
		public LteAdvEvmBWPanelInfo(IDataDictionary data, object[]args)
            : base(data, args)
		{
			// assign some panel constants 
			this.Name = "LteAdvEvmBWPanelInfo";
            this.Title = SoftpanelResources.BWTitle;
			this.HelpContext = 0;
            
            // Aggregated BW
			_aggregatedBWKey = this.AddActiveFunctionKey(
                ActiveFunctionStyle.ThreeState,
                LteAdvResources.AggregatedBW);
			// A three-state key uses two parameters: the boolean picks between the Auto and Man
			// labels set below, and the frequency parameter holds the bandwidth value shown and
			// edited.
			_aggregatedBWKey.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LteAdvEvmAggregatedBWMode");
			_aggregatedBWKey.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("LteAdvEvmAggregatedBW");
			_aggregatedBWKey.BinaryLeftText = SoftpanelResources.Auto;
			_aggregatedBWKey.BinaryRightText = SoftpanelResources.Man;
			_aggregatedBWKey.HelpContext = 0;

			// Indices 0 to 4 of LteAdvParamSet give the five carrier dictionaries; each carrier
			// key only works if the matching entry exists in _dataDictionary.
			_dataDictionaryCC0 = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[0]);
			_dataDictionaryCC1 = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[1]);
			_dataDictionaryCC2 = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[2]);
			_dataDictionaryCC3 = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[3]);
			_dataDictionaryCC4 = _dataDictionary.SafeGet<DataDictionary>(LteAdvEvmNameStrings.LteAdvParamSet[4]);

			// CC0 InfoBW
			_cc0InfoBWKey = this.AddActiveFunctionKey(
				ActiveFunctionStyle.ThreeState,
				LteAdvResources.CC0 + " " + SoftpanelResources.InfoBw );
			// Every carrier uses the same names, "InfoBwMode" and "InfoBw". The only difference
			// between the five keys is which sub-dictionary supplies them, so a key's label and
			// its dictionary index must stay in step.
			_cc0InfoBWKey.SelectedBooleanParameter = _dataDictionaryCC0.SafeGet<IBooleanParameter>("InfoBwMode");
			_cc0InfoBWKey.SelectedDataParameter = _dataDictionaryCC0.SafeGet<IFrequencyParameter>("InfoBw");
			_cc0InfoBWKey.BinaryLeftText = SoftpanelResources.Auto;
			_cc0InfoBWKey.BinaryRightText = SoftpanelResources.Man;
			_cc0InfoBWKey.HelpContext = 0;

			// CC1 InfoBW
			_cc1InfoBWKey = this.AddActiveFunctionKey(
				ActiveFunctionStyle.ThreeState,
				LteAdvResources.CC1 + " " + SoftpanelResources.InfoBw);
			_cc1InfoBWKey.SelectedBooleanParameter = _dataDictionaryCC1.SafeGet<IBooleanParameter>("InfoBwMode");
			_cc1InfoBWKey.SelectedDataParameter = _dataDictionaryCC1.SafeGet<IFrequencyParameter>("InfoBw");
			_cc1InfoBWKey.BinaryLeftText = SoftpanelResources.Auto;
			_cc1InfoBWKey.BinaryRightText = SoftpanelResources.Man;
			_cc1InfoBWKey.HelpContext = 0;

			// CC2 InfoBW
			_cc2InfoBWKey = this.AddActiveFunctionKey(
				ActiveFunctionStyle.ThreeState,
				LteAdvResources.CC2 + " " + SoftpanelResources.InfoBw);
			_cc2InfoBWKey.SelectedBooleanParameter = _dataDictionaryCC2.SafeGet<IBooleanParameter>("InfoBwMode");
			_cc2InfoBWKey.SelectedDataParameter = _dataDictionaryCC2.SafeGet<IFrequencyParameter>("InfoBw");
			_cc2InfoBWKey.BinaryLeftText = SoftpanelResources.Auto;
			_cc2InfoBWKey.BinaryRightText = SoftpanelResources.Man;
			_cc2InfoBWKey.HelpContext = 0;

			// CC3 InfoBW
			_cc3InfoBWKey = this.AddActiveFunctionKey(
				ActiveFunctionStyle.ThreeState,
				LteAdvResources.CC3 + " " + SoftpanelResources.InfoBw);
			_cc3InfoBWKey.SelectedBooleanParameter = _dataDictionaryCC3.SafeGet<IBooleanParameter>("InfoBwMode");
			_cc3InfoBWKey.SelectedDataParameter = _dataDictionaryCC3.SafeGet<IFrequencyParameter>("InfoBw");
			_cc3InfoBWKey.BinaryLeftText = SoftpanelResources.Auto;
			_cc3InfoBWKey.BinaryRightText = SoftpanelResources.Man;
			_cc3InfoBWKey.HelpContext = 0;

			// CC4 InfoBW
			_cc4InfoBWKey = this.AddActiveFunctionKey(
				ActiveFunctionStyle.ThreeState,
				LteAdvResources.CC4 + " " + SoftpanelResources.InfoBw);
			_cc4InfoBWKey.SelectedBooleanParameter = _dataDictionaryCC4.SafeGet<IBooleanParameter>("InfoBwMode");
			_cc4InfoBWKey.SelectedDataParameter = _dataDictionaryCC4.SafeGet<IFrequencyParameter>("InfoBw");
			_cc4InfoBWKey.BinaryLeftText = SoftpanelResources.Auto;
			_cc4InfoBWKey.BinaryRightText = SoftpanelResources.Man;
			_cc4InfoBWKey.HelpContext = 0;
		}
    }
}
