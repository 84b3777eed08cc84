/*
 * Builds the Advanced soft panel, which is used by the "FMSTereo" measuring setup. It holds
 * numeric active-function keys bound by name to the BLER block count, reference deviation, MPX
 * bandwidth and mono bandwidth parameters, at positions 0 to 3. An Analog Out scale-adjust key is
 * added at position 4 only when the model and hardware checks allow it. That key is then hidden
 * again for two model prefixes. The system application service is queried for the product family
 * and model string to make these decisions.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa.UnknownRefPower;


namespace Agilent.SA.Measurements.ADemod
{
    internal class MeasSetupAdvancePanelInfo : SoftPanelInfo
    {
        protected IActiveFunctionSoftKeyInfo m_BLERBlockCount;
        protected IActiveFunctionSoftKeyInfo m_RefDeviation;
        protected IActiveFunctionSoftKeyInfo m_MPXBW;
        protected IActiveFunctionSoftKeyInfo m_MonoBW;
        protected IActiveFunctionSoftKeyInfo m_analogOutScaleAdj;
        IDataDictionary m_data;

        public MeasSetupAdvancePanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;
            Name = "AdvancedPanel";
            Title = SoftpanelResources.AdvancedTitle;
            HelpContext = 27274; //Advanced

            m_BLERBlockCount = SoftKeyInfoFactory.CreateInstance(m_BLERBlockCount);
            m_BLERBlockCount.ButtonStyle = ActiveFunctionStyle.BasicStandard;
            m_BLERBlockCount.SetMultilineLabels(SoftpanelResources.BlerBlockCount);
            m_BLERBlockCount.UserEnabled = true;
            m_BLERBlockCount.Position = 0;
            m_BLERBlockCount.HelpContext = 27275; //BLER Block Count
            m_BLERBlockCount.Visible = true;
            // SafeGet looks up the entry by name and type. The BLER block count is bound as a
            // double parameter, while the three keys below bind frequency parameters.
            m_BLERBlockCount.SelectedDataParameter = data.SafeGet<IDoubleParameter>("BLERBlockCount");
            Add(m_BLERBlockCount);

            m_RefDeviation = SoftKeyInfoFactory.CreateInstance(m_RefDeviation);
            m_RefDeviation.ButtonStyle = ActiveFunctionStyle.Standard;
            m_RefDeviation.SetMultilineLabels(SoftpanelResources.RefDeviation);
            m_RefDeviation.UserEnabled = true;
            m_RefDeviation.Position = 1;
            m_RefDeviation.HelpContext = 27276; //Ref Deviation
            m_RefDeviation.Visible = true;
            m_RefDeviation.SelectedDataParameter = data.SafeGet<IFrequencyParameter>("RefDeviation");
            Add(m_RefDeviation);

            m_MPXBW = SoftKeyInfoFactory.CreateInstance(m_MPXBW);
            m_MPXBW.ButtonStyle = ActiveFunctionStyle.Standard;
            m_MPXBW.SetMultilineLabels(SoftpanelResources.SinadMpxBW);
            m_MPXBW.UserEnabled = true;
            m_MPXBW.Position = 2;
            m_MPXBW.HelpContext = 27277; //MPX Bandwidth
            m_MPXBW.Visible = true;
            m_MPXBW.SelectedDataParameter = data.SafeGet<IFrequencyParameter>("MPX Bandwidth");
            Add(m_MPXBW);

            m_MonoBW = SoftKeyInfoFactory.CreateInstance(m_MonoBW);
            m_MonoBW.ButtonStyle = ActiveFunctionStyle.BasicStandard;
            m_MonoBW.SetMultilineLabels(SoftpanelResources.SinadMonoBW);
            m_MonoBW.UserEnabled = true;
            m_MonoBW.Position = 3;
            m_MonoBW.HelpContext = 27278; //MONO Bandwidth
            m_MonoBW.Visible = true;

            m_MonoBW.SelectedDataParameter = data.SafeGet<IFrequencyParameter>("Mono Bandwidth");
            Add(m_MonoBW);

            ISystemApplication appRef = InstrumentServiceProvider.GetService<ISystemApplication>();

            // The key is created when the model check in IsCXA_M passes, or else when the product
            // family differs from the excluded family and the input is not a single limited
            // attenuator. In any other case m_analogOutScaleAdj stays null.
            if (IsCXA_M() || (appRef.ProductFamily != Keysight.SA.InstConfInterfaces.ProductFamilyEnum.PXASeries && !InputOutputUtility.IsSingleLimitedAttenuator(data)))
            {
                m_analogOutScaleAdj = SoftKeyInfoFactory.CreateInstance(m_analogOutScaleAdj);
                m_analogOutScaleAdj.ButtonStyle = ActiveFunctionStyle.BasicStandard;
                m_analogOutScaleAdj.SetMultilineLabels("Analog Out\nScale Adj");
                // The "as" cast leaves the key without a parameter if the entry is missing or is
                // not a double parameter.
                m_analogOutScaleAdj.SelectedDataParameter = data["AnalogOutScaleAdjustFactor"] as IDoubleParameter;
                m_analogOutScaleAdj.HelpContext = 56023; //"Analog Out Scale Adj."
                m_analogOutScaleAdj.Position = 4;
                Add(m_analogOutScaleAdj);
            }

            // Hides rather than removes the key for these model prefixes. The null check is needed
            // because the key is only created when the condition above holds.
            if (appRef.Model.StartsWith("M9420A") || appRef.Model.StartsWith("M9421A"))
            {
                if (m_analogOutScaleAdj != null)
                    m_analogOutScaleAdj.Visible = false;
            }

        }

        /// <summary>
        /// Fetches the system application service again on each call and tests the model string's
        /// prefix.
        /// </summary>
        private bool IsCXA_M()
        {
            ISystemApplication appRef = InstrumentServiceProvider.GetService<ISystemApplication>();
            return appRef.Model.StartsWith("M9290A");
        }


    }

}
