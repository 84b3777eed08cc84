/*
 * Builds the Region Limits panel for active slots, where five active-function keys edit offset
 * start, offset stop, region interval and the upper and lower relative mask levels. Each key is
 * bound to element 0 of a parameter array looked up by name in the data dictionary. The two mask
 * keys also toggle an on/off state from a matching boolean array. Both constructors create the
 * resource manager and then call InitializeSoftPanelInfo, which creates, configures and adds the
 * keys and finally sets the panel's name, title and help context.
 */
using System.Text;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Utils;


// Class to 
//        Add Active Region Offset keys for Offset and Region Interval

namespace Agilent.SA.Measurements.PvT1xev
{
    public class PvT1xev_Meas_MeasSetup_MeasSetup_ActiveRegionLimits_PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Set only by the constructor that takes args; it stays null when the panel is built from
        /// the data dictionary alone.
        /// </summary>
        private MeasurementBase _theMeas = null;
        private ResourceManager _res;

        private IActiveFunctionSoftKeyInfo _UpperActiveSlotMaskRelativeLevelButton;
        private IActiveFunctionSoftKeyInfo _LowerActiveSlotRelativeLevelButton;
        private IActiveFunctionSoftKeyInfo _OffsetStartButton;
        private IActiveFunctionSoftKeyInfo _OffsetStopButton;
        private IActiveFunctionSoftKeyInfo _RegionIntervalButton;

