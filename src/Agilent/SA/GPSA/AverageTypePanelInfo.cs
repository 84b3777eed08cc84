/*
 * Builds the trace average type menu. It has an Auto key and three mutually exclusive keys
 * (Log-Pwr, Pwr and Volt), and each selection key writes its AverageType to the "Average Type"
 * parameter and returns to the previous panel. The three keys are also grouped and bound to that
 * parameter, so the highlighted key follows its value. ConnectEvents subscribes to changes of the
 * auto flag and refreshes the Auto key at once, and DisconnectEvents removes that subscription.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;


namespace Agilent.SA.GPSA
{
    /// <summary>
    /// Average type softpanel.
    /// </summary>
    internal class AverageTypePanelInfo : SoftPanelInfo
    {
        IAutoSoftKeyInfo m_auto;
        IOneOfNSelectionSoftKeyInfo m_log;
        IOneOfNSelectionSoftKeyInfo m_power;
        IOneOfNSelectionSoftKeyInfo m_voltage;
        /// <summary>
        /// Auto flag; mirrored into m_auto's indicator while events are connected.
        /// </summary>
        IBooleanParameter m_averTypeAuto;
        IEnumParameter m_averageType;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public AverageTypePanelInfo(IDataDictionary data) : base(data)
        {
            // Both lookups use 'as', so a missing or differently typed entry leaves the field
            // null.
            m_averTypeAuto = _dataDictionary["Average Type Auto"] as IBooleanParameter;
            m_averageType = _dataDictionary["Average Type"] as IEnumParameter;

            AddKeys();
        }

        protected override void ConnectEvents()
        {
            // Keeps the Auto key indicator in step with the parameter while the panel is
            // connected.
            m_averTypeAuto.AfterValueChanged += new EventHandler(UpdateAverTypeAuto);
            // Syncs immediately, because the flag may have changed while the panel was
            // disconnected.
            UpdateAverTypeAuto(this, EventArgs.Empty);
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            // A new delegate still removes the earlier one, because delegate equality compares
            // target and method.
            m_averTypeAuto.AfterValueChanged -= new EventHandler(UpdateAverTypeAuto);
            base.DisconnectEvents();
        }

        /// <summary>
        /// Create softkeys and add them to the panel
        /// </summary>
        private void AddKeys()
        {
            // Title
            Title = SoftpanelResources.AverageTypeTitle;

            // Create buttons
            m_auto = SoftKeyInfoFactory.CreateInstance<IAutoSoftKeyInfo>(m_auto);
            m_log = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_log);
            m_power = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_power);
            m_voltage = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_voltage);

            // Add help contexts to the board
            this.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Display_Avg_TypeHelp;	// Average Type Panel
            m_auto.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Display_Avg_Type_AutoHelp;       // Average Type Auto
            m_log.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Display_Avg_Type_Log_VideoHelp;	   // Log-Pwr Avg (Video) 
            m_power.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Display_Avg_Type_Pwr_RMSHelp;   // Pwr Avg (RMS)
            m_voltage.HelpContext = (int)SAApp.Help.SAHelp.HelpFiles.Window_Display_Avg_Type_VoltageHelp;  // Volt Avg

            // Add to panel
            m_auto.Name = "m_auto";
            m_auto.ButtonStyle = ImmediateActionStyle.Normal;
            m_auto.SetMultilineLabels(SoftpanelResources.Auto);
            // Initial state; ConnectEvents refreshes it again.
            m_auto.Auto = m_averTypeAuto.Value;
            m_auto.Click = delegate
            {
                // Pressing Auto only raises the auto flag; the current average type value is left
                // as it is.
                m_averTypeAuto.Value = true;
                Previous();
            };
            Add(m_auto);

            m_log.Name = "m_log";
            m_log.ButtonStyle = ImmediateActionStyle.Indent;
            m_log.SetMultilineLabels(SoftpanelResources.LogPwrAvg);
            m_log.SetMultilineSupplemental(SoftpanelResources.Video);
            // ButtonData equals the value the click writes, so the bound group highlights this key
            // when the parameter holds Log.
            m_log.ButtonData = AverageType.Log;
            m_log.Click = delegate
            {
                m_averageType.Value = AverageType.Log;
                Previous();
            };
            Add(m_log);

            m_power.Name = "m_power";
            m_power.ButtonStyle = ImmediateActionStyle.Indent;
            m_power.SetMultilineLabels(SoftpanelResources.PwrAvg);
            m_power.SetMultilineSupplemental(SoftpanelResources.Rms);
            m_power.ButtonData = AverageType.Pwr;
            m_power.Click = delegate
            {
                m_averageType.Value = AverageType.Pwr;
                Previous();
            };
            Add(m_power);

            m_voltage.Name = "m_voltage";
            // Unlike the Log and Pwr keys, this one uses the Normal style instead of Indent.
            m_voltage.ButtonStyle = ImmediateActionStyle.Normal;
            m_voltage.SetMultilineLabels(SoftpanelResources.VoltAvg);
            m_voltage.ButtonData = AverageType.Volt;
            m_voltage.Click = delegate
            {
                m_averageType.Value = AverageType.Volt;
                Previous();
            };
            Add(m_voltage);

            // Group order Log, Pwr, Volt; binding to m_averageType drives which key shows as
            // selected.
            OneOfNInfoList nOfOneList = new OneOfNInfoList(m_log, m_power, m_voltage);
            nOfOneList.BindParameter = m_averageType;
            OneOfNInfoListCollection.Add(nOfOneList);
        }

       

        /// <summary>
        /// Event to update auto button when the Trace Average Type Auto parameter changes.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">EventArgs</param>
        void UpdateAverTypeAuto(object sender, EventArgs e)
        {
            // Copies the flag into the key indicator, e.g. false leaves Auto unlit after a manual
            // type choice.
            m_auto.Auto = m_averTypeAuto.Value;
        }
    }
}
