/*
 * Adapts the shared amplitude Y-scale panel to the RF envelope view. It sets help contexts and
 * creates only four keys: reference value, scale per division, reference position and auto
 * scaling. Those four stay hidden unless the second constructor argument is true. BindPanel then
 * points them at the _RfEnv parameters and shows the preselector adjust key only when the platform
 * database reports preselector hardware.
 */
using System.Windows.Forms;
using System.Collections;
using Agilent.SA.Utils;
using Agilent.SA.Graph;
using Agilent.SA.AppCommon;
using Agilent.SA.Instrument;
using Agilent.SA.Application;
using Agilent.SA.Display;
using Agilent.SA.Dsp;
using Agilent.SA.EventLog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.GpsaEngine;
using Agilent.SA.GpsaTypes;
using Agilent.SA.Physics;
using Agilent.SA.Types;
using Agilent.SA.DataLib;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.CombinedFixWimax
{
    /// <summary>
    /// Summary description for RFEnvAmpYScalePanelInfo.
    /// </summary>
    internal class RFEnvAmpYScalePanelInfo : AmplitudeYScalePanelInfo
    {
		public RFEnvAmpYScalePanelInfo(IDataDictionary dic, object[] constructorArgs): base(dic, constructorArgs)
        {

        }

		
		protected override void Initialize()
		{
            this.HelpContext = 31551;
            RefValue.HelpContext = 31552;
            Attenuation.HelpContext = 31553;
            ScalePerDiv.HelpContext = 31554;
            RefPosition.HelpContext = 31555;
            AutoScaling.HelpContext = 31556;
            InternalPreamp.HelpContext = 0;

            // ConstructorArgs must hold a boolean at index 1; a missing entry throws
            // IndexOutOfRangeException and a non-boolean one throws InvalidCastException.
            bool IsMeasIQMode = (bool)((object[])ConstructorArgs)[1];
            RefValue.Visible = IsMeasIQMode;
            ScalePerDiv.Visible = IsMeasIQMode;
            RefPosition.Visible = IsMeasIQMode;
            AutoScaling.Visible = IsMeasIQMode;
        
        }
        protected override void CreateYScaleSoftkeyInfo()
        {
            CreateAndInitRefValue();
            CreateAndInitDivValue();
            CreateAndInitRefPos();
            CreateAndInitAutoScaling();
        }
		

        protected override void CreateAndInitRefPos()
        {
			// The reference position key offers only Top, Center and Bottom.
			CreateAndInitRefPos(YRefPosition.Top, YRefPosition.Center, YRefPosition.Bottom);
        }
        
		

		public override void BindPanel(CommonSoftPanel sp, int page)
        {
            this.RefValue.SelectedDataParameter =
                _dataDictionary.SafeGet<IAmplitudeParameter>("YRefLevel_RfEnv") as IParameter;
            this.ScalePerDiv.SelectedDataParameter =
                _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("YScalePerDiv_RfEnv") as IParameter;
            this.AutoScaling.SelectedBooleanParameter =
                _dataDictionary.SafeGet<IBooleanParameter>("YAutoScale_RfEnv") as IBooleanParameter;
            this._refPosition.SelectedEnumParameter =
				_dataDictionary.SafeGet<IEnumParameter>("YRefPosition_RfEnv") as IEnumParameter;

			IFrequencyParameter freqWithOffset = _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
			Hashtable platformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

			// When PreselHwExists is absent, Hashtable returns null for the missing key, and this
			// unboxing cast then throws NullReferenceException.
			bool preselHwExists = (bool)platformDatabase["PreselHwExists"];

			if( preselHwExists )
				this.PreselAdjust.SelectedDataParameter = freqWithOffset as IParameter;
			else
			{
				// Without preselector hardware the preselector adjust key is unbound and hidden.
				this.PreselAdjust.SelectedDataParameter = null;	
				this.PreselAdjust.Visible = false;
				((ISoftKeyInfo)PreselAdjust).Visible = false;
			}
			
			// The base binding runs last, after the _RfEnv parameters and the preselector key have
			// been set here.
			base.BindPanel(sp, page);
        }
    }
}
