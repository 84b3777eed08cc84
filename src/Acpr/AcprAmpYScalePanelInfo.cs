/*
 * Builds the amplitude Y-scale softkey panel for the ACP measurement by customizing a generic
 * amplitude panel. Initialize assigns help IDs, CreateYScaleSoftkeyInfo creates the keys, and
 * BindPanel attaches each key to a named entry in the data dictionary before handing over to the
 * base binding. The reference offset key exists only when the dictionary holds a relative
 * amplitude offset parameter, and the preselector key is hidden when the platform database reports
 * no preselector hardware. When an attenuation panel is activated in Acpr mode, its max mixer
 * level key is forced on.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.Acpr
{
	public class AcprAmpYScalePanelInfo : AmplitudeYScalePanelInfo
	{
		public AcprAmpYScalePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
		{
			
		}

		/// <summary>
		/// Assigns help IDs to the panel and to the inherited key fields; each field is
		/// dereferenced directly, so all of them must be non-null when this runs.
		/// </summary>
		protected override void Initialize()
		{
			this.HelpContext = 7077;

			this._refValue.HelpContext = 7003;
			this._scalePerDiv.HelpContext = 7004;
			this._refPosition.HelpContext = 7005;
			this._autoScaling.HelpContext = 7006;
			this._attenuation.HelpContext = 7078;
			this._internalPreamp.HelpContext = 7082;
		}

		

		/// <summary>
		/// Create all individual soft keys. This method must be overridden by derived classes.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
			//Instantiate buttons
			this.CreateAndInitRefValue();
			this.CreateAndInitDivValue();
			this.CreateAndInitRefPos();
			this.CreateAndInitAutoScaling();

			// Only create use the offset when the measurement has it
			IRelativeAmplitudeParameter offset = _dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter;
			// A missing entry, or one that does not implement IRelativeAmplitudeParameter, skips
			// the offset key; BindPanel binds ReferenceOffset only when it is non-null.
			if ( offset != null )
			{
				this.CreateAndInitRefOffset();
			}
		}

		protected override void CreateAndInitRefPos()
		{
			base.CreateAndInitRefPos();
			// The base creates the reference position key, and this override then points it at the
			// "YRefPosition" enum parameter.
			_refPosition.SelectedEnumParameter = _dataDictionary.SafeGet<IEnumParameter>("YRefPosition");
		}

		public override void BindPanel(Agilent.SA.AppCommon.CommonSoftPanel sp, int page)
		{
			// All key bindings are set here before the base BindPanel call at the end, so the base
			// binds the keys with their parameters already chosen.
			RefValue.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YRefValue");
			ScalePerDiv.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("YScalePerDiv");
			AutoScaling.SelectedBooleanParameter = _dataDictionary.SafeGet<IBooleanParameter>("AcpAutoScaling");

			IFrequencyParameter preSelAdjust = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");

			Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			// The entry must hold a boxed bool, because a missing entry or any other type makes
			// this unboxing cast throw.
			bool preSelHWExists = (bool)platformDatabase["PreselHwExists"];
			
			// With preselector hardware the key is bound to "Preselector Adjust"; without it the
			// key is unbound and hidden.
			if (preSelHWExists) 
			{
				PreselAdjust.SelectedDataParameter = (IParameter) preSelAdjust;
			}
			else
			{
				PreselAdjust.SelectedDataParameter = null;
				PreselAdjust.Visible = false;
				PreselAdjust.Visible = false;
			}
			
			if (ReferenceOffset != null) 
			{
				ReferenceOffset.SelectedDataParameter =  (IParameter) (_dataDictionary["ReferenceLevelOffset"] as IRelativeAmplitudeParameter);
			}
			base.BindPanel(sp, page);
		}


		protected override void OnAttenOrRangePanelActivated(object sender, EventArgs ea)
		{
			base.OnAttenOrRangePanelActivated(sender, ea);

			// The override reacts only when the sender is an attenuation panel, at least two
			// constructor arguments were passed, and the second one is MeasMode.Acpr; in every
			// other case the base behaviour stands.
			AttenuationPanelInfo attenPanel = sender as AttenuationPanelInfo;

			// Unconditionally active button for Auto Adjust Max Level
			// for only non-IDC Spectrum mode
			if ( null != attenPanel 
				&& this.ConstructorArgs.Length > 1 )
			{
				// The second constructor argument is cast to MeasMode, so any other type there
				// throws.
				MeasMode mode = (MeasMode)this.ConstructorArgs[1];
				if ( mode == MeasMode.Acpr )
				{
					attenPanel.MaxMixerLvlBtn.UserEnabled = true;
					attenPanel.MaxMixerLvlBtn.Visible = true;
				}
			}
		}
	}
}
