using System;
using System.Resources;
using System.Reflection;

using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    /// <summary>
    /// This panel contains the soft keys that do not have branches off of them
    /// </summary>
    public class MeasTypePanelInfo : SoftPanelInfo
    {
        #region Member Variables
        #region MeasTypePanel SoftKeys
        /// <summary>
        /// The four result-type keys form one group bound to MeasType.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_RelLog;
        protected IOneOfNSelectionSoftKeyInfo m_RelLinear;
        protected IOneOfNSelectionSoftKeyInfo m_AbsLog;
        protected IOneOfNSelectionSoftKeyInfo m_AbsLinear;
        private IEnumParameter m_MeasTypeValue;
        #endregion

        private ResourceManager _res;

        #endregion

        #region Construction
        /// <summary>
        /// This constructor creates all of the spc panel buttons and their associated.
        /// </summary>
        /// <param name="dict">The underlying data dictionary</param>
        /// 

        public MeasTypePanelInfo(IDataDictionary dict)
            : base(dict)
        {
            // This uses the same resource set as the parent setup panel.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            m_MeasTypeValue = _dataDictionary.SafeGet<IEnumParameter>("MeasType");

            m_RelLog = SoftKeyInfoFactory.CreateInstance(m_RelLog);
            m_RelLog.SetMultilineLabels(_res.GetString("RelativeLog"));
            // ButtonData must equal the enum value the key writes. The bound one-of list compares
            // it to the parameter to choose which key is highlighted.
            m_RelLog.ButtonData = MeasResultsType.RelativeLog;
            m_RelLog.Click = new EventHandler(RelLog_Clicked);
            m_RelLog.Position = 0;
            m_RelLog.HelpContext = 28149;
            Add(m_RelLog);

            m_RelLinear = SoftKeyInfoFactory.CreateInstance(m_RelLinear);
            m_RelLinear.SetMultilineLabels(_res.GetString("RelativeLinear"));
            m_RelLinear.ButtonData = MeasResultsType.RelativeLinear;
            m_RelLinear.Click = new EventHandler(RelLinear_Clicked);
            m_RelLinear.Position = 1;
            m_RelLinear.HelpContext = 28149;
            Add(m_RelLinear);

            m_AbsLog = SoftKeyInfoFactory.CreateInstance(m_AbsLog);
            m_AbsLog.SetMultilineLabels(_res.GetString("AbsoluteLog"));
            m_AbsLog.ButtonData = MeasResultsType.AbsoluteLog;
            m_AbsLog.Click = new EventHandler(AbsLog_Clicked);
            m_AbsLog.Position = 2;
            m_AbsLog.HelpContext = 28149;
            Add(m_AbsLog);

            m_AbsLinear = SoftKeyInfoFactory.CreateInstance(m_AbsLinear);
            m_AbsLinear.SetMultilineLabels(_res.GetString("AbsoluteLinear"));
            m_AbsLinear.ButtonData = MeasResultsType.AbsoluteLinear;
            m_AbsLinear.Click = new EventHandler(AbsLinear_Clicked);
            m_AbsLinear.Position = 3;
            m_AbsLinear.HelpContext = 28149;
            Add(m_AbsLinear);

            // Binding the list to "MeasType" highlights whichever key's ButtonData matches the
            // current value, including values set from elsewhere.
            OneOfNInfoList list = new OneOfNInfoList();
            list.Add(m_RelLog);
            list.Add(m_RelLinear);
            list.Add(m_AbsLog);
            list.Add(m_AbsLinear);
            list.BindParameter = dict.SafeGet<IParameter>("MeasType");
            OneOfNInfoListCollection.Add(list);

            Name = SoftpanelResources.MeasTypeTitle;
            Title = SoftpanelResources.MeasTypeTitle;
            // A help context of -1 is set on the panel itself. Each key carries its own context.
            HelpContext = -1;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Event handler for soft-key click of Absolute Linear
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The argument describing the event</param>
        private void AbsLinear_Clicked(object sender, EventArgs e)
        {
            // Setting the value raises AfterValueChanged, which updates the parent panel's
            // readback. Previous then returns to that parent panel.
            m_MeasTypeValue.Value = MeasResultsType.AbsoluteLinear;
            Previous();
        }

        /// <summary>
        /// Event handler for soft-key click of Absolute Log
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The argument describing the event</param>
        private void AbsLog_Clicked(object sender, EventArgs e)
        {
            // The value is set before Previous, so the parent readback refreshes as the parent
            // panel is shown again.
            m_MeasTypeValue.Value = MeasResultsType.AbsoluteLog;
            Previous();
        }

        /// <summary>
        /// Event Handler for soft-key click of Relative Linear.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The argument describing the event</param>
        private void RelLinear_Clicked(object sender, EventArgs e)
        {
            // Each click handler writes one fixed enum value and then leaves this panel.
            m_MeasTypeValue.Value = MeasResultsType.RelativeLinear;
            Previous();
        }

        /// <summary>
        /// Event handler for soft-key click of Relative Log.
        /// </summary> 
        /// <param name="sender">The event sender</param>
        /// <param name="e">The argument describing the event</param>
        private void RelLog_Clicked(object sender, EventArgs e)
        {
            // This must stay consistent with m_RelLog.ButtonData, or the highlighted key will not
            // match the value that was written.
            m_MeasTypeValue.Value = MeasResultsType.RelativeLog;
            Previous();
        }
        #endregion
    }
}
