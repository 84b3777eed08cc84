/*
 * Adapts the shared detector panel for this measurement by removing the Normal, Sample and
 * Negative Peak keys, which leaves Auto, Average and Peak. Auto is tied to the detector-auto
 * boolean, while Average and Peak form a one-of-N group bound to the detector enum parameter. Help
 * topics switch between TNG and EDGE by the format passed at index 1 of constructorArgs.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TxSpur
{
    public class TxBandSpurDetectorPanelInfo : DetectorPanelInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TxBandSpurDetectorPanelInfo"/> class.
        /// </summary>
        /// <param name="dic">The dic.</param>
        /// <param name="constructorArgs">The constructor args.</param>
        public TxBandSpurDetectorPanelInfo(IDataDictionary dic, object[] constructorArgs)
            :base(dic, constructorArgs)
        {
            // Binding happens before the removals, and the group built by the override never
            // contains the removed keys.
            BindParameter(DetectorMode.DetectorParamName, DetectorAuto.DetectorAutoParamName);
            Remove(_normal);
            Remove(_sample);
            Remove(_negPeak);

            // Index 1 matches the activation args built in TraceDetector, where index 0 is null.
            MeasFormat format = (MeasFormat)constructorArgs[1];
            _auto.HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupDetectorAuto  : HelpStrings.EDGESetupDetectorAuto ;
            _average.HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupDetectorAvgPosPeak  : HelpStrings.EDGESetupDetectorAvgPosPeak;
            _peak.HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupDetectorAvgPosPeak : HelpStrings.EDGESetupDetectorAvgPosPeak;
            HelpContext = format == MeasFormat.TNG ? HelpStrings.SetupDetector : HelpStrings.EDGESetupDetector;
        }

        /// <summary>
        /// Gets the parameter to be bound.
        /// </summary>
        /// <param name="detMode">The det mode.</param>
        /// <param name="detAuto">The det auto.</param>
        public override void BindParameter(string detMode, string detAuto)
        {
            // Auto is bound separately to a boolean parameter, so it is not part of the one-of-N
            // group.
            _auto.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>(detAuto);
            OneOfNInfoList oneOfNList = new OneOfNInfoList(new IOneOfNSelectionInfo[] 
            {             
               _average, _peak
            });

            // The enum parameter is cast to IParameter because the group's BindParameter property
            // takes that type.
            oneOfNList.BindParameter = (IParameter)_dataDictionary.SafeGet<IEnumParameter>(detMode);
            OneOfNInfoListCollection.Add(oneOfNList);          
        }  
    }
}
