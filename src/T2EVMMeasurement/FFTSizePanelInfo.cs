/*
 * Builds a soft-key panel that offers six FFT sizes as a one-of-N choice bound to the "FFTSize"
 * enum parameter. The constructor first creates and lays out the six keys, then groups them into
 * an OneOfNInfoList bound to that parameter. Each time the panel becomes active, OnActiveContext
 * reads the "Carrier Mode", "Transmission Mode", "T2Profile" and "GI" parameters, enables or
 * disables each key, and swaps the second label line of the 8K, 16K and 32K keys. Every key shares
 * one click handler, which calls the base panel's Previous().
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.T2EVMMeasurement
{
	/// <summary>
    /// FFT Size Panel.
    /// </summary>
	internal class FFTSizePanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// The order of the two calls matters: BindData puts the six key fields into the one-of-N
		/// list, so running it before InitializeComponent would put null entries in that list.
		/// </summary>
		public FFTSizePanelInfo(IDataDictionary data)
			: base(data)
		{
			InitializeComponent();
			BindData();
		}

        //*************************************
        #region Form Designer generated code
        //*************************************
        /// <summary>
        /// This method sets the properties of the controls.
        /// </summary>
        private void InitializeComponent()
		{
		    // Resource manager for this panel
            ResourceManager resManager = new ResourceManager(typeof(FFTSizePanelInfo));

            //
            // FFTSizePanelInfo.
            //
            HelpContext = 41443;

            // FFT Size 1K Button
            m_1k = SoftKeyInfoFactory.CreateInstance(m_1k);
            // FFT Size 2K Button
            m_2k = SoftKeyInfoFactory.CreateInstance(m_2k);
            // FFT Size 4K Button
            m_4k = SoftKeyInfoFactory.CreateInstance(m_4k);
            // FFT Size 8K Button
            m_8k = SoftKeyInfoFactory.CreateInstance(m_8k);
            // FFT Size 16K Button
            m_16k = SoftKeyInfoFactory.CreateInstance(m_16k);
            // FFT Size 32K Button
            m_32k = SoftKeyInfoFactory.CreateInstance(m_32k);

            // FFT Size 1K Button
            m_1k.ButtonStyle = ImmediateActionStyle.Round;
            m_1k.LabelText1 = resManager.GetString("M1KLabelText1");
            m_1k.LabelText2 = resManager.GetString("M1KLabelText2");
            m_1k.Name = "1K";
            m_1k.UserEnabled = true;
            m_1k.ButtonData = enumFFTSize.Size_1024;
            m_1k.Click = new EventHandler(Key_Clicked);
            m_1k.Position = 0;
            
            // FFT Size 2K Button
            m_2k.ButtonStyle = ImmediateActionStyle.Round;
            m_2k.LabelText1 = resManager.GetString("M2KLabelText1");
            m_2k.LabelText2 = resManager.GetString("M2KLabelText2");
            m_2k.Name = "2K";
            m_2k.UserEnabled = true;
            m_2k.ButtonData = enumFFTSize.Size_2048;
            m_2k.Click = new EventHandler(Key_Clicked);
            m_2k.Position = 1;
            
            // FFT Size 4K Button
            m_4k.ButtonStyle = ImmediateActionStyle.Round;
            m_4k.LabelText1 = resManager.GetString("M4KLabelText1");
            m_4k.LabelText2 = resManager.GetString("M4KLabelText2");
            m_4k.Name = "4K";
            m_4k.UserEnabled = true;
            m_4k.ButtonData = enumFFTSize.Size_4096;
            m_4k.Click = new EventHandler(Key_Clicked);
            m_4k.Position = 2;
            
            //FFT Size 8K Button
            m_8k.ButtonStyle = ImmediateActionStyle.Round;
            m_8k.LabelText1 = resManager.GetString("M8KLabelText1");
            m_8k.LabelText2 = resManager.GetString("M8KLabelText2");
            m_8k.Name = "8K";
            m_8k.UserEnabled = true;
            m_8k.ButtonData = enumFFTSize.Size_8192;
            m_8k.Click = new EventHandler(Key_Clicked);
            m_8k.Position = 3;
            
            //FFT Size 16K Button
            m_16k.ButtonStyle = ImmediateActionStyle.Round;
            m_16k.LabelText1 = resManager.GetString("M16KLabelText1");
            m_16k.LabelText2 = resManager.GetString("M16KLabelText2");
            m_16k.Name = "16K";
            m_16k.UserEnabled = true;
            m_16k.ButtonData = enumFFTSize.Size_16384;
            m_16k.Click = new EventHandler(Key_Clicked);
            m_16k.Position = 4;
            
            //FFT Size 32K Button
            m_32k.ButtonStyle = ImmediateActionStyle.Round;
            m_32k.LabelText1 = resManager.GetString("M32KLabelText1");
            m_32k.LabelText2 = resManager.GetString("M32KLabelText2");
            m_32k.Name = "32K";
            m_32k.UserEnabled = true;
            m_32k.ButtonData = enumFFTSize.Size_32768;
            m_32k.Click = new EventHandler(Key_Clicked);
            m_32k.Position = 5;

            Add( m_1k );
            Add( m_2k );
            Add( m_4k );
            Add( m_8k );
            Add( m_16k );
            Add( m_32k );

			Title = resManager.GetString("Title");
	        Name  = "FFT Size";
           
			ActiveContext = new EventHandler( OnActiveContext );
        }
		#endregion
		//*************************************
	  

		/// <summary>
		/// This method connects controls to the data.
		/// </summary>
		private void BindData() 
		{
			// FFT size list
			OneOfNInfoList fftSizeList = new OneOfNInfoList(
				new IOneOfNSelectionInfo[] 
				{
					m_1k, m_2k, m_4k, m_8k, m_16k, m_32k	
				}
			);
			// Each key's ButtonData holds one enumFFTSize value, from Size_1024 for m_1k to
			// Size_32768 for m_32k. This is what ties a key in the list to a value of the
			// "FFTSize" parameter.
			fftSizeList.BindParameter = _dataDictionary.SafeGet<IEnumParameter>("FFTSize");
			
			// The list only takes part in the panel once it is added to the collection inherited
			// from the base class. A list that is built but not added here would stay unused.
			OneOfNInfoListCollection.Add(fftSizeList);
		}

        #region public methods

        /// <summary>
        /// Gets the reference of the M1KButton object.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo M1KButton
        { 
            // This getter and the five below only return the fields that InitializeComponent
            // filled in. Nothing in this class reassigns the fields after construction, so the
            // same key objects are returned every time.
            get { return m_1k; }
        }
        
        /// <summary>
        /// Gets the reference of the M2KButton object.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo M2KButton
        { 
            get { return m_2k; }
        }
		
        /// <summary>
        /// Gets the reference of the M4KButton object.
        /// </summary>
		public IOneOfNSelectionSoftKeyInfo M4KButton
		{ 
			get { return m_4k; }
		}
	
        /// <summary>
        /// Gets the reference of the M8KButton object.
        /// </summary>
		public IOneOfNSelectionSoftKeyInfo M8KButton
		{ 
			get { return m_8k; }
		}
		
        /// <summary>
        /// Gets the reference of the M16KButton object.
        /// </summary>
		public IOneOfNSelectionSoftKeyInfo M16KButton
		{ 
			get { return m_16k; }
		}

        /// <summary>
        /// Gets the reference of the M32KButton object.
        /// </summary>
        public IOneOfNSelectionSoftKeyInfo M32KButton
        {
            get { return m_32k; }
        }
		#endregion

        /// <summary>
        /// Occurs when this panel is visited.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnActiveContext(object sender, EventArgs e)
        {
            // Enable states and labels are recomputed only here, when the panel becomes active.
            // Nothing in this class reacts to a parameter change while the panel is already
            // showing.
            CarrierMode_GI_ValueChanged();            
        }

        /// <summary>
        /// Updates the FFT Size soft keys from the Carrier Mode, Transmission Mode, T2 Profile and Guard Interval values.
        /// </summary>
        private void CarrierMode_GI_ValueChanged()
        {   
            // In the Multi branch, the 1K, 2K and 4K keys are always disabled and no path sets
            // them back to true. The 8K, 16K and 32K keys get the alternate "EXT" label strings
            // instead.
            if ((enumCarrierMode)_dataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value == enumCarrierMode.Multi)
            {                
                m_1k.Enabled = false;
                m_2k.Enabled = false;
                m_4k.Enabled = false;                

                // change the FFT Size 8K
                ResourceManager resManager = new ResourceManager(typeof(FFTSizePanelInfo));
                // The else branch below writes the standard label strings back. Without it,
                // leaving Multi mode would keep showing the EXT labels.
                m_8k.LabelText2 = resManager.GetString("M8KEXTLabelText2");

                // change the FFT Size 16K
                m_16k.LabelText2 = resManager.GetString("M16KEXTLabelText2");

                // change the FFT Size 32K
                m_32k.LabelText2 = resManager.GetString("M32KEXTLabelText2");

                // The first decision is Transmission Mode, Normal versus the other mode, which the
                // comments below call extended. The second is the T2Profile, Base versus lite. The
                // last is the guard interval.
                if ((StateFactoryDigitalVideoModeSetup.enumT2TransMode)_dataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value == StateFactoryDigitalVideoModeSetup.enumT2TransMode.Normal)
                {
                    if ((enumProfile)_dataDictionary.SafeGet<IEnumParameter>("T2Profile").Value == enumProfile.Base)
                    {
                        // Normal mode with the Base profile: GI Gi_1_4 turns off only 32K, and
                        // every other GI enables all three large sizes.
                        switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                        {
                            case enumGaurdInterval.Gi_1_4:
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = false;
                                break;
                            default:
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = true;                                                                
                                break;
                        }
                    }
                    else
                    {
                        // lite profile
                        m_8k.Enabled = true;
                        // Normal mode with the lite profile: 32K is off whatever the GI is, and
                        // the GI value is not read at all.
                        m_16k.Enabled = true;
                        m_32k.Enabled = false;
                    }
                }
                else
                {
                    // extended
                    if ((enumProfile)_dataDictionary.SafeGet<IEnumParameter>("T2Profile").Value == enumProfile.Base)
                    {
                        // Extended mode with the Base profile: Gi_1_4 disables 8K, 16K and 32K as
                        // well. Because 1K to 4K are already off in Multi mode, every key on the
                        // panel ends up disabled in that case.
                        switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                        {
                            case enumGaurdInterval.Gi_1_4:
                                m_8k.Enabled = false;
                                m_16k.Enabled = false;
                                m_32k.Enabled = false;                                
                                break;
                            case enumGaurdInterval.Gi_19_128:
                            case enumGaurdInterval.Gi_1_8: 
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = false;
                                break;
                            default:
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = true;                                
                                break;
                        }
                    }
                    else
                    {
                        // lite profile
                        m_32k.Enabled = false;
                        // Extended mode with the lite profile: 32K was disabled just above. This
                        // switch therefore decides only 8K and 16K, which are both off for Gi_1_4
                        // and both on for any other GI.
                        switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                        {
                            case enumGaurdInterval.Gi_1_4:
                                m_8k.Enabled = false;
                                m_16k.Enabled = false;
                                break;
                            default:
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                break;
                        }
                    }
                }
            }
            else
            {
                // change the FFT Size 8K
                ResourceManager resManager = new ResourceManager(typeof(FFTSizePanelInfo));
                m_8k.LabelText2 = resManager.GetString("M8KLabelText2");

                // change the FFT Size 16K
                m_16k.LabelText2 = resManager.GetString("M16KLabelText2");

                // change the FFT Size 32K
                m_32k.LabelText2 = resManager.GetString("M32KLabelText2");

                // Outside Multi mode, every branch sets an Enabled value for each of the six keys,
                // either in the switch or just before it. No key keeps a state left over from an
                // earlier call.
                if ((StateFactoryDigitalVideoModeSetup.enumT2TransMode)_dataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value == StateFactoryDigitalVideoModeSetup.enumT2TransMode.Normal)
                {
                    if ((enumProfile)_dataDictionary.SafeGet<IEnumParameter>("T2Profile").Value == enumProfile.Base)
                    {
                        // Normal mode with the Base profile works as follows. Gi_1_4 enables 1K to
                        // 16K. Gi_1_32 enables 2K to 32K. Gi_19_128, Gi_19_256 and Gi_128 enable
                        // only 8K, 16K and 32K. Any other GI enables all six keys.
                        switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                        {
                            case enumGaurdInterval.Gi_1_4:
                                m_1k.Enabled = true;
                                m_2k.Enabled = true;
                                m_4k.Enabled = true;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = false;
                                break;
                            case enumGaurdInterval.Gi_1_32:
                                m_1k.Enabled = false;
                                m_2k.Enabled = true;
                                m_4k.Enabled = true;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = true;
                                break;
                            case enumGaurdInterval.Gi_19_128:
                            case enumGaurdInterval.Gi_19_256:
                            case enumGaurdInterval.Gi_128:
                                m_1k.Enabled = false;
                                m_2k.Enabled = false;
                                m_4k.Enabled = false;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = true;
                                break;
                            default:
                                m_1k.Enabled = true;
                                m_2k.Enabled = true;
                                m_4k.Enabled = true;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = true;                                
                                break;
                        }
                    }
                    else
                    {
                        // In the lite profile, 1K and 32K are disabled before the switch runs. The
                        // switch then sets only 2K through 16K: for example, Gi_128 leaves 8K and
                        // 16K as the only enabled keys.
                        m_1k.Enabled = false;
                        m_32k.Enabled = false;
                        switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                        {
                            case enumGaurdInterval.Gi_19_128:
                            case enumGaurdInterval.Gi_19_256:
                            case enumGaurdInterval.Gi_128:
                                m_2k.Enabled = false;
                                m_4k.Enabled = false;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                break;
                            default:                                
                                m_2k.Enabled = true;
                                m_4k.Enabled = true;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                break;
                        }
                    }
                }
                else
                {
                    // Extended mode with the Base profile splits the GI values more finely than
                    // Normal mode does. Both Gi_1_8 and Gi_19_128 lose 32K here, which does not
                    // happen in Normal mode.
                    if ((enumProfile)_dataDictionary.SafeGet<IEnumParameter>("T2Profile").Value == enumProfile.Base)
                    {
                        switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                        {
                            // Gi_1_4 in extended mode with the Base profile disables all six keys,
                            // so no FFT size can be chosen from this panel.
                            case enumGaurdInterval.Gi_1_4:
                                m_1k.Enabled = false;
                                m_2k.Enabled = false;
                                m_4k.Enabled = false;
                                m_8k.Enabled = false;
                                m_16k.Enabled = false;
                                m_32k.Enabled = false;
                                break;

                            // Gi_19_128 leaves only 8K and 16K enabled, while Gi_19_256 and Gi_128
                            // below also allow 32K.
                            case enumGaurdInterval.Gi_19_128:
                                m_1k.Enabled = false;
                                m_2k.Enabled = false;
                                m_4k.Enabled = false;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = false;
                                break;
                            // Gi_1_8 enables every size except 32K. Gi_1_32 below enables every
                            // size except 1K.
                            case enumGaurdInterval.Gi_1_8:
                                m_1k.Enabled = true;
                                m_2k.Enabled = true;
                                m_4k.Enabled = true;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = false;
                                break;
                            case enumGaurdInterval.Gi_1_32:
                                m_1k.Enabled = false;
                                m_2k.Enabled = true;
                                m_4k.Enabled = true;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = true;
                                break;

                            case enumGaurdInterval.Gi_19_256:
                            case enumGaurdInterval.Gi_128:
                                m_1k.Enabled = false;
                                m_2k.Enabled = false;
                                m_4k.Enabled = false;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = true;
                                break;
                            default:
                                m_1k.Enabled = true;
                                m_2k.Enabled = true;
                                m_4k.Enabled = true;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                m_32k.Enabled = true;
                                break;
                        }
                    }
                    else
                    {
                        // Extended mode with the lite profile: 1K and 32K are disabled first.
                        // Gi_1_4 then disables the rest too, so in that case, as in the Base case,
                        // no key is enabled.
                        m_1k.Enabled = false;
                        m_32k.Enabled = false;
                        switch ((enumGaurdInterval)_dataDictionary.SafeGet<IEnumParameter>("GI").Value)
                        {
                            case enumGaurdInterval.Gi_1_4:
                                m_2k.Enabled = false;
                                m_4k.Enabled = false;
                                m_8k.Enabled = false;
                                m_16k.Enabled = false;
                                break;
                            case enumGaurdInterval.Gi_19_128:
                            case enumGaurdInterval.Gi_19_256:
                            case enumGaurdInterval.Gi_128:
                                m_2k.Enabled = false;
                                m_4k.Enabled = false;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                break;
                            default:
                                m_2k.Enabled = true;
                                m_4k.Enabled = true;
                                m_8k.Enabled = true;
                                m_16k.Enabled = true;
                                break;
                        }
                    }
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// This method is the event handler for the Clicked event on the soft key.
        /// </summary>
        /// <param name="sender">Reference to the object that generated this event.</param>
        /// <param name="e">Additional event arguments.</param>
        private void Key_Clicked(object sender, EventArgs e) 
		{
           // All six keys use this handler and it ignores sender, so every FFT size press ends the
           // same way, with a call to the base panel's Previous().
           Previous();
        }
		#endregion

        #region Private Member Data

        // Soft keys
        protected IOneOfNSelectionSoftKeyInfo m_1k;
        /// <summary>
        /// Each of these fields is created in InitializeComponent by
        /// SoftKeyInfoFactory.CreateInstance. The factory is given the field's current value, which
        /// at that point is still the default null.
        /// </summary>
        protected IOneOfNSelectionSoftKeyInfo m_2k;
        protected IOneOfNSelectionSoftKeyInfo m_4k;
        protected IOneOfNSelectionSoftKeyInfo m_8k;
        protected IOneOfNSelectionSoftKeyInfo m_16k;
        protected IOneOfNSelectionSoftKeyInfo m_32k;
		#endregion
	}
}
