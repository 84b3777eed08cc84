/*
 * Builds a panel with two active-function keys. One key shows the "SingleOffsetFreq" numeric
 * parameter. The other is an Auto/Man binary key: "RefPowerAverageState" gives its on/off state
 * and a separate dictionary entry gives its value. The constructor creates the keys first and then
 * picks help contexts from the measurement mode in args[0]. EList and Aclr each get their own ids,
 * and any other mode leaves the help contexts untouched. The key fields are protected, so derived
 * panels can reach and adjust them.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.MAC.Orfs;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.Orfs
{
    public class PanelInfoSingleOffsetFreqList : SoftPanelInfo
    {
        /// <summary>
        /// Single Offset Freq Button.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_singleOffsetFreqButton = null;

        /// <summary>
        /// Ref Pwr Avg Button.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo m_refPwrAvgButton = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dic">Instance key, data dictionary basically.</param>
        /// <exclude></exclude>
        public PanelInfoSingleOffsetFreqList(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // This must run before the help-context block, because until then both key fields are
            // still null.
            InitializeSingleOffsetFreqListPanel();

            // A non-null args needs at least one element, and args[0] must be a boxed MeasMode for
            // the casts below to succeed.
            if (args != null && args[0] != null)
            {
                // For example, EList sets 14074, 14026 and 14051, Aclr sets 11074, 11026 and
                // 11051, and a mode such as Orfs assigns nothing.
                if ((Agilent.SA.Measurements.MeasMode)args[0] == MeasMode.EList)
                {
                    this.HelpContext = 14074;
                    m_singleOffsetFreqButton.HelpContext = 14026; 
                    m_refPwrAvgButton.HelpContext = 14051;
                }
                else if ((Agilent.SA.Measurements.MeasMode)args[0] == MeasMode.Aclr)
                {
                    this.HelpContext = 11074;
                    m_singleOffsetFreqButton.HelpContext = 11026;
                    m_refPwrAvgButton.HelpContext = 11051;
                }
            }
        }

        /// <summary>
        /// Initialize the panel.
        /// </summary>
        private void InitializeSingleOffsetFreqListPanel()
        {
            // Create the Soft Keys.
            m_singleOffsetFreqButton = SoftKeyInfoFactory.CreateInstance(m_singleOffsetFreqButton);
            m_refPwrAvgButton = SoftKeyInfoFactory.CreateInstance(m_refPwrAvgButton);
            m_singleOffsetFreqButton.BinaryVisible = true;
            m_singleOffsetFreqButton.ButtonStyle = ActiveFunctionStyle.Standard;
            // The offset frequency key starts disabled, and nothing in this class enables it
            // later.
            m_singleOffsetFreqButton.Enabled = false;
            m_singleOffsetFreqButton.KeyState = SoftKeyStates.Normal;
            m_singleOffsetFreqButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SingleOffset);
            m_singleOffsetFreqButton.LabelText2 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Freq);
            m_singleOffsetFreqButton.Name = "m_singleOffsetFreqButton";
            m_singleOffsetFreqButton.UserEnabled = false;
            m_singleOffsetFreqButton.Visible = true;
            m_singleOffsetFreqButton.InAllPages = false;
            // If the entry is not an INumericParameter, the `as` cast gives null and the key gets
            // a null parameter; the outer IParameter cast cannot fail.
            m_singleOffsetFreqButton.SelectedDataParameter = (IParameter)(_dataDictionary["SingleOffsetFreq"] as INumericParameter);

            m_refPwrAvgButton.BinaryVisible = true;
            m_refPwrAvgButton.BinaryLeftText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Auto);
            m_refPwrAvgButton.BinaryRightText = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Man);
            // Binary style pairs the Auto and Man texts set above with a boolean parameter for the
            // state and a data parameter for the value, both assigned below.
            m_refPwrAvgButton.ButtonStyle = ActiveFunctionStyle.Binary;
            m_refPwrAvgButton.Enabled = true;
            m_refPwrAvgButton.KeyState = SoftKeyStates.Normal;
            m_refPwrAvgButton.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.RefPwrAvg);
            m_refPwrAvgButton.Name = "m_refPwrAvgButton";
            m_refPwrAvgButton.UserEnabled = false;
            m_refPwrAvgButton.Visible = true;
            m_refPwrAvgButton.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("RefPowerAverageState");
            m_refPwrAvgButton.SelectedDataParameter = _dataDictionary["RefPowerAveraqge"] as IParameter;

            // Add the soft keys to the panel
            Add(m_singleOffsetFreqButton);
            Add(m_refPwrAvgButton);
            // The Name is fixed, while the Title reuses the same resource text as the frequency
            // key's first label line.
            Name = "SingleOffsetFreqListPanel";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.SingleOffset);
        }
    }
}
