/*
 * Adapts two shared measurement menus for this demodulation measurement. SpanPanel follows the
 * input-span parameter's default value and shows it in brackets on the full-span key, subscribing
 * in ConnectEvents and unsubscribing in DisconnectEvents. TraceDetectorPanel fills the trace
 * data-selection menu with this measurement's sub-menus first, each built from a resource-key
 * prefix, a help context and a list of data names paired by position with help contexts. After two
 * blank keys it adds the ACP, OBW, register and no-data entries.
 */
namespace Agilent.SA.Measurements.IdenDemod
{
	using System;
	using System.Windows.Forms;
	using System.Resources;

	using Keysight.SA.Data;
    using Keysight.SA.Data.Common;
	using Agilent.SA.Graph.DrawEngine;
	using Agilent.SA.GpsaTypes;
	using Agilent.SA.Instrument.Shared;
	using Agilent.SA.InstInterfaces;
	using Agilent.SAPhysics;
    using Agilent.SA.Types;
    using UiLib.MeasDisplayCore;
    using UiLib.MeasDisplayCore.MeasFramework;

	using Agilent.SA.AppCommon;
	using Keysight.Ccl.Api.UI.Scpi;
	using Agilent.SA.Application;
	using Agilent.SA.Graph; 
	using Agilent.SA.Platform;
	using Agilent.SA.Vsa.MeasUi.Graph;
	using Agilent.SA.Vsa.LTE;
	using Agilent.SA.UI.VSA.Common;
	using Agilent.SA.UI.VSA;
	using Agilent.SA.UI.Graph;
	using Agilent.SA.UI.Properties;
	using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Measurements.VSA;

    /// <summary>
    /// Summary description for SpanPanel.
    /// </summary>
    internal class SpanPanel : Agilent.SA.UI.VSA.Common.SpanPanel
    {
        public SpanPanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Hooks the span's default-value event so the full-span label changes whenever the default
        /// span changes.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // Wire up events
            if (_dataDictionary != null)
            {
                // Unlike DisconnectEvents, this lookup has no null check before the subscription.
                IFrequencyParameter span = 
                    _dataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
                span.DefaultValueChanged += new EventHandler(span_DefaultValueChanged);
            }
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Remove events
            if (_dataDictionary != null)
            {
                IFrequencyParameter span = 
                    _dataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
                if (span != null)
                {
                    // A new delegate for the same instance and method is equal to the one added,
                    // so this removes the earlier subscription.
                    span.DefaultValueChanged -= new EventHandler(span_DefaultValueChanged);
                }
            }
        }

