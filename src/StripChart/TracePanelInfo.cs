/*
 * Builds the strip chart trace panel. A menu key picks trace 1, 2 or 3 into the SelectedTrace
 * integer parameter, and two action keys clear either that trace or all traces. Both clears call
 * ImmediateAction callbacks that are looked up by name in the data dictionary when the key is
 * pressed. The single-trace clear passes the currently selected trace number. If an action or its
 * callback is missing, the press does nothing.
 */
#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Graph;
using Agilent.SA.Graph.Charts;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Instrument;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Kernel;
using Agilent.SA.Pal.Vc;
using Agilent.SA.PeakSearch;

using Keysight.SA.Data;
using Agilent.SA.Display;
using Agilent.SA.Utils;
using Agilent.SA.Measurements.StripChart.ResourceCatalog;
#endregion

namespace Agilent.SA.Measurements.StripChart
{
    /// <summary>
    /// Trace panel info class
    /// </summary>
    public class TracePanelInfo : SoftPanelInfo
    {
        #region Private and Protected Fields
        /// <summary>
        /// Trace list menu
        /// </summary>
        protected IOneOfNMenuSoftKeyInfo m_selectTrace;

        /// <summary>
        /// Clear trace
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_clearTrace;

        /// <summary>
        /// Clear all traces
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_clearAllTraces;

        private IIntParameter m_selectedTrace;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">DataDictionary instance</param>
        /// <param name="args">extra arguments</param>
        public TracePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            Name = "TracePanel";
            Title = SoftpanelResources.Trace;
            HelpContext = 32458;

            // The field is still null here; the call's result becomes the menu key that the
            // following lines configure.
            m_selectTrace = SoftKeyInfoFactory.CreateInstance(m_selectTrace);
            m_selectTrace.SetMultilineLabels(SoftpanelResources.SelectTrace);
            m_selectTrace.ButtonStyle = OneOfNBranchStyle.AllInPlace;
            // Binding the menu to SelectedTrace means choosing an entry writes its number; for
            // example, "Trace 2" sets the parameter to 2.
            m_selectTrace.Param = _dataDictionary[NameStrings.SelectedTrace] as IIntParameter;
            m_selectTrace.MenuTitle = SoftpanelResources.SelectTrace;
            m_selectTrace.Add(1, SoftpanelResources.Trace + " 1");
            m_selectTrace.Add(2, SoftpanelResources.Trace + " 2");
            m_selectTrace.Add(3, SoftpanelResources.Trace + " 3");
            m_selectTrace.Position = 0;
            m_selectTrace.HelpContext = 32460;
            // This key is built through the factory rather than an Add helper, so it is added to
            // the panel explicitly.
            this.Add(m_selectTrace);

            m_clearTrace = AddImmediateActionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.ClearTrace);
            m_clearTrace.HelpContext = 32472;
            m_clearTrace.Position = 1;
            m_clearTrace.Click += OnTraceClearClick;

            m_clearAllTraces = AddImmediateActionKey(ImmediateActionStyle.SingleFunction, SoftpanelResources.ClearAllTraces);
            m_clearAllTraces.HelpContext = 32473;
            m_clearAllTraces.Position = 3;
            m_clearAllTraces.Click += OnClearAllTracesClick;
        }

        #endregion

        #region Protected and Private Functions
        private void OnTraceClearClick(object sender, System.EventArgs e)
        {
            // SelectedTrace is read at press time so the clear targets the trace chosen most
            // recently in the menu.
            m_selectedTrace = _dataDictionary[NameStrings.SelectedTrace] as IIntParameter;

            ImmediateAction clearTrace = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.ClearTrace);

            if (clearTrace != null && clearTrace.CallbackDelegate != null)
            {
                // The trace number is boxed as the single argument; for example, after choosing
                // Trace 3 the callback receives 3.
                clearTrace.CallbackDelegate.DynamicInvoke(new object[] { m_selectedTrace.Value });
            }
        }

        private void OnClearAllTracesClick(object sender, System.EventArgs e)
        {
            ImmediateAction clearAllTraces = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.ClearAllTraces);

            if (clearAllTraces != null && clearAllTraces.CallbackDelegate != null)
            {
                // An empty argument array means the ClearAllTraces callback must take no
                // parameters.
                clearAllTraces.CallbackDelegate.DynamicInvoke(new object[] { });
            }
        }
        #endregion
    }
}
