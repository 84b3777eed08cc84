/*
 * Builds the soft-key panel titled CFS & Mod Acc, which exposes twelve limit parameters in two
 * groups separated by a page break. The first group holds upper and lower limits for initial,
 * block and total frequency. The second holds only upper limits, for RMS, peak and 99% DEVM, each
 * for DQPSK and 8DPSK. The constructor lets the base class take the data dictionary, then builds
 * and adds every key through InitializeSoftkeys, and only then sets the panel's name, title and
 * help context. Every key uses the multiline style, binds to one dictionary entry by name, and
 * starts enabled and visible.
 */
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Data;
using Agilent.SA.Measurements.Common.MeasurementData;
using Agilent.SA.FrameworkPresentation.Common.Graphing;
using Agilent.SA.MeasCore;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    /// <summary>
    /// Panel with six frequency limit keys before its page break and six DEVM limit keys after it.
    /// </summary>
    class LimitsCFModCharPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Frequency limit keys, in upper and lower pairs, each bound to its own dictionary entry.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_InitialFreqUpper;
        protected IActiveFunctionSoftKeyInfo m_InitialFreqLower;
        protected IActiveFunctionSoftKeyInfo m_BlockFreqUpper;
        protected IActiveFunctionSoftKeyInfo m_BlockFreqLower;
        protected IActiveFunctionSoftKeyInfo m_TotalFreqUpper;
        protected IActiveFunctionSoftKeyInfo m_TotalFreqLower;
        
        /// <summary>
        /// DEVM limit keys; only upper limits are declared for these, so none of them has a lower
        /// counterpart.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_RmsDevmDqpskUpper;
        protected IActiveFunctionSoftKeyInfo m_RmsDevmD8pskUpper;
        protected IActiveFunctionSoftKeyInfo m_PeakDevmDqpskUpper;
        protected IActiveFunctionSoftKeyInfo m_PeakDevmD8pskUpper;
        protected IActiveFunctionSoftKeyInfo m_Pcnt99DevmDqpskUpper;
        protected IActiveFunctionSoftKeyInfo m_Pcnt99DevmD8pskUpper;


        /// <summary>
        /// The base constructor runs first, so InitializeSoftkeys can use the dictionary; Name,
        /// Title and HelpContext are set after all keys are built.
        /// </summary>
        public LimitsCFModCharPanelInfo(IDataDictionary dd) : base(dd)
        {
            InitializeSoftkeys();
            Name = "LimitsCFModCharPanelInfo";
            Title = "CFS & Mod Acc";
            HelpContext = 36498;
        }

        /// <summary>
        /// Builds the panel in two passes. The six frequency keys are created, configured and
        /// added; AddPageBreak is called; then the six DEVM keys go through the same steps.
        /// AddPageBreak takes no arguments, so its place between the two groups of Add calls is
        /// what divides them, and moving an Add across it moves that key to the other group.
        /// </summary>
        private void InitializeSoftkeys()
        {
            // Each field is still null when passed in; the returned instance replaces it.
            m_InitialFreqUpper = SoftKeyInfoFactory.CreateInstance(m_InitialFreqUpper);
            m_InitialFreqLower = SoftKeyInfoFactory.CreateInstance(m_InitialFreqLower);
            m_BlockFreqUpper = SoftKeyInfoFactory.CreateInstance(m_BlockFreqUpper);
            m_BlockFreqLower = SoftKeyInfoFactory.CreateInstance(m_BlockFreqLower);
            m_TotalFreqUpper = SoftKeyInfoFactory.CreateInstance(m_TotalFreqUpper);
            m_TotalFreqLower = SoftKeyInfoFactory.CreateInstance(m_TotalFreqLower);


            m_InitialFreqUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_InitialFreqUpper.Enabled = true;
            m_InitialFreqUpper.HelpContext = 36442;
            m_InitialFreqUpper.LabelText1 = "Initial Freq";
            m_InitialFreqUpper.LabelText2 = "Upper";
            m_InitialFreqUpper.Name = "m_InitialFreqUpper";
            m_InitialFreqUpper.Position = 0;
            // The Initial Freq pair binds FreqOffsetWIUpper and FreqOffsetWILower, key strings
            // unlike the label text, so trace a parameter by its dictionary key rather than by its
            // label.
            m_InitialFreqUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("FreqOffsetWIUpper");
            m_InitialFreqUpper.UserEnabled = true;
            m_InitialFreqUpper.Visible = true;


            m_InitialFreqLower.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_InitialFreqLower.Enabled = true;
            m_InitialFreqLower.HelpContext = 36443;
            m_InitialFreqLower.LabelText1 = "Initial Freq";
            m_InitialFreqLower.LabelText2 = "Lower";
            m_InitialFreqLower.Name = "m_InitialFreqLower";
            m_InitialFreqLower.Position = 1;
            m_InitialFreqLower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("FreqOffsetWILower");
            m_InitialFreqLower.UserEnabled = true;
            m_InitialFreqLower.Visible = true;


            m_BlockFreqUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_BlockFreqUpper.Enabled = true;
            m_BlockFreqUpper.HelpContext = 36444;
            m_BlockFreqUpper.LabelText1 = "Block Freq";
            m_BlockFreqUpper.LabelText2 = "Upper";
            m_BlockFreqUpper.Name = "m_BlockFreqUpper";
            m_BlockFreqUpper.Position = 2;
            // The Block Freq pair binds FreqOffsetWOUpper and FreqOffsetWOLower, again named
            // differently from the label.
            m_BlockFreqUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("FreqOffsetWOUpper");
            m_BlockFreqUpper.UserEnabled = true;
            m_BlockFreqUpper.Visible = true;

            m_BlockFreqLower.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_BlockFreqLower.Enabled = true;
            m_BlockFreqLower.HelpContext = 36445;
            m_BlockFreqLower.LabelText1 = "Block Freq";
            m_BlockFreqLower.LabelText2 = "Lower";
            m_BlockFreqLower.Name = "m_BlockFreqLower";
            m_BlockFreqLower.Position = 3;
            m_BlockFreqLower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("FreqOffsetWOLower");
            m_BlockFreqLower.UserEnabled = true;
            m_BlockFreqLower.Visible = true;


            m_TotalFreqUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_TotalFreqUpper.Enabled = true;
            m_TotalFreqUpper.HelpContext = 36446;
            m_TotalFreqUpper.LabelText1 = "Total Freq";
            m_TotalFreqUpper.LabelText2 = "Upper";
            m_TotalFreqUpper.Name = "m_TotalFreqUpper";
            m_TotalFreqUpper.Position = 4;
            // Total Freq binds TotalFreqOffsetUpper and TotalFreqOffsetLower and fills positions 4
            // and 5, the last two slots of the first group.
            m_TotalFreqUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("TotalFreqOffsetUpper");
            m_TotalFreqUpper.UserEnabled = true;
            m_TotalFreqUpper.Visible = true;

            m_TotalFreqLower.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_TotalFreqLower.Enabled = true;
            m_TotalFreqLower.HelpContext = 36447;
            m_TotalFreqLower.LabelText1 = "Total Freq";
            m_TotalFreqLower.LabelText2 = "Lower";
            m_TotalFreqLower.Name = "m_TotalFreqLower";
            m_TotalFreqLower.Position = 5;
            m_TotalFreqLower.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("TotalFreqOffsetLower");
            m_TotalFreqLower.UserEnabled = true;
            m_TotalFreqLower.Visible = true;
            
            // Adds the first six keys in Position order 0 to 5, all before the page break.
            Add(m_InitialFreqUpper);
            Add(m_InitialFreqLower);
            Add(m_BlockFreqUpper);
            Add(m_BlockFreqLower);
            Add(m_TotalFreqUpper);
            Add(m_TotalFreqLower);

            // Every Add before this call belongs to the frequency group and every Add after it to
            // the DEVM group.
            AddPageBreak();

            // The DEVM keys are created only after the first group has been added, so these fields
            // stay null until this point in the method.
            m_RmsDevmDqpskUpper = SoftKeyInfoFactory.CreateInstance(m_RmsDevmDqpskUpper);
            m_RmsDevmD8pskUpper = SoftKeyInfoFactory.CreateInstance(m_RmsDevmD8pskUpper);
            m_PeakDevmDqpskUpper = SoftKeyInfoFactory.CreateInstance(m_PeakDevmDqpskUpper);
            m_PeakDevmD8pskUpper = SoftKeyInfoFactory.CreateInstance(m_PeakDevmD8pskUpper);
            m_Pcnt99DevmDqpskUpper = SoftKeyInfoFactory.CreateInstance(m_Pcnt99DevmDqpskUpper);
            m_Pcnt99DevmD8pskUpper = SoftKeyInfoFactory.CreateInstance(m_Pcnt99DevmD8pskUpper);

            // Positions restart at 0 for this second group, which follows the page break.
            m_RmsDevmDqpskUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_RmsDevmDqpskUpper.Enabled = true;
            m_RmsDevmDqpskUpper.HelpContext = 36448;
            m_RmsDevmDqpskUpper.LabelText1 = "RMS DEVM";
            m_RmsDevmDqpskUpper.LabelText2 = "DQPSK Upper";
            m_RmsDevmDqpskUpper.Name = "m_RmsDevmDqpskUpper";
            m_RmsDevmDqpskUpper.Position = 0;
            // The dictionary keys spell the modulations DQPSK and D8PSK, while the labels read
            // DQPSK and 8DPSK, so the label text and key spelling do not match one to one.
            m_RmsDevmDqpskUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("RmsDevmDQPSKUpper");
            m_RmsDevmDqpskUpper.UserEnabled = true;
            m_RmsDevmDqpskUpper.Visible = true;

            m_RmsDevmD8pskUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_RmsDevmD8pskUpper.Enabled = true;
            m_RmsDevmD8pskUpper.HelpContext = 36449;
            m_RmsDevmD8pskUpper.LabelText1 = "RMS DEVM";
            m_RmsDevmD8pskUpper.LabelText2 = "8DPSK Upper";
            m_RmsDevmD8pskUpper.Name = "m_RmsDevmD8pskUpper";
            m_RmsDevmD8pskUpper.Position = 1;
            m_RmsDevmD8pskUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("RmsDevmD8PSKUpper");
            m_RmsDevmD8pskUpper.UserEnabled = true;
            m_RmsDevmD8pskUpper.Visible = true;

            m_PeakDevmDqpskUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_PeakDevmDqpskUpper.Enabled = true;
            m_PeakDevmDqpskUpper.HelpContext = 36450;
            m_PeakDevmDqpskUpper.LabelText1 = "Peak DEVM";
            m_PeakDevmDqpskUpper.LabelText2 = "QDPSK Upper";
            m_PeakDevmDqpskUpper.Name = "m_PeakDevmDqpskUpper";
            m_PeakDevmDqpskUpper.Position = 2;
            m_PeakDevmDqpskUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("PeakDevmDQPSKUpper");
            m_PeakDevmDqpskUpper.UserEnabled = true;
            m_PeakDevmDqpskUpper.Visible = true;

            m_PeakDevmD8pskUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_PeakDevmD8pskUpper.Enabled = true;
            m_PeakDevmD8pskUpper.HelpContext = 36451;
            m_PeakDevmD8pskUpper.LabelText1 = "Peak DEVM";
            m_PeakDevmD8pskUpper.LabelText2 = "8DPSK Upper";
            m_PeakDevmD8pskUpper.Name = "m_PeakDevmD8pskUpper";
            m_PeakDevmD8pskUpper.Position = 3;
            m_PeakDevmD8pskUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("PeakDevmD8PSKUpper");
            m_PeakDevmD8pskUpper.UserEnabled = true;
            m_PeakDevmD8pskUpper.Visible = true;

            m_Pcnt99DevmDqpskUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_Pcnt99DevmDqpskUpper.Enabled = true;
            m_Pcnt99DevmDqpskUpper.HelpContext = 36452;
            m_Pcnt99DevmDqpskUpper.LabelText1 = "99% DEVM";
            m_Pcnt99DevmDqpskUpper.LabelText2 = "DQPSK Upper";
            m_Pcnt99DevmDqpskUpper.Name = "m_Pcnt99DevmDqpskUpper";
            m_Pcnt99DevmDqpskUpper.Position = 4;
            // The 99% DEVM keys carry a Pcnt99 prefix in their field names and dictionary keys,
            // where the label shows 99%.
            m_Pcnt99DevmDqpskUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("Pcnt99DevmDQPSKUpper");
            m_Pcnt99DevmDqpskUpper.UserEnabled = true;
            m_Pcnt99DevmDqpskUpper.Visible = true;

            m_Pcnt99DevmD8pskUpper.ButtonStyle = ActiveFunctionStyle.ParameterMultilineText;
            m_Pcnt99DevmD8pskUpper.Enabled = true;
            m_Pcnt99DevmD8pskUpper.HelpContext = 36453;
            m_Pcnt99DevmD8pskUpper.LabelText1 = "99% DEVM";
            m_Pcnt99DevmD8pskUpper.LabelText2 = "8DPSK Upper";
            m_Pcnt99DevmD8pskUpper.Name = "m_Pcnt99DevmD8pskUpper";
            m_Pcnt99DevmD8pskUpper.Position = 5;
            m_Pcnt99DevmD8pskUpper.SelectedDataParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>("Pcnt99DevmD8PSKUpper");
            m_Pcnt99DevmD8pskUpper.UserEnabled = true;
            m_Pcnt99DevmD8pskUpper.Visible = true;
            
            // Adds the DEVM keys in Position order 0 to 5 after the page break, so they form the
            // second group.
            Add(m_RmsDevmDqpskUpper);
            Add(m_RmsDevmD8pskUpper);
            Add(m_PeakDevmDqpskUpper);
            Add(m_PeakDevmD8pskUpper);
            Add(m_Pcnt99DevmDqpskUpper);
            Add(m_Pcnt99DevmD8pskUpper);

        }
    }
}
