/*
 * Builds the flyout panel reached from the Fixed marker mode key, with X and Y soft keys that
 * choose which coordinate of the selected marker is adjusted. The choice is stored in the
 * FixedMarkerAdj enum parameter, which is bound to both keys through a one-of-N list. Each click,
 * and each activation of the panel, calls UpdateFixedMarkerDisplayName. That method labels the
 * selected marker's X or Y parameter and makes it the object of the container's active function.
 */
using System;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ADemod
{
	internal class MarkerAdjustPanel : Agilent.SA.Application.SoftPanelInfo
    {
        // soft keys
        private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_markerXBtn;
        private Agilent.SA.Application.IOneOfNSelectionSoftKeyInfo m_markerYBtn;
        private Agilent.SA.InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// Per-marker arrays indexed from 0, while SelectedMarker holds a 1-based number, so every
        /// lookup subtracts 1 first.
        /// </summary>
        private Keysight.SA.Data.ITimeFreqParameterArray m_markerX;
        private Keysight.SA.Data.ISwitchableParameterArray m_markerY;
        /// <summary>
        /// Holds FIXED_PT_X or FIXED_PT_Y; the X/Y one-of-N list is bound to it, so the lit key
        /// follows the parameter.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_fixedMarkerAdj;
        private Keysight.SA.Data.IIntParameter m_selectedMarker;

        protected Agilent.SA.Application.OneOfNInfoList m_xySelection;

        public MarkerAdjustPanel(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {

            m_data = data;
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerX = m_data.SafeGet<ITimeFreqParameterArray>("MarkerX");
            m_markerY = m_data.SafeGet<ISwitchableParameterArray>("MarkerY");
            m_fixedMarkerAdj = m_data.SafeGet<IEnumParameter>("FixedMarkerAdj");

            Name = "MarkerAdjustPanel";
            Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerAdjustTitle;

            m_markerXBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerXBtn);
            m_markerXBtn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerX);
            // ButtonData ties each key to the enum value it stands for within the one-of-N list.
            m_markerXBtn.ButtonData = fixedMarkerAdjType.FIXED_PT_X;
            m_markerXBtn.HelpContext = 27149;
            m_markerXBtn.Position = 0;
            Add(m_markerXBtn);
            m_markerXBtn.Click += OnAdjXClick;

            m_markerYBtn = Agilent.SA.Application.SoftKeyInfoFactory.CreateInstance(m_markerYBtn);
            m_markerYBtn.SetMultilineLabels(Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerY);
            m_markerYBtn.ButtonData = fixedMarkerAdjType.FIXED_PT_Y;
            m_markerYBtn.HelpContext = 27150;
            m_markerYBtn.Position = 1;
            Add(m_markerYBtn);
            m_markerYBtn.Click += OnAdjYClick;

            // Added with +=, so this handler runs alongside any others already attached to
            // ActiveContext.
            ActiveContext += new EventHandler(OnActiveContext);
            m_xySelection = new Agilent.SA.Application.OneOfNInfoList(m_markerXBtn, m_markerYBtn);

            // Binding after both keys are in the list lets the X/Y selection reflect
            // FixedMarkerAdj.
            m_xySelection.BindParameter = m_fixedMarkerAdj;
            OneOfNInfoListCollection.Add(m_xySelection);
            this.HelpContext = 27148;
        }

        /// <summary>
        /// Both overrides only forward to the base, so the panel adds no subscriptions of its own
        /// here.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
        }

        private void OnActiveContext(Object sender, EventArgs e)
        {
            UpdateFixedMarkerDisplayName();
        }

        private void OnAdjXClick(object sender, System.EventArgs e)
        {
            // The parameter is set before refreshing so that the update reads the new choice
            // rather than the previous one.
            m_fixedMarkerAdj.Value = fixedMarkerAdjType.FIXED_PT_X;
            UpdateFixedMarkerDisplayName();
        }

        private void OnAdjYClick(object sender, System.EventArgs e)
        {
            m_fixedMarkerAdj.Value = fixedMarkerAdjType.FIXED_PT_Y;
            UpdateFixedMarkerDisplayName();
        }

        private void UpdateFixedMarkerDisplayName()
        {
            // Does nothing unless the panel is hosted in a SoftPanelContainer, because the active
            // function being re-targeted belongs to that container.
            Agilent.SA.AppCommon.SoftPanelContainer pc = ParentControl as Agilent.SA.AppCommon.SoftPanelContainer;
            if (pc != null)
            {
                // Converts the 1-based selected marker to an array index; for example, marker 4
                // gives index 3.
                int markerIndex = m_selectedMarker.Value - 1;
                fixedMarkerAdjType fixedAdjType = (fixedMarkerAdjType)m_fixedMarkerAdj.Value;
                // Any value other than FIXED_PT_X falls through to the Y branch.
                if (fixedAdjType == fixedMarkerAdjType.FIXED_PT_X)
                {
                    // For marker 4 this yields the Marker resource text followed by " 4 X", and
                    // the Y branch uses " 4 Y".
                    m_markerX[markerIndex].DisplayName = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Marker + " " + (markerIndex + 1).ToString() + " X";
                    pc.ActiveFunction.SelectedObject = m_markerX[markerIndex];
                }
                else
                {
                    m_markerY[markerIndex].DisplayName = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.Marker + " " + (markerIndex + 1).ToString() + " Y";
                    pc.ActiveFunction.SelectedObject = m_markerY[markerIndex];
                }
            }

        }

	}
}
