/*
 * Builds a soft panel with one active-function key for editing a fixed frequency. The
 * constructor's first argument picks the mode: either an explicit frequency parameter for the
 * system LO/IF path, or a frequency context (RF, LO or IF). InitActiveFunctionKeyInfo creates the
 * key and sets the panel name and title from that choice. BindKeyToContext then attaches the
 * frequency parameter to edit and the matching help context. Both steps read the system LO mode,
 * and the context path also reads the DUT type, so those lookups must happen before either step.
 */
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class FixedFrequencyPanelInfo : SoftPanelInfo
    {

        Agilent.SA.Types.FrequencyContext m_KeyContext;
        IFrequencyParameter m_FixedParameter;

        IEnumParameter m_SysLOMode;
        IEnumParameter m_DUT;

        IActiveFunctionSoftKeyInfo m_FixedFrequencyKeyInfo;

        public FixedFrequencyPanelInfo(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // args[0] must be either a frequency parameter or a FrequencyContext. Any other
            // IParameter fails the cast, and any other non-parameter object fails the unbox.
            // Exactly one of m_FixedParameter or m_KeyContext ends up meaningful.
            if (args[0] is IParameter)
                m_FixedParameter = (IFrequencyParameter)args[0];
            else
                m_KeyContext = (FrequencyContext)args[0];

            // These lookups must come before InitActiveFunctionKeyInfo and BindKeyToContext,
            // because both methods read m_SysLOMode and the context path also reads m_DUT.
            m_SysLOMode = dd.SafeGet<IEnumParameter>(Names.NFSysLOFreqMode);
            m_DUT = dd.SafeGet<IEnumParameter>("DUT");

            InitActiveFunctionKeyInfo();

            BindKeyToContext();
        }

        private void BindKeyToContext()
        {
            if (m_FixedParameter != null)
            {
                m_FixedFrequencyKeyInfo.SelectedDataParameter = m_FixedParameter as IParameter;
                // The help topic follows the system LO mode. ExtLOMode.LO selects the LO
                // fixed-frequency help, and every other mode selects the IF one.
                m_FixedFrequencyKeyInfo.HelpContext = (ExtLOMode)m_SysLOMode.Value == ExtLOMode.LO ? HelpContexts.NFSysLOFixedFreq : HelpContexts.NFSysIFFixedFreq;
                return;
            }
            else
            {
                // multi-stage convertors have a slightly different help context
                bool isMultiStage = IsMultiStage();

                // In the context case, LO and IF ask NoiseFigureFunctions for the parameter that
                // is current in the data dictionary, while RF always binds the "RFFixedFreq"
                // entry. A multi-stage DUT swaps in the multi-stage help topic.
                switch (m_KeyContext)
                {
                    case FrequencyContext.RF:
                        m_FixedFrequencyKeyInfo.HelpContext = isMultiStage  ? HelpContexts.NFMSCFixedFreqRF : HelpContexts.NFFixedFreqRF;
                        m_FixedFrequencyKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("RFFixedFreq");                        
                        break;
                    case FrequencyContext.LO:
                        m_FixedFrequencyKeyInfo.HelpContext = isMultiStage ? HelpContexts.NFMSCFixedFreqLO : HelpContexts.NFFixedFreqLO;
                        m_FixedFrequencyKeyInfo.SelectedDataParameter = NoiseFigureFunctions.GetCurrentLOFixedFreq(_dataDictionary);
                        break;
                    case FrequencyContext.IF:
                        m_FixedFrequencyKeyInfo.HelpContext = isMultiStage ? HelpContexts.NFMSCFixedFreqIF : HelpContexts.NFFixedFreqIF;
                        m_FixedFrequencyKeyInfo.SelectedDataParameter = NoiseFigureFunctions.GetCurrentIFFixedFreq(_dataDictionary);
                        break;
                }
            }

            // This line is reached only in the context case, because the parameter branch returns
            // early.
            this.HelpContext = m_FixedFrequencyKeyInfo.HelpContext;
        }

        private bool IsMultiStage()
        {
            // Returns true only when the DUT type is MultiStageConverter. Amplifier,
            // down-converter and up-converter all give false.
            if ((DUTTypes)m_DUT.Value == DUTTypes.MultiStageConverter)
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        private void InitActiveFunctionKeyInfo()
        {
            m_FixedFrequencyKeyInfo = SoftKeyInfoFactory.CreateInstance(m_FixedFrequencyKeyInfo);

            this.m_FixedFrequencyKeyInfo.Name = "FixedFrequencyKeyInfo";
            this.m_FixedFrequencyKeyInfo.Position = 0;
            this.m_FixedFrequencyKeyInfo.SetMultilineLabels(ResourceCatalog.SoftpanelResources.FixedFrequency);
            this.m_FixedFrequencyKeyInfo.HelpContext = -1;
          
            this.Add(this.m_FixedFrequencyKeyInfo);

            // Name and Title are set to the same resource string. For example, an RF context gives
            // the panel the RF fixed title as both its name and its title.
            if (m_FixedParameter != null)
            {
                if ((ExtLOMode) m_SysLOMode.Value == ExtLOMode.LO)
                    Name = this.Title = ResourceCatalog.SoftpanelResources.SysLOFixedTitle;
                else
                    Name = this.Title = ResourceCatalog.SoftpanelResources.SysIFFixedTitle;
            }
            else
            {
                switch (m_KeyContext)
                {
                    case Agilent.SA.Types.FrequencyContext.RF:
                        Name = this.Title = ResourceCatalog.SoftpanelResources.RFFixedTitle;
                        break;
                    case Agilent.SA.Types.FrequencyContext.IF:
                        Name = this.Title = ResourceCatalog.SoftpanelResources.IFFixedTitle;
                        break;
                    case Agilent.SA.Types.FrequencyContext.LO:
                        Name = this.Title = ResourceCatalog.SoftpanelResources.LOFixedTitle;
                        break;
                }
            }
            
            // The single key is set as the active function, so the panel opens with it ready for
            // entry.
            ActiveFunction = this.m_FixedFrequencyKeyInfo;
        }
    }
}
