/*
 * Builds the measurement-setup panel with two keys. One is a one-of-N menu bound to the MeasMethod
 * enum parameter that offers the LTE and GSM/EDGE methods. The other is a branch key opening the
 * limits panel. The keys are built in the constructor before the name, title, help context and
 * activation callback are set.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.WlanIbspMeasurement
{
	internal class MeasSetupPanel : SoftPanelInfo
	{
		protected IOneOfNMenuSoftKeyInfo m_measMethodKey;

		private IBranchSoftKeyInfo m_limitBranchKey;

		/// <summary>
		/// Resolved from the service provider on each access. It yields null when the current
		/// application is not an IApplication.
		/// </summary>
		protected IApplication Application => InstrumentServiceProvider.GetService<IApplicationContainer>().CurrentApplication as IApplication;

		/// <summary>
		/// Null when there is no application or when its current measurement is not a
		/// MeasurementBase.
		/// </summary>
		protected MeasurementBase Measurement
		{
			get
			{
				if (Application != null)
				{
					return Application.CurrentMeasurement as MeasurementBase;
				}
				return null;
			}
		}

		public MeasSetupPanel(IDataDictionary dd)
			: base(dd)
		{
			InitializeSoftkeys();
			base.Name = "MeasSetupPanel";
			base.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.MeasSetup;
			base.HelpContext = 59028;
			base.ActiveContext = OnActivated;
		}

		private void InitializeSoftkeys()
		{
			// The factory receives the still-null field, so the field's declared type picks the
			// kind of key created; the same pattern is used for the limits key.
			m_measMethodKey = SoftKeyInfoFactory.CreateInstance(m_measMethodKey);
			((ISoftKeyInfo)m_measMethodKey).Name = "MeasMethodKey";
			m_measMethodKey.ButtonStyle = OneOfNBranchStyle.StandardOneOfNMenuStyle;
			m_measMethodKey.AutoReturn = 1;
			m_measMethodKey.LabelText1 = "Meas Method";
			((ISoftKeyInfo)m_measMethodKey).HelpContext = 59029;
			// The menu is bound to the MeasMethod parameter. Each Add pairs a method value with
			// its own help context.
			m_measMethodKey.Param = (IParameter)(_dataDictionary["MeasMethod"] as IEnumParameter);
			m_measMethodKey.Add(MeasureMethod.Lte, 59030);
			m_measMethodKey.Add(MeasureMethod.GsmEdge, 59031);
			((ISoftKeyInfo)m_measMethodKey).Position = 0;
			((ISoftKeyInfo)m_measMethodKey).ApplyProperties();
			Add((ISoftKeyInfo)m_measMethodKey);
			// The limits key sits at position 3 and the method key at position 0.
			m_limitBranchKey = SoftKeyInfoFactory.CreateInstance(m_limitBranchKey);
			m_limitBranchKey.ButtonStyle = BranchStyle.Standard;
			((ISoftKeyInfo)m_limitBranchKey).HelpContext = 59032;
			m_limitBranchKey.LabelText1 = "Limits";
			((ISoftKeyInfo)m_limitBranchKey).Name = "m_limitBranchKey";
			((ISoftKeyInfo)m_limitBranchKey).Position = 3;
			((IBranchInfo)m_limitBranchKey).BranchContext = new SoftPanelActivationInfo(typeof(LimitsPanelInfo));
			Add((ISoftKeyInfo)m_limitBranchKey);
		}

		protected override void ConnectEvents()
		{
			base.ConnectEvents();
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();
		}

		private void OnActivated(object sender, EventArgs ea)
		{
		}
	}
}
