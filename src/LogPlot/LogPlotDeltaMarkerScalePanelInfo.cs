/*
 * Soft panel for choosing the delta marker scale of the currently selected marker: absolute,
 * octave slope or decade slope. Three one-of-N keys are created, configured and added. They are
 * then grouped in a list bound to one element of the per-marker DeltaMarkerScale enum array,
 * chosen by the SelectedMarker value. The binding is made once in the constructor, so it follows
 * the marker that was selected when the panel was built.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.LogPlot
{
    #region DeltaMarkerScalePanelInfo --------------------------------
    /// <summary>
    /// The delta marker scale panel info.
    /// </summary>
    public class LogPlotDeltaMarkerScalePanelInfo : SoftPanelInfo
    {
        #region Fields --------------------------------

        /// <summary>
        /// The absolute side key.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_absolute;

        /// <summary>
        /// The octave slope side key.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_octaveSlope;

        /// <summary>
        /// The decade slope side key.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_decadeSlope;

        #endregion

        #region Constructors and destructor --------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="LogPlotDeltaMarkerScalePanelInfo"/> class.
        /// </summary>
        /// <param name="dictionary">
        /// The dictionary.
        /// </param>
        public LogPlotDeltaMarkerScalePanelInfo(IDataDictionary dictionary)
            : base(dictionary)
        {
            // Each field is replaced by the factory's instance before any property is set on it.
            this.m_absolute = SoftKeyInfoFactory.CreateInstance(this.m_absolute);
            this.m_octaveSlope = SoftKeyInfoFactory.CreateInstance(this.m_octaveSlope);
            this.m_decadeSlope = SoftKeyInfoFactory.CreateInstance(this.m_decadeSlope);

            // Every key returns to the previous panel after a press, and positions 0, 1 and 2
            // order them absolute, octave slope, decade slope.
            this.m_absolute.BranchContext = ReturnToPrevious;
            this.m_absolute.ButtonData = DeltaMarkerScale.Absolute;
            this.m_absolute.ButtonStyle = ImmediateActionStyle.ManyBlankRestLabel;
            this.m_absolute.SetMultilineLabels(SoftpanelResources.Absolute);
            this.m_absolute.Position = 0;

            this.m_octaveSlope.BranchContext = ReturnToPrevious;
            this.m_octaveSlope.ButtonData = DeltaMarkerScale.OctaveSlope;
            this.m_octaveSlope.ButtonStyle = ImmediateActionStyle.ManyBlankRestLabel;
            this.m_octaveSlope.SetMultilineLabels(SoftpanelResources.OctaveSlope);
            this.m_octaveSlope.Position = 1;

            this.m_decadeSlope.BranchContext = ReturnToPrevious;
            this.m_decadeSlope.ButtonData = DeltaMarkerScale.DecadeSlope;
            this.m_decadeSlope.ButtonStyle = ImmediateActionStyle.ManyBlankRestLabel;
            this.m_decadeSlope.SetMultilineLabels(SoftpanelResources.DecadeSlope);
            this.m_decadeSlope.Position = 2;

            this.Add(this.m_absolute);
            this.Add(this.m_octaveSlope);
            this.Add(this.m_decadeSlope);

            IEnumParameterArray deltaMarkerModeArray = dictionary.SafeGet<IEnumParameterArray>(NameStrings.DeltaMarkerScale);
            IIntParameter selectedMarkerData = dictionary.SafeGet<IIntParameter>("SelectedMarker");
            // The list is created after the keys are configured, so it holds the live instances
            // rather than nulls.
            var newOneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_absolute, m_octaveSlope, m_decadeSlope});
            // SelectedMarker is one-based while the array is zero-based: marker 1 binds element 0,
            // and marker 4 binds element 3. A value of 0, or one greater than the array length,
            // would index outside the array.
            newOneOfNList.BindParameter = deltaMarkerModeArray[selectedMarkerData.Value - 1];
            this.OneOfNInfoListCollection.Add(newOneOfNList);

            this.Title = SoftpanelResources.DeltaMarkerScaleTitle;
            HelpContext = 19083;
        }

        #endregion

    }
    #endregion
}
