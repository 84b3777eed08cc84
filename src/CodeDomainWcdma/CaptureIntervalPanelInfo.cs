/*
 * Builds a one-of-N panel for choosing the capture interval from eight fixed choices, from 1 slot
 * up to 16 frames. Each key writes a fixed number into the capture interval parameter and returns
 * to the previous panel. A change to that parameter, whether made here or elsewhere, triggers
 * OnCaptureIntervalChanged. That method maps the number back to a CaptureIntervalType and
 * highlights the one matching key. ActiveContext runs the same refresh whenever the panel is
 * shown.
 */
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using System;
namespace Agilent.SA.Measurements.CodeDomainWcdma
{
	internal class CaptureIntervalPanelInfo : SoftPanelInfo
	{
		private IOneOfNSelectionSoftKeyInfo m_keyCaptureIntvl1Slot;

		private IOneOfNSelectionSoftKeyInfo m_keyCaptureIntvl3Slot;

		private IOneOfNSelectionSoftKeyInfo m_keyCaptureIntvl1Frame;

		private IOneOfNSelectionSoftKeyInfo m_keyCaptureIntvl2Frame;

		private IOneOfNSelectionSoftKeyInfo m_keyCaptureIntvl3Frame;

		private IOneOfNSelectionSoftKeyInfo m_keyCaptureIntvl4Frame;

		private IOneOfNSelectionSoftKeyInfo m_keyCaptureIntvl8Frame;

		private IOneOfNSelectionSoftKeyInfo m_keyCaptureIntvl16Frame;

		/// <summary>
		/// The single source of truth for the selection; the key highlight is always derived from
		/// this value, never stored separately.
		/// </summary>
		private IDoubleParameter _captureIntervalScpi;

		public CaptureIntervalPanelInfo(IDataDictionary data)
			: base(data)
		{
			_captureIntervalScpi = _dataDictionary.SafeGet<IDoubleParameter>(NameStrings.CaptureIntervalScpi);
			// Any change to the parameter re-highlights the keys, including changes not made
			// through this panel.
			AddEventInfo(_captureIntervalScpi, delegate(object sender, EventArgs e)
			{
				OnCaptureIntervalChanged(sender, e);
			}, "AfterValueChanged", true);
			AddKeys();
			ActiveContext = delegate(object sender, EventArgs e)
			{
				OnCaptureIntervalChanged(sender, e);
			};
		}

		private void OnCaptureIntervalChanged(object sender, EventArgs e)
		{
			// The numeric value is converted back to a CaptureIntervalType, so a value written by
			// a key, e.g. 2.0 from "2 Frame", maps to CaptureInterval2Frame.
			double dValue = _captureIntervalScpi.Value;
			CaptureIntervalType captureIntervalType = CalculateUtil.GetCaptureIntervalType(dValue);
			// Index 0 is the list added at the end of AddKeys, the only list this panel adds.
			OneOfNInfoList oneOfNInfoList = OneOfNInfoListCollection[0];
			for (int i = 0; i < oneOfNInfoList.Count; i++)
			{
				((SoftKeyInfo)oneOfNInfoList[i]).KeyState = SoftKeyStates.Normal;
			}
			// Every key is first reset to Normal, then at most one is set to Standout. A type with
			// no case here leaves all keys Normal.
			switch (captureIntervalType)
			{
			case CaptureIntervalType.CaptureInterval1Slot:
				m_keyCaptureIntvl1Slot.KeyState = SoftKeyStates.Standout;
				break;
			case CaptureIntervalType.CaptureInterval3Slot:
				m_keyCaptureIntvl3Slot.KeyState = SoftKeyStates.Standout;
				break;
			case CaptureIntervalType.CaptureInterval1Frame:
				m_keyCaptureIntvl1Frame.KeyState = SoftKeyStates.Standout;
				break;
			case CaptureIntervalType.CaptureInterval2Frame:
				m_keyCaptureIntvl2Frame.KeyState = SoftKeyStates.Standout;
				break;
			case CaptureIntervalType.CaptureInterval3Frame:
				m_keyCaptureIntvl3Frame.KeyState = SoftKeyStates.Standout;
				break;
			case CaptureIntervalType.CaptureInterval4Frame:
				m_keyCaptureIntvl4Frame.KeyState = SoftKeyStates.Standout;
				break;
			case CaptureIntervalType.CaptureInterval8Frame:
				m_keyCaptureIntvl8Frame.KeyState = SoftKeyStates.Standout;
				break;
			case CaptureIntervalType.CaptureInterval16Frame:
				m_keyCaptureIntvl16Frame.KeyState = SoftKeyStates.Standout;
				break;
			}
		}

