/*
 * Builds the Detector soft-key panel: an Auto key plus five detector keys (Normal, Average, Peak,
 * Sample, Negative Peak), of which Normal, Sample and Negative Peak start hidden. The five
 * detector keys form one one-of-N group bound to the "Detector" parameter, each carrying its
 * Detector value as button data. Auto stands outside that group and drives the "Detector Auto"
 * boolean instead. Every key press writes that boolean (true for Auto, false for a detector) and
 * then calls Previous. The Auto key's highlight is refreshed from the boolean both on activation
 * and on each change of the parameter.
 */
using System;
using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Types;


namespace Agilent.SA.Measurements.Orfs
{
	public class DetectorPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Looked up once with `as`, so it is null if the entry is missing or not boolean; the
		/// event and click paths all check for null before using it.
		/// </summary>
		private IBooleanParameter m_detectorAuto;
		/// <summary>
		/// Kept so SetAutoButtonState can fetch "Detector Auto" again through DDUtil.NullCheck
		/// instead of relying on the cached field.
		/// </summary>
		private IDataDictionary m_dataDictionary;

		/// <summary>
		/// Auto is not part of the one-of-N list; its key state is set only by SetAutoButtonState.
		/// </summary>
		private IAutoSoftKeyInfo m_autoButton;
		private IOneOfNSelectionSoftKeyInfo m_normalButton;
		private IOneOfNSelectionSoftKeyInfo m_averageButton;
		private IOneOfNSelectionSoftKeyInfo m_peakButton;
		private IOneOfNSelectionSoftKeyInfo m_sampleButton;
		private IOneOfNSelectionSoftKeyInfo m_negativePeakButton;

		public DetectorPanelInfo(IDataDictionary dic)
			: base(dic)
		{
			m_dataDictionary = dic;
			m_detectorAuto = dic["Detector Auto"] as IBooleanParameter;

			// Must run first: the button fields are null until InitializePanel creates them, and
			// the list and ButtonData assignments below dereference them.
			InitializePanel();
			OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[]{
				m_normalButton, m_averageButton, m_peakButton, 
				m_sampleButton, m_negativePeakButton});

			list.BindParameter = dic["Detector"] as IParameter;
			OneOfNInfoListCollection.Add(list);

			// ButtonData attaches to each key the Detector value that the bound list associates
			// with it.
			m_normalButton.ButtonData = Detector.Normal;
			m_averageButton.ButtonData = Detector.Average;
			m_peakButton.ButtonData = Detector.Peak;
			m_sampleButton.ButtonData = Detector.Sample;
			m_negativePeakButton.ButtonData = Detector.NegativePeak;

