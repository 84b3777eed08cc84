/*
 * Builds the soft-key panel for choosing the PvT average type and keeps it in step with the
 * "Average Type PvT" enum parameter. The constructors fetch that parameter and then create five
 * mutually exclusive keys, one per AverageTypePvT value. Each key is grouped into a one-of-N list
 * bound to the same parameter. A key press writes its enum value to the parameter and then calls
 * Previous(). Parameter changes, and each activation of the panel, post a refresh to the UI
 * control that marks the matching key as Held.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.DataUI;
using Agilent.SA.UI;
using Agilent.SA.Types;
using Agilent.SA.UIControls;
using Agilent.SA.Types.StateString;
using Agilent.SA.Utils;
using Agilent.AcqFrame;


namespace Agilent.SA.Measurements.PvT1xev
{
    public class PVT_Meas_MeasSetup_AverageType_PanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Five one-of-N keys, one for each AverageTypePvT value handled in
        /// Update_AverageType_Collection_SoftKeys; all are created and configured in
        /// InitializeSoftPanelInfo.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo _PwrAvgRMSButton;
		private IOneOfNSelectionSoftKeyInfo _LogPwrAvgVideoButton;
		private IOneOfNSelectionSoftKeyInfo _VoltageAvgButton;
        private IOneOfNSelectionSoftKeyInfo _MaximumButton;
        private IOneOfNSelectionSoftKeyInfo _MinimumButton;

        /// <summary>
        /// Set only by the constructor that receives args; it stays null when the panel is built
        /// from the dictionary alone.
        /// </summary>
        private MeasurementBase _theMeas = null;
        private ResourceManager _res;

        /// <summary>
        /// The enum parameter this panel reads and writes. It is fetched in both constructors and
        /// later used by the event hookup, the key refresh and every click handler.
        /// </summary>
        private IEnumParameter _AverageType;

        public PVT_Meas_MeasSetup_AverageType_PanelInfo(IDataDictionary data) : base(data)
        {
			_res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
			_AverageType = _dataDictionary.SafeGet<IEnumParameter>("Average Type PvT");

			InitializeSoftPanelInfo(data);
        }

        /// <summary>
        /// Does the same setup as the single-argument constructor, but also casts args[0] to the
        /// measurement. A null args throws NullReferenceException, an empty one throws
        /// IndexOutOfRangeException, and a wrong element type throws InvalidCastException.
        /// </summary>
        public PVT_Meas_MeasSetup_AverageType_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            _theMeas = (MeasurementBase)args[0];
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());

			_AverageType = _dataDictionary.SafeGet<IEnumParameter>("Average Type PvT");

			InitializeSoftPanelInfo(data);
         }

        private void InitializeSoftPanelInfo(IDataDictionary data)
        {
            // Each field is still null when passed in and is replaced by the returned instance, so
            // every key has to be created here before its properties are set below.
            _PwrAvgRMSButton = SoftKeyInfoFactory.CreateInstance(_PwrAvgRMSButton);
            _LogPwrAvgVideoButton = SoftKeyInfoFactory.CreateInstance(_LogPwrAvgVideoButton);
            _VoltageAvgButton = SoftKeyInfoFactory.CreateInstance(_VoltageAvgButton);
            _MaximumButton = SoftKeyInfoFactory.CreateInstance(_MaximumButton);
            _MinimumButton = SoftKeyInfoFactory.CreateInstance(_MinimumButton);

            _PwrAvgRMSButton.Name = _res.GetString("PwrAvg");
			_PwrAvgRMSButton.SetMultilineLabels(_res.GetString("PwrAvg"));
			_PwrAvgRMSButton.SetMultilineSupplemental(_res.GetString("RMSSupp"));
            // ButtonData carries the enum value this key stands for, the same value its click
            // handler writes to the parameter.
            _PwrAvgRMSButton.ButtonData = AverageTypePvT.PwrAvg;
            _PwrAvgRMSButton.Click += new EventHandler(On_PwrAvgRMSButton_Clicked);
            _PwrAvgRMSButton.HelpContext = 28738;
            // Position orders the keys 0 to 4 on the panel. All five keys, and the panel itself,
            // use help context 28738.
            _PwrAvgRMSButton.Position = 0;
 
            _LogPwrAvgVideoButton.Name = _res.GetString("LogPwrAvg");
			_LogPwrAvgVideoButton.SetMultilineLabels(_res.GetString("LogPwrAvg"));
			_LogPwrAvgVideoButton.SetMultilineSupplemental(_res.GetString("VideoSupp"));
            _LogPwrAvgVideoButton.ButtonData = AverageTypePvT.LogPwrAvg;
            _LogPwrAvgVideoButton.Click += new EventHandler(On_LogPwrAvgVideoButton_Clicked);
            _LogPwrAvgVideoButton.HelpContext = 28738;
            _LogPwrAvgVideoButton.Position = 1;

			// Unlike the first two keys, the voltage, maximum and minimum keys get no supplemental
			// second line.
			_VoltageAvgButton.Name = _res.GetString("VoltageAvg");
			_VoltageAvgButton.SetMultilineLabels(_res.GetString("VoltageAvg"));
            _VoltageAvgButton.ButtonData = AverageTypePvT.VoltageAvg;
            _VoltageAvgButton.Click += new EventHandler(On_VoltageAvgButton_Clicked);
            _VoltageAvgButton.HelpContext = 28738;
            _VoltageAvgButton.Position = 2;

            _MaximumButton.Name = _res.GetString("Maximum");
            _MaximumButton.SetMultilineLabels(_res.GetString("Maximum"));
            _MaximumButton.ButtonData = AverageTypePvT.Maximum;
            _MaximumButton.Click += new EventHandler(On_MaximumButton_Clicked);
            _MaximumButton.HelpContext = 28738;
            _MaximumButton.Position = 3;
 
            _MinimumButton.Name = _res.GetString("Minimum");
            _MinimumButton.SetMultilineLabels(_res.GetString("Minimum"));
            _MinimumButton.ButtonData = AverageTypePvT.Minimum;
            _MinimumButton.Click += new EventHandler(On_MinimumButton_Clicked);
            _MinimumButton.HelpContext = 28738;
            _MinimumButton.Position = 4;
    
            // Adding places the keys on the panel; the OneOfNInfoList below groups the same five
            // keys as one selection set.
            this.Add(_PwrAvgRMSButton);
            this.Add(_LogPwrAvgVideoButton);
			this.Add(_VoltageAvgButton);
            this.Add(_MaximumButton);
            this.Add(_MinimumButton);

            Name = "PVT_Meas_MeasSetup_AverageType_PanelInfo";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.AvgType);
            HelpContext = 28738;
            // Entering the panel runs OnActiveContext, which refreshes the held key from the
            // current parameter value.
            ActiveContext += OnActiveContext;

            OneOfNInfoList oneOfNInfoList = new OneOfNInfoList();

            oneOfNInfoList.Add(_PwrAvgRMSButton);
            oneOfNInfoList.Add(_LogPwrAvgVideoButton);
            oneOfNInfoList.Add(_VoltageAvgButton);
            oneOfNInfoList.Add(_MaximumButton);
            oneOfNInfoList.Add(_MinimumButton);

            //Bind
            oneOfNInfoList.BindParameter = data["Average Type PvT"] as IParameter;
            // The bound parameter comes from the same dictionary key as _AverageType, but through
            // the indexer and an as-cast, which yields null instead of throwing when the entry is
            // not an IParameter.
            OneOfNInfoListCollection.Add(oneOfNInfoList); 
		}

        /// <summary>
        /// DisconnectEvents removes exactly this handler, so each ConnectEvents should be matched
        /// by one DisconnectEvents to avoid duplicate refreshes.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            _AverageType.AfterValueChanged += On_AverageType_ValueChanged;
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            _AverageType.AfterValueChanged -= On_AverageType_ValueChanged;
        }

        /// <summary>
        /// The refresh is posted to ParentControl through SafeBeginInvoke and runs later. The
        /// parameter value is read inside the delegate when it runs, not when the event fired.
        /// </summary>
        private void On_AverageType_ValueChanged(object sender, EventArgs e)
        {
            ControlsHelper.SafeBeginInvoke(ParentControl, delegate
            {
                Update_AverageType_Collection_SoftKeys((AverageTypePvT)_AverageType.Value);
            });
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Reuses the change handler with no sender, so the highlight matches the parameter
            // even when no change event was received.
            On_AverageType_ValueChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Resets all five keys to Normal before holding one, so exactly one key is Held for the
        /// five listed values and any other value leaves them all Normal. For example, Maximum
        /// first clears every key and then holds _MaximumButton.
        /// </summary>
        private void Update_AverageType_Collection_SoftKeys(AverageTypePvT val)
        {
			_PwrAvgRMSButton.KeyState = SoftKeyStates.Normal;
            _LogPwrAvgVideoButton.KeyState = SoftKeyStates.Normal;
            _VoltageAvgButton.KeyState = SoftKeyStates.Normal;
            _MaximumButton.KeyState = SoftKeyStates.Normal;
            _MinimumButton.KeyState = SoftKeyStates.Normal;

            switch (val)
            {
            case AverageTypePvT.LogPwrAvg:
                _LogPwrAvgVideoButton.KeyState = SoftKeyStates.Held;
                break;
			case AverageTypePvT.PwrAvg:
				_PwrAvgRMSButton.KeyState = SoftKeyStates.Held;
				break;
			case AverageTypePvT.VoltageAvg:
				_VoltageAvgButton.KeyState = SoftKeyStates.Held;
				break;
			case AverageTypePvT.Maximum:
                _MaximumButton.KeyState = SoftKeyStates.Held;
				break;
			case AverageTypePvT.Minimum:
                _MinimumButton.KeyState = SoftKeyStates.Held;
				break;
            }
        }

        //---------------------------------    SoftKey Action Method     -------------------------//
		private void On_PwrAvgRMSButton_Clicked(object sender, EventArgs e)
		{
            // Writing the parameter raises AfterValueChanged, which queues the key refresh while
            // events are connected; Previous() is called after the write. The other four handlers
            // follow the same two steps with their own value.
            _AverageType.Value = AverageTypePvT.PwrAvg;
            Previous();
		}
        private void On_LogPwrAvgVideoButton_Clicked(object sender, EventArgs e)
		{
            _AverageType.Value = AverageTypePvT.LogPwrAvg;
            Previous();
        }
        private void On_VoltageAvgButton_Clicked(object sender, EventArgs e)
        {
            _AverageType.Value = AverageTypePvT.VoltageAvg;
            Previous();
        }
        private void On_MaximumButton_Clicked(object sender, EventArgs e)
		{
            _AverageType.Value = AverageTypePvT.Maximum;
            Previous();
		}

        private void On_MinimumButton_Clicked(object sender, EventArgs e)
        {
            _AverageType.Value = AverageTypePvT.Minimum;
            Previous();
        }
    }
}
