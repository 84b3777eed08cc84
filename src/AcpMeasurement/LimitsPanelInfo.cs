/*
 * Builds the ACP limits softkey panel: an On/Off rotary key for the limit test and numeric keys
 * for the far, near and relative limits, each bound through SafeGet to a data dictionary
 * parameter. InitializeSoftkeys creates and configures the keys. It then adds the Limit Test, Far
 * Limit and Near Limit keys to the panel in that order.
 */
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.AcpMeasurement
{
    /// <summary>
    /// Limits panel info for ACP upper/lower power limits
    /// </summary>
    internal class LimitsPanelInfo : SoftPanelInfo
    {
        protected IRotarySoftKeyInfo m_LimitTestButton;
        protected IActiveFunctionSoftKeyInfo m_FarLimitButton;
        protected IActiveFunctionSoftKeyInfo m_NearLimitButton;
        protected IActiveFunctionSoftKeyInfo m_RelativeLimitButton;

        public LimitsPanelInfo(IDataDictionary dd)
            : base(dd)
        {
            InitializeSoftkeys();

            this.Name = "LimitsPanel";
            this.Title = "Limits";
            base.HelpContext = 42140;
        }

        private void InitializeSoftkeys()
        {
            // Each CreateInstance result is assigned back to its field, and all four keys exist
            // before any of them is configured.
            m_LimitTestButton = SoftKeyInfoFactory.CreateInstance(m_LimitTestButton);
            m_FarLimitButton = SoftKeyInfoFactory.CreateInstance(m_FarLimitButton);
            m_NearLimitButton = SoftKeyInfoFactory.CreateInstance(m_NearLimitButton);
            m_RelativeLimitButton = SoftKeyInfoFactory.CreateInstance(m_RelativeLimitButton);

            #region Initialize m_LimitTestButton
            m_LimitTestButton.ButtonStyle = RotaryStyle.Text; // on-off
            m_LimitTestButton.Enabled = true;
            m_LimitTestButton.Name = "m_LimitTestState";
            m_LimitTestButton.LabelText1 = "Limit Test";
            m_LimitTestButton.HelpContext = 42141;
            m_LimitTestButton.Visible = true;

            // Maps the rotary text to the boolean parameter: On stands for true and Off for false
            // in LimitTestState.
            m_LimitTestButton.AddElement("On", true);
            m_LimitTestButton.AddElement("Off", false);
            // Position sets slot order: the limit test at 0, then the far, near and relative
            // limits at 1 to 3.
            m_LimitTestButton.Position = 0;
        
            m_LimitTestButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("LimitTestState");
            #endregion

            #region Initialize m_FarLimitButton
            // The far, near and relative limit keys are set up the same way and differ only in
            // label, name, slot, help context and the parameter they edit.
            m_FarLimitButton.ButtonStyle = ActiveFunctionStyle.NumericTextEntry;
            m_FarLimitButton.Enabled = true;
            m_FarLimitButton.HelpContext = 42142;
            m_FarLimitButton.LabelText1 = "Far Limit";
            m_FarLimitButton.Name = "m_FarLimitButton";
            m_FarLimitButton.Position = 1;
            m_FarLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("FarLimit");
            m_FarLimitButton.UserEnabled = true;
            m_FarLimitButton.Visible = true;
            #endregion //Far Limit Button

            #region Initialize m_NearLimitButton
            m_NearLimitButton.ButtonStyle = ActiveFunctionStyle.NumericTextEntry;
            m_NearLimitButton.Enabled = true;
            m_NearLimitButton.HelpContext = 42143;
            m_NearLimitButton.LabelText1 = "Near Limit";
            m_NearLimitButton.Name = "m_NearLimitButton";
            m_NearLimitButton.Position = 2;
            m_NearLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("NearLimit");
            m_NearLimitButton.UserEnabled = true;
            m_NearLimitButton.Visible = true;
            #endregion //Near Limit Button

            #region Initialize m_RelativeLimitButton
            m_RelativeLimitButton.ButtonStyle = ActiveFunctionStyle.NumericTextEntry;
            m_RelativeLimitButton.Enabled = true;
            m_RelativeLimitButton.HelpContext = -1;
            m_RelativeLimitButton.LabelText1 = "Relative Limit";
            m_RelativeLimitButton.Name = "m_RelativeLimitButton";
            m_RelativeLimitButton.Position = 3;
            m_RelativeLimitButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("RelativeLimit");
            m_RelativeLimitButton.UserEnabled = true;
            m_RelativeLimitButton.Visible = true;
            #endregion //Relative Limit Button

            // The add order matches Position values 0 to 2.
            Add(m_LimitTestButton);
            Add(m_FarLimitButton);
            Add(m_NearLimitButton);
        }
    }
}
