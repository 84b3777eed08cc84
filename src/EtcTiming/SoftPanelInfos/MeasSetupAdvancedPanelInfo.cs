/*
 * Builds the Advanced measurement setup panel with two numeric keys. Symbol Rate is bound to
 * TIM_SymbolRate as a frequency parameter, and Pts/Symbol is bound to TIM_PointsPerSymbol as an
 * integer parameter. The constructor creates the keys before making Symbol Rate the active
 * function and applying the panel properties.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

// This namespace contains everything needed to build soft panels.
namespace Agilent.SA.Measurements.EtcTiming.SoftPanelInfos
{
	public class MeasSetupAdvancedPanelInfo : SoftPanelInfo
	{
        #region Private Data

        private IActiveFunctionSoftKeyInfo m_SymbolRate;
        private IActiveFunctionSoftKeyInfo m_PointsPerSymbol;
        #endregion

        #region Methods

		public MeasSetupAdvancedPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic):base (dic)
		{
            Title = "Advanced";
            Name = "MeasSetupAdvancedPanelInfo";
            HelpContext = 43507;
            NumberOfPages = 1;
            SetupKeys();
            // This must follow SetupKeys, since m_SymbolRate is null until AddSymbolRateKey
            // creates it.
            ActiveFunction = this.m_SymbolRate;
			ApplyProperties ();
		}

        private void SetupKeys()
        {
            // The order of adding does not set placement: Symbol Rate goes to position 1 and
            // Pts/Symbol to position 0.
            AddSymbolRateKey();
            AddPointsPerSymbolKey();
        }
        private void AddPointsPerSymbolKey()
        {
            m_PointsPerSymbol = SoftKeyInfoFactory.CreateInstance(m_PointsPerSymbol);
            m_PointsPerSymbol.ButtonStyle = ActiveFunctionStyle.SolidDivBox;
            m_PointsPerSymbol.LabelText1 = "Pts/Symbol";
            // If the entry is missing or not an IIntParameter, the as cast leaves the key with a
            // null parameter.
            m_PointsPerSymbol.SelectedDataParameter = _dataDictionary["TIM_PointsPerSymbol"] as IIntParameter;
            m_PointsPerSymbol.Position = 0;
            m_PointsPerSymbol.HelpContext = 43509;
            Add(m_PointsPerSymbol);
        }

        private void AddSymbolRateKey()
        {
            m_SymbolRate = SoftKeyInfoFactory.CreateInstance(m_SymbolRate);
            m_SymbolRate.ButtonStyle = ActiveFunctionStyle.SolidDivBox;
            m_SymbolRate.LabelText1 = "Symbol Rate"; 
            m_SymbolRate.SelectedDataParameter = _dataDictionary["TIM_SymbolRate"] as IFrequencyParameter;
            m_SymbolRate.Position = 1;
            m_SymbolRate.HelpContext = 43508;
            Add(m_SymbolRate);
        }
        #endregion
    }
}
