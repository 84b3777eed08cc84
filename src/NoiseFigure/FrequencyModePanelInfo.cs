/*
 * Shows three one-of-N soft keys for the swept, fixed and list frequency modes, grouped in a list
 * bound to the frequency mode enum parameter, with each key's ButtonData giving its enum value.
 * When constructed with a ComboBox, a click moves focus to that box. Without one, a click clears a
 * disabled selected object and returns to the previous panel.
 */
using System;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
	public class FrequencyModePanelInfo : SoftPanelInfo
	{
		private ComboBox m_FrequencyModeBox;
		
		private IOneOfNSelectionSoftKeyInfo m_Button1;
		private IOneOfNSelectionSoftKeyInfo m_Button2;
		private IOneOfNSelectionSoftKeyInfo m_Button3;

		public FrequencyModePanelInfo(IDataDictionary dd, object[] args)
			: this(dd)
		{
			// args[0] must be a ComboBox; the single-argument constructor leaves this field null,
			// which sends OnClick down its other branch.
			m_FrequencyModeBox = (System.Windows.Forms.ComboBox)args[0];
		}

		public FrequencyModePanelInfo(IDataDictionary dd)
			: base(dd)
		{
			InitializeComponent();
			
			// InitializeComponent must run first so the list receives the created buttons rather
			// than null fields.
			OneOfNInfoList l = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_Button1, m_Button2, m_Button3 });
			l.BindParameter = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
			OneOfNInfoListCollection.Add(l);
			
			m_Button1.ButtonData = NoiseFigureEnums.FreqMode.SweptFrequency;
			m_Button2.ButtonData = NoiseFigureEnums.FreqMode.FixedFrequency;
			m_Button3.ButtonData = NoiseFigureEnums.FreqMode.ListFrequency;

			Name = "FreqMode";
			Title = SoftpanelResources.FreqModeTitle;
			HelpContext = 27504;
		}

		private void InitializeComponent()
		{
			m_Button1 = SoftKeyInfoFactory.CreateInstance(m_Button1);
			m_Button2 = SoftKeyInfoFactory.CreateInstance(m_Button2);
			m_Button3 = SoftKeyInfoFactory.CreateInstance(m_Button3);

			// button(index 1)                        
			m_Button1.ButtonStyle = ImmediateActionStyle.NormalKey;
			m_Button1.Enabled = true;
			m_Button1.HelpContext = 27504;
			m_Button1.KeyState = SoftKeyStates.Selected;
			m_Button1.SetMultilineLabels(SoftpanelResources.Swept);
			m_Button1.Name = "m_button1";
			m_Button1.Position = 0;
			m_Button1.UserEnabled = false;
			m_Button1.Visible = true;
			m_Button1.Click = new System.EventHandler(this.OnClick);
			Add(m_Button1);
			
			// button(index 2)                        
			m_Button2.ButtonStyle = ImmediateActionStyle.NormalKey;
			m_Button2.Enabled = true;
			m_Button2.HelpContext = 27504;
			m_Button2.KeyState = SoftKeyStates.None;
			m_Button2.SetMultilineLabels(SoftpanelResources.Fixed);
			m_Button2.Name = "m_button2";
			m_Button2.Position = 1;
			m_Button2.UserEnabled = false;
			m_Button2.Visible = true;
			m_Button2.Click = new System.EventHandler(this.OnClick);
			Add(m_Button2);
			
			// button(index 3)                        
			m_Button3.ButtonStyle = ImmediateActionStyle.NormalKey;
			m_Button3.Enabled = true;
			m_Button3.HelpContext = 27504;
			m_Button3.KeyState = SoftKeyStates.None;
			m_Button3.SetMultilineLabels(SoftpanelResources.List);
			m_Button3.Name = "m_button3";
			m_Button3.Position = 2;
			m_Button3.UserEnabled = false;
			m_Button3.Visible = true;
			m_Button3.Click = new System.EventHandler(this.OnClick);
			Add(m_Button3);
		}

		private void OnClick(object sender, EventArgs e)
		{
			if (m_FrequencyModeBox != null)
			{
				m_FrequencyModeBox.Focus();
			}
			else
			{
				// clear a disabled selection and bring back the previous panel
				SoftPanelContainer ctrlCont = ParentControl as SoftPanelContainer;
				ActiveFunctionControl controlActiveFunc = ctrlCont.ActiveFunction;
				if (controlActiveFunc.SelectedObject != null &&
				    !controlActiveFunc.SelectedObject.Enabled)
				{
					controlActiveFunc.SelectedObject = null;
				}
				Previous();
			}
		}
	}
}
