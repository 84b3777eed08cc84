/*
 * Builds the span panel. A span entry key is bound to the Span parameter, followed by Full Span
 * and Last Span keys that call the measurement when clicked. Keys are added in this order: span,
 * blank, Full Span, blank, Last Span. The constructor builds the keys and then makes the span key
 * active. Both steps are virtual so a subclass can change them. SetActiveFunction reads
 * m_spanButton, so it needs AddKeys to have created that key first.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.MonitorSpectrum
{
	public class SpanXScalePanelInfo : SoftPanelInfo
	{
		private IImmediateActionSoftKeyInfo m_fullSpanButton;
		private IImmediateActionSoftKeyInfo m_lastSpanButton;
		private IActiveFunctionSoftKeyInfo m_spanButton;
		private MonitorSpecMeasurement _measurement;

		/// <summary>
		/// The measurement is stored before AddKeys. The click handlers built there read
		/// _measurement whenever they fire.
		/// </summary>
		public SpanXScalePanelInfo(IDataDictionary data, MonitorSpecMeasurement theMeas) : base(data, new object[] { data, theMeas })
		{
			_measurement = theMeas;
			AddKeys();
			SetActiveFunction();
		}

		protected virtual void AddKeys()
		{
			// Each field is null when passed, so only its declared type selects the key the
			// factory creates, and the result replaces the field.
			m_fullSpanButton = SoftKeyInfoFactory.CreateInstance(m_fullSpanButton);

			m_lastSpanButton = SoftKeyInfoFactory.CreateInstance(m_lastSpanButton);

			m_spanButton = SoftKeyInfoFactory.CreateInstance(m_spanButton);

			Title = SoftpanelResources.Span;
			HelpContext = 18001;
			m_spanButton.HelpContext = 18002;
			m_fullSpanButton.HelpContext = 18003;
			m_lastSpanButton.HelpContext = 18004;

			m_spanButton.Name = "m_spanButton";
			m_spanButton.ButtonStyle = ActiveFunctionStyle.One;
			m_spanButton.SetMultilineLabels(SoftpanelResources.Span);
			m_spanButton.SelectedDataParameter = _dataDictionary.SafeGet<IParameter>("Span");
			Add(m_spanButton);
			AddBlankKey();

			m_fullSpanButton.Name = "m_fullSpanButton";
			m_fullSpanButton.ButtonStyle = ImmediateActionStyle.OneOfMany;
			m_fullSpanButton.SetMultilineLabels(SoftpanelResources.FullSpan);
			// Full Span and Last Span only forward to the measurement; this panel keeps no span
			// state of its own.
			m_fullSpanButton.Click = (sender, e) => _measurement.FullSpan();
			Add(m_fullSpanButton);

			AddBlankKey();

			m_lastSpanButton.Name = "m_lastSpanButton";
			m_lastSpanButton.ButtonStyle = ImmediateActionStyle.OneOfMany;
			m_lastSpanButton.SetMultilineLabels(SoftpanelResources.LastSpan);
			m_lastSpanButton.Click = (sender, e) => _measurement.LastSpan();
			Add(m_lastSpanButton);
		}

		protected virtual void SetActiveFunction()
		{
			ActiveFunction = m_spanButton;
		}
	}
}
