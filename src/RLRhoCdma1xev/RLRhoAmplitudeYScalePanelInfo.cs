/*
 * Builds the Y-axis amplitude scale panel for the RL Rho 1xEV views. The parent view container
 * arrives as the first activation argument and supplies the parameters and help IDs. BindPanel
 * binds the reference value, scale per division, reference position and auto scaling keys to
 * whatever the parent view returns, and hides and disables any key that has no parameter. It shows
 * the preselector adjust key only when the platform database reports preselector hardware, and
 * hands off to the base BindPanel last.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Utility;
using System.Collections;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
	public class RLRhoAmplitudeYScalePanelInfo : AmplitudeYScalePanelInfo
	{
		private RLRhoCdma1xevViewContainer m_ParentView;

		public RLRhoAmplitudeYScalePanelInfo(IDataDictionary dic, object[] args) : base(dic, args)
		{
			if (args != null && args.Length != 0 && args[0] != null)
			{
				// A first argument of any other type leaves m_ParentView null, and every scale key
				// is then hidden at bind time.
				this.m_ParentView = args[0] as RLRhoCdma1xevViewContainer;
			}
			this.InitializeHelpID();
		}

		private void InitializeHelpID()
		{
			// Fixed help IDs for the panel and its preselector and preamp keys; BindPanel may
			// override the scale keys' IDs later.
			base.HelpContext = 28661;
			this.InternalPreamp.HelpContext = 28675;
			this.PreselAdjust.HelpContext = 28674;
			this.PreselCenter.HelpContext = 28573;
		}

		protected override void Initialize()
		{
			this.m_ParentView = null;
		}

		/// <summary>
		/// Creates only these four Y-scale keys, in this order.
		/// </summary>
		protected override void CreateYScaleSoftkeyInfo()
		{
			this.CreateAndInitRefValue();
			this.CreateAndInitDivValue();
			this.CreateAndInitRefPos();
			this.CreateAndInitAutoScaling();
		}

		protected override void CreateAndInitRefPos()
		{
			// The reference position key offers Bottom, Ref and Top.
			base.CreateAndInitRefPos(YRefPosition.Bottom, YRefPosition.Ref, YRefPosition.Top);
		}

		public override void BindPanel(CommonSoftPanel sp, int page)
		{
			IDoubleParameter refValue = null;
			IDoubleParameter scalePerDiv = null;
			IEnumParameter refPos = null;
			IBooleanParameter autoScale = null;
			int scalePerDivHelpID = 0;
			int refValueHelpID = 0;
			int refPosHelpID = 0;
			int autoScaleHelpID = 0;
			// Without a parent view all four parameters stay null and all four help IDs stay 0.
			if (this.m_ParentView != null)
			{
				this.m_ParentView.GetAmplitudeParameters(out refValue, out scalePerDiv, out refPos, out autoScale);
				this.m_ParentView.GetAmplitudeYScalePanelHelpID(out refValueHelpID, out autoScaleHelpID, out refPosHelpID, out scalePerDivHelpID);
			}
			this._refValue.SelectedDataParameter = refValue;
			this._scalePerDiv.SelectedDataParameter = scalePerDiv;
			this._refPosition.SelectedEnumParameter = refPos;
			this._autoScaling.SelectedBooleanParameter = autoScale;
			// Each key is shown and enabled only when its parameter exists, so a view that does
			// not support, say, auto scaling hides that key.
			this._refValue.Visible = refValue != null;
			this._refValue.Enabled = this._refValue.Visible;
			this._scalePerDiv.Visible = scalePerDiv != null;
			this._scalePerDiv.Enabled = this._scalePerDiv.Visible;
			this._refPosition.Visible = refPos != null;
			this._refPosition.Enabled = this._refPosition.Visible;
			this._autoScaling.Visible = autoScale != null;
			this._autoScaling.Enabled = this._autoScaling.Visible;
			IFrequencyParameter preselAdjust = this._dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
			Hashtable platformDatabase = this._dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			// The cast requires the platform database to hold a boolean under PreselHwExists.
			bool preselHwExists = (bool)platformDatabase["PreselHwExists"];
			if (preselHwExists)
			{
				this.PreselAdjust.SelectedDataParameter = preselAdjust;
			}
			else
			{
				this.PreselAdjust.SelectedDataParameter = null;
				this.PreselAdjust.Visible = false;
				this.PreselAdjust.Visible = false;
			}
			// A help ID of 0 means the view supplied none, so the key keeps the ID it already had.
			if (scalePerDivHelpID != 0)
			{
				this._scalePerDiv.HelpContext = scalePerDivHelpID;
			}
			if (refPosHelpID != 0)
			{
				this._refPosition.HelpContext = refPosHelpID;
			}
			if (refValueHelpID != 0)
			{
				this._refValue.HelpContext = refValueHelpID;
			}
			if (autoScaleHelpID != 0)
			{
				this._autoScaling.HelpContext = autoScaleHelpID;
			}
			// The base binding runs after every key has been bound and shown or hidden here.
			base.BindPanel(sp, page);
		}
	}
}
