/*
 * Builds the View/Display menu for the list power step measurement. InitializePanel extends the
 * base panel: it removes agl, sets view types and help contexts on the summary and setup keys, and
 * creates a Result Metrics branch key and an RF Envelope key. The constructor then swaps agl for
 * these two keys in the first one-of-N list.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.View;
using Keysight.SA.Data;
using System.Collections.Generic;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VsaResources;
using Agilent.SA.Physics;
using Agilent.SA.GpsaEngine;
using Agilent.SA.Graph.DrawEngine;


using Agilent.SA.Dsp;

namespace Agilent.SA.Measurements.ListPowerStep
{
    // VIEW select menu 
    internal class LpstViewDisplayPanelInfo : SAMViewDisplayPanelInfo
    {
        /// <summary>
        /// Branch key that both carries the Result view type and opens MeasResultPanelInfo.
        /// </summary>
        private IOneOfNSelectionBranchSoftKeyInfo m_Result;
        private IOneOfNSelectionSoftKeyInfo m_Trace;

        public LpstViewDisplayPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // This runs after the base constructor and relies on m_Result and m_Trace already
            // having been created by InitializePanel; otherwise null entries would go into the
            // selection list.
            OneOfNInfoList jumpListInfo = OneOfNInfoListCollection[0];
            jumpListInfo.Remove(agl);
            jumpListInfo.Add(m_Result);
            jumpListInfo.Add(m_Trace);
        }

        protected override void InitializePanel()
        {
            base.InitializePanel();
            InfoList.Remove(agl);
            this.m_Result = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionBranchSoftKeyInfo>(this.m_Result);
            this.m_Trace = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(this.m_Trace);
            // 
            // m_Summary
            // 
            this.m_Summary.ButtonData = ViewType.Summary;
            // 
            // m_Parameter
            // 
            this.m_Parameter.ButtonData = ViewType.Setup;
            // 
            // m_Result
            // 
            this.m_Result.ButtonData = ViewType.Result;
            // 
            // DialogPanel
            // 
            this.HelpContext = 30401;
            // 
            // m_Summary
            // 
            this.m_Summary.HelpContext = 30401;
            // 
            // m_Parameter
            // 
            this.m_Parameter.HelpContext = 30401;
            // 
            // m_Result
            // 
            this.m_Result.ButtonStyle = BranchStyle.Default;
            this.m_Result.KeyState = SoftKeyStates.Normal;
            this.m_Result.LabelText1 = "Result Metrics";
            this.m_Result.Name = "m_Result";
            this.m_Result.HelpContext = 30401;
            // Pressing Result Metrics opens MeasResultPanelInfo, where the result calculation type
            // is chosen.
            this.m_Result.BranchContext = new SoftPanelActivationInfo(typeof(MeasResultPanelInfo));
            this.InfoList.Add(this.m_Result);
            // 
            // m_Trace
            // 
            this.m_Trace.ButtonStyle = ImmediateActionStyle.Default;
            this.m_Trace.KeyState = SoftKeyStates.Normal;
            this.m_Trace.ButtonData = ViewType.RfEnvelope;
            this.m_Trace.LabelText1 = "RF Envelope";
            this.m_Trace.Name = "m_Trace";
            this.m_Trace.HelpContext = 30401;

            // The page break puts the RF Envelope key on a following page. Unlike m_Result, this
            // key is added through Add rather than InfoList, and it has no branch context.
            this.AddPageBreak();
            this.Add(m_Trace);
        }

    }
}
