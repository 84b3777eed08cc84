/*
 * Builds the main marker soft panel for the ADemod measurement and keeps its mode keys and active
 * function in step with the selected marker. CreateMarkerPanel looks up the marker arrays and adds
 * several keys: a marker selector, the Normal, Delta, Fixed and Off mode keys grouped as a
 * one-of-N list, a Properties flyout, an optional marker table toggle and an All Markers Off key.
 * The constructor then subscribes to every marker's mode and to SelectedMarker. A new selection
 * rebinds the mode list to that marker's mode parameter, while a mode change or panel activation
 * re-targets the container's active function at the selected marker's X value. Marker numbers are
 * 1-based and the arrays are 0-based.
 */
using System;
using System.Windows.Forms;
using Keysight.SA.Data;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.ADemod
{
    internal class MarkerPanel : Agilent.SA.Application.SoftPanelInfo
    {
        // soft keys
        protected Agilent.SA.Application.IOneOfNMenuSoftKeyInfo m_markerSelectBtn;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_normal;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_delta;
        protected Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_off;
        protected Agilent.SA.Application.IOneOfNSelectionBranchSoftKeyInfo m_fixed;
        protected Agilent.SA.Application.OneOfNInfoList m_modeSelections;
        protected Agilent.SA.Application.IBranchSoftKeyInfo m_properties;
        protected Agilent.SA.Application.IRotarySoftKeyInfo m_markerTableBtn;
        protected Agilent.SA.Application.IImmediateActionSoftKeyInfo m_allOff;

        private Agilent.SA.InstInterfaces.IDataDictionary m_data;
        private Keysight.SA.Data.IEnumParameterArray m_markerModes;
        private Keysight.SA.Data.ITimeFreqParameterArray m_markerX;
        private Keysight.SA.Data.IIntParameter m_selectedMarker;
        private Keysight.SA.Data.IBooleanParameter m_markerTableState;

        /* constructor *******************************************************/
        public MarkerPanel(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Must run before the subscriptions below, since it fills m_markerModes and
            // m_selectedMarker, which would otherwise still be null.
            CreateMarkerPanel(data);

            ActiveContext += new EventHandler(OnActiveContext);

            // when any marker mode changes, the marker panel may need to update the selected soft key
            foreach (IEnumParameter markerParam in m_markerModes)
            {
                markerParam.AfterValueChanged += new EventHandler(OnMarkerModeChanged);
            }

            // when the selected marker changes, we need to update the marker mode soft keys
            m_selectedMarker.AfterValueChanged += new EventHandler(OnSelectedMarkerChanged);
        }

        /// <summary>
        /// Public, but called by the constructor; it stores the dictionary and fills every field
        /// that the event handlers later read.
        /// </summary>
        public void CreateMarkerPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
        {
            m_data = data;
            // find array parameters
            m_markerModes = m_data.SafeGet<IEnumParameterArray>("MarkerMode");
            m_markerX = m_data.SafeGet<ITimeFreqParameterArray>("MarkerX");
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");

            Name = "MarkerPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTitle;
            this.HelpContext = 27216;

            // Marker select button
            m_markerSelectBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerSelectBtn);
            m_markerSelectBtn.ButtonStyle = Agilent.SA.AppCommon.OneOfNBranchStyle.Flyout;
            m_markerSelectBtn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarker);
            m_markerSelectBtn.MenuTitle = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.SelectMarkerTitle;
            // The selector writes SelectedMarker directly. Its twelve entries use the values 1 to
            // 12 as keys, which the 0-based arrays index as 0 to 11.
            m_markerSelectBtn.Param = data["SelectedMarker"] as Keysight.SA.Data.IParameter;
            m_markerSelectBtn.Add(1, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,1));
            m_markerSelectBtn.Add(2, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,2));
            m_markerSelectBtn.Add(3, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,3));
            m_markerSelectBtn.Add(4, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,4));
            m_markerSelectBtn.Add(5, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,5));
            m_markerSelectBtn.Add(6, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,6));
            m_markerSelectBtn.Add(7, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,7));
            m_markerSelectBtn.Add(8, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,8));
            m_markerSelectBtn.Add(9, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,9));
            m_markerSelectBtn.Add(10, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,10));
            m_markerSelectBtn.Add(11, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat,11));
            m_markerSelectBtn.Add(12, string.Format(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerFormat, 12));
            m_markerSelectBtn.Position = 0;
            m_markerSelectBtn.HelpContext = 27145;
            this.Add(m_markerSelectBtn);

            // Normal
            m_normal = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_normal);
            m_normal.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Normal);
            // ButtonData matches this key to its MarkerMode value within the one-of-N list.
            m_normal.ButtonData = MarkerMode.MarkerNormal;
            m_normal.HelpContext = 27146;
            m_normal.Position = 1;
            this.Add(m_normal);

            // Delta
            m_delta = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_delta);
            m_delta.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Delta);
            m_delta.ButtonData = MarkerMode.MarkerDelta;
            m_delta.HelpContext = 27147;
            m_delta.Position = 2;
            this.Add(m_delta);

            // Fixed
            m_fixed = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_fixed);
            // Besides standing for the Fixed mode, this key branches to MarkerAdjustPanel in a
            // flyout, where the fixed marker's X or Y coordinate is chosen.
            m_fixed.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Flyout;
            m_fixed.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Fixed);
            m_fixed.ButtonData = MarkerMode.MarkerFixed;
            m_fixed.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(MarkerAdjustPanel));
            m_fixed.HelpContext = 27148;
            m_fixed.Position = 3;
            this.Add(m_fixed);

            // Off
            m_off = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_off);
            m_off.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off);
            m_off.ButtonData = MarkerMode.MarkerOff;
            m_off.HelpContext = 27151;
            m_off.Position = 4;
            this.Add(m_off);

            // The list must hold all four keys before BindSelectedMarker assigns its parameter, so
            // these two lines cannot swap.
            m_modeSelections = new Agilent.SA.Application.OneOfNInfoList(m_normal,m_delta,m_fixed,m_off);
            BindSelectedMarker();
            OneOfNInfoListCollection.Add(m_modeSelections);

            // Properties
            m_properties = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_properties);
            m_properties.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Flyout;
            m_properties.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Properties);
            // The data dictionary named FMSTereo gets the stereo properties panel and no help
            // context on this key, while every other name gets PropertiesPanel.
            if (m_data.Name != "FMSTereo")
            {
                m_properties.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(PropertiesPanel));
                m_properties.HelpContext = 27152;
            }
            else
            {
                m_properties.BranchContext = new Agilent.SA.Application.SoftPanelActivationInfo(typeof(PropertiesPanel_Stereo));
            }
            m_properties.Position = 5;
            this.Add(m_properties);

            if (m_data.Name != "FMSTereo" && LicenseUtils.IsOptionAFPLicensed)
            {
                AddPageBreak();

                // MarkerTableState is fetched only in this branch, so m_markerTableState stays
                // null when the branch is skipped.
                m_markerTableState = data.SafeGet<IBooleanParameter>("MarkerTableState");

                // Marker Table
                m_markerTableBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerTableBtn);
                m_markerTableBtn.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Binary;
                m_markerTableBtn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTable);
                m_markerTableBtn.AddElement(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.On,
                                                Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Off);
                m_markerTableBtn.HelpContext = 56010;
                // A press while the key is disabled posts a settings-conflict error through
                // OnDisabledClick.
                m_markerTableBtn.DisabledClick = new System.EventHandler(OnDisabledClick);
                m_markerTableBtn.Position = 0;
                m_markerTableBtn.SelectedBooleanParameter = m_markerTableState;
                Add(m_markerTableBtn);
            }

            // All Markers Off
            m_allOff = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_allOff);
            m_allOff.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.AllMarkersOff);
            m_allOff.HelpContext = 27162;
            if (LicenseUtils.IsOptionAFPLicensed)
            {
                m_allOff.Position = 5;
            }
            else
            {
                m_allOff.Position = 6;
            }
            this.Add(m_allOff);

            m_allOff.Click += AllOffClick;
        }

        private void AllOffClick(object sender, EventArgs e)
        {
            // Delegates the work to MarkerAllOffImmAction, built over the same data dictionary as
            // this panel.
            MarkerAllOffImmAction immAction = new MarkerAllOffImmAction(m_data);
            if (immAction != null)
            {
                immAction.Execute();
            }
        }

        private void BindSelectedMarker()
        {
            // SelectedMarker 1 maps to m_markerModes[0]; rebinding the list makes the four mode
            // keys show only that marker's mode.
            int markerIndex = (m_selectedMarker.Value - 1);
            m_modeSelections.BindParameter = m_markerModes[markerIndex];
        }

        private void OnSelectedMarkerChanged(object sender, System.EventArgs e)
        {
            BindSelectedMarker();
        }

        /// <summary>
        /// Raised by any marker's mode parameter, not just the selected one, but the refresh always
        /// reads the selected marker's mode.
        /// </summary>
        private void OnMarkerModeChanged(object sender, System.EventArgs e)
        {
            SetMarkerXActiveFunction();
        }

        private void OnActiveContext(Object sender, EventArgs e)
        {
            SetMarkerXActiveFunction();
        }

        /// <summary>
        /// Public so it can be called outside the event handlers. It reads the selected marker's
        /// mode first, then acts only if the panel sits in a SoftPanelContainer.
        /// </summary>
        public void SetMarkerXActiveFunction()
        {
            int markerIndex = m_selectedMarker.Value - 1;
            MarkerMode mode = (MarkerMode)m_markerModes[markerIndex].Value;

            Agilent.SA.AppCommon.SoftPanelContainer pc = ParentControl as Agilent.SA.AppCommon.SoftPanelContainer;
            if (pc != null)
            {
                Agilent.SA.Application.SoftPanelInfo current = pc.GetCurrentInformation();

                // Off and Fixed clear the active function's object and return without touching
                // DisplayName; a fixed marker is edited through MarkerAdjustPanel instead.
                if (mode == MarkerMode.MarkerOff || mode == MarkerMode.MarkerFixed)
                {
                    pc.ActiveFunction.SelectedObject = null;
                    return;
                }
                else if (mode == MarkerMode.MarkerDelta)
                {
                    // Example: marker 2 in Delta mode gets the Marker text followed by " 2 Δ",
                    // while Normal mode drops the delta sign.
                    m_markerX[markerIndex].DisplayName = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Marker + " " + (markerIndex + 1).ToString() + " Δ";
                }
                else
                {
                    m_markerX[markerIndex].DisplayName = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Marker + " " + (markerIndex + 1).ToString();
                }

                // Normal and Delta both end here, which makes the marker's X parameter the value
                // the active function edits.
                pc.ActiveFunction.SelectedObject = m_markerX[markerIndex];
            }
        }

        private void OnDisabledClick(object sender, System.EventArgs e)
        {
            // Fetches the message service anew on each disabled click rather than holding it in a
            // field.
            Agilent.SA.InstInterfaces.IMessageService service = Agilent.SA.InstInterfaces.InstrumentServiceProvider.GetService<Agilent.SA.InstInterfaces.IMessageService>();
            service.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SettingsConflict, Agilent.SA.Application.ResourceCatalog.files.Common.CommonResources.SettingsConflictMsg);
        }
    }
}
