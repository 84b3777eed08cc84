/*
 * Builds the marker-trace soft panel: six one-of-N keys, one per MarkerTrace value, grouped in a
 * single OneOfNInfoList. The list's bound parameter follows the selected marker. The constructor
 * reads "MarkerTraceEnum" (one enum parameter per marker) and "SelectedMarker", then builds the
 * keys. Afterwards it rebinds the list whenever SelectedMarker changes and whenever the panel's
 * ActiveContext runs, so the keys show and set the trace of the current marker.
 */
using Agilent.SA.Application;using Agilent.SA.Application.ResourceCatalog;using Agilent.SA.Common;using Agilent.SA.FrameworkCore;using System;using System.Collections.Generic;using System.Collections.ObjectModel;using System.Linq;using System.Text;using System.Threading.Tasks;using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ISDBTEvmMeasurement
{
    internal class SelectTracePanelInfo : SoftPanelInfo
    {
        private IOneOfNSelectionSoftKeyInfo m_PolarTraceButton;
        private IOneOfNSelectionSoftKeyInfo m_MERvsCarrButton;
        private IOneOfNSelectionSoftKeyInfo m_AmpvsCarrButton;
        private IOneOfNSelectionSoftKeyInfo m_PhasevsCarrButton;
        private IOneOfNSelectionSoftKeyInfo m_GDvsCarrButton;
        private IOneOfNSelectionSoftKeyInfo m_AmpvsTimeButton;

        private IEnumParameterArray m_MarkerTraceArray;
        private IIntParameter m_SelectedMarker;

        public SelectTracePanelInfo(global::Agilent.SA.InstInterfaces.IDataDictionary data, object[] args_event) : base(data, args_event)
        {
            m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_SelectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");

            // AddKeys must run before the handlers are hooked, because OnSelectedMarkerChanged
            // indexes OneOfNInfoListCollection[0], which AddKeys creates.
            AddKeys(args_event);
            AddEventInfo(m_SelectedMarker, new EventHandler(OnSelectedMarkerChanged), "AfterValueChanged", true);

            // Runs the same rebinding through the ActiveContext hook, so the binding comes from
            // the current marker without waiting for a value change.
            this.ActiveContext = (EventHandler)((object sender, EventArgs args) =>
            {
                OnSelectedMarkerChanged(sender, args);
            });
        }

        protected void OnSelectedMarkerChanged(Object sender, EventArgs args)
        {
            // SelectedMarker is 1-based while the array is 0-based, so marker 1 reads element 0
            // and marker 3 reads element 2. Index 0 of the collection is the list that AddKeys
            // adds.
            OneOfNInfoListCollection[0].BindParameter = (IParameter)m_MarkerTraceArray[m_SelectedMarker.Value - 1];
        }

        private void AddKeys(object[] args)
        {
            Title = SoftpanelResources.MarkerTrace;
            Name = "_MarkerTrace";
            HelpContext = 40338;

            m_PolarTraceButton = AddOneOfN("m_PolarTraceButton", "Polar Trace");
            m_MERvsCarrButton = AddOneOfN("m_MERvsCarrButton", "MER/EVM vs.", "Carr/Freq");
            m_AmpvsCarrButton = AddOneOfN("m_AmpvsCarrButton", "Amptd vs. Carr");
            m_PhasevsCarrButton = AddOneOfN("m_PhasevsCarrButton", "Phase vs. Carr");
            m_GDvsCarrButton = AddOneOfN("m_GDvsCarrButton", "GD vs. Carr");
            m_AmpvsTimeButton = AddOneOfN("m_AmpvsTimeButton", "Amptd vs. Time");

            m_PolarTraceButton.ButtonData = MarkerTrace.Polar;
            m_MERvsCarrButton.ButtonData = MarkerTrace.MERvsCarrier;
            m_AmpvsCarrButton.ButtonData = MarkerTrace.AmptdvsCarrier;
            m_PhasevsCarrButton.ButtonData = MarkerTrace.PhasevsCarrier;
            m_GDvsCarrButton.ButtonData = MarkerTrace.GDvsCarrier;
            m_AmpvsTimeButton.ButtonData = MarkerTrace.AmptdvsTime;

            // args must hold at least one element. If the first element is an EventHandler, it
            // becomes the Click handler of all six keys; otherwise `as` gives null and no handler
            // is set.
            EventHandler evtHandler = args[0] as EventHandler;
            m_PolarTraceButton.Click = evtHandler;
            m_MERvsCarrButton.Click = evtHandler;
            m_AmpvsCarrButton.Click = evtHandler;
            m_PhasevsCarrButton.Click = evtHandler;
            m_GDvsCarrButton.Click = evtHandler;
            m_AmpvsTimeButton.Click = evtHandler;

            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[]
            {
                m_PolarTraceButton,
                m_MERvsCarrButton,
                m_AmpvsCarrButton,
                m_PhasevsCarrButton,                
                m_GDvsCarrButton,
                m_AmpvsTimeButton
            });
            OneOfNInfoListCollection.Add(list);
        }

        private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
        {
            IOneOfNSelectionSoftKeyInfo key = null;
            key = SoftKeyInfoFactory.CreateInstance(key);
            key.Name = name;
            key.LabelText1 = label;
            key.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.ThreeRow;

            // A key given a second label switches from the ThreeRow style to OneLineTwoRows, as
            // "MER/EVM vs." / "Carr/Freq" does.
            if (label2 != null)
            {
                key.LabelText2 = label2;
                key.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.OneLineTwoRows;
            }

            key.BranchContext = ReturnToPrevious;

            Add(key);

            return key;
        }
    }
}
