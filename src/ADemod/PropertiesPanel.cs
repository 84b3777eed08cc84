/*
 * Builds the marker properties soft-key panel with five keys: select a marker, pick its reference
 * marker, pick its trace, toggle trace auto-init and toggle marker lines. The constructor looks up
 * the selected-marker parameter and four per-marker parameter arrays from the data dictionary,
 * then creates and adds the keys. It then binds the per-marker keys to the array entries of the
 * currently selected marker. Because it subscribes to the selected-marker parameter's change
 * event, choosing another marker rebinds the relative-to, trace, lines and auto-init keys, while
 * the select key stays bound to the single selected-marker parameter.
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
    /// <summary>
    /// Soft panel whose per-marker keys are rebound, not recreated, when the selected marker
    /// changes.
    /// </summary>
    internal class PropertiesPanel : SoftPanelInfo
    {
        /// <summary>
        /// The data dictionary passed to the constructor, also handed to the base class.
        /// </summary>
        private IDataDictionary m_data;
        protected IOneOfNMenuSoftKeyInfo m_markerSelectBtn;
        protected IOneOfNMenuSoftKeyInfo m_relativeToBtn;
        protected IOneOfNMenuSoftKeyInfo m_markerTraceBtn;
        protected IRotarySoftKeyInfo m_markerLinesBtn;
        protected IRotarySoftKeyInfo m_markerTraceAutoInitBtn;

        /// <summary>
        /// One-based number of the marker whose settings the per-marker keys edit;
        /// BindSelectedMarker subtracts one from it to index the arrays below.
        /// </summary>
        private IIntParameter m_selectedMarker;
        /// <summary>
        /// Per-marker arrays indexed from zero, so entry 0 belongs to marker 1.
        /// </summary>
        private IEnumParameterArray m_markerTrace;
        private IBooleanParameterArray m_markerTraceAutoInit;
        private IBooleanParameterArray m_markerLines;
        private IIntParameterArray m_refMarker;

        public PropertiesPanel(IDataDictionary data) : base(data)
        {
            m_data = data;
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_refMarker = m_data.SafeGet<IIntParameterArray>("MarkerRef");
            m_markerTrace = m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum");
            m_markerTraceAutoInit = m_data.SafeGet<IBooleanParameterArray>("MarkerTraceAuto");
            m_markerLines = m_data.SafeGet<IBooleanParameterArray>("MarkerLines");

            Name = "PropertiesPanel";
            Title = SoftpanelResources.PropertiesTitle;
            HelpContext = 27152;
            #region Marker
            m_markerSelectBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(m_markerSelectBtn);
            m_markerSelectBtn.ButtonStyle = OneOfNBranchStyle.OneOfTwoBoldUnderlined;
            m_markerSelectBtn.SetMultilineLabels(SoftpanelResources.SelectMarker);
            m_markerSelectBtn.MenuTitle = SoftpanelResources.SelectMarkerTitle;

            // The select key writes straight to the selected-marker parameter; that parameter's
            // change event then rebinds the other keys through OnSelectedMarkerChanged.
            m_markerSelectBtn.Param = data["SelectedMarker"] as IParameter;
            // Choice values 1 to 12 are the one-based marker numbers that BindSelectedMarker turns
            // into array indexes.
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
            // Param is not set here; BindSelectedMarker points this key at the current marker's
            // reference-marker entry, so each marker keeps its own choice from 1 to 12.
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

            m_markerTraceBtn = SoftKeyInfoFactory.CreateInstance<IOneOfNMenuSoftKeyInfo>(m_markerTraceBtn);
            m_markerTraceBtn.ButtonStyle = OneOfNBranchStyle.OneOfTwoBoldUnderlined;
            m_markerTraceBtn.SetMultilineLabels(SoftpanelResources.MarkerTrace);
            m_markerTraceBtn.MenuTitle = SoftpanelResources.MarkerTraceTitle;
            m_markerTraceBtn.Add((MarkerTrace)MarkerTrace1Choices.Spectrum, SoftpanelResources.RfSpectrum, 27155);
            m_markerTraceBtn.Add((MarkerTrace)MarkerTrace1Choices.DemodCurrentTrace, SoftpanelResources.Demod, 27156);
            m_markerTraceBtn.Add((MarkerTrace)MarkerTrace1Choices.DemodAvgTrace, SoftpanelResources.DemodAvg, 27157);
            m_markerTraceBtn.Add((MarkerTrace)MarkerTrace1Choices.DemodMaxTrace, SoftpanelResources.DemodMax, 27158);
            m_markerTraceBtn.Add((MarkerTrace)MarkerTrace1Choices.DemodMinTrace, SoftpanelResources.DemodMin, 27159);
            m_markerTraceBtn.Add((MarkerTrace)MarkerTrace1Choices.AfSpectrum, SoftpanelResources.AFSpectrum, 27160);
            // The two extra trace choices appear only when the license check passes and the data
            // dictionary is named "FM"; otherwise the menu offers the six choices above.
            if (LicenseUtils.IsOptionAFPLicensed && data.Name == "FM")
            {
                m_markerTraceBtn.Add((MarkerTrace)MarkerTrace1Choices.Envelope, "RF Envelope", 56008);
                m_markerTraceBtn.Add((MarkerTrace)MarkerTrace1Choices.DemodRaw, "Demod Raw", 56009);
            }
            m_markerTraceBtn.HelpContext = 27154;
            m_markerTraceBtn.Position = 3;
            this.Add(m_markerTraceBtn);

            // On/Off toggle whose boolean parameter is the current marker's entry in the lines
            // array, assigned in BindSelectedMarker.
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
            m_markerTraceAutoInitBtn.HelpContext = 27236;
            m_markerTraceAutoInitBtn.Position = 4;
            this.Add(m_markerTraceAutoInitBtn);
            // Subscribing and binding come after every key exists because BindSelectedMarker
            // writes to four of them; the direct call gives the keys their initial binding for the
            // marker selected at construction.
            m_selectedMarker.AfterValueChanged += OnSelectedMarkerChanged;
            BindSelectedMarker();
            #endregion
        }
        /// <summary>
        /// Points each per-marker key at the selected marker's array entry. Example: SelectedMarker
        /// 3 gives index 2, so the trace, lines, relative-to and auto-init keys all edit marker 3's
        /// entries. The selected value must be at least 1 and no larger than the arrays' length for
        /// the index to be in range.
        /// </summary>
        private void BindSelectedMarker()
        {
            int sm = m_selectedMarker.Value - 1;
            m_markerTraceBtn.Param = m_markerTrace[sm];
            m_markerLinesBtn.SelectedBooleanParameter = m_markerLines[sm];
            m_relativeToBtn.Param = m_refMarker[sm];
            m_markerTraceAutoInitBtn.SelectedBooleanParameter = m_markerTraceAutoInit[sm];
        }

        /// <summary>
        /// Handler for the selected-marker change event; rebinding after each change keeps the keys
        /// editing the newly chosen marker rather than the previous one.
        /// </summary>
        private void OnSelectedMarkerChanged(object sender, EventArgs e)
        {
            BindSelectedMarker();
        }


    }
}
