/*
 * Presents a single start-frequency active-function key for the RF, IF or LO frequency context
 * given in the constructor's first argument. InitActiveFunctionKeyInfo creates the key and sets
 * the panel name and title, and only then can BindKeyToContext choose which frequency parameter
 * the key edits and which help context it shows. That choice depends on whether the "DUT"
 * parameter, read once at construction, is the noise-source type.
 */
namespace Agilent.SA.Measurements.NoiseFigure
{
    using Keysight.SA.Data;
    using Agilent.SA.Types;
    using InstInterfaces = Agilent.SA.InstInterfaces;
    using SAUtilities = Agilent.SA.Utilities;
    using Agilent.SA.Application;
    using Agilent.SA.Application.ResourceCatalog;
    using System.Runtime.CompilerServices;

    internal class StartFrequencyPanelInfo : SoftPanelInfo
    {
        private FrequencyContext m_KeyContext;
        private IActiveFunctionSoftKeyInfo m_StartFrequencyKeyInfo;
        private IEnumParameter m_DUTType;

        public StartFrequencyPanelInfo(InstInterfaces.IDataDictionary dd, object[] args) : base(dd, args)
        {
            // args[0] must hold a FrequencyContext; a missing element or another type throws here.
            this.m_KeyContext = (FrequencyContext) args[0];
            this.m_DUTType = dd.SafeGet<IEnumParameter>("DUT");
            this.InitActiveFunctionKeyInfo();
            this.BindKeyToContext();
        }

        private void BindKeyToContext()
        {
            // For the noise-source DUT, the panel's own context picks a fixed start parameter; any
            // context other than RF or IF falls to the LO parameter.
            if ((DUTTypes) this.m_DUTType.Value == DUTTypes.NOISESOURCEE4022850MHZTO50GHZ)
            {
                if (this.m_KeyContext == FrequencyContext.RF)
                {
                    this.m_StartFrequencyKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("RFFreqStart");
                    this.m_StartFrequencyKeyInfo.HelpContext = 0x6da7;
                }
                else if (this.m_KeyContext == FrequencyContext.IF)
                {
                    this.m_StartFrequencyKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("IFFreqStart");
                    this.m_StartFrequencyKeyInfo.HelpContext = 0x6d8b;
                }
                else
                {
                    this.m_StartFrequencyKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("LOFreqStart");
                    this.m_StartFrequencyKeyInfo.HelpContext = 0x6da9;
                }
            }
            else
            {
                // Otherwise the parameter comes from NoiseFigureFunctions, and the help context
                // follows the dictionary's "Context" value rather than the panel's context, with
                // RF and unlisted values sharing one entry.
                this.m_StartFrequencyKeyInfo.SelectedDataParameter = NoiseFigureFunctions.GetCurrentStartFrequency(_dataDictionary);
                switch (((FrequencyContext) _dataDictionary.SafeGet<IEnumParameter>("Context").Value))
                {
                    case FrequencyContext.IF:
                        this.m_StartFrequencyKeyInfo.HelpContext = 0x6b0a;
                        break;

                    case FrequencyContext.LO:
                        this.m_StartFrequencyKeyInfo.HelpContext = 0x6b07;
                        break;

                    case FrequencyContext.RF:
                    default:
                        this.m_StartFrequencyKeyInfo.HelpContext = 0x6b71;
                        break;
                }
                // The panel's help context is copied from the key only in this branch; the
                // noise-source branch leaves the panel's value unchanged.
                base.HelpContext = this.m_StartFrequencyKeyInfo.HelpContext;
            }
        }

        private void InitActiveFunctionKeyInfo()
        {
            // CreateInstance receives the still-null field, and its result replaces it.
            this.m_StartFrequencyKeyInfo = (IActiveFunctionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_StartFrequencyKeyInfo);
            this.m_StartFrequencyKeyInfo.Name = "StartFrequencyKeyInfo";
            this.m_StartFrequencyKeyInfo.Position = 0;
            this.m_StartFrequencyKeyInfo.SetMultilineLabels(SoftpanelResources.StartFreq);
            this.m_StartFrequencyKeyInfo.HelpContext = -1;
            base.Add(this.m_StartFrequencyKeyInfo);
            // A context outside RF, IF and LO leaves Name and Title unset.
            switch (this.m_KeyContext)
            {
                case FrequencyContext.RF:
                    base.Name = base.Title = SoftpanelResources.RFStartTitle;
                    break;

                case FrequencyContext.IF:
                    base.Name = base.Title = SoftpanelResources.IFStartTitle;
                    break;

                case FrequencyContext.LO:
                    base.Name = base.Title = SoftpanelResources.LOStartTitle;
                    break;
            }
            base.ActiveFunction = this.m_StartFrequencyKeyInfo;
        }
    }
}
