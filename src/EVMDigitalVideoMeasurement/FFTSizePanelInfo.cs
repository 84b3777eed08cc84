/*
 * Builds a softkey panel offering three FFT sizes, 2K, 4K and 8K. The keys are grouped into a
 * single selection bound to the "FFT Size" parameter, and pressing any key returns to the previous
 * panel. Each time the panel is activated, the 4K key is enabled or disabled according to the
 * current "Radio Std" value.
 */
using System;
using System.Text;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Serialize;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Measurements.StateFactoryDigitalVideoModeSetup;

namespace Agilent.SA.Measurements.EVMDigitalVideoMeasurement
{
    internal class FFTSizePanelInfo : SoftPanelInfo
    {
        #region Measurements Specific Variables

        protected IOneOfNSelectionSoftKeyInfo m_2k;
        protected IOneOfNSelectionSoftKeyInfo m_4k;
        protected IOneOfNSelectionSoftKeyInfo m_8k;

        #endregion
        
        #region Constructor

        public FFTSizePanelInfo(IDataDictionary data)
            :
            base(data)
        {
            InitializeComponent();
            // BindData must run after InitializeComponent, because the list it builds holds the
            // key instances the factory creates there.
            BindData();
        }

        #endregion

        #region Measurement Specific Initialization

        private void InitializeComponent()
        {
            ResourceManager rm = new ResourceManager(typeof(FFTSizePanelInfo));

            //Set the Panel Help File string
            this.HelpContext = (int)EnumAppHelpUrlMap.FFTSize;

            //Create all the SoftKeys Needed for this Panel
            m_2k = SoftKeyInfoFactory.CreateInstance(m_2k);
            m_4k = SoftKeyInfoFactory.CreateInstance(m_4k);
            m_8k = SoftKeyInfoFactory.CreateInstance(m_8k);

            // Set the properties for the SoftKeys
            m_2k.ButtonStyle = ImmediateActionStyle.NoArrowSingleLine;
            m_2k.LabelText1 = rm.GetString("M2KLabelText1");
            m_2k.LabelText2 = rm.GetString("M2KLabelText2");
            m_2k.Name = "2K";
            m_2k.UserEnabled = true;
            m_2k.ButtonData = enumFFTSize.x2048;
            m_2k.Click = new EventHandler(Key_Clicked);
            m_2k.Position = 0;


            m_4k.ButtonStyle = ImmediateActionStyle.NoArrowSingleLine;
            m_4k.LabelText1 = rm.GetString("M4KLabelText1");
            m_4k.LabelText2 = rm.GetString("M4KLabelText2");
            m_4k.Name = "4K";
            m_4k.UserEnabled = true;
            m_4k.ButtonData = enumFFTSize.x4096;
            m_4k.Click = new EventHandler(Key_Clicked);
            m_4k.Position = 1;


            m_8k.ButtonStyle = ImmediateActionStyle.NoArrowSingleLine;
            m_8k.LabelText1 = rm.GetString("M8KLabelText1");
            m_8k.LabelText2 = rm.GetString("M8KLabelText2");
            m_8k.Name = "8K";
            m_8k.UserEnabled = true;
            m_8k.ButtonData = enumFFTSize.x8192;
            m_8k.Click = new EventHandler(Key_Clicked);
            m_8k.Position = 2;

            // Add the SoftKeys to the panel
            Add(m_2k); 
            Add(m_4k); 
            Add(m_8k); 

            // Set the panel title, and add the event handlers
            Title = rm.GetString("Title");
            Name = "FFT Size";  
            ActiveContext = new EventHandler(OnActiveContext);
        }
        #endregion

        #region Measurement Specific Data Room

        private void BindData()
        {
            // The three keys form one selection group tied to the FFT Size parameter, and each key
            // carries its enumFFTSize value in ButtonData.
            OneOfNInfoList list = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_2k, m_4k, m_8k });
            list.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("FFT Size");
            this.OneOfNInfoListCollection.Add(list);
        }

        #region "Instrument Event Handlers"
         
        /// <summary>
        /// Rechecks the radio standard whenever the panel becomes active, so the state of the 4K
        /// key tracks the current setting.
        /// </summary>
        private void OnActiveContext(object sender, EventArgs e)
        {
            RadioStd_CarrMode_ValueChanged();
        }

        private void RadioStd_CarrMode_ValueChanged()
        {
            // IEEE80216 disables 4K and Wimax enables it. For any other standard, the key's
            // Enabled state is left as it was.
            if (_dataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(enumRadioStd.IEEE80216))
            {
                m_4k.Enabled = false;
            }
            else if (_dataDictionary.SafeGet<IEnumParameter>("Radio Std").Value.Equals(enumRadioStd.Wimax))
            {
                m_4k.Enabled = true;
            }
        }

        private void Key_Clicked(object sender, EventArgs e)
        {
            // Every size key leaves this panel after it is pressed.
            Previous();
        }

        #endregion

        #endregion
    }
}
