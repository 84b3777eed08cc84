/*
 * Builds the IQ polar view settings panel: a branch key that opens VecConstlnPanelInfo, rotary
 * keys for time offset unit and IQ symbol de-rotation, and four blank keys. The branch key's
 * supplemental text follows the "VectConstln" enum parameter in two ways. ConnectEvents subscribes
 * to AfterValueChanged and queues each new value onto ParentControl through
 * ControlsHelper.SafeBeginInvoke. ActiveContext re-reads the value whenever the panel becomes
 * active. ChangeVecConstln is the one place that turns a VecConstlnType into text.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using System.Windows.Forms;
using Agilent.SA.Utils;
using System.Resources;
using System.Reflection;

namespace Agilent.SA.Measurements.EdgeEvm
{
	public class IqPolarViewSettingPanelInfo : SoftPanelInfo
	{
		private IBranchSoftKeyInfo _iqPolarVecConstln;
		private IRotarySoftKeyInfo _timeOffsetUnit;
		private IRotarySoftKeyInfo _iqSymDeRotation;

		#region Constructor / Initialize/ Destructor
		public IqPolarViewSettingPanelInfo(IDataDictionary dic) : base(dic)
		{
			InitializePanel();
		}


	    /// <summary>
	    /// The base wiring runs first, then the parameter is hooked; when SafeBind yields null,
	    /// nothing is hooked.
	    /// </summary>
	    protected override void ConnectEvents()
	    {
	        base.ConnectEvents();
	        if (_dataDictionary == null)
	            return;

	        Keysight.SA.Data.IEnumParameter param = Agilent.SA.Utils.DicUtil.SafeBind(_dataDictionary, "VectConstln", typeof(Keysight.SA.Data.IEnumParameter)) as Keysight.SA.Data.IEnumParameter;
	        if (param != null)
	            param.AfterValueChanged += OnVecConstlnChanged;
	    }

	    /// <summary>
	    /// Mirrors ConnectEvents with the same lookup so that the handler added there is the one
	    /// removed; a null lookup skips the removal.
	    /// </summary>
	    protected override void DisconnectEvents()
	    {
	        base.DisconnectEvents();
	        if (_dataDictionary == null)
	            return;

	        Keysight.SA.Data.IEnumParameter param = Agilent.SA.Utils.DicUtil.SafeBind(_dataDictionary, "VectConstln", typeof(Keysight.SA.Data.IEnumParameter)) as Keysight.SA.Data.IEnumParameter;
            if (param != null)
	            param.AfterValueChanged -= OnVecConstlnChanged;
	    }

        /// <summary>
        /// There is no null check because this handler is attached only after the lookup in
        /// ConnectEvents succeeded. The value is read before queuing, so the lambda applies the
        /// value seen when the event fired, even if the parameter changes again before the lambda
        /// runs.
        /// </summary>
        private void OnVecConstlnChanged(object sender, EventArgs e)
        {
            Keysight.SA.Data.IEnumParameter obj = Agilent.SA.Utils.DicUtil.SafeBind(_dataDictionary, "VectConstln", typeof(Keysight.SA.Data.IEnumParameter)) as Keysight.SA.Data.IEnumParameter;
            VecConstlnType val = (VecConstlnType)obj.Value;
            ControlsHelper.SafeBeginInvoke(ParentControl, new MethodInvoker(()=> { 
                ChangeVecConstln(val); }));
        }

        private delegate void vecConstlnDelegate(VecConstlnType val);

        /// <summary>
        /// Any value outside the three listed cases falls to default, which shows the same combined
        /// text as Both.
        /// </summary>
        private void ChangeVecConstln(VecConstlnType val)
	    {
            switch (val)
            {
                case VecConstlnType.Both:
                    _iqPolarVecConstln.SupplementalText = "Vect && Constln";
                    break;
                case VecConstlnType.Vector:
                    _iqPolarVecConstln.SupplementalText = "Vector";
                    break;
                case VecConstlnType.Constellation:
                    _iqPolarVecConstln.SupplementalText = "Constellation";
                    break;
                default:
                    _iqPolarVecConstln.SupplementalText = "Vect && Constln";
                    break;
            }
        }

        /// <summary>
        /// Null-guarded counterpart of OnVecConstlnChanged that sets the text directly instead of
        /// queuing it; with no dictionary or no matching parameter, the text stays as it was.
        /// </summary>
        private void SyncPanelToDataObjects()
        {
            if (_dataDictionary != null)
            {
                Keysight.SA.Data.IEnumParameter obj = Agilent.SA.Utils.DicUtil.SafeBind(_dataDictionary, "VectConstln", typeof(Keysight.SA.Data.IEnumParameter)) as Keysight.SA.Data.IEnumParameter;
                if (obj != null)
                {
                    VecConstlnType val = (VecConstlnType)obj.Value;
                    ChangeVecConstln(val);
                }
            }
        }

        /// <summary>
        /// Reached through the subscription made at the end of InitializePanel, so the text shows
        /// the parameter's current value each time the panel becomes active, not only values
        /// delivered by AfterValueChanged.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            SyncPanelToDataObjects();
        }

		private void InitializePanel()
		{
            ResourceManager resourceMgr = new ResourceManager("Agilent.SA.MeasPresentation.Evm.EdgeEvm.Resources.IqPolarViewSettingPanelInfo", Assembly.GetExecutingAssembly());
            // The fields are still unassigned here, so their declared types decide the factory
            // call, and the returned keys replace them.
            _iqPolarVecConstln = SoftKeyInfoFactory.CreateInstance(_iqPolarVecConstln);
            _timeOffsetUnit = SoftKeyInfoFactory.CreateInstance(_timeOffsetUnit);
            _iqSymDeRotation = SoftKeyInfoFactory.CreateInstance(_iqSymDeRotation);

            _iqPolarVecConstln.SetPropertiesFromResource("IqPolarViewSetting.VecConstln.", resourceMgr);
            _timeOffsetUnit.SetPropertiesFromResource("IqPolarViewSetting.TimeOffsetUnit.", resourceMgr);
            _iqSymDeRotation.SetPropertiesFromResource("IqPolarViewSetting.SymDeRotation.", resourceMgr);

		    // _iqPolarVecConstln
			_iqPolarVecConstln.ButtonStyle = Agilent.SA.AppCommon.BranchStyle.Ripple;
			_iqPolarVecConstln.HelpContext = 10515;
			_iqPolarVecConstln.Enabled = true;
			_iqPolarVecConstln.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_iqPolarVecConstln.Name = "_iqPolarVecConstln";
			_iqPolarVecConstln.UserEnabled = false;
			_iqPolarVecConstln.Visible = true;
			// This branch key has no bound parameter; the only thing this class later changes on
			// it is the supplemental text set by ChangeVecConstln.
			_iqPolarVecConstln.BranchContext = new SoftPanelActivationInfo(typeof (VecConstlnPanelInfo));

            // _timeOffsetUnit
			_timeOffsetUnit.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Ripple;
			_timeOffsetUnit.Enabled = true;
			_timeOffsetUnit.HelpContext = 10516;
			_timeOffsetUnit.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_timeOffsetUnit.Name = "_timeOffsetUnit";
			_timeOffsetUnit.UserEnabled = false;
			_timeOffsetUnit.Visible = true;
			_timeOffsetUnit.AddElement("symbols", TimeOffsetUnitType.Symbols);
			_timeOffsetUnit.AddElement("sec", TimeOffsetUnitType.Second);
			// This key uses the same parameter and choices as the IQ error panel's unit key, so
			// both panels edit one setting when they share a dictionary.
			_timeOffsetUnit.SelectedEnumParameter = _dataDictionary["TimeOffsetUnit"] as Keysight.SA.Data.IEnumParameter;

			// _iqSymDeRotation
			_iqSymDeRotation.ButtonStyle = Agilent.SA.AppCommon.RotaryStyle.Ripple;
			_iqSymDeRotation.Enabled = true;
			_iqSymDeRotation.HelpContext = 10577;
			_iqSymDeRotation.KeyState = Agilent.SA.AppCommon.SoftKeyStates.PressedOffNotExecuting;
			_iqSymDeRotation.Name = "_iqSymDeRotation";
			_iqSymDeRotation.UserEnabled = false;
			_iqSymDeRotation.Visible = true;
			_iqSymDeRotation.AddElement("On", true);
			_iqSymDeRotation.AddElement("Off", false);
			// "On"/"Off" map to true/false on the "IqSymbolDerotation" boolean parameter, and an
			// entry of another type casts to null.
			_iqSymDeRotation.SelectedBooleanParameter = _dataDictionary["IqSymbolDerotation"] as Keysight.SA.Data.IBooleanParameter;

			// IqPolarViewSettingPanel PlanarComposite
			Add(_iqPolarVecConstln);
			Add(_timeOffsetUnit);
			Add(_iqSymDeRotation);
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			AddBlankKey();
			Title = resourceMgr.GetString("IqPolarViewSetting.Title");
			Name = "IqPolarViewSettingPanel";
			HelpContext = 10576;
            // Subscribed last, after every key exists, because OnActiveContext ends up writing to
            // _iqPolarVecConstln.
            ActiveContext += OnActiveContext;
		}
		#endregion

		#region Properties
        public IBranchSoftKeyInfo IqPolarVecConstln
        {
            get
            { return _iqPolarVecConstln; }
        }

        public IRotarySoftKeyInfo TimeOffsetUnit
        {
            get
            { return _timeOffsetUnit; }
        }

        public IRotarySoftKeyInfo IqSymDeRotation
        {
            get
            { return _iqSymDeRotation; }
        }
		#endregion
	}
}
