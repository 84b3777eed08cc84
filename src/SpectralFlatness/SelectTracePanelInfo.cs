/*
 * Builds the soft panel that picks which trace (flatness, upper limit or lower limit) the
 * currently selected marker sits on. Initialize creates three select-action keys and groups them
 * in a single one-of-N list, which becomes the first entry of OneOfNInfoListCollection.
 * BindParameter then points that list at the element of the MarkerTraceEnum parameter array that
 * belongs to the selected marker. Whenever the SelectedMarker parameter changes, the handler wired
 * in ConnectEvents rebinds, so the same three keys show and set the trace of whichever marker is
 * current.
 */
#region Using directives
using System;
using System.Diagnostics.CodeAnalysis;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Keysight.SA.Data;

#endregion

namespace Agilent.SA.Measurements.SpectralFlatness
{
    /// <summary>
    /// Select Flatness/Upper limit/Lower limit trace's panel
    /// </summary>
    internal class SelectTracePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Keys start null and are filled by the factory in Initialize; each carries in ButtonData
        /// the MarkerTrace value it stands for.
        /// </summary>
        IOneOfNSelectionSoftKeyInfo flatnessButton;
        IOneOfNSelectionSoftKeyInfo upperLimitButton;
        IOneOfNSelectionSoftKeyInfo lowerLimitButton;

        /// <summary>
        /// construct function
        /// </summary>
        /// <param name="dic"></param>
        public SelectTracePanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
            
        }

        /// <summary>
        /// construct function
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="args"></param>
        public SelectTracePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Initialize must run first: the handlers below receive a panel whose keys already
            // exist, and BindParameter reads OneOfNInfoListCollection[0], which only Initialize
            // adds.
            Initialize();

            // Any EventHandler found in args is invoked once with this panel and empty event args;
            // other argument types are ignored, and a null args array skips this step.
            if (args != null)
                foreach (object o in args)
                    if (o is EventHandler)
                        ((EventHandler)o)(this, EventArgs.Empty);

            BindParameter();
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            IIntParameter selectedMarkerParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // Subscribing here lets the panel follow marker changes, because each new
            // SelectedMarker value triggers BindParameter.
            selectedMarkerParameter.AfterValueChanged +=
                new EventHandler(selectedMarker_ValueChanged);
        }
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            IIntParameter selectedMarkerParameter = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            // Removing a freshly created delegate still detaches the earlier one, since delegates
            // compare equal by target and method.
            selectedMarkerParameter.AfterValueChanged -=
                new EventHandler(selectedMarker_ValueChanged);
        }
        // handle selected marker value changed
        private void selectedMarker_ValueChanged(object sender, EventArgs e)
        {
            BindParameter();
        }

        /// <summary>
        /// Action method
        /// To Initialize
        /// </summary>
        private void Initialize()
        {
            flatnessButton = SoftKeyInfoFactory.CreateInstance(flatnessButton);
            upperLimitButton = SoftKeyInfoFactory.CreateInstance(upperLimitButton);
            lowerLimitButton = SoftKeyInfoFactory.CreateInstance(lowerLimitButton);

            // Setup the SelectFlatnessTrace button
            flatnessButton.ButtonData = MarkerTrace.Flatness;
            // All three keys share the same style, branch context and help topic; only their data,
            // labels and names differ.
            flatnessButton.ButtonStyle = ImmediateActionStyle.SelectAction;
            flatnessButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            flatnessButton.LabelText1 = "Flatness";
            flatnessButton.LabelText2 = "Trace";
            flatnessButton.Name = "flatnessButton";
            flatnessButton.HelpContext = (int)HelpCatalog.MarkerSelectLimit;

            // Setup the SelectUpperLimitTrace button
            upperLimitButton.ButtonData = MarkerTrace.UpperLimit;
            upperLimitButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            upperLimitButton.ButtonStyle = ImmediateActionStyle.SelectAction;
            upperLimitButton.LabelText1 = "Upper";
            upperLimitButton.LabelText2 = "Limit";
            upperLimitButton.Name = "upperLimitButton";
            upperLimitButton.HelpContext = (int)HelpCatalog.MarkerSelectLimit;

            // Setup the SelectLowerLimitTrace button
            lowerLimitButton.BranchContext = SoftPanelInfo.ReturnToPrevious;
            lowerLimitButton.ButtonData = MarkerTrace.LowerLimit;
            lowerLimitButton.ButtonStyle = ImmediateActionStyle.SelectAction;
            lowerLimitButton.LabelText1 = "Lower";
            lowerLimitButton.LabelText2 = "Limit";
            lowerLimitButton.Name = "lowerLimitButton";
            lowerLimitButton.HelpContext = (int)HelpCatalog.MarkerSelectLimit;

            //set the hardkey and softkeys property
            this.Add(flatnessButton);
            this.Add(upperLimitButton);
            this.Add(lowerLimitButton);

            this.Name = "SelectTracePanelInfo";
            this.Title = "Select Trace";
            this.HelpContext = (int)HelpCatalog.MarkerSelectLimit;
            // Grouping the three keys in one OneOfNInfoList lets a single parameter be bound to
            // them together; this list is index 0 in the collection, which BindParameter relies
            // on.
            OneOfNInfoList allSelectTraceLL = new OneOfNInfoList();
            allSelectTraceLL.AddRange(new IOneOfNSelectionInfo[] { flatnessButton, upperLimitButton, lowerLimitButton });
            OneOfNInfoListCollection.Add(allSelectTraceLL);
        }

        /// <summary>
        /// bind the facotry enum parameter 
        /// </summary>
        private void BindParameter()
        {
            // SelectedMarker is read as one-based: marker 1 binds element 0 of MarkerTraceEnum,
            // and marker 4 binds element 3. The value is read fresh on every call, so rebinding
            // after a marker change picks up the new index.
            IIntParameter markerParameterNumber = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            var selectTraceOneOfN = OneOfNInfoListCollection[0];
            selectTraceOneOfN.BindParameter =
                _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum")[
                markerParameterNumber.Value - 1];
        }
    }
}
