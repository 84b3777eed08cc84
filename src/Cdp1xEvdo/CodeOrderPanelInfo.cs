/*
 * Builds a soft-key panel that offers two mutually exclusive code-order choices, Hadamard and
 * bit-reversed, backed by the "CodeOrder" enum parameter from the data dictionary. The constructor
 * loads the labels from the Cdma1xev panel resource set, creates both keys and places them in a
 * one-of-N group bound to that same parameter. Each key's click handler writes its CodeOrder value
 * into the parameter and then calls Previous on the panel.
 */
using System;
using System.Text;
using Keysight.SA.Data; 
using Agilent.SA.Application; 
using Agilent.SA.Instrument.Shared;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.Cdma1xEvdoRLAPI;
using Agilent.SA.Application.ResourceCatalog;
using System.Reflection;
using System.Resources;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
    public class CodeOrderPanelInfo : SoftPanelInfo
    {
        protected IOneOfNSelectionSoftKeyInfo m_Hadamard;
        protected IOneOfNSelectionSoftKeyInfo m_BitReverse;
        private IEnumParameter m_CodeOrderValue;
        private System.Resources.ResourceManager _res;

        public CodeOrderPanelInfo(IDataDictionary dict) : base(dict)
        {
            _res = new System.Resources.ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly());
            // The parameter is cached as an IEnumParameter so the click handlers can write to it;
            // the group below looks up the same "CodeOrder" key again, as a plain IParameter, for
            // binding.
            m_CodeOrderValue = _dataDictionary.SafeGet<IEnumParameter>("CodeOrder");
            this.Name = _res.GetString("CodeOrder");
            this.Title = _res.GetString("CodeOrder");
            this.HelpContext = -1;

            m_Hadamard = SoftKeyInfoFactory.CreateInstance(m_Hadamard);
            m_Hadamard.SetMultilineLabels(_res.GetString("Hadamard"));
            // ButtonData is the same CodeOrder value that this key's click handler writes, so the
            // key and the value it sets agree.
            m_Hadamard.ButtonData = CodeOrder.Hadamard;
            m_Hadamard.Click += new System.EventHandler(this.Hadamard_Clicked);
            m_Hadamard.Position = 0;
            m_Hadamard.HelpContext = 28439;
            Add(m_Hadamard);

            m_BitReverse = SoftKeyInfoFactory.CreateInstance(m_BitReverse);
            m_BitReverse.SetMultilineLabels(_res.GetString("BitReverse"));
            m_BitReverse.ButtonData = CodeOrder.BitReversed;
            m_BitReverse.Click += new System.EventHandler(this.BitReverse_Clicked);
            m_BitReverse.Position = 1;
            m_BitReverse.HelpContext = 28439;
            Add(m_BitReverse);

            // Both keys go into one group bound to "CodeOrder"; Position 0 and 1 give their order
            // on the panel.
            OneOfNInfoList codeOrder = new OneOfNInfoList();
            codeOrder.Add(m_Hadamard);
            codeOrder.Add(m_BitReverse);
            codeOrder.BindParameter = dict.SafeGet<IParameter>("CodeOrder");
            OneOfNInfoListCollection.Add(codeOrder);

            HelpContext = 28439;
        }

        /// <summary>
        /// The value is stored before Previous is called; Hadamard_Clicked follows the same order
        /// with the other value.
        /// </summary>
        void BitReverse_Clicked(object sender, EventArgs e)
        {
            m_CodeOrderValue.Value = CodeOrder.BitReversed;
            this.Previous();
        }

        void Hadamard_Clicked(object sender, EventArgs e)
        {
            m_CodeOrderValue.Value = CodeOrder.Hadamard;
            this.Previous();
        }

    }

}
