/*
 * Customizes the shared VSA trace-data selector for WLAN OFDM by overriding AddDataNames, which
 * fills the data menu with grouped submenus of trace data names. Each local helper creates a
 * submenu through DataNameSubmenu and then passes parallel arrays of names and help ids to
 * AddNames. The statistical, ACP, OBW, register and no-data groups come from inherited helpers.
 * Strings resolve from a resource table keyed on this derived TraceDetectorPanel type.
 */
using System.Resources;
using Agilent.SA.UI.VSA.Common;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements.WlanOfdm
{
    internal class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
    {
        public TraceDetectorPanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// The call order fixes the menu order. The first page lists the pre-demod, statistical,
        /// demod, demod-error, tables and response groups. After a page break, the next page holds
        /// two blank keys, then the ACP, OBW, register and no-data groups.
        /// </summary>
        protected override void AddDataNames(IOneOfNMenuSoftKeyInfo data)
        {
            ITraceView trc = Traces[Traces.ActiveTrace];
            AddDataNamesPreDemod(trc, data);
            AddDataNamesStatistical(trc, data);
            AddDataNamesDemod(trc, data);
            AddDataNamesDemodError(trc, data);
            AddDataNamesTables(trc, data);
            AddDataNamesResponse(trc, data);

            data.Add(SoftKeyInfo.PageBreakInfo);

            // The two blank keys fill the first two slots after the page break, so the ACP group
            // begins on the third slot of that page.
            data.Add(SoftKeyInfo.BlankKeyInfo);
            data.Add(SoftKeyInfo.BlankKeyInfo);

            AddDataNamesACP(trc, data);
            AddDataNamesOBW(trc, data);
            AddDataNamesRegister(trc, data);
            AddDataNamesNoData(trc, data);
        }

        private void AddDataNamesPreDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager rm = ResourceMgr;
            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu(data, "_preDemod", rm);
            submenu.HelpContext = 27727;

            if (InputPort == SignalInput.QualifiedIQ)
            {
                string[] names = { "Spectrum1", "Inst Spectrum1", "Search Time1", "Time1", "Raw Main Time I1", "Raw Main Time Q1" };
                int[] helpContext = {	25900, 25901, 27730,
                                     27731, 25905, 25905};
                AddNames(names, helpContext, submenu, rm);
            }
            else
            {
                string[] names = { "Spectrum1", "Inst Spectrum1", "Search Time1", "Time1", "Raw Main Time1" };
                int[] helpContext = {	25900, 25901, 27730,
                                     27731, 25905};
                AddNames(names, helpContext, submenu, rm);
            }
        }

        private void AddDataNamesDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager rm = ResourceMgr;
            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu(data, "_demod", rm);
            submenu.HelpContext = 27737;
            string[] names = { "IQ Meas1", "IQ Ref1" };
            int[] helpContext = { 27738, 27739 };
            AddNames(names, helpContext, submenu, rm);
        }

        private void AddDataNamesDemodError(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager rm = ResourceMgr;
            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu(data, "_demodError", rm);
            submenu.HelpContext = 27740;
            // Seven error-trace names pair index by index with seven help ids, e.g. "Preamble Freq
            // Error1" with 27747.
            string[] names = { "Error Vector Time1", "RMS Error Vector Time1", "Error Vector Spectrum1", "RMS Error Vector Spectrum1", "Common Pilot Error1", "Preamble Error1", "Preamble Freq Error1" };
            int[] helpContext = { 27741, 27742, 27743, 27744, 27745, 27746, 27747 };
            AddNames(names, helpContext, submenu, rm);
        }

        private void AddDataNamesTables(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager rm = ResourceMgr;
            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu(data, "_tables", rm);
            submenu.HelpContext = 27748;
            string[] names = { "Syms/Errs1" };
            int[] helpContext = { 27749 };
            AddNames(names, helpContext, submenu, rm);
        }

        private void AddDataNamesResponse(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager rm = ResourceMgr;
            IOneOfNMenuSoftKeyInfo submenu = DataNameSubmenu(data, "_response", rm);
            submenu.HelpContext = 27750;
            string[] names = { "Ch Frequency Response1", "Inst Ch Frequency Response1", "Eq Impulse Response1" };
            int[] helpContext = { 27751, 27752, 27753 };
            AddNames(names, helpContext, submenu, rm);
        }

        /// <summary>
        /// Inside this namespace, typeof(TraceDetectorPanel) names this derived class, so resources
        /// come from the WLAN OFDM table rather than the base panel's table.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get { return new System.Resources.ResourceManager(typeof(TraceDetectorPanel)); }
        }
    }
}