		private void AddKeys()
		{
			base.Title = "Capture Intvl";
			base.HelpContext = 16673;
			m_keyCaptureIntvl1Slot = AddOneOfn("m_keyCaptureIntvl1Slot", "1 Slot");
			m_keyCaptureIntvl1Slot.ButtonData = CaptureIntervalType.CaptureInterval1Slot;
			m_keyCaptureIntvl1Slot.Click = delegate
			{
				// Each click writes a fixed value and then calls Previous. The frame keys write
				// their frame count, e.g. "8 Frame" writes 8.0. The write fires the
				// AfterValueChanged handler, which updates the highlight.
				_captureIntervalScpi.Value = 0.067000000000000004;
				Previous();
			};
			m_keyCaptureIntvl3Slot = AddOneOfn("m_keyCaptureIntvl3Slot", "3 Slot");
			m_keyCaptureIntvl3Slot.ButtonData = CaptureIntervalType.CaptureInterval3Slot;
			m_keyCaptureIntvl3Slot.Click = delegate
			{
				_captureIntervalScpi.Value = 0.2;
				Previous();
			};
			m_keyCaptureIntvl1Frame = AddOneOfn("m_keyCaptureIntvl1Frame", "1 Frame");
			m_keyCaptureIntvl1Frame.ButtonData = CaptureIntervalType.CaptureInterval1Frame;
			m_keyCaptureIntvl1Frame.Click = delegate
			{
				_captureIntervalScpi.Value = 1.0;
				Previous();
			};
			m_keyCaptureIntvl2Frame = AddOneOfn("m_keyCaptureIntvl2Frame", "2 Frame");
			m_keyCaptureIntvl2Frame.ButtonData = CaptureIntervalType.CaptureInterval2Frame;
			m_keyCaptureIntvl2Frame.Click = delegate
			{
				_captureIntervalScpi.Value = 2.0;
				Previous();
			};
			m_keyCaptureIntvl3Frame = AddOneOfn("m_keyCaptureIntvl3Frame", "3 Frame");
			m_keyCaptureIntvl3Frame.ButtonData = CaptureIntervalType.CaptureInterval3Frame;
			m_keyCaptureIntvl3Frame.Click = delegate
			{
				_captureIntervalScpi.Value = 3.0;
				Previous();
			};
			// The three longest intervals carry a second "(Long Mode)" label line.
			m_keyCaptureIntvl4Frame = AddOneOfn("m_keyCaptureIntvl4Frame", "4 Frame", "(Long Mode)");
			m_keyCaptureIntvl4Frame.ButtonData = CaptureIntervalType.CaptureInterval4Frame;
			m_keyCaptureIntvl4Frame.Click = delegate
			{
				_captureIntervalScpi.Value = 4.0;
				Previous();
			};
			m_keyCaptureIntvl8Frame = AddOneOfn("m_keyCaptureIntvl8Frame", "8 Frame", "(Long Mode)");
			m_keyCaptureIntvl8Frame.ButtonData = CaptureIntervalType.CaptureInterval8Frame;
			m_keyCaptureIntvl8Frame.Click = delegate
			{
				_captureIntervalScpi.Value = 8.0;
				Previous();
			};
			m_keyCaptureIntvl16Frame = AddOneOfn("m_keyCaptureIntvl16Frame", "16 Frame", "(Long Mode)");
			m_keyCaptureIntvl16Frame.ButtonData = CaptureIntervalType.CaptureInterval16Frame;
			m_keyCaptureIntvl16Frame.Click = delegate
			{
				_captureIntervalScpi.Value = 16.0;
				Previous();
			};
			// Grouping the eight keys in one list lets OnCaptureIntervalChanged reset them all in
			// a single loop.
			OneOfNInfoList oneOfNInfoList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
			{
				m_keyCaptureIntvl1Slot,
				m_keyCaptureIntvl3Slot,
				m_keyCaptureIntvl1Frame,
				m_keyCaptureIntvl2Frame,
				m_keyCaptureIntvl3Frame,
				m_keyCaptureIntvl4Frame,
				m_keyCaptureIntvl8Frame,
				m_keyCaptureIntvl16Frame
			});
			OneOfNInfoListCollection.Add(oneOfNInfoList);
		}

		/// <summary>
		/// Style starts as NoMultiLineText. It switches to supplemental-text style if supp is
		/// given, and to MultiLineText if label2 is given. Because the label2 check runs last,
		/// passing both ends with MultiLineText while keeping the supplemental text.
		/// </summary>
		private IOneOfNSelectionSoftKeyInfo AddOneOfn(string name, string label, string label2 = null, string supp = null)
		{
			IOneOfNSelectionSoftKeyInfo oneOfNSelectionSoftKeyInfo = null;
			oneOfNSelectionSoftKeyInfo = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(oneOfNSelectionSoftKeyInfo);
			oneOfNSelectionSoftKeyInfo.Name = name;
			oneOfNSelectionSoftKeyInfo.ButtonStyle = ImmediateActionStyle.NoMultiLineText;
			oneOfNSelectionSoftKeyInfo.LabelText1 = label;
			if (supp != null)
			{
				oneOfNSelectionSoftKeyInfo.ButtonStyle = ImmediateActionStyle.MultiLineTextWithSupplementalText;
				oneOfNSelectionSoftKeyInfo.SupplementalText = supp;
			}
			if (label2 != null)
			{
				oneOfNSelectionSoftKeyInfo.ButtonStyle = ImmediateActionStyle.MultiLineText;
				oneOfNSelectionSoftKeyInfo.LabelText2 = label2;
			}
			Add(oneOfNSelectionSoftKeyInfo);
			return oneOfNSelectionSoftKeyInfo;
		}
	}
}
