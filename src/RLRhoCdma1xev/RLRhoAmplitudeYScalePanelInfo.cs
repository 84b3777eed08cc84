using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utility;
using System.Collections;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	/// <summary>
	/// Amplitude panel whose parameters and help IDs come from the parent view at bind time, so one
	/// panel serves whichever trace the view reports.
	/// </summary>
	public class RLRhoAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
	{
		private RLRhoCdma1xevViewContainer m_ParentView;

		public RLRhoAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
		{
			if (args != null && args.Length != 0 && args[0] != null)
			{
				// When args has no view, m_ParentView stays null and BindPanel hides every scale
				// key.
				this.m_ParentView = args[0] as RLRhoCdma1xevViewContainer;
			}
			this.InitializeHelpID();
		}

		private void InitializeHelpID()
		{
			base.HelpContext = 28661;
			this.InternalPreamp.HelpContext = 28675;
			this.PreselAdjust.HelpContext = 28674;
			this.PreselCenter.HelpContext = 28573;
		}

		protected override void Initialize()
		{
			// Runs from the base constructor, before the derived constructor body assigns the
			// parent view.
			this.m_ParentView = null;
		}

		protected override void CreateYScaleSoftkeyInfo()
		{
			// Builds only the four scale keys; the ref-position key is created with Bottom, Ref
			// and Top.
			this.CreateAndInitRefValue();
			this.CreateAndInitDivValue();
			this.CreateAndInitRefPos();
			this.CreateAndInitAutoScaling();
		}

		protected override void CreateAndInitRefPos()
		{
			base.CreateAndInitRefPos(YRefPosition.Bottom, YRefPosition.Ref, YRefPosition.Top);
		}

		public override void BindPanel(CommonSoftPanel sp, int page)
		{
			IDoubleParameter doubleParameter = null;
			IDoubleParameter doubleParameter1 = null;
			IEnumParameter enumParameter = null;
			IBooleanParameter booleanParameter = null;
			int num = 0;
			int num1 = 0;
			int num2 = 0;
			int num3 = 0;
			if (this.m_ParentView != null)
			{
				// The out parameters are filled by the view; any left null hides and disables its
				// key below.
				this.m_ParentView.GetAmplitudeParameters(out doubleParameter, out doubleParameter1, out enumParameter, out booleanParameter);
				// A help ID of zero keeps the key's current help context, as the checks below
				// show.
				this.m_ParentView.GetAmplitudeYScalePanelHelpID(out num1, out num3, out num2, out num);
			}
			this._refValue.SelectedDataParameter = doubleParameter;
			this._scalePerDiv.SelectedDataParameter = doubleParameter1;
			this._refPosition.SelectedEnumParameter = enumParameter;
			this._autoScaling.SelectedBooleanParameter = booleanParameter;
			// Each key is shown only when the view supplies a parameter for it, and Enabled always
			// follows Visible.
			this._refValue.Visible = doubleParameter != null;
			this._refValue.Enabled = this._refValue.Visible;
			this._scalePerDiv.Visible = doubleParameter1 != null;
			this._scalePerDiv.Enabled = this._scalePerDiv.Visible;
			this._refPosition.Visible = enumParameter != null;
			this._refPosition.Enabled = this._refPosition.Visible;
			this._autoScaling.Visible = booleanParameter != null;
			this._autoScaling.Enabled = this._autoScaling.Visible;
			IFrequencyParameter frequencyParameter = this._dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
			Hashtable hashtables = this._dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			// The cast throws if PlatformDatabase is missing, or if PreselHwExists is missing or
			// not a bool.
			bool item = (bool)hashtables["PreselHwExists"];
			if (item)
			{
				this.PreselAdjust.SelectedDataParameter = frequencyParameter;
			}
			else
			{
				// Without preselector hardware, the adjust key is unbound and hidden.
				this.PreselAdjust.SelectedDataParameter = null;
				this.PreselAdjust.Visible = false;
				this.PreselAdjust.Visible = false;
			}
			if (num != 0)
			{
				this._scalePerDiv.HelpContext = num;
			}
			if (num2 != 0)
			{
				this._refPosition.HelpContext = num2;
			}
			if (num1 != 0)
			{
				this._refValue.HelpContext = num1;
			}
			if (num3 != 0)
			{
				this._autoScaling.HelpContext = num3;
			}
			// Binding runs after all keys are set, so the panel is drawn with the final parameters
			// and visibility.
			base.BindPanel(sp, page);
		}
	}
}
