/*
 * Mirrors the start-frequency panel for stop frequency: one active-function key, named and titled
 * for the RF, IF or LO context passed as the first constructor argument. InitActiveFunctionKeyInfo
 * creates and adds the key before BindKeyToContext sets the frequency parameter it edits and its
 * help context. The binding is fixed at construction and depends on whether the "DUT" parameter
 * then holds the noise-source type.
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

    internal class StopFrequencyPanelInfo : SoftPanelInfo
    {
        private FrequencyContext m_KeyContext;
        private IActiveFunctionSoftKeyInfo m_StopFrequencyKeyInfo;
        private IEnumParameter m_DUTType;

        public StopFrequencyPanelInfo(InstInterfaces.IDataDictionary dd, object[] args) : base(dd, args)
        {
            // The cast needs args[0] to be a FrequencyContext; other contents throw.
            this.m_KeyContext = (FrequencyContext) args[0];
            // Only the DUT parameter object is kept; its value is read once, in BindKeyToContext.
            this.m_DUTType = dd.SafeGet<IEnumParameter>("DUT");
            this.InitActiveFunctionKeyInfo();
            this.BindKeyToContext();
        }

        private void BindKeyToContext()
        {
            // For a noise-source DUT, the panel's context selects RFFreqStop or IFFreqStop, and
            // every other context, LO included, selects LOFreqStop.
            if ((DUTTypes) this.m_DUTType.Value == DUTTypes.NOISESOURCEE4022850MHZTO50GHZ)
            {
                if (this.m_KeyContext == FrequencyContext.RF)
                {
                    this.m_StopFrequencyKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("RFFreqStop");
                    this.m_StopFrequencyKeyInfo.HelpContext = 0x6da8;
                }
                else if (this.m_KeyContext == FrequencyContext.IF)
                {
                    this.m_StopFrequencyKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("IFFreqStop");
                    this.m_StopFrequencyKeyInfo.HelpContext = 0x6d8c;
                }
                else
                {
                    this.m_StopFrequencyKeyInfo.SelectedDataParameter = _dataDictionary.SafeGet<IFrequencyParameter>("LOFreqStop");
                    this.m_StopFrequencyKeyInfo.HelpContext = 0x6daa;
                }
            }
            else
            {
                // Other DUTs bind the stop parameter that NoiseFigureFunctions returns, while the
                // help context is chosen from the dictionary's "Context" value; RF and any
                // unlisted value share the last entry.
                this.m_StopFrequencyKeyInfo.SelectedDataParameter = NoiseFigureFunctions.GetCurrentStopFrequency(_dataDictionary);
                switch (((FrequencyContext) _dataDictionary.SafeGet<IEnumParameter>("Context").Value))
                {
                    case FrequencyContext.IF:
                        this.m_StopFrequencyKeyInfo.HelpContext = 0x6b0b;
                        break;

                    case FrequencyContext.LO:
                        this.m_StopFrequencyKeyInfo.HelpContext = 0x6b08;
                        break;

                    case FrequencyContext.RF:
                    default:
                        this.m_StopFrequencyKeyInfo.HelpContext = 0x6b72;
                        break;
                }
                // Only this branch copies the key's help context to the panel.
                base.HelpContext = this.m_StopFrequencyKeyInfo.HelpContext;
            }
        }

        private void InitActiveFunctionKeyInfo()
        {
            // The factory is passed the unset field, and its return value is stored back.
            this.m_StopFrequencyKeyInfo = (IActiveFunctionSoftKeyInfo) SoftKeyInfoFactory.CreateInstance(this.m_StopFrequencyKeyInfo);
            this.m_StopFrequencyKeyInfo.Name = "StopFrequencyKeyInfo";
            this.m_StopFrequencyKeyInfo.Position = 0;
            this.m_StopFrequencyKeyInfo.SetMultilineLabels(SoftpanelResources.StopFreq);
            this.m_StopFrequencyKeyInfo.HelpContext = -1;
            base.Add(this.m_StopFrequencyKeyInfo);
            // No case matches values beyond RF, IF and LO; for those, Name and Title stay as the
            // base left them.
            switch (this.m_KeyContext)
            {
                case FrequencyContext.RF:
                    base.Name = base.Title = SoftpanelResources.RFStopTitle;
                    break;

                case FrequencyContext.IF:
                    base.Name = base.Title = SoftpanelResources.IFStopTitle;
                    break;

                case FrequencyContext.LO:
                    base.Name = base.Title = SoftpanelResources.LOStopTitle;
                    break;
            }
            base.ActiveFunction = this.m_StopFrequencyKeyInfo;
        }
    }
}
