/*
 * Builds a soft-key panel with a Display branch key and five view keys (Quad, RF Envelope, Demod,
 * RF Spectrum, Numeric Results), whose selection is bound to the data dictionary's "ViewSelect"
 * enum parameter. The constructor first reads the packet type and radio mode parameters. It then
 * creates and configures the keys, groups the view keys into a one-of-N list and refreshes the
 * Demod labels. ConnectEvents and DisconnectEvents attach and detach that refresh on value changes
 * of both parameters, so the Demod key's two label lines follow the radio standard.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Measurements.Ofdm;
using Keysight.SA.Utilities.Ccl;
using Keysight.SA.Data;
using Agilent.SA.Measurements.BtModeStateFactory;

namespace Agilent.SA.Measurements.TransmitAnalysisMeasurement
{
    public class ViewDisplayPanel : SoftPanelInfo
    {
        #region data

        IBranchSoftKeyInfo m_Display;        
        IOneOfNSelectionSoftKeyInfo m_Quad;
        IOneOfNSelectionSoftKeyInfo m_RFEnvelope;
        IOneOfNSelectionSoftKeyInfo m_RfSpectrum;
        IOneOfNSelectionSoftKeyInfo m_Demod;
        IOneOfNSelectionSoftKeyInfo m_NumericResults;

        IEnumParameter m_PacketType;
        IEnumParameter m_RadioStd;

        private Agilent.SA.Application.Controls.MeasurementViewContainer m_viewContainer;


        #endregion

        #region constructor
        public ViewDisplayPanel(IDataDictionary dd, object[] args)
            : base(dd, args)
        {
            // args is indexed without a length check, so it must hold at least one element. A
            // first element that is not a MeasurementViewContainer leaves m_viewContainer null
            // through the as cast.
            if (args[0] != null)
            {
                m_viewContainer = args[0] as Agilent.SA.Application.Controls.MeasurementViewContainer;
            }

            // BinedData has to run before InitializePanel, because InitializePanel calls
            // PacketType_RadioStd_Changed, which reads m_RadioStd.Value.
            BinedData();
            InitializePanel();
            
            // Only the five view keys form the one-of-N group; the Display branch key stays
            // outside it. Each key's ButtonData is the ViewSelect value tied to that key.
            OneOfNInfoList viewList = new OneOfNInfoList(
                new IOneOfNSelectionInfo[] { m_Quad, m_RFEnvelope, m_Demod, m_RfSpectrum, m_NumericResults});
            viewList.BindParameter = _dataDictionary["ViewSelect"] as IEnumParameter;
            this.OneOfNInfoListCollection.Add(viewList);

            this.Name = "ViewDisplayPanel";
            this.Title = Agilent.SA.Application.ResourceCatalog.SoftpanelResources.ViewDisplayTitle;
            this.HelpContext = 36488;
            // The handler ignores sender and e, so passing null here is harmless.
            PacketType_RadioStd_Changed(this, null);
        }

        #endregion

        #region methods
        private void InitializePanel()
        {
            //Sub soft-key panels
            m_Display = SoftKeyInfoFactory.CreateInstance(m_Display);
            m_Quad = SoftKeyInfoFactory.CreateInstance(m_Quad);
            m_RFEnvelope = SoftKeyInfoFactory.CreateInstance(m_RFEnvelope);
            m_Demod = SoftKeyInfoFactory.CreateInstance(m_Demod);
            m_RfSpectrum = SoftKeyInfoFactory.CreateInstance(m_RfSpectrum);
            m_NumericResults = SoftKeyInfoFactory.CreateInstance(m_NumericResults);

            //Display
            m_Display.BranchContext = new SoftPanelActivationInfo(typeof(DisplayPanelInfo), new object[] { _dataDictionary, m_viewContainer });
            m_Display.ButtonStyle = BranchStyle.BranchWithIndicator;
            m_Display.Enabled = true;
            m_Display.LabelText1 = "Display";
            m_Display.Name = "m_Display";         
            m_Display.Position = 0;
            m_Display.Visible = true;
            m_Display.HelpContext = 3440;

            // Quad
            m_Quad.ButtonStyle = ImmediateActionStyle.KeyWithIndicator;               
            // Quad is the only view key whose initial state includes On; the other view keys start
            // with Off.
            m_Quad.KeyState = SoftKeyStates.Disabled | SoftKeyStates.On;             
            m_Quad.ButtonData = ViewSelect.QuadView;
            m_Quad.LabelText1 = TaResources.QuadView;
            m_Quad.Name = "m_Quad";
            m_Quad.HelpContext = 36483;
            

            //RFEnvelope

            m_RFEnvelope.ButtonStyle = ImmediateActionStyle.KeyWithIndicator;
            m_RFEnvelope.KeyState = SoftKeyStates.Disabled | SoftKeyStates.Off;
            m_RFEnvelope.ButtonData = ViewSelect.RFEnvelope;
            m_RFEnvelope.LabelText1 = TaResources.RFEnvelope; 
            m_RFEnvelope.Name = "m_RFEnvelope";
            m_RFEnvelope.HelpContext = 36484;

            //Demod
 
            m_Demod.ButtonStyle = ImmediateActionStyle.TwoLineKeyWithIndicatorBottomAnnunciator;
            m_Demod.KeyState = SoftKeyStates.Disabled | SoftKeyStates.Off;
            m_Demod.ButtonData = ViewSelect.Demod;
            m_Demod.LabelText1 = TaResources.Demod; 
            // These labels are the default; PacketType_RadioStd_Changed overwrites them whenever
            // the radio mode is neither BR_1M nor EDR_2M.
            m_Demod.LabelText2 = TaResources.Waveform;
            m_Demod.Name = "m_Demod";
            m_Demod.HelpContext = 36485;

            //RfSpectrum

            m_RfSpectrum.ButtonStyle = ImmediateActionStyle.KeyWithIndicator;
            m_RfSpectrum.KeyState = SoftKeyStates.Disabled | SoftKeyStates.Off;
            m_RfSpectrum.ButtonData = ViewSelect.RfSpectrum;
            m_RfSpectrum.LabelText1 = TaResources.RfSpectrum;
            m_RfSpectrum.Name = "m_RfSpectrum";
            m_RfSpectrum.HelpContext = 36486;

            //NumericResults

            m_NumericResults.ButtonStyle = ImmediateActionStyle.TwoLineKeyWithIndicatorBottomAnnunciator;
            m_NumericResults.KeyState = SoftKeyStates.Disabled | SoftKeyStates.Off;
            m_NumericResults.ButtonData = ViewSelect.NumericResults;
            m_NumericResults.LabelText1 = TaResources.Numeric;
            m_NumericResults.LabelText2 = TaResources.Results;
            m_NumericResults.Name = "m_NumericResults";
            m_NumericResults.HelpContext = 36508;
            m_NumericResults.Enabled = true;
            m_NumericResults.UserEnabled = true;


            // This call must come after m_Demod is created and configured, or its labels would be
            // overwritten by the defaults set above.
            PacketType_RadioStd_Changed(this, EventArgs.Empty);

            this.Add(m_Display);
            this.Add(m_Quad);
            this.Add(m_RFEnvelope);
            this.Add(m_Demod);
            this.Add(m_RfSpectrum);
            this.Add(m_NumericResults);
        }

        private void BinedData()
        {
            // Both parameter instances are read once and kept for the panel's lifetime;
            // ConnectEvents and DisconnectEvents use these same instances.
            this.m_PacketType = (IEnumParameter)_dataDictionary.SafeGet("DetectPacketType");
            this.m_RadioStd = (IEnumParameter)_dataDictionary.SafeGet("RadioMode");      
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Both parameters share one handler, so a packet type change also re-evaluates the
            // radio mode, even though the handler never reads the packet type.
            m_PacketType.AfterValueChanged += new EventHandler(PacketType_RadioStd_Changed);
            m_RadioStd.AfterValueChanged += new EventHandler(PacketType_RadioStd_Changed);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removes the same handler from the same instances it was added to, keeping
            // subscription and unsubscription symmetric.
            m_PacketType.AfterValueChanged -= PacketType_RadioStd_Changed;
            m_RadioStd.AfterValueChanged -= PacketType_RadioStd_Changed;
        }      

        //Updates the Demod key labels to match the selected radio standard
        void PacketType_RadioStd_Changed(object sender, EventArgs e)
        {

            // The value is cast to RadioStd. For example, BR_1M keeps the Demod/Waveform resource
            // labels, while any other mode falls to the else branch.
            if ((RadioStd)m_RadioStd.Value == RadioStd.BR_1M || (RadioStd)m_RadioStd.Value == RadioStd.EDR_2M)
            {
                m_Demod.LabelText1 = TaResources.Demod;
                m_Demod.LabelText2 = TaResources.Waveform;
            }
            else
            {
                // These two labels are literal strings rather than TaResources entries like the
                // other key labels.
                m_Demod.LabelText1 = "IQ Measured";
                m_Demod.LabelText2 = "Polar Graph";
            }
        }

        #endregion
    }
}
