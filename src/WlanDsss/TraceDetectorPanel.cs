/*
 * Builds the trace data menu for the DSSS measurement by overriding AddDataNames, which receives
 * the one-of-N data key and fills it with submenus of result names for the active trace. The
 * pre-demod, demod, demod error, tables and response groups are built here. The statistical, ACP,
 * OBW, register and no-data groups come from inherited helpers. Each group creates a submenu from
 * a resource prefix, sets its help id, then passes paired name and help id arrays to AddNames.
 * Several names match those requested by the view presets of WlanDsssMeasViewContainer.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Types;
using System.Resources;

namespace Agilent.SA.Measurements.WlanDsss
{
	/// <summary>
	/// Trace data soft panel for the DSSS measurement.
	/// </summary>
	internal class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
	{
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="data">the passed in data interface</param>
		public TraceDetectorPanel(IDataDictionary data): base(data)
		{
		}

        /// <summary>
        /// append the data names
        /// </summary>
        /// <param name="data">the data object</param>
        protected override void AddDataNames(IOneOfNMenuSoftKeyInfo data)
        {
            // The active trace is looked up once and passed to every group builder.
            ITraceView trc = Traces[Traces.ActiveTrace];
            AddDataNamesPreDemod(trc, data);
            AddDataNamesStatistical(trc, data);

            AddDataNamesDemod(trc, data);
            AddDataNamesDemodError(trc, data);
            AddDataNamesTables(trc, data);
            AddDataNamesResponse(trc, data);
            // The page break and two blank keys separate the DSSS groups from the ACP, OBW,
            // register and no-data groups that follow.
            data.Add(SoftKeyInfo.PageBreakInfo);

            // add a few blanks
            data.Add(SoftKeyInfo.BlankKeyInfo);
            data.Add(SoftKeyInfo.BlankKeyInfo);

            AddDataNamesACP(trc, data);
            AddDataNamesOBW(trc, data);

            AddDataNamesRegister(trc, data);
            AddDataNamesNoData(trc, data);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="trc">the trace</param>
        /// <param name="data">the data object</param>
        void AddDataNamesPreDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            // Each group builder makes its own ResourceManager keyed to this class.
            System.Resources.ResourceManager ResManager = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = DataNameSubmenu(data, "_preDemod", ResManager);
            subMenu.HelpContext = 44047;

            string[] names;
            int[] helpContextIds; 
            if (InputPort == SignalInput.BasebandIQ)
            {
                names = new string[] { "Spectrum1",
                                       "Inst Spectrum1",
                                       "Search Time1",
                                       "Time1",
                                       "Raw Main Time I1", "Raw Main Time Q1",
                                      };
                helpContextIds = new int[] {25900,
                                            25901,
                                            44048,
                                            44049,
                                            25905,25905,
                };
                AddNames(names, helpContextIds, subMenu, ResManager);
                // Returning here keeps the five-name list below from being added as well.
                return;
            }
            names = new string[] { "Spectrum1",
                                   "Inst Spectrum1",
                                   "Search Time1",
                                   "Time1",
                                   "Raw Main Time1", };
            helpContextIds = new int[] {25900,
                                      25901,
                                      44048,
                                      44049,
                                      25905
                                      };

            AddNames(names, helpContextIds, subMenu, ResManager);
        
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="trc">the trace</param>
        /// <param name="data">the data object</param>
        void AddDataNamesDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager ResManager = ResourceMgr;

            // The submenu's help id is 44051, while its members use 44052 to 44057.
            IOneOfNMenuSoftKeyInfo subMenu = DataNameSubmenu(data, "_demod", ResManager);
            subMenu.HelpContext = 44051;

            // IQ Meas Time1 is the same name that the Basic and Diag view presets of
            // WlanDsssMeasViewContainer request.
            string[] names = new string[] { 
                "IQ Meas Time1",
                "IQ Meas Spec1",
                "Inst IQ Meas Spec1",
                "IQ Ref Time1",
                "IQ Ref Spec1",
                "Inst IQ Ref Spec1",
            };
            int[] helpContextIds = {
                44052, 44053, 44054, 44055, 44056, 44057,
            }; // must load a help file
            AddNames(names, helpContextIds, subMenu, ResManager);
        
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="trc">the trace</param>
        /// <param name="data">the data object</param>
        void AddDataNamesDemodError(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager ResManager = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = DataNameSubmenu(data, "_demodError", ResManager);
            subMenu.HelpContext = 44058;

            // The Diag view preset requests Error Vector Time1, IQ Mag Error1 and IQ Phase Error1,
            // and the EVM preset also requests the first.
            string[] names = new string[] { 
                "Error Vector Time1",
                "Error Vector Spec1",
                "Inst Err Vect Spec1",
                "IQ Mag Error1", "IQ Phase Error1",
            };
            int[] helpContextIds = {
                44059, 44060, 44061, 44062, 44063,
            }; // must load a help file
            AddNames(names, helpContextIds, subMenu, ResManager);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="trc">the trace</param>
        /// <param name="data">the data object</param>
        void AddDataNamesTables(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager ResManager = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = DataNameSubmenu(data, "_tables", ResManager);
            subMenu.HelpContext = 44064;

            // Syms/Errs1 appears in both the Basic and EVM view presets.
            string[] names = new string[] {
                "Syms/Errs1",
                "Preamble Syms1",
                "Header Syms1",};
            int[] helpContextIds = {
                44065, 44066, 44067,}; // must load a help file

            AddNames(names, helpContextIds, subMenu, ResManager);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="trc">the trace</param>
        /// <param name="data">the data object</param>
        void AddDataNamesResponse(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            System.Resources.ResourceManager ResManager = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = DataNameSubmenu(data, "_response", ResManager);
            subMenu.HelpContext = 44068;

            string[] names = new string[] {
                "Ch Frequency Response1",
                "Eq Impulse Response1",};
            int[] helpContextIds = {
                44069, 44070,}; // must load a help file
            AddNames(names, helpContextIds, subMenu, ResManager);

        }

        /// <summary>
        /// 
        /// </summary>
        protected System.Resources.ResourceManager ResourceMgr
        {
            // Unlike the setup panels, resources are keyed to TraceDetectorPanel, which inside
            // this namespace resolves to this class, not the common base of the same name.
            get { return new System.Resources.ResourceManager(typeof(TraceDetectorPanel)); }
        }

    }
}
