/*
 * Builds a variant of the marker properties soft-key panel with the same marker select,
 * relative-to, lines and trace auto-init keys as PropertiesPanel, bound per marker in the same
 * way. The marker trace key differs: instead of a menu of fixed choices, it is a branch key that
 * opens a MarkerTracePanelInfo panel. That panel is activated with OnMarkerTracePanelCreated as a
 * creation callback, which hands it an array of help contexts. The constructor subscribes to the
 * selected-marker parameter and binds once, and each later selection change rebinds the per-marker
 * keys, including the trace key's enum parameter.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.Graph.DrawCodes;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Agilent.SA.Visuals.DataDisplayRenderer;
using Agilent.SA.Visuals.MarkerRenderer;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.ADemod
{
    internal class PropertiesPanel_Stereo : SoftPanelInfo
    {
        private IDataDictionary m_data;
        protected IOneOfNMenuSoftKeyInfo m_markerSelectBtn;
        protected IOneOfNMenuSoftKeyInfo m_relativeToBtn;
        /// <summary>
        /// Branch key rather than menu key; its choices live in the MarkerTracePanelInfo it opens,
        /// and the enum it edits is set per marker through SelectedEnumParameter.
        /// </summary>
        protected IOneOfNBranchSoftKeyInfo m_markerTraceBtn;
        protected IRotarySoftKeyInfo m_markerLinesBtn;
        protected IRotarySoftKeyInfo m_markerTraceAutoInitBtn;

        /// <summary>
        /// One-based selected marker number; the per-marker arrays below are zero-based, so
        /// BindSelectedMarker indexes them with this value minus one.
        /// </summary>
        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTrace;
        private IBooleanParameterArray m_markerTraceAutoInit;
        private IBooleanParameterArray m_markerLines;
        private IIntParameterArray m_refMarker;
    

        public PropertiesPanel_Stereo(IDataDictionary data) : base(data)
        {
            m_data = data;
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_refMarker = m_data.SafeGet<IIntParameterArray>("MarkerRef");
            m_markerTrace = m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum");
            m_markerTraceAutoInit = m_data.SafeGet<IBooleanParameterArray>("MarkerTraceAuto");
            m_markerLines = m_data.SafeGet<IBooleanParameterArray>("MarkerLines");

            // Uses the same panel name as PropertiesPanel.
            Name = "PropertiesPanel";
            Title = SoftpanelResources.PropertiesTitle;
            HelpContext = 27152;
            #region Marker
            m_markerSelectBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(m_markerSelectBtn);
            m_markerSelectBtn.ButtonStyle = OneOfNBranchStyle.OneOfTwoBoldUnderlined;
            m_markerSelectBtn.SetMultilineLabels(SoftpanelResources.SelectMarker);
            m_markerSelectBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;

            // The select key writes straight to the selected-marker parameter, whose change event
            // reaches OnSelectedMarkerChanged and rebinds the other keys.
            m_markerSelectBtn.Param = data["SelectedMarker"] as IParameter;
            m_markerSelectBtn.Add((Int32)1, String.Format(SoftpanelResources.MarkerFormat, 1));
            m_markerSelectBtn.Add((Int32)2, String.Format(SoftpanelResources.MarkerFormat, 2));
            m_markerSelectBtn.Add((Int32)3, String.Format(SoftpanelResources.MarkerFormat, 3));
            m_markerSelectBtn.Add((Int32)4, String.Format(SoftpanelResources.MarkerFormat, 4));
            m_markerSelectBtn.Add((Int32)5, String.Format(SoftpanelResources.MarkerFormat, 5));
            m_markerSelectBtn.Add((Int32)6, String.Format(SoftpanelResources.MarkerFormat, 6));
            m_markerSelectBtn.Add((Int32)7, String.Format(SoftpanelResources.MarkerFormat, 7));
            m_markerSelectBtn.Add((Int32)8, String.Format(SoftpanelResources.MarkerFormat, 8));
            m_markerSelectBtn.Add((Int32)9, String.Format(SoftpanelResources.MarkerFormat, 9));
            m_markerSelectBtn.Add((Int32)10, String.Format(SoftpanelResources.MarkerFormat, 10));
            m_markerSelectBtn.Add((Int32)11, String.Format(SoftpanelResources.MarkerFormat, 11));
            m_markerSelectBtn.Add((Int32)12, String.Format(SoftpanelResources.MarkerFormat, 12));
            m_markerSelectBtn.HelpContext = 27153;
            m_markerSelectBtn.Position = 0;
            this.Add(m_markerSelectBtn);

            m_relativeToBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(m_relativeToBtn);
            m_relativeToBtn.ButtonStyle = OneOfNBranchStyle.OneOfTwoBoldUnderlined;
            m_relativeToBtn.SetMultilineLabels(SoftpanelResources.RelativeTo);
            m_relativeToBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;
            // Choices 1 to 12 are stored in the current marker's reference-marker entry once
            // BindSelectedMarker sets Param.
            m_relativeToBtn.Add((Int32)1, String.Format(SoftpanelResources.MarkerFormat, 1));
            m_relativeToBtn.Add((Int32)2, String.Format(SoftpanelResources.MarkerFormat, 2));
            m_relativeToBtn.Add((Int32)3, String.Format(SoftpanelResources.MarkerFormat, 3));
            m_relativeToBtn.Add((Int32)4, String.Format(SoftpanelResources.MarkerFormat, 4));
            m_relativeToBtn.Add((Int32)5, String.Format(SoftpanelResources.MarkerFormat, 5));
            m_relativeToBtn.Add((Int32)6, String.Format(SoftpanelResources.MarkerFormat, 6));
            m_relativeToBtn.Add((Int32)7, String.Format(SoftpanelResources.MarkerFormat, 7));
            m_relativeToBtn.Add((Int32)8, String.Format(SoftpanelResources.MarkerFormat, 8));
            m_relativeToBtn.Add((Int32)9, String.Format(SoftpanelResources.MarkerFormat, 9));
            m_relativeToBtn.Add((Int32)10, String.Format(SoftpanelResources.MarkerFormat, 10));
            m_relativeToBtn.Add((Int32)11, String.Format(SoftpanelResources.MarkerFormat, 11));
            m_relativeToBtn.Add((Int32)12, String.Format(SoftpanelResources.MarkerFormat, 12));
            m_relativeToBtn.HelpContext = 27217;
            m_relativeToBtn.Position = 1;
            this.Add(m_relativeToBtn);

            m_markerTraceBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNBranchSoftKeyInfo>(m_markerTraceBtn);
            m_markerTraceBtn.ButtonStyle = OneOfNBranchStyle.OneOfTwoBoldUnderlined;
            m_markerTraceBtn.SetMultilineLabels(SoftpanelResources.MarkerTrace);
            // The activation info names the panel type to open and passes an array holding the
            // creation handler; OnMarkerTracePanelCreated then runs with the created panel as
            // sender, which is how the help contexts reach it.
            m_markerTraceBtn.BranchContext = new SoftPanelActivationInfo(typeof(MarkerTracePanelInfo),
                                                                         new object[]{new EventHandler(OnMarkerTracePanelCreated)});
            // Same value as the first entry of the help tag array in OnMarkerTracePanelCreated.
            m_markerTraceBtn.HelpContext = 27241;
            m_markerTraceBtn.Position = 3;
            this.Add(m_markerTraceBtn);

            m_markerLinesBtn = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_markerLinesBtn);
            m_markerLinesBtn.ButtonStyle = RotaryStyle.OnOff2;
            m_markerLinesBtn.SetMultilineLabels(SoftpanelResources.Lines);
            m_markerLinesBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_markerLinesBtn.HelpContext = 27161;
            m_markerLinesBtn.Position = 5;
            this.Add(m_markerLinesBtn);

            m_markerTraceAutoInitBtn = SoftKeyInfoFactory.CreateInstance<IRotarySoftKeyInfo>(m_markerTraceAutoInitBtn);
            m_markerTraceAutoInitBtn.ButtonStyle = RotaryStyle.OnOff2;
            m_markerTraceAutoInitBtn.SetMultilineLabels(SoftpanelResources.TraceAutoInit1);
            m_markerTraceAutoInitBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_markerTraceAutoInitBtn.Position = 4;
            this.Add(m_markerTraceAutoInitBtn);
            // Both steps come after all keys exist because BindSelectedMarker writes to four of
            // them; the direct call gives the initial binding, and the subscription keeps it
            // current.
            m_selectedMarker.AfterValueChanged += OnSelectedMarkerChanged;
            BindSelectedMarker();
            #endregion
        }

        /// <summary>
        /// Receives the marker trace panel as sender and passes it a fixed list of 32 help
        /// contexts, 27241 through 27272 in order.
        /// </summary>
        private void OnMarkerTracePanelCreated(object sender, EventArgs e)
        {
            int[] helpTags = new int[]
                            {
                                27241,
                                27242,
                                27243,
                                27244,
                                27245,
                                27246,
                                27247,
                                27248,
                                27249,
                                27250,
                                27251,
                                27252,
                                27253,
                                27254,
                                27255,
                                27256,
                                27257,
                                27258,
                                27259,
                                27260,
                                27261,
                                27262,
                                27263,
                                27264,
                                27265,
                                27266,
                                27267,
                                27268,
                                27269,
                                27270,
                                27271,
                                27272
                            };
            // `as` yields null rather than throwing when the sender is not a MarkerTracePanelInfo,
            // and the null check then skips binding.
            MarkerTracePanelInfo panel = sender as MarkerTracePanelInfo;
            if (panel != null)
            {
                panel.BindHelpContext(helpTags);
            }
        }
        
        /// <summary>
        /// Same mapping as in PropertiesPanel, except that the trace key is a branch key and takes
        /// its enum through SelectedEnumParameter. Example: SelectedMarker 12 gives index 11, which
        /// is marker 12's entry in all four arrays. The value must lie between 1 and the arrays'
        /// length.
        /// </summary>
        private void BindSelectedMarker()
        {
            int sm = m_selectedMarker.Value - 1;
            m_markerTraceBtn.SelectedEnumParameter = m_markerTrace[sm];
            m_markerLinesBtn.SelectedBooleanParameter = m_markerLines[sm];
            m_relativeToBtn.Param = m_refMarker[sm];
            m_markerTraceAutoInitBtn.SelectedBooleanParameter = m_markerTraceAutoInit[sm];
        }

        /// <summary>
        /// Rebinds on every selected-marker change so the keys follow the newly chosen marker.
        /// </summary>
        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            BindSelectedMarker();
        }


    }
}
