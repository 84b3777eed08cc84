/*
 * Fills the data-source menu of the active trace with result names, grouped into submenus.
 * AddDataNames fixes the key layout: six groups, then a page break and two blank keys, then four
 * further groups. Each group method here creates a named submenu from resources, gives it a help
 * number, and hands parallel arrays of result names and help numbers to AddNames.
 */
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.Measurements.Wimax
{
    class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
    {
        public TraceDetectorPanel(IDataDictionary data)
            : base(data) { }

        protected override void AddDataNames(IOneOfNMenuSoftKeyInfo data)
        {
            // Only the trace that is active when the menu is built is looked up, and every group
            // method receives that same trace.
            ITraceView trc = Traces[Traces.ActiveTrace];

            AddDataNamesPreDemod(trc, data);
            AddDataNamesStatistical(trc, data);
            AddDataNamesDemod(trc, data);
            AddDataNamesDemodError(trc, data);
            AddDataNamesTables(trc, data);
            AddDataNamesResponse(trc, data);

            // A page break and two blank keys separate the first six groups from the last four;
            // their number and order decide where the later groups fall in the menu.
            data.Add(SoftKeyInfo.PageBreakInfo);
            data.Add(SoftKeyInfo.BlankKeyInfo);
            data.Add(SoftKeyInfo.BlankKeyInfo);

            AddDataNamesACP(trc, data);
            AddDataNamesOBW(trc, data);
            AddDataNamesRegister(trc, data);
            AddDataNamesNoData(trc, data);
        }

        private void AddDataNamesPreDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager resMgr = ResourceMgr;

            // The "_preDemod" key selects the submenu label from this panel's resources; the other
            // group methods follow the same pattern with their own key names.
            IOneOfNMenuSoftKeyInfo preDemodMenu = DataNameSubmenu(data, "_preDemod", resMgr);
            preDemodMenu.HelpContext = 27727;

            // Names and help numbers are kept as parallel arrays of equal length, five entries
            // each here, so adding a result means appending to both at the same position.
            string[] preDemProtoStrs = new string[] { "Spectrum1", "Inst Spectrum1", "Search Time1", "Time1", 
                                                      "Raw Main Time1" };
            int[] preDemHelpContexts = new int[] { 27728, 27729, 27730, 27731, 27732 };

            AddNames(preDemProtoStrs, preDemHelpContexts, preDemodMenu, resMgr);
        }

        private void AddDataNamesDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo demodMenu = DataNameSubmenu(data, "_demod", resMgr);
            demodMenu.HelpContext = 27737;

            string[] demProtoStrs = new string[] { "IQ Meas1", "IQ Ref1" };
            int[] demHelpContexts = new int[] { 27738, 27739 };

            AddNames(demProtoStrs, demHelpContexts, demodMenu, resMgr);
        }

        private void AddDataNamesDemodError(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo demodErrorMenu = DataNameSubmenu(data, "_demodError", resMgr);
            demodErrorMenu.HelpContext = 27740;

            string[] demodErrProtoStrs = new string[] { "Error Vector Time1", "RMS Error Vector Time1", 
                "Error Vector Spectrum1", "RMS Error Vector Spectrum1", "Common Pilot Error1", 
                "Preamble Freq Error1" };
            int[] demodErrHelpContexts = new int[] { 27741, 27742, 27743, 27744, 27745, 27747 };

            AddNames(demodErrProtoStrs, demodErrHelpContexts, demodErrorMenu, resMgr);
        }

        private void AddDataNamesTables(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo tablesMenu = DataNameSubmenu(data, "_tables", resMgr);
            tablesMenu.HelpContext = 27748;

            string[] tabProtoStrs = new string[] { "Syms/Errs1", "Subframe Info1" };
            // -1 takes the slot matching "Subframe Info1", so both arrays stay two long and
            // aligned by position.
            int[] tabHelpContexts = new int[] { 27749, -1 };

            AddNames(tabProtoStrs, tabHelpContexts, tablesMenu, resMgr);
        }

        private void AddDataNamesResponse(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo responseMenu = DataNameSubmenu(data, "_response", resMgr);
            responseMenu.HelpContext = 27750;

            string[] responseProtoStrs = new string[] { "Ch Frequency Response1", "Inst Ch Frequency Response1", 
                "Ch Freq Resp Adj Diff1", "Inst Ch Freq Resp Adj Diff1","Eq Impulse Response1" };
            // The two Adj Diff entries get -1 in the third and fourth slots, keeping the five
            // names matched with five numbers.
            int[] responseHelpContexts = new int[] { 27751, 27752,
                -1, -1, 27753 };

            AddNames(responseProtoStrs, responseHelpContexts, responseMenu, resMgr);
        }

        protected System.Resources.ResourceManager ResourceMgr
        {
            // A new ResourceManager is built on each read, which is why every group method copies
            // it into a local once.
            get { return new System.Resources.ResourceManager(typeof(SoftPanels.TraceDetectorPanel)); }
        }
    }
}
