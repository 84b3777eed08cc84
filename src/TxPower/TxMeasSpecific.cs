/*
 * Builds the soft-panel descriptions for the TxPower measurement: sweep control, trace hold,
 * view/display, the RF-envelope X scale and the amplitude Y scale. Each constructor first looks up
 * its parameters in the data dictionary by key and then builds soft keys through
 * SoftKeyInfoFactory. Each key gets a name, label, style, position and help context, is bound to a
 * parameter and is added to the panel. The order matters because the key builders read fields that
 * the constructor filled just before. Sweep control also keeps a pause flag; clicking the key
 * toggles it, and the label follows the flag's AfterValueChanged event. The Y-scale panel
 * overrides base hooks: it binds keys in BindPanel and shows the preselector key only when the
 * platform database reports that hardware.
 */
using System;
using System.Collections;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.TxPower
{
	/// <summary>
	/// The SoftKey information of Sweep Control SoftPanel
	/// </summary>
	internal class SweepControlPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// Created in AddPauseKey. AddKeys is virtual, so an override that skips AddPauseKey leaves
        /// this null, which is why the constructor checks it before setting its help context.
        /// </summary>
        protected IImmediateActionSoftKeyInfo m_pauseBtn;
        private IActiveFunctionSoftKeyInfo m_MeasTime_Btn;
        protected IRotarySoftKeyInfo m_ifDitheringBtn;
        protected IRotarySoftKeyInfo m_imageProtectionBtn;
        /// <summary>
        /// Read from the "m_isPausing" entry. The code treats null as absent: no change handler is
        /// registered and OnPauseClick does nothing.
        /// </summary>
        protected IBooleanParameter _pauseParam;
        private MeasMode _measMode;
        private IBooleanParameter _ifDitheringState;
        private IBooleanParameter _imageProtectionState;

		/// <summary>
		/// Constructor for this class.
		/// </summary>
		public SweepControlPanelInfo(IDataDictionary data, MeasMode measMode) : base(data, data, measMode)
		{
            // Stored before AddKeys runs, because AddSweepTimeKey picks the help context, bound
            // parameter and visibility from this mode.
            _measMode = measMode;
            _pauseParam = data.SafeGet<IBooleanParameter>("m_isPausing");
            _ifDitheringState = data.SafeGet<IBooleanParameter>("IF Dithering");
            _imageProtectionState = data.SafeGet<IBooleanParameter>("Image Protection");
		 
			// Must follow the dictionary lookups above, because the key builders bind
			// _ifDitheringState and _imageProtectionState. AddKeys is virtual, so a derived
			// override runs here, before the derived constructor's own body.
			AddKeys();
			HelpContext = 8043;
            if (m_pauseBtn != null)
            {
		        m_pauseBtn.HelpContext = 3290;
            }

            if (_pauseParam != null)
            {
                AddEventInfo(_pauseParam, OnPauseValueChanged, "AfterValueChanged", true); //NOTE: always need to use aftervaluechanged event instead of per-sweep event so that it will get handle even when state is only changed through command (e.g. via phone app). 
            }
		    // Set after AddKeys so that the sweep time key already exists. In PowerOffUp that key
		    // is hidden but is still the active function.
		    this.ActiveFunction = m_MeasTime_Btn;
		}

        /// <summary>
        /// update pause button string based on whether a pause state has been engaged.
        /// </summary>
        protected void OnPauseValueChanged(object sender, EventArgs e)
        {
            if (_pauseParam != null)
            {
                // True means a pause is engaged, so the key offers Resume; false restores the
                // Pause label that AddPauseKey set at creation.
                if (_pauseParam.Value == true)
                {
                    m_pauseBtn.SetMultilineLabels(SoftpanelResources.Resume);
                }
                else
                {
                    m_pauseBtn.SetMultilineLabels(SoftpanelResources.Pause);
                }
            }
        }


		protected virtual void AddKeys()
		{
			this.Title = SoftpanelResources.SweepControlTitle;
		    this.Name = "_sweepControl";

            // Keys are added in this order. The pause, IF dithering and image protection keys get
            // explicit positions 2, 3 and 4; the sweep time key gets none.
            AddSweepTimeKey();
            AddPauseKey();
            AddIfDitheringKey();
            AddImageProtectionKey();
        }

        protected void AddPauseKey()
        {
            this.m_pauseBtn = SoftKeyInfoFactory.CreateInstance(this.m_pauseBtn);
            this.m_pauseBtn.Name = "m_pauseBtn";
            this.m_pauseBtn.ButtonStyle = ImmediateActionStyle.Normal;
            this.m_pauseBtn.SetMultilineLabels(SoftpanelResources.Pause);
            this.m_pauseBtn.Position = 2;
            // The click only flips the parameter. Relabelling happens in OnPauseValueChanged
            // through the AfterValueChanged event, so the label stays right whether the value
            // changes from the panel or from a command.
            this.m_pauseBtn.Click = delegate(object sender, EventArgs e) { OnPauseClick(sender, e); };
            this.Add(this.m_pauseBtn);
        }

	    private void AddSweepTimeKey()
		{
            m_MeasTime_Btn = SoftKeyInfoFactory.CreateInstance(m_MeasTime_Btn);
            m_MeasTime_Btn.Name = "m_MeasTime_Btn";
            m_MeasTime_Btn.ButtonStyle = ActiveFunctionStyle.Normal;
            m_MeasTime_Btn.SetMultilineLabels(SoftpanelResources.SweepTime);
            Add(m_MeasTime_Btn);
            // RampUpOff uses help context 8051; every other mode uses 8023.
            if (_measMode == MeasMode.RampUpOff)
            {
                m_MeasTime_Btn.HelpContext = 8051;
            }
            else
            {
                m_MeasTime_Btn.HelpContext = 8023;
            }

            // Only RampUpOff and RampOffUp bind the integer "TXP_SweepTimeInSlot", a count in
            // slots. PowerOffUp, Normal and any other mode bind the time parameter
            // "TXP_SweepTime". For example, RampOffUp gets the IIntParameter and Normal gets the
            // ITimeParameter.
            switch (_measMode)
            {
                case MeasMode.PowerOffUp:
                    {
                        m_MeasTime_Btn.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("TXP_SweepTime") as IParameter;
                        break;
                    }
                case MeasMode.RampUpOff:
                case MeasMode.RampOffUp:
                    {
                        m_MeasTime_Btn.SelectedDataParameter = _dataDictionary.SafeGet<IIntParameter>("TXP_SweepTimeInSlot") as IParameter;
                        break;
                    }
                case MeasMode.Normal:
                    {
                        m_MeasTime_Btn.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("TXP_SweepTime") as IParameter;
                        break;
                    }
                default:
                    {
                        m_MeasTime_Btn.SelectedDataParameter = _dataDictionary.SafeGet<ITimeParameter>("TXP_SweepTime") as IParameter;
                        break;
                    }
            }
            // In PowerOffUp the key stays bound to "TXP_SweepTime" but is not shown.
            if (_measMode == MeasMode.PowerOffUp)
            {
                m_MeasTime_Btn.Visible = false;
            }
            else
            {
                m_MeasTime_Btn.Visible = true;
            }
        }


        private void AddIfDitheringKey()
        {
            // The key exists only when the instrument supports IF dithering; otherwise the field
            // stays null and nothing is added. When created, it is added with Visible set to
            // false.
            if (InputOutputUtility.IsIfDitheringSupported(_dataDictionary))
            {
                m_ifDitheringBtn = SoftKeyInfoFactory.CreateInstance(m_ifDitheringBtn);
                m_ifDitheringBtn.Name = "m_ifDitheringBtn";
                m_ifDitheringBtn.ButtonStyle = RotaryStyle.Normal;
                m_ifDitheringBtn.SetMultilineLabels(SoftpanelResources.IfDithering);
                m_ifDitheringBtn.HelpContext = 0; 
                m_ifDitheringBtn.Position = 3;
                m_ifDitheringBtn.SelectedBooleanParameter = _ifDitheringState;
                m_ifDitheringBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                m_ifDitheringBtn.Visible = false;
                Add(m_ifDitheringBtn);
            }
        }

        private void AddImageProtectionKey()
        {
            // Same pattern as IF dithering: created only when supported, placed at position 4,
            // bound to the "Image Protection" flag and added hidden.
            if (InputOutputUtility.IsImageProtectionSupported(_dataDictionary))
            {
                m_imageProtectionBtn = SoftKeyInfoFactory.CreateInstance(m_imageProtectionBtn);
                m_imageProtectionBtn.Name = "m_imageProtectionBtn";
                m_imageProtectionBtn.ButtonStyle = RotaryStyle.Normal;
                m_imageProtectionBtn.SetMultilineLabels(SoftpanelResources.ImageProtection);
                m_imageProtectionBtn.HelpContext = 0;
                m_imageProtectionBtn.Position = 4;
                m_imageProtectionBtn.SelectedBooleanParameter = _imageProtectionState;
                m_imageProtectionBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
                m_imageProtectionBtn.Visible = false;
                Add(m_imageProtectionBtn);
            }
        }


		protected void OnPauseClick(object sender, EventArgs e)
		{
            if (this._pauseParam != null)
            {
                // Toggles between paused and running. With no pause parameter the click is a
                // no-op.
                this._pauseParam.Value = !this._pauseParam.Value;
            }
		}

	}


    /// <summary>
	/// This class is to provide the Trace/Detector SoftPanel for the TxPower measurement. 
    /// It covers both Maxhold and Minhold Softkeys information
	/// </summary>
	internal class TraceDetectorPanelInfo : SoftPanelInfo
	{
		private IRotarySoftKeyInfo		m_MaxHoldTrace_Btn;
		private IRotarySoftKeyInfo		m_MinHoldTrace_Btn;
		private IBooleanParameter		m_MaxHoldState;
		private IBooleanParameter		m_MinHoldState;

		/// <summary>
		/// Constructor for this class.
		/// </summary>
		public TraceDetectorPanelInfo(IDataDictionary data)
		: base(data)
		{
			// Both flags are fetched before AddKeys, because AddRotaryKey binds each key to the
			// parameter passed in.
			m_MaxHoldState = data.SafeGet<IBooleanParameter>("TXP_MaxHoldState");
			m_MinHoldState = data.SafeGet<IBooleanParameter>("TXP_MinHoldState");		 
		 
			AddKeys();
		}

        private void AddKeys()
		{
			this.Title = SoftpanelResources.TraceDetectorTitle;
		    this.Name = "_traceDetector";
			this.HelpContext = 8040;

			//
			// Max hold button on this SoftPanel
			//
			m_MaxHoldTrace_Btn = this.AddRotaryKey("m_MaxHoldTrace_Btn", RotaryStyle.Normal, SoftpanelResources.MaxHoldTrace, m_MaxHoldState, 8010); 

			//
			// Min hold button on this SoftPanel
			//
			m_MinHoldTrace_Btn = this.AddRotaryKey("m_MinHoldTrace_Btn", RotaryStyle.Normal, SoftpanelResources.MinHoldTrace, m_MinHoldState, 8011); 
		 
		}

		/// <summary>
		/// Creates an On/Off rotary key bound to the given boolean, with the given help id, and
		/// adds it to the panel. It returns the key so the caller can keep a reference.
		/// </summary>
		private IRotarySoftKeyInfo AddRotaryKey(string name, RotaryStyle rotaryStyle, string label, IBooleanParameter param, int helpid)
		{
			IRotarySoftKeyInfo key = null;
			key = SoftKeyInfoFactory.CreateInstance(key);
			key.Name = name;
			key.ButtonStyle = rotaryStyle;
			key.SetMultilineLabels(label);

			key.AddElement(SoftpanelResources.On,  SoftpanelResources.Off);
			key.SelectedBooleanParameter = param;
			key.HelpContext = helpid;
			Add(key);
			return key;
		}
	}

    /// <summary>
    /// Extends the standard view/display panel with a Bar Graph On/Off key.
    /// </summary>
    internal class TxPowerViewDisplayPanelInfo : ViewDisplayPanelInfo
    {
        private IRotarySoftKeyInfo m_BarGraph_Btn;

        public TxPowerViewDisplayPanelInfo(IDataDictionary data, MeasurementViewContainer theMeasView)
            : base(data, theMeasView)
        {
            HelpContext = 8038;
        }

        /// <summary>
        /// The base keys are built first, then the bar graph key is added at position 1.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();
            AddBarGraphKey();
        }

        /// <summary>
        /// This method creates and adds the Bar Graph Soft key to the panel. 
        /// </summary>
        private void AddBarGraphKey()
        {
            m_BarGraph_Btn = SoftKeyInfoFactory.CreateInstance(m_BarGraph_Btn);
            m_BarGraph_Btn.Name = "m_BarGraph_Btn";
            m_BarGraph_Btn.ButtonStyle = RotaryStyle.Normal;
            m_BarGraph_Btn.SetMultilineLabels(SoftpanelResources.BarGraph);
            m_BarGraph_Btn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            // The binding is resolved once, when the panel is initialized, from the
            // "TXP_BarGraphState" entry.
            m_BarGraph_Btn.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TXP_BarGraphState");
            m_BarGraph_Btn.HelpContext = 8009;
            m_BarGraph_Btn.Position = 1;
            Add(m_BarGraph_Btn);
        }
    }

    /// <summary>
	/// This class is to provide the X Scale SoftPanel for the TxP rfenvelope View. 
	/// </summary>
	internal class XScaleRfEnvPanelInfo : SoftPanelInfo
	{
		
		private IActiveFunctionSoftKeyInfo	m_RefValue_Btn;
		private IActiveFunctionSoftKeyInfo	m_ScalePerDiv_Btn;
		private IRotarySoftKeyInfo			m_RefPosition_Btn;
		private IRotarySoftKeyInfo			m_AutoScaling_Btn;
		private ITimeParameter				m_XRefLevel_RfEnv;
		private ITimeParameter				m_XScalePerDiv_RfEnv;
		private IEnumParameter				m_XRefPosition_RfEnv;
		private IBooleanParameter			m_XAutoScale_RfEnv;

		/// <summary>
		/// All four RF-envelope X-scale parameters are read before AddKeys, since the keys are
		/// bound to these fields as they are built.
		/// </summary>
		public XScaleRfEnvPanelInfo(IDataDictionary data)
			: base(data)
		{
			m_XRefLevel_RfEnv = data.SafeGet<ITimeParameter>("TXP_XRefLevel_RfEnv");
			m_XScalePerDiv_RfEnv = data.SafeGet<ITimeParameter>("TXP_XScalePerDiv_RfEnv");
			m_XRefPosition_RfEnv = data.SafeGet<IEnumParameter>("TXP_XRefPosition_RfEnv");
			m_XAutoScale_RfEnv = data.SafeGet<IBooleanParameter>("TXP_XAutoScale_RfEnv");

		    AddKeys();
		    // Ref Value becomes the active function, and that key exists only after AddKeys.
		    this.ActiveFunction = m_RefValue_Btn;
        }


        private void AddKeys()
		{
			this.Title = SoftpanelResources.XScaleTitle;
		    this.Name = "_xScale";
			

			// Ref Value button
			this.m_RefValue_Btn = AddActiveFunctionKey("m_RefValue_Btn", SoftpanelResources.RefValue, m_XRefLevel_RfEnv);			 


			// Scale/Div button
			this.m_ScalePerDiv_Btn = AddActiveFunctionKey("m_ScalePerDiv_Btn", SoftpanelResources.ScalePerDiv, m_XScalePerDiv_RfEnv);			 


			// Ref Position button
			this.m_RefPosition_Btn = AddRotaryKey("m_RefPosition_Btn", RotaryStyle.Rolling, SoftpanelResources.ReferencePosition);
			// Rolling style cycles through the three elements in order: Left, Center, Right, then
			// back to Left. Each label maps to an XRefPosition value of the bound enum.
			this.m_RefPosition_Btn.AddElement(SoftpanelResources.Left, XRefPosition.Left);
			this.m_RefPosition_Btn.AddElement(SoftpanelResources.Center, XRefPosition.Center);
			this.m_RefPosition_Btn.AddElement(SoftpanelResources.Right, XRefPosition.Right);
			this.m_RefPosition_Btn.SelectedEnumParameter = this.m_XRefPosition_RfEnv;
		 

			// Auto scaling button
			this.m_AutoScaling_Btn = AddRotaryKey("m_AutoScaling_Btn", RotaryStyle.Normal, SoftpanelResources.AutoScaling);
			this.m_AutoScaling_Btn.SelectedBooleanParameter = this.m_XAutoScale_RfEnv;
			this.m_AutoScaling_Btn.AddElement(SoftpanelResources.On,  SoftpanelResources.Off);
		 

			// RfEnv View / X Scale

			this.HelpContext = 8034;
			// The four keys get help contexts 8001 to 8004 in panel order, under the panel's 8034.
			this.m_RefValue_Btn.HelpContext = 8001;
			this.m_ScalePerDiv_Btn.HelpContext = 8002;
			this.m_RefPosition_Btn.HelpContext = 8003;
			this.m_AutoScaling_Btn.HelpContext = 8004;
		}


		/// <summary>
		/// Unlike the helper in TraceDetectorPanelInfo, this one adds no elements and binds no
		/// parameter; AddKeys does both after the call.
		/// </summary>
		private IRotarySoftKeyInfo AddRotaryKey(string name, RotaryStyle rotaryStyle, string label)
		{
			IRotarySoftKeyInfo key = null;
			key = SoftKeyInfoFactory.CreateInstance(key);
			key.Name = name;
			key.ButtonStyle = rotaryStyle;
			key.SetMultilineLabels(label);

			Add(key);
			return key;
		}

		/// <summary>
		/// Binds the active-function key straight to a time parameter, so the X reference and scale
		/// are entered as time values.
		/// </summary>
		private IActiveFunctionSoftKeyInfo AddActiveFunctionKey(string name, string label, ITimeParameter param)
		{
			IActiveFunctionSoftKeyInfo key = null;
			key = SoftKeyInfoFactory.CreateInstance(key);
			key.Name = name;
			key.ButtonStyle = ActiveFunctionStyle.Normal;
			key.SetMultilineLabels(label);
			key.SelectedDataParameter = param;
			Add(key);
			return key;
		}

	}

    /// <summary>
    /// This class is to provide the Tx Power-specific AmplitudeYScale softpanel
    /// </summary>
    public class TxPAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
    {
        /// <summary>
        /// The base keeps constructorArgs; OnAttenOrRangePanelActivated reads element 1 as the
        /// MeasMode.
        /// </summary>
        public TxPAmplitudeYScalePanelInfo(IDataDictionary dic, object[] constructorArgs)
            : base(dic, constructorArgs)
        {
        }

        /// <summary>
        /// This method initializes the panel.
        /// </summary>
        protected override void Initialize()
        {
            HelpContext = 8035;
            RefValue.HelpContext = 8005;
            ScalePerDiv.HelpContext = 8006;
            RefPosition.HelpContext = 8007;
            AutoScaling.HelpContext = 8008;
            Attenuation.HelpContext = 8037;
            InternalPreamp.HelpContext = 8036;
        }

        /// <summary>
        /// Creates the reference value, scale per division, reference position and auto-scaling
        /// keys in that order. The reference offset key is added only when "ReferenceLevelOffset"
        /// exists as an IRelativeAmplitudeParameter.
        /// </summary>
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();

            var refLevelOffset = _dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            if (refLevelOffset != null)
            {
                CreateAndInitRefOffset();
            }
        }

        protected override void CreateAndInitRefPos()
        {
            // Replaces the base reference-position key with a rolling Top/Ctr/Bot selector bound
            // to "YRefPosition". It is enabled and visible, with UserEnabled set to false.
            _refPosition = SoftKeyInfoFactory.CreateInstance(_refPosition);
            _refPosition.LabelText1 = SoftpanelResources.ReferencePosition;
            _refPosition.ButtonStyle = RotaryStyle.Rolling;
            _refPosition.Enabled = true;
            _refPosition.Name = "_refPosition";
            _refPosition.UserEnabled = false;
            _refPosition.Visible = true;

            _refPosition.AddElement("Top", YRefPosition.Top);
            _refPosition.AddElement("Ctr", YRefPosition.Center);
            _refPosition.AddElement("Bot", YRefPosition.Bottom);
            _refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition");
        }

        /// <summary>
        /// This method binds the SoftKey to the underlying dataentities.
        /// </summary>
        /// <param name="sp">Soft panel</param>
        /// <param name="page">Active page</param>
        public override void BindPanel(CommonSoftPanel sp, int page)
        {
            // Binding happens here rather than at creation, each time the panel is bound. Auto
            // scaling uses the RF-envelope Y flag "TXP_YAutoScale_RfEnv".
            RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YRefValue");
            ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YScalePerDiv");
            AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("TXP_YAutoScale_RfEnv");

            var presAdj = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            var dbOldVal = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // The "PreselHwExists" entry must be present and hold a bool; otherwise the unboxing
            // cast throws.
            bool presHwExists = (bool)dbOldVal["PreselHwExists"];
            if (presHwExists)
            {
                PreselAdjust.SelectedDataParameter = presAdj;
            }
            else
            {
                // Without preselector hardware the key is unbound and hidden.
                PreselAdjust.SelectedDataParameter = null;
                PreselAdjust.Visible = false;
                PreselAdjust.Visible = false;
            }

            // Guarded because the reference offset key is created only when
            // CreateYScaleSoftkeyInfo finds the offset parameter.
            if (ReferenceOffset != null)
            {
                ReferenceOffset.SelectedDataParameter = _dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
            }

            // Called last, so the base binds the panel after this class has set its own
            // parameters.
            base.BindPanel(sp, page);
        }

        protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
        {
            // The base handler runs first. After it, the max mixer level key is enabled and shown
            // only when the sender is an AttenuationPanelInfo, constructorArgs has at least two
            // entries, and the mode is Normal. For example, with {x, MeasMode.RampUpOff} the key
            // is left as the base set it.
            base.OnAttenOrRangePanelActivated(sender, ea);

            var panelInfo = sender as AttenuationPanelInfo;
            if (panelInfo != null && ConstructorArgs.Length > 1)
            {
                var theMeasMode = (MeasMode)ConstructorArgs[1];

                if (theMeasMode == MeasMode.Normal)
                {
                    panelInfo.MaxMixerLvlBtn.UserEnabled = true;
                    panelInfo.MaxMixerLvlBtn.Visible = true;
                }
            }
        }
    }
}
