/*
 * Builds the Mod Char limits panel of four numeric keys. The keys hold the upper and lower bounds
 * on the ∆f1 average, a lower bound on the ∆f2 maximum, and a lower bound on the ∆f2-to-∆f1
 * average ratio. Each key is bound by name to a dictionary parameter: DF1AvgUpper, DF1AvgLower,
 * DF2MaxLower or DF2DF1RatioLower. The constructor lets the base class store the dictionary, then
 * calls InitializeSoftkeys, which creates, configures and adds the keys in Position order before
 * Name, Title and HelpContext are set.
 */
namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    using System;

    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.FrameworkCore;
    using Agilent.SA.FrameworkCore.Data;
    using Agilent.SA.IMessaging;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measure.BitwiseMeas;
    using Agilent.SA.Measurements.BiasAnalysisMeasurement;
    using Agilent.SA.Measurements.GFSKAnalysis;
    using Agilent.SA.Measurements.LteCommon;
    using Agilent.SAL.Message;
    using Keysight.SA.Data;

    /// <summary>
    /// The panel is static after construction, with no event handling of its own.
    /// </summary>
    internal class LimitsModCharPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The ∆f1 keys carry both an upper and a lower bound, but ∆f2 and the ratio carry only a
        /// lower bound.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_Df1AvgUpper;
        protected IActiveFunctionSoftKeyInfo m_Df1AvgLower;
        protected IActiveFunctionSoftKeyInfo m_Df2MaxLower;
        protected IActiveFunctionSoftKeyInfo m_Df2Df1RatioAvgLower;

        public LimitsModCharPanelInfo(IDataDictionary dd)
        :base(dd)
        {
            InitializeSoftkeys();

            Name = "LimitsModCharPanelInfo";
            Title = "Mod Char";
            HelpContext = 36492;
        }

        private void InitializeSoftkeys()
        {
            // Each field is still null, so only its declared type guides the factory.
            m_Df1AvgUpper = SoftKeyInfoFactory.CreateInstance(m_Df1AvgUpper);
            m_Df1AvgLower = SoftKeyInfoFactory.CreateInstance(m_Df1AvgLower);
            m_Df2MaxLower = SoftKeyInfoFactory.CreateInstance(m_Df2MaxLower);
            m_Df2Df1RatioAvgLower = SoftKeyInfoFactory.CreateInstance(m_Df2Df1RatioAvgLower);

            m_Df1AvgUpper.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_Df1AvgUpper.Enabled = true;
            m_Df1AvgUpper.HelpContext = 36416;
            // The label contains a literal ∆ character, so the display must be able to render
            // non-ASCII text.
            m_Df1AvgUpper.LabelText1 = "∆f1 Avg Upper";
            m_Df1AvgUpper.Name = "m_Df1AvgUpper";
            m_Df1AvgUpper.Position = 0;
            m_Df1AvgUpper.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DF1AvgUpper");
            m_Df1AvgUpper.UserEnabled = true;
            m_Df1AvgUpper.Visible = true;

            m_Df1AvgLower.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_Df1AvgLower.Enabled = true;
            m_Df1AvgLower.HelpContext = 36417;
            m_Df1AvgLower.LabelText1 = "∆f1 Avg Lower";
            m_Df1AvgLower.Name = "m_Df1AvgLower";
            m_Df1AvgLower.Position = 1;
            m_Df1AvgLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DF1AvgLower");
            m_Df1AvgLower.UserEnabled = true;
            m_Df1AvgLower.Visible = true;

            m_Df2MaxLower.ButtonStyle = ActiveFunctionStyle.ValueOrDeltaModeAware;
            m_Df2MaxLower.Enabled = true;
            m_Df2MaxLower.HelpContext = 36418;
            m_Df2MaxLower.LabelText1 = "∆f2 Max Lower";
            m_Df2MaxLower.Name = "m_Df2MaxLower";
            m_Df2MaxLower.Position = 2;
            m_Df2MaxLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DF2MaxLower");
            m_Df2MaxLower.UserEnabled = true;
            m_Df2MaxLower.Visible = true;

            // Only this key uses MultipleLabels, because its caption is split over LabelText1 and
            // LabelText2.
            m_Df2Df1RatioAvgLower.ButtonStyle = ActiveFunctionStyle.MultipleLabels;
            m_Df2Df1RatioAvgLower.Enabled = true;
            m_Df2Df1RatioAvgLower.HelpContext = 36419;
            m_Df2Df1RatioAvgLower.LabelText1 = "∆f2 Avg / ∆f1";
            m_Df2Df1RatioAvgLower.LabelText2 = "Avg Lower";
            m_Df2Df1RatioAvgLower.Name = "m_Df2Df1RatioAvgLower";
            m_Df2Df1RatioAvgLower.Position = 3;
            // The ratio key binds to DF2DF1RatioLower, whose name differs from the key's own name.
            m_Df2Df1RatioAvgLower.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("DF2DF1RatioLower");
            m_Df2Df1RatioAvgLower.UserEnabled = true;
            m_Df2Df1RatioAvgLower.Visible = true;
           
            // The Add order matches Positions 0 to 3.
            Add(m_Df1AvgUpper);
            Add(m_Df1AvgLower);
            Add(m_Df2MaxLower);
            Add(m_Df2Df1RatioAvgLower);
        }
    }
}
