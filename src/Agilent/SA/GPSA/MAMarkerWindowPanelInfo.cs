using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;


namespace Agilent.SA.GPSA
{
    /// <summary>
    /// MAMarkerWindowPanelInfo derives from SoftPanelInfo and provides information about the content of
    /// this panel such as the title and which SoftKeys are included on this panel. 
    /// </summary>
    public class MAMarkerWindowPanelInfo : SoftPanelInfo
    {
        // soft key definitions
        protected IRotarySoftKeyInfo m_mamWindowBtn;
        private IRotarySoftKeyInfo m_mamPositionBtn;

        // setup common model variables
        private IDataDictionary m_data;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        public MAMarkerWindowPanelInfo(IDataDictionary data)
            : base(data)
        {
            m_data = data;

            // initialize the page with common measurement settings
            this.InitializePage();

            Name = "_mamarkerpanelwindow";
            Title = SoftpanelResources.MMWindowTitle;
        }

        private void InitializePage()
        {
            // "as" casts give null if the keys are missing or of another type; the buttons would
            // then be bound to null.
            var paramMAMWindow = m_data["MAMWindow"] as IBooleanParameter;
            var paramMAMPos = m_data["MAMPosition"] as IEnumParameter;

            m_mamWindowBtn = SoftKeyInfoFactory.CreateInstance(m_mamWindowBtn);
            m_mamWindowBtn.ButtonStyle = RotaryStyle.On_OffStyle;
            m_mamWindowBtn.SetMultilineLabels(SoftpanelResources.Window);
            m_mamWindowBtn.SelectedBooleanParameter = paramMAMWindow;
            // On is listed before Off, matching the On_Off style of the key.
            m_mamWindowBtn.AddElement(SoftpanelResources.On, SoftpanelResources.Off);
            m_mamWindowBtn.HelpContext = 3819;

            m_mamPositionBtn = SoftKeyInfoFactory.CreateInstance(m_mamPositionBtn);
            m_mamPositionBtn.ButtonStyle = RotaryStyle.LeftRightStyle;
            m_mamPositionBtn.SetMultilineLabels(SoftpanelResources.Position);
            // The position choices are taken from the enum parameter itself, then the same
            // parameter is bound for selection.
            m_mamPositionBtn.AddElement(paramMAMPos);
            m_mamPositionBtn.SelectedEnumParameter = paramMAMPos;
            m_mamPositionBtn.HelpContext = 3820;

            // add all of the soft keys to the panel
            this.Add(m_mamWindowBtn);
            // Window key is added before Position, which sets their order on the panel.
            this.Add(m_mamPositionBtn);
        }
    }
}