        /// <summary>
        /// Re-reads the default span from the dictionary rather than from the sender.
        /// </summary>
        private void span_DefaultValueChanged(object sender, EventArgs args)
        {
            IFrequencyParameter span =
                _dataDictionary.SafeGet<IFrequencyParameter>(NameStringMeas.InputSpan);
            double spanVal = span.DefaultValue;
            // Shows the default span as bracketed frequency text on the full-span key.
            FullSpanKeyInfo.SupplementalText = string.Format("[{0}]", UiUtils.FormatFreq(spanVal));
        }
    } // Class SpanPanel



    /////////////////////////////////////////////////////////////////////////
    //
    // TraceDetectorPanel
    //
    /////////////////////////////////////////////////////////////////////////

    internal class TraceDetectorPanel : Agilent.SA.UI.VSA.Common.TraceDetectorPanel
    {
        public TraceDetectorPanel(IDataDictionary data)
            : base(data)
        {
        }

        /// <summary>
        /// Menu order is fixed by call order: six demodulation sub-menus, two blank spacers, then
        /// the ACP, OBW, register and no-data groups.
        /// </summary>
        protected override void AddDataNames(IOneOfNMenuSoftKeyInfo data)
        {
            ITraceView trc = ActiveTrc;
            AddDataNamesPreDemod(trc, data);
            AddDataNamesPvT(trc, data);
            AddDataNamesBER(trc, data);
            AddDataNamesOverlaidDemod(trc, data);
            AddDataNamesSubchannelDemod(trc, data);
            AddDataNamesTables(trc, data);

            // The two blank keys separate this measurement's groups from the ACP and OBW groups
            // that follow.
            data.Add(SoftKeyInfo.BlankKeyInfo);
            data.Add(SoftKeyInfo.BlankKeyInfo);

            AddDataNamesACP(trc, data);
            AddDataNamesOBW(trc, data);
            AddDataNamesRegister(trc, data);
            AddDataNamesNoData(trc, data);
        }

        /// <summary>
        /// Each helper follows the same pattern: create a sub-menu from a resource prefix, set its
        /// help context, then add the named data entries with their help contexts.
        /// </summary>
        private void AddDataNamesPreDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = 
                    DataNameSubmenu(data, "_preDemod", resMgr);
            subMenu.HelpContext = 24783;

            // Five labels pair by position with the five help contexts below.
            string[] labels = new string[] {
                "Spectrum1",
                "Inst Spectrum1",
                "Search Time1",
                "Main Time1",
                "Raw Main Time1"
            };
            int[] helpIndex = { 24784,
                                  24785,
                                  24786,
                                  24787,
                                  24788 };
            AddNames(labels, helpIndex, subMenu, resMgr);
        }

        private void AddDataNamesPvT(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = 
                    DataNameSubmenu(data, "_pvt", resMgr);
            subMenu.HelpContext = 24789;

            // Six labels pair with six help contexts; the four per-carrier entries use contexts
            // 24809 to 24812 rather than continuing from 24791.
            string[] labels = new string[] {
                "PvT Time1",
                "PvT Summary1", 
                "PvT WIDEN CARR0 Time1",
                "PvT WIDEN CARR1 Time1",
                "PvT WIDEN CARR2 Time1",
                "PvT WIDEN CARR3 Time1",
            };
            int[] helpIndex = { 24790,
                                  24791,
                                  24809,
                                  24810,
                                  24811,
                                  24812};
            AddNames(labels, helpIndex, subMenu, resMgr);
        }

        private void AddDataNamesBER(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = 
                    DataNameSubmenu(data, "_ber", resMgr);
            subMenu.HelpContext = 24792;

            // Two labels pair with two help contexts.
            string[] labels = new string[] {
                "BER Overall Summary1",
                "BER Slot Summary Errors1" 
            };
            int[] helpIndex = { 24793,
                                  24794 };
            AddNames(labels, helpIndex, subMenu, resMgr);

        }

        private void AddDataNamesOverlaidDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = 
                    DataNameSubmenu(data, "_overlaid", resMgr);
            subMenu.HelpContext = 24795;

            // Six labels pair by position with help contexts 24796 to 24801.
            string[] labels = new string[] {
                "Overlaid IQ Meas Time1",
                "Overlaid IQ Ref Time1",
                "Overlaid Error Vector Time1",
                "Overlaid Error Vector Spectrum1",
                "Overlaid IQ Mag Error1",
                "Overlaid IQ Phase Error1"
            };
            int[] helpIndex = { 24796,
                                  24797,
                                  24798,
                                  24799,
                                  24800,
				                  24801 };
            AddNames(labels, helpIndex, subMenu, resMgr);

        }

        private void AddDataNamesSubchannelDemod(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = 
                    DataNameSubmenu(data, "_subchan", resMgr);
            subMenu.HelpContext = 24802;

            // Five labels pair by position with help contexts 24819 to 24823.
            string[] labels = new string[] {
                "Subchan IQ Meas Time1",
                "Subchan IQ Ref Time1",
                "Subchan Error Vector Time1",
                "Subchan IQ Mag Error1",
				"Subchan IQ Phase Error1"
            };
            int[] helpIndex = { 24819,
                                  24820,
                                  24821,
                                  24822,
                                  24823 };
            AddNames(labels, helpIndex, subMenu, resMgr);

        }

        private void AddDataNamesTables(ITraceView trc, IOneOfNMenuSoftKeyInfo data)
        {
            ResourceManager resMgr = ResourceMgr;

            IOneOfNMenuSoftKeyInfo subMenu = 
                    DataNameSubmenu(data, "_tables", resMgr);
            subMenu.HelpContext = 24803;

            // Four labels pair by position with help contexts 24824 to 24827.
            string[] labels = new string[] {
                "Comp Error Summary1",
                "Comp Syms1",
                "Subchan Error Summary1",
				"MQAM Summary1"
            };
            int[] helpIndex = { 24824,  
                                  24825,
                                  24826,
                                  24827 };
            AddNames(labels, helpIndex, subMenu, resMgr);

        }

        /// <summary>
        /// Loads this class's own resource table, unlike the setup panels, which share
        /// MeasSetupPanel's table; a new manager is created on each read.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get
            {
                return new ResourceManager(typeof(TraceDetectorPanel));
            }
        }

    }
} //namespace Agilent.SA.Measurements.IdenDemod