        public PvT1xev_Meas_MeasSetup_MeasSetup_ActiveRegionLimits_PanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data)
            : base(data)
        {
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
            // _res must be assigned before this call because InitializeSoftPanelInfo reads every
            // key label and the panel title from it.
            InitializeSoftPanelInfo();
        }

        /// <summary>
        /// Expects args[0] to be a MeasurementBase; the cast throws InvalidCastException for any
        /// other type.
        /// </summary>
        public PvT1xev_Meas_MeasSetup_MeasSetup_ActiveRegionLimits_PanelInfo(Agilent.SA.InstInterfaces.IDataDictionary data, object[] args)
            : base(data, args)
        {
            _theMeas = (MeasurementBase)args[0];
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", System.Reflection.Assembly.GetExecutingAssembly());
            InitializeSoftPanelInfo();
        }

        private void InitializeSoftPanelInfo()
        {
           
            // Each factory call receives the still-null field, and its result replaces it. All
            // five keys exist before any property is set below.
            _UpperActiveSlotMaskRelativeLevelButton = SoftKeyInfoFactory.CreateInstance(_UpperActiveSlotMaskRelativeLevelButton);
            _LowerActiveSlotRelativeLevelButton = SoftKeyInfoFactory.CreateInstance(_LowerActiveSlotRelativeLevelButton);
            _OffsetStartButton = SoftKeyInfoFactory.CreateInstance(_OffsetStartButton);
            _OffsetStopButton = SoftKeyInfoFactory.CreateInstance(_OffsetStopButton);
            _RegionIntervalButton = SoftKeyInfoFactory.CreateInstance(_RegionIntervalButton);

            IRelativeAmplitudeParameterArray UpperMaskArray = null;
            IBooleanParameterArray UpperMaskStateArray = null;
            IRelativeAmplitudeParameterArray LowerMaskArray = null;
            IBooleanParameterArray LowerMaskStateArray = null;
            IDoubleParameterArray startArray = null;
            IDoubleParameterArray stopArray = null;
            IDoubleParameterArray intervalArray = null;

            // Each lookup uses an as cast, so a result of another type becomes null instead of
            // throwing here.
            UpperMaskArray = DicUtil.SafeBind(_dataDictionary, "PVT_ActiveSlotUpperMask", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
            UpperMaskStateArray = DicUtil.SafeBind(_dataDictionary, "PVT_ActiveSlotUpperMaskState", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            LowerMaskArray = DicUtil.SafeBind(_dataDictionary, "PVT_ActiveSlotLowerMask", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray;
            LowerMaskStateArray = DicUtil.SafeBind(_dataDictionary, "PVT_ActiveSlotLowerMaskState", typeof(IBooleanParameterArray)) as IBooleanParameterArray;
            startArray = DicUtil.SafeBind(_dataDictionary, "PVT_ActiveSlotStartTime", typeof(IDoubleParameterArray)) as IDoubleParameterArray;
            stopArray = DicUtil.SafeBind(_dataDictionary, "PVT_ActiveSlotStopTime", typeof(IDoubleParameterArray)) as IDoubleParameterArray;
            intervalArray = DicUtil.SafeBind(_dataDictionary, "PVT_ActiveSlotInterval", typeof(IDoubleParameterArray)) as IDoubleParameterArray;

			//Offset Start
            _OffsetStartButton.Name = _res.GetString("OffsetStart");
            // The offset and interval keys hide the binary on/off part and edit only their numeric
            // value.
            _OffsetStartButton.BinaryVisible = false;
            _OffsetStartButton.SetMultilineLabels(_res.GetString("OffsetStart"));
			// Only element 0 of each array is edited; this panel reaches no other entries.
			_OffsetStartButton.SelectedDataParameter = startArray[0];
			_OffsetStartButton.HelpContext = 28750;
			_OffsetStartButton.Position = 1;

			//Offset Stop
			 _OffsetStopButton.Name = _res.GetString("OffsetStop");
             _OffsetStopButton.BinaryVisible = false;
             _OffsetStopButton.SetMultilineLabels(_res.GetString("OffsetStop"));
			 _OffsetStopButton.SelectedDataParameter = stopArray[0];
			_OffsetStopButton.HelpContext = 28751;
			_OffsetStopButton.Position = 2;

			//Region Interval
			 _RegionIntervalButton.Name = _res.GetString("Interval");
             _RegionIntervalButton.BinaryVisible = false;
             _RegionIntervalButton.SetMultilineLabels(_res.GetString("Interval"));
             _RegionIntervalButton.SelectedDataParameter = intervalArray[0];
			_RegionIntervalButton.HelpContext = 28752;
			_RegionIntervalButton.Position = 3;

			//Upper Mask 5
			 _UpperActiveSlotMaskRelativeLevelButton.Name = _res.GetString("UpperMask");
             _UpperActiveSlotMaskRelativeLevelButton.SetMultilineLabels(_res.GetString("UpperMask")); 
             // OnOff style with BinaryToggle pairs the relative level in SelectedDataParameter
             // with the state in SelectedBooleanParameter, labelled On and Off.
             _UpperActiveSlotMaskRelativeLevelButton.ButtonStyle = ActiveFunctionStyle.OnOff;
             _UpperActiveSlotMaskRelativeLevelButton.BinaryLeftText = SoftpanelResources.On;
             _UpperActiveSlotMaskRelativeLevelButton.BinaryRightText = SoftpanelResources.Off;
             _UpperActiveSlotMaskRelativeLevelButton.BinaryToggle = true;
             _UpperActiveSlotMaskRelativeLevelButton.SelectedDataParameter = UpperMaskArray[0];
             // The state comes from the same index of the state array as the level, so both
             // describe the same array entry.
             _UpperActiveSlotMaskRelativeLevelButton.SelectedBooleanParameter = UpperMaskStateArray[0];
			 _UpperActiveSlotMaskRelativeLevelButton.HelpContext = 28753;
			 _UpperActiveSlotMaskRelativeLevelButton.Position = 4;

			//Lower Mask 6
			 _LowerActiveSlotRelativeLevelButton.Name = _res.GetString("LowerMask");
             _LowerActiveSlotRelativeLevelButton.SetMultilineLabels(_res.GetString("LowerMask"));
             _LowerActiveSlotRelativeLevelButton.ButtonStyle = ActiveFunctionStyle.OnOff;
             _LowerActiveSlotRelativeLevelButton.BinaryLeftText = SoftpanelResources.On;
             _LowerActiveSlotRelativeLevelButton.BinaryRightText = SoftpanelResources.Off;
             _LowerActiveSlotRelativeLevelButton.BinaryToggle = true;
             _LowerActiveSlotRelativeLevelButton.SelectedDataParameter = LowerMaskArray[0];
             _LowerActiveSlotRelativeLevelButton.SelectedBooleanParameter = LowerMaskStateArray[0];
			 // Help contexts here run from 28750 to 28755 across the keys, while the panel itself
			 // uses 28741.
			 _LowerActiveSlotRelativeLevelButton.HelpContext = 28755;
			 _LowerActiveSlotRelativeLevelButton.Position = 5;

            // Keys are added in the same order as their Position values, 1 to 5; no key in this
            // panel uses position 0.
            Add(_OffsetStartButton);
            Add(_OffsetStopButton);
            Add(_RegionIntervalButton);
            Add(_UpperActiveSlotMaskRelativeLevelButton);
            Add(_LowerActiveSlotRelativeLevelButton);

			 //Panel Info
            Name = _res.GetString("RegionLimits");
            Title = _res.GetString("RegionLimits");
            HelpContext = 28741;
        }

    }
}
