/*
 * Builds the SEM view container used with the "DVB" measurement bar. DVBFreqPanelInfo is both the
 * default panel and the target of the frequency key, and the measurement bar is a
 * DigitalVideoSemMeasBar that shows averaging progress. The measurement setup key opens
 * MeasSetupPanelInfo_DigitalVideo, which leads to the limit type and offset limits panels of this
 * mode.
 */
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.MAC.Sem;
using Agilent.SA.Application.Controls;
using Agilent.SA.DataSource;
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Data;
using Agilent.SA.Components.Datasource;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.Graph.DataProvider;
using Agilent.SA.Instrument.Shared.SAPhysics;
using Agilent.SA.Measurements;
using Agilent.SA.Measurements.Components;
using Agilent.SA.Trace;
using Agilent.SAL.FrameworkCommon;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.Sem
{
	public class DigitalVideoSemViewContainer : SemMeasurementViewContainer
	{
		#region Constructor
		public DigitalVideoSemViewContainer(IMeasurement theMeas, IApplicationView parentView, MeasMode measMode): base(theMeas, parentView, measMode) 
		{
            DefaultPanel = typeof(DVBFreqPanelInfo);
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{			
			base.Dispose(disposing);
		}
		#endregion 

		#region Measurement Bar

		protected override void CreateMeasurementBar()
		{
			// The bar is created, added to Controls so it is shown, set to use cell AB, and then
			// exposed through MeasurementBar.
			m_measBar = new DigitalVideoSemMeasBar(m_SemMeas,"DVB",true, false, true, false, true, false);
			Controls.Add(m_measBar);
			m_measBar.UseCellAB = true;
			this.MeasurementBar = m_measBar;
		}
		#endregion

		#region Data dictionary bind support
        protected override void BindDataObjects()
        {
            base.BindDataObjects();

            IEnumParameter pAlphaLimType = _dataDictionary.SafeGet<IEnumParameter>("LimitTypeForDigitalVideo");

            IEnumParameter pRadioBW = _dataDictionary.SafeGet<IEnumParameter>("Radio BW");

        }
		#endregion

		#region Process key

        protected override void ProcessFrequencyKey()
        {
            PanelBase.SetContext(new SoftPanelActivationInfo(typeof(DVBFreqPanelInfo)));
        }

        protected override void ProcessMeasSetupKey()
		{
			// The measurement is passed as the one activation argument, matching the (dictionary,
			// object[]) constructor of the setup panel.
			PanelBase.SetContext( new SoftPanelActivationInfo( typeof(MeasSetupPanelInfo_DigitalVideo), new object[] {m_SemMeas}));
		}

		#endregion 
	}
}