            // Running SetAutoButtonState on activation keeps the Auto highlight correct whenever
            // the panel is shown, not only after a change event.
            ActiveContext = OnActivated;
		}

		private void InitializePanel()
		{
			// Each field is still null here, so only its declared type reaches the factory.
			m_autoButton = SoftKeyInfoFactory.CreateInstance(m_autoButton);
			m_normalButton = SoftKeyInfoFactory.CreateInstance(m_normalButton);
			m_averageButton = SoftKeyInfoFactory.CreateInstance(m_averageButton);
			m_peakButton = SoftKeyInfoFactory.CreateInstance(m_peakButton);
			m_sampleButton = SoftKeyInfoFactory.CreateInstance(m_sampleButton);
			m_negativePeakButton = SoftKeyInfoFactory.CreateInstance(m_negativePeakButton);

			m_autoButton.ButtonStyle = ImmediateActionStyle.PushButton;
			m_autoButton.Enabled = true;
			m_autoButton.KeyState = SoftKeyStates.Normal;
			m_autoButton.LabelText1 = "Auto";
			m_autoButton.Name = m_autoButton.ToString();
			m_autoButton.UserEnabled = false;
			m_autoButton.Visible = true;
			m_autoButton.Click = OnClickAuto;

			m_normalButton.ButtonStyle = ImmediateActionStyle.PushButton;
			m_normalButton.Enabled = true;
			m_normalButton.KeyState = SoftKeyStates.Normal;
			m_normalButton.LabelText1 = "Normal";
			m_normalButton.Name = m_normalButton.ToString();
			m_normalButton.UserEnabled = false;
			m_normalButton.Visible = false;
			m_normalButton.Click = OnClickOneOfN;

			m_averageButton.ButtonStyle = ImmediateActionStyle.PushButton;
			m_averageButton.Enabled = true;
			m_averageButton.KeyState = SoftKeyStates.Normal;
			m_averageButton.LabelText1 = "Average";
			m_averageButton.Name = m_averageButton.ToString();
			m_averageButton.UserEnabled = false;
			m_averageButton.Visible = true;
			m_averageButton.Click = OnClickOneOfN;

			m_peakButton.ButtonStyle = ImmediateActionStyle.PushButton;
			m_peakButton.Enabled = true;
			m_peakButton.KeyState = SoftKeyStates.Normal;
			m_peakButton.LabelText1 = "Peak";
			m_peakButton.Name = m_peakButton.ToString();
			m_peakButton.UserEnabled = false;
			m_peakButton.Visible = true;
			m_peakButton.Click = OnClickOneOfN;

			m_sampleButton.ButtonStyle = ImmediateActionStyle.PushButton;
			m_sampleButton.Enabled = true;
			m_sampleButton.KeyState = SoftKeyStates.Normal;
			m_sampleButton.LabelText1 = "Sample";
			m_sampleButton.Name = m_sampleButton.ToString();
			m_sampleButton.UserEnabled = false;
			m_sampleButton.Visible = false;
			m_sampleButton.Click = OnClickOneOfN;

			m_negativePeakButton.ButtonStyle = ImmediateActionStyle.PushButton;
			m_negativePeakButton.Enabled = true;
			m_negativePeakButton.KeyState = SoftKeyStates.Normal;
			m_negativePeakButton.LabelText1 = "Negative Peak";
			m_negativePeakButton.Name = m_negativePeakButton.ToString();
			m_negativePeakButton.UserEnabled = false;
			m_negativePeakButton.Visible = false;
			m_negativePeakButton.Click = OnClickOneOfN;

			Add(m_autoButton);
			Add(m_normalButton);
			Add(m_averageButton);
			Add(m_peakButton);
			Add(m_sampleButton);
			Add(m_negativePeakButton);

			Name = "DetectorPanel";
			Title = "Detector";
		}

        protected override void ConnectEvents()
        {
			// Subscription is paired with the removal in DisconnectEvents, so the handler stops
			// firing once the panel disconnects.
			base.ConnectEvents();

			if(m_detectorAuto != null)
			{
				m_detectorAuto.AfterValueChanged += OnDetectorAutoValueChanged;
			}
        }

        protected override void DisconnectEvents()
        {
			base.DisconnectEvents();

			if(m_detectorAuto!=null)
			{
				m_detectorAuto.AfterValueChanged -= OnDetectorAutoValueChanged;
			}
        }

		/// <summary>
		/// Only switches automatic selection on; the "Detector" parameter itself is left unchanged
		/// here.
		/// </summary>
		private void OnClickAuto(object sender, EventArgs e)
		{
			if(m_detectorAuto!=null)
			{
				m_detectorAuto.Value = true;
			}

			Previous();
		}

		/// <summary>
		/// Shared by all five detector keys: picking a detector explicitly turns automatic
		/// selection off before returning to the previous panel.
		/// </summary>
		private void OnClickOneOfN(object sender, EventArgs e)
		{
			if(m_detectorAuto!=null)
			{
				m_detectorAuto.Value = false;
			}

			Previous();
		}

		private void OnActivated(object sender, EventArgs e)
		{
			SetAutoButtonState();
		}

		private void OnDetectorAutoValueChanged(object sender, EventArgs e)
		{
			SetAutoButtonState();
		}

		/// <summary>
		/// KeyState and SelectedKeyState are always set as a pair, SelectedAction/true when auto is
		/// on and Normal/false when it is off.
		/// </summary>
		private void SetAutoButtonState()
		{
			IBooleanParameter detectorAuto = (IBooleanParameter)DDUtil.NullCheck(m_dataDictionary, "Detector Auto");

			if(detectorAuto.Value)
			{					
				m_autoButton.KeyState = SoftKeyStates.SelectedAction;
				m_autoButton.SelectedKeyState = true;
			}
			else
			{
				m_autoButton.KeyState = SoftKeyStates.Normal;
				m_autoButton.SelectedKeyState = false;
			}
		}

    }
}
