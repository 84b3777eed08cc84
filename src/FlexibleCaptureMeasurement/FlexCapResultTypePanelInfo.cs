/*
 * Describes the Result Type soft panel. Measurement Metric and IQ Data form a one-of-N group bound
 * to the "List Seq Result Type" enum parameter, and a Display Results On/Off key is bound to the
 * "Display Results" boolean. Labels and the title come from resources tied to this type. The keys
 * are built first so that the group can capture them.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Parameters;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;
using Agilent.SA.Services.Data;

namespace Agilent.SA.Measurements.FlexibleCaptureMeasurement
{

	/// <summary>
	/// PanelInfo for  "ResultType" softpanel.
	/// </summary>
	internal class FlexCapResultTypePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Resource lookups use the manifest resources named after FlexCapResultTypePanelInfo.
		/// </summary>
		private System.Resources.ResourceManager m_ResourceManager;

		private IBooleanParameter m_DisplayResults;
		private IRotarySoftKeyInfo m_DisplayResultsSoftkey ;
		private IOneOfNSelectionSoftKeyInfo m_IQData;
		private IOneOfNSelectionSoftKeyInfo m_MeasurementMetric;

		public FlexCapResultTypePanelInfo(IDataDictionary dd)
			: base(dd)
		{

			m_ResourceManager = new ResourceManager(typeof(FlexCapResultTypePanelInfo));
			m_DisplayResults = dd.SafeGet<IBooleanParameter>("Display Results");

			// This must run before the group is built, because the array below captures the key
			// references, and those are null until InitializeSoftkeys assigns them.
			this.InitializeSoftkeys();

			// The two keys act as one exclusive selection whose state follows the bound enum
			// parameter.
			OneOfNInfoList oneList = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_MeasurementMetric, m_IQData });
			oneList.BindParameter = _dataDictionary["List Seq Result Type"] as IEnumParameter;
			this.OneOfNInfoListCollection.Add(oneList);

			// Only Measurement Metric is given a ButtonData value, ListSequencerResultType.Ertms;
			// IQ Data has none and is hidden.
			m_MeasurementMetric.ButtonData = ListSequencerResultType.Ertms;

			this.Name = "ResultTypePanel";
			this.Title = m_ResourceManager.GetString("ResultType");
			this.HelpContext = 35023;
		}

		#region Private Methods

		private void InitializeSoftkeys()
		{
			m_MeasurementMetric = SoftKeyInfoFactory.CreateInstance(m_MeasurementMetric);
			m_MeasurementMetric.ButtonStyle = ImmediateActionStyle.HalfHeight;
			m_MeasurementMetric.LabelText1 = m_ResourceManager.GetString("Measurement");
			m_MeasurementMetric.LabelText2 = m_ResourceManager.GetString("Metric");
			m_MeasurementMetric.Position = SoftKeyPosition.Key1;
			// Both selection keys use ReturnToPrevious as their branch context.
			m_MeasurementMetric.BranchContext = ReturnToPrevious;
			m_MeasurementMetric.HelpContext = 35025;
			this.Add(m_MeasurementMetric);

			m_IQData = SoftKeyInfoFactory.CreateInstance(m_IQData);
			m_IQData.ButtonStyle = ImmediateActionStyle.FullHeight;
			m_IQData.LabelText1 = m_ResourceManager.GetString("IQData");
			m_IQData.Position = SoftKeyPosition.Key2;
			m_IQData.BranchContext = ReturnToPrevious;
			// IQ Data is added to the panel but hidden, so only Measurement Metric is visible in
			// the group.
			m_IQData.Visible = false;
			m_IQData.HelpContext = 35024;
			this.Add(m_IQData);

			m_DisplayResultsSoftkey = SoftKeyInfoFactory.CreateInstance(m_DisplayResultsSoftkey);
			m_DisplayResultsSoftkey.ButtonStyle = RotaryStyle.HalfHeight;
			m_DisplayResultsSoftkey.LabelText1 = m_ResourceManager.GetString("DisplayResults");
			m_DisplayResultsSoftkey.AddElement("On", "Off");
			// This binds the parameter fetched in the constructor, so it must be read before this
			// method runs.
			m_DisplayResultsSoftkey.SelectedBooleanParameter = m_DisplayResults;
			m_DisplayResultsSoftkey.Position = SoftKeyPosition.Key3;
			m_DisplayResultsSoftkey.HelpContext = 35259;
			this.Add(m_DisplayResultsSoftkey);

			this.HelpContext = 35023;
		}

		#endregion
	}
}
