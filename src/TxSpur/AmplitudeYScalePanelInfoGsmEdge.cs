/*
 * Sets up the Y-axis scale panel for the GSM and EDGE formats of this measurement. The format
 * comes from the constructor arguments. Initialize binds the reference value, scale per division,
 * reference position and auto-scale controls to the dictionary parameters YRefLevel, YScalePerDiv,
 * YRefPosition and YAutoScale, and picks each help context from the GSM or EDGE help tables.
 * CreateYScaleSoftkeyInfo builds those four softkeys in that order.
 */
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.TxSpur
{
    // Notice, the AmplitudeYScale applet is not the X axis applet. It is Y axis applet. Not that confusing.
    /// <summary>
    /// Panel info for YAxis Scale applet.
    /// </summary>
    public class AmplitudeYScalePanelInfoGsmEdge : AmplitudeYScalePanelInfo
    {
        public AmplitudeYScalePanelInfoGsmEdge(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
            // The second constructor argument is unboxed as a MeasFormat; if it is missing or of
            // another type, this line throws.
            m_format = (MeasFormat)constructorArgs[1];
        }
        MeasFormat m_format;
      
        protected override void Initialize()
        {
            _refValue.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IAmplitudeParameter>("YRefLevel");
            _scalePerDiv.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv");
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition");
            _autoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale");

            // Only MeasFormat.gsm selects the GSM help tables; any other format value falls
            // through to the EDGE ones, here and on the four softkeys below.
            base.HelpContext = m_format == MeasFormat.gsm ? GSMHArdKeyHelps.YAxisConfig : EdgeHArdKeyHelps.YAxisConfig;
            _refValue.HelpContext = m_format == MeasFormat.gsm? GSMSoftKeyHelps.YAxisConfig_REFVAL: EdgeSoftKeyHelps.YAxisConfig_REFVAL;
            _scalePerDiv.HelpContext = m_format == MeasFormat.gsm? GSMSoftKeyHelps.YAxisConfig_SCALEPERDIV: EdgeSoftKeyHelps.YAxisConfig_SCALEPERDIV;
            _refPosition.HelpContext = m_format == MeasFormat.gsm? GSMSoftKeyHelps.YAxisConfig_REFPOSITION: EdgeSoftKeyHelps.YAxisConfig_REFPOSITION;
            _autoScaling.HelpContext = m_format == MeasFormat.gsm ? GSMSoftKeyHelps.YAxisConfig_AUTOSCALING : EdgeSoftKeyHelps.YAxisConfig_AUTOSCALING;
        }

        protected override void CreateYScaleSoftkeyInfo()
        { 
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }
}
}
