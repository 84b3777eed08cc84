/*
 * Serves as a base panel for NFE-improvement settings. The constructor hands key creation to the
 * virtual AddNfeKey, so a subclass can bind a different parameter. Whatever key that call leaves
 * in m_NfeImprvKey becomes the active function.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class InstNfeImprvPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// This field is protected so that overrides of AddNfeKey can assign it; the constructor
        /// reads it right after that call.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_NfeImprvKey;
        public InstNfeImprvPanelInfo(IDataDictionary dic)
            : base(dic)
        {
            Title = "Inst NFE ";
            HelpContext = 57057;//Help Topic for Instrument Noise Figure Enhancement

            AddNfeKey();			
            this.ActiveFunction = m_NfeImprvKey;
        }
		
		/// <summary>
		/// An override should create, configure and Add its key and store it in m_NfeImprvKey. It
		/// runs while the base object is still being constructed.
		/// </summary>
		protected virtual void AddNfeKey()
		{
            m_NfeImprvKey = (IActiveFunctionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_NfeImprvKey);
            m_NfeImprvKey.Name = "m_InstNfeImprvKey";
            m_NfeImprvKey.Position = 0;
            m_NfeImprvKey.SetMultilineLabels("Inst NFE\nImprv");
            m_NfeImprvKey.SelectedDataParameter = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>(NameStrings.UncertaintyCalcInstrNfeImprovement);
            m_NfeImprvKey.HelpContext = 57018;//Instrument Noise Figure Enhancement Proliferated Key Help
            Add(m_NfeImprvKey);			
		}
    }
}
