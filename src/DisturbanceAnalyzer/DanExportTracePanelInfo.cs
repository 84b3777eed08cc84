/*
 * Builds a menu for choosing which trace to export: Peak, Quasi-Peak or All. The three keys form
 * one one-of-N group bound to the selected-trace parameter. DanExportDataPanelInfo casts that
 * parameter to an int index when exporting a trace. Each key's click returns to the previous menu
 * through Previous.
 */
using System;
using System.Linq;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class DanExportTracePanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_peak;
        protected IOneOfNSelectionSoftKeyInfo m_qpeak;
        protected IOneOfNSelectionSoftKeyInfo m_all;

        public DanExportTracePanelInfo(IDataDictionary data)
            : base(data)
        {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(DanExportDataPanelInfo));
            Name = "ExportTracePanel";
            Title = SoftpanelResources.Trace;
            HelpContext = 47074;

            m_peak = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.Peak);
            m_peak.ButtonData = DANTraceWAll.ePeak; 
            m_peak.Position = 0;
            m_peak.Click = OnClick;

            m_qpeak = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.QuasiPeak);
            m_qpeak.ButtonData = DANTraceWAll.eQuasiPeak;
            m_qpeak.Position = 1;
            m_qpeak.Click = OnClick;

            m_all = AddOneOfnSelectionKey(ImmediateActionStyle.Normal, SoftpanelResources.All);
            // The eAll value reaches the export unchanged as the trace index, so it selects every
            // trace at once.
            m_all.ButtonData = DANTraceWAll.eAll;           
            m_all.Position = 2;
            m_all.Click = OnClick;

            OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_peak, m_qpeak, m_all });            
            infoList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.DANExportSelectedTrace);
            this.OneOfNInfoListCollection.Add(infoList);
        }

        /// <summary>
        /// Shared by all three keys, so any selection closes this panel.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }        
    }
}
