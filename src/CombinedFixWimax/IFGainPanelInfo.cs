/*
 * Builds the IF Gain softkey page. It has an Auto key and a Low Gain / High Gain pair. The pair is
 * bound as one choice group to the dictionary's "IFGain" boolean, with Low meaning false and High
 * meaning true. Pressing any key sets "IFGainAuto" and returns to the previous page. Each time the
 * page becomes active, the Auto key is redrawn as Active or Normal to match "IFGainAuto".
 */
using System;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
	/// <summary>
	/// Summary description for IFGainPanelInfo.
	/// </summary>
	public class IFGainPanelInfo : SoftPanelInfo
	{
        /// <summary>
        /// IFGain view softkeys
        /// </summary>
        private IImmediateActionSoftKeyInfo m_Auto_Button = null;
        /// <summary>
        /// These two keys form one mutually exclusive group, so only one of them shows as selected
        /// at a time.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_IFGainLowGain_Button = null;
        private IOneOfNSelectionSoftKeyInfo m_IFGainHighGain_Button = null;

		public IFGainPanelInfo(IDataDictionary data) : base(data)
        {
            // Initialize must run first: the key fields are null until it replaces them with
            // factory-made instances, and the group below is built from those instances.
            Initialize();
            OneOfNInfoList IFGainGroup = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_IFGainLowGain_Button, m_IFGainHighGain_Button });
            // The one-of-N group writes the pressed key's ButtonData into this parameter, and also
            // uses it to decide which key is shown as selected.
            IFGainGroup.BindParameter = (IBooleanParameter)data.SafeGet("IFGain") as IParameter;
            OneOfNInfoListCollection.Add(IFGainGroup);
            // Low Gain maps to false and High Gain to true. Swapping these would invert the gain
            // that each label selects.
            m_IFGainLowGain_Button.ButtonData = false;
            m_IFGainHighGain_Button.ButtonData = true;
		}

        /// <summary>
        /// Auto sets IFGainAuto to true and does not touch IFGain, so the last manual choice is
        /// kept.
        /// </summary>
        private void AutoClick(object sender, EventArgs e)
        {
            IBooleanParameter IFGainAuto = (IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            IFGainAuto.Value = true;
            ExitToPreviousPage();
        }

        /// <summary>
        /// Shared by both gain keys: any manual choice clears IFGainAuto, then leaves the page.
        /// </summary>
        private void SelectionClick(object sender, EventArgs e)
        {
            IBooleanParameter IFGainAuto = (IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            IFGainAuto.Value = false;
            ExitToPreviousPage();
        }

        /// <summary>
        /// Expects ParentControl to be a SoftPanelContainer, and returns to the page that was shown
        /// before this one.
        /// </summary>
        private void ExitToPreviousPage()
        {
            (ParentControl as SoftPanelContainer).Previous();
        }

        /// <summary>
        /// Runs each time the page becomes the active context, so the Auto key's highlight follows
        /// IFGainAuto even when it was changed elsewhere.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            IBooleanParameter IFGainAuto = (IBooleanParameter)_dataDictionary.SafeGet("IFGainAuto");
            if(IFGainAuto.Value)
            {
                m_Auto_Button.KeyState = SoftKeyStates.Active;
            }
            else
            {
                m_Auto_Button.KeyState = SoftKeyStates.Normal;
            }
        }

        void Initialize()
        {
            m_Auto_Button = SoftKeyInfoFactory.CreateInstance(m_Auto_Button) as IImmediateActionSoftKeyInfo;
            m_IFGainLowGain_Button = SoftKeyInfoFactory.CreateInstance(m_IFGainLowGain_Button) as IOneOfNSelectionSoftKeyInfo;
            m_IFGainHighGain_Button = SoftKeyInfoFactory.CreateInstance(m_IFGainHighGain_Button) as IOneOfNSelectionSoftKeyInfo;

            m_Auto_Button.ButtonStyle = ImmediateActionStyle.Normal;
            m_Auto_Button.KeyState = SoftKeyStates.Normal;
            m_Auto_Button.LabelText1 = "Auto";
            m_Auto_Button.Name = "m_Auto_Button";
            m_Auto_Button.HelpContext = 9528; 
            m_Auto_Button.Click = new EventHandler(this.AutoClick);

            m_IFGainLowGain_Button.ButtonStyle = ImmediateActionStyle.Normal;
            m_IFGainLowGain_Button.KeyState = SoftKeyStates.Normal;
            m_IFGainLowGain_Button.LabelText1 = "Low Gain";
            m_IFGainLowGain_Button.Name = "m_IFGainLowGain_Button";
            // Low Gain and High Gain share one help context, while Auto has its own.
            m_IFGainLowGain_Button.HelpContext = 9529;
            m_IFGainLowGain_Button.Click = new EventHandler(this.SelectionClick);

            m_IFGainHighGain_Button.ButtonStyle = ImmediateActionStyle.Normal;
            m_IFGainHighGain_Button.KeyState = SoftKeyStates.Normal;
            m_IFGainHighGain_Button.LabelText1 = "High Gain";
            m_IFGainHighGain_Button.Name = "m_IFGainHighGain_Button";
            m_IFGainHighGain_Button.HelpContext = 9529;
            m_IFGainHighGain_Button.Click = new EventHandler(this.SelectionClick);

            this.Add(m_Auto_Button);
            this.Add(m_IFGainLowGain_Button);
            this.Add(m_IFGainHighGain_Button);
            this.ActiveContext = new EventHandler(this.OnActiveContext);

            Name = "IFGainPanelInfo";
            Title = "IF Gain";
            HelpContext = 9554;
        }
	}
}
