/*
 * Builds the marker-trace soft panel: seven mutually exclusive keys, each tagged with a
 * MarkerTrace value, pick which trace the currently selected marker reads. The keys form a single
 * group whose bound parameter is not fixed. Instead it is re-pointed to the element of the
 * "MarkerTraceEnum" parameter array that belongs to the value of "SelectedMarker". This happens
 * whenever that value changes and again each time the panel becomes active. Every key shares the
 * click handler passed as the first constructor argument and returns to the previous panel after a
 * press.
 */
using MeasPresentation.Common.ResourceCatalog;

namespace Agilent.SA.Measurements.DTMBEvmMeasurement
{
    using MeasCore.Common;
    using System;
    using Agilent.SA.Application;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.MeasCore;
    using Agilent.SA.MeasPresentation;
    using Agilent.SA.MeasPresentation.Common;
    using Agilent.SA.PresentationCommon;
    using Agilent.SA.Types;
    using Keysight.NativeMemory.Arrays;
    using Keysight.SA.Data;
    using Keysight.SA.InstConfInterfaces;

    /// <summary>
    /// Select Trace Panel
    /// </summary>
    internal class SelectTracePanelInfo : SoftPanelInfo
    {
        #region Button Info
        private IOneOfNSelectionSoftKeyInfo m_PolarTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_MERvsCarrButton;
        private IOneOfNSelectionSoftKeyInfo m_SpectrumButton;
        private IOneOfNSelectionSoftKeyInfo m_AmpvsCarrButton;
        private IOneOfNSelectionSoftKeyInfo m_PhasevsCarrButton;
        private IOneOfNSelectionSoftKeyInfo m_GDvsCarrButton;
        private IOneOfNSelectionSoftKeyInfo m_AmpvsTimeButton;
        #endregion

        /// <summary>
        /// One enum parameter per marker, indexed by marker number minus one.
        /// </summary>
        IEnumParameterArray m_MarkerTraceArray;
        IIntParameter m_SelectedMarker;

        public SelectTracePanelInfo(IDataDictionary data, object[] args_event)
            : base(data, args_event)
        {
            m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_SelectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");

            // Must run before the event is registered, because OnSelectedMarkerChanged indexes
            // OneOfNInfoListCollection[0], which only exists once AddKeys has added the group.
            AddKeys(args_event);
            base.AddEventInfo(m_SelectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);

            // Rebinds on activation too, so the highlighted key matches the marker chosen while
            // this panel was not shown.
            this.ActiveContext = (sender, args) =>
            {
                OnSelectedMarkerChanged(sender, args);
            };

        }

        protected void OnSelectedMarkerChanged(object sender, EventArgs args)
        {
            // Marker numbers start at 1 while the array starts at 0; for example, a SelectedMarker
            // value of 3 binds array element 2.
            this.OneOfNInfoListCollection[0].BindParameter = m_MarkerTraceArray[m_SelectedMarker.Value - 1];
        }

        private void AddKeys(object[] args)
        {
            //	Select Trace Panel
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MarkerTrace;
            this.Name = "_MarkerTrace";
            this.HelpContext = 30944;

            //Add SoftKey buttons	

            m_PolarTraceButton = AddOneOfN("m_PolarTraceButton", "Polar Trace", null);
            // Passing a second label switches this key to the two-label style in AddOneOfN.
            m_MERvsCarrButton = AddOneOfN("m_MERvsCarrButton", "MER/EVM vs.", "Carr/Freq");
            m_SpectrumButton = AddOneOfN("m_SpectrumButton", "Spectrum", null);
            m_AmpvsCarrButton = AddOneOfN("m_AmpvsCarrButton", "Amptd vs. Carr", null);
            m_PhasevsCarrButton = AddOneOfN("m_PhasevsCarrButton", "Phase vs. Carr", null);
            m_GDvsCarrButton = AddOneOfN("m_GDvsCarrButton", "GD vs. Carr", null);
            m_AmpvsTimeButton = AddOneOfN("m_AmpvsTimeButton", "Amptd vs. Time", null);

            m_PolarTraceButton.ButtonData = MarkerTrace.ConstellationTrace;
            m_SpectrumButton.ButtonData = MarkerTrace.SpectrumTrace;
            m_MERvsCarrButton.ButtonData = MarkerTrace.MeasResultTrace;
            m_AmpvsCarrButton.ButtonData = MarkerTrace.MagTrace;
            m_PhasevsCarrButton.ButtonData = MarkerTrace.PhaseTrace;
            m_GDvsCarrButton.ButtonData = MarkerTrace.GroupDelayTrace;
            m_AmpvsTimeButton.ButtonData = MarkerTrace.MagVsTimeTrace;

            // The as cast yields null when args[0] is not an EventHandler, and the keys then get a
            // null Click.
            EventHandler handler = args[0] as EventHandler;
            m_PolarTraceButton.Click = handler;
            m_MERvsCarrButton.Click = handler;
            m_AmpvsCarrButton.Click = handler;
            m_PhasevsCarrButton.Click = handler;
            m_GDvsCarrButton.Click = handler;
            m_AmpvsTimeButton.Click = handler;
            m_SpectrumButton.Click = handler;

            // The group is the only one in the collection, so it is the entry at index 0 that
            // OnSelectedMarkerChanged rebinds.
            OneOfNInfoList groupList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] {
                    m_PolarTraceButton,
                    m_MERvsCarrButton,
                    m_SpectrumButton,
                    m_AmpvsCarrButton,
                    m_PhasevsCarrButton,
                    m_GDvsCarrButton,
                    m_AmpvsTimeButton
                }
            );
            this.OneOfNInfoListCollection.Add(groupList);
        }

  
        /// <summary>
        /// Creates a one-of-N key, labels it, sets it to return to the previous panel and adds it
        /// to this panel before returning it.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo retval = null;
            // The null local only gives its declared type to the factory call, which returns the
            // new instance.
            retval = SoftKeyInfoFactory.CreateInstance(retval);

            retval.Name = name;
            retval.LabelText1 = label;
            retval.ButtonStyle = ImmediateActionStyle.SingleLabel;

            // With no second label the key keeps the single-label style set just above.
            if (label2 != null)
            {
                retval.LabelText2 = label2;
                retval.ButtonStyle = ImmediateActionStyle.TwoLabels;
            }
            retval.BranchContext = ReturnToPrevious;
            Add(retval);
            return retval;
        }
    }
}
