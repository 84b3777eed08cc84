/*
 * Builds a three-page softkey panel for limit values, each key bound to a numeric parameter looked
 * up by name in the data dictionary. Both constructors create the resource manager, run
 * InitializeSoftPanelInfo, which needs it for every label, and then set the panel help context.
 * InitializeSoftPanelInfo creates fourteen active-function keys, gives each a label, a parameter,
 * a help context and a position, then adds them with page breaks after the sixth and twelfth key,
 * so positions restart at 0 on each page. It finishes by naming the panel and making the RMS EVM
 * key active.
 */
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using System.Resources;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    public class RLRhoCdma1xev_Meas_Limits_PanelInfo : SoftPanelInfo
    {                
        /// <summary>
        /// Constructor for RLRhoCdma1xev
        /// </summary>
        /// <param name="data"></param>
        public RLRhoCdma1xev_Meas_Limits_PanelInfo(IDataDictionary data)
            : base(data)
        {
            // Must come before InitializeSoftPanelInfo, because each SetMultilineLabels call there
            // reads _res; it names the same resource set as the hex input panel.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                System.Reflection.Assembly.GetExecutingAssembly());
            this.InitializeSoftPanelInfo();
            this.HelpContext = 28602;
        }

        /// <summary>
        /// Constructor for RLRhoCdma1xev taking additional arguments.
        /// </summary> 
        public RLRhoCdma1xev_Meas_Limits_PanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // Same setup as the one-argument constructor; args is handed only to the base class
            // and not read here.
            _res = new ResourceManager("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo",
                System.Reflection.Assembly.GetExecutingAssembly());
            this.InitializeSoftPanelInfo();
            // Assigned after initialization; this is the panel's own help context, separate from
            // the per-key contexts set inside.
            this.HelpContext = 28602;
        }

        /// <summary>
        /// Creates a new panel for Active Function Softkeys
        /// </summary>
        private void InitializeSoftPanelInfo()
        {
            // All fourteen keys are created before any is configured or added; each field is
            // passed to the factory and then replaced by the returned instance.
            _RMSEVMST23Button = SoftKeyInfoFactory.CreateInstance(_RMSEVMST23Button);
            _PeakEvmST23Button = SoftKeyInfoFactory.CreateInstance(_PeakEvmST23Button);
            _RhoST23Button = SoftKeyInfoFactory.CreateInstance(_RhoST23Button);
            _PeakCDEST23Button = SoftKeyInfoFactory.CreateInstance(_PeakCDEST23Button);
            _FreqErrorST23Button = SoftKeyInfoFactory.CreateInstance(_FreqErrorST23Button);
            _PilotOffsetST23Button = SoftKeyInfoFactory.CreateInstance(_PilotOffsetST23Button);
            _InactiveCDPST23Button = SoftKeyInfoFactory.CreateInstance(_InactiveCDPST23Button);
            _ActiveCDPToleranceST23Button = SoftKeyInfoFactory.CreateInstance(_ActiveCDPToleranceST23Button);
            _DRCChanGainST23Button = SoftKeyInfoFactory.CreateInstance(_DRCChanGainST23Button);
            _RRIChanGainST23Button = SoftKeyInfoFactory.CreateInstance(_RRIChanGainST23Button);
            _ACKChanGainST23Button = SoftKeyInfoFactory.CreateInstance(_ACKChanGainST23Button);
            _DSCChanGainST23Button = SoftKeyInfoFactory.CreateInstance(_DSCChanGainST23Button);
            _T2PTotalST23Button = SoftKeyInfoFactory.CreateInstance(_T2PTotalST23Button);
            _AuxPilotGainST23Button = SoftKeyInfoFactory.CreateInstance(_AuxPilotGainST23Button);
            
            //Setup the attributes of the SoftKey buttons
            _RMSEVMST23Button.SetMultilineLabels(_res.GetString("RMSEVM"));
            // Only the RMS EVM, Peak EVM and Rho keys get the CompositeSupp supplemental label and
            // the ThreeD button style; the keys from Peak CDE on keep the defaults.
            _RMSEVMST23Button.SetMultilineSupplemental(_res.GetString("CompositeSupp"));
            _RMSEVMST23Button.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ThreeD;
            // The parameter is fetched with SafeGet<INumericParameter> from the inherited
            // _dataDictionary by its full name and cast to IParameter; each name string must match
            // its dictionary entry exactly.
            _RMSEVMST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_RMS EVM ST2_3");
            _RMSEVMST23Button.HelpContext = 28604;
            // Position is the slot within a page: the first page uses 0 to 5 for RMS EVM through
            // Pilot Offset.
            _RMSEVMST23Button.Position = 0;

            _PeakEvmST23Button.SetMultilineLabels(_res.GetString("PeakEVM"));
            _PeakEvmST23Button.SetMultilineSupplemental(_res.GetString("CompositeSupp"));
            _PeakEvmST23Button.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ThreeD;
            _PeakEvmST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Peak Evm ST2_3");
            _PeakEvmST23Button.HelpContext = 28606;
            _PeakEvmST23Button.Position = 1;

            _RhoST23Button.SetMultilineLabels(_res.GetString("Rho"));
            _RhoST23Button.SetMultilineSupplemental(_res.GetString("CompositeSupp"));
            _RhoST23Button.ButtonStyle = Agilent.SA.AppCommon.ActiveFunctionStyle.ThreeD;
            _RhoST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Rho ST2_3");
            _RhoST23Button.HelpContext = 28608;
            _RhoST23Button.Position = 2;

            _PeakCDEST23Button.SetMultilineLabels(_res.GetString("PeakCDE"));
            _PeakCDEST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Peak CDE ST2_3");
            _PeakCDEST23Button.HelpContext = 28610;
            _PeakCDEST23Button.Position = 3;

            _FreqErrorST23Button.SetMultilineLabels(_res.GetString("FreqError"));
            _FreqErrorST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Freq Error ST2_3");
            _FreqErrorST23Button.HelpContext = 28612;
            _FreqErrorST23Button.Position = 4;

            _PilotOffsetST23Button.SetMultilineLabels(_res.GetString("PilotOffset"));
            _PilotOffsetST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Pilot Offset ST2_3");
            _PilotOffsetST23Button.HelpContext = 28614;
            _PilotOffsetST23Button.Position = 5;

            _InactiveCDPST23Button.SetMultilineLabels(_res.GetString("InactiveCDP"));
            _InactiveCDPST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Inactive CDP ST2_3");
            _InactiveCDPST23Button.HelpContext = 28616;
            // Position goes back to 0 because this key starts the second page, after the first
            // AddPageBreak.
            _InactiveCDPST23Button.Position = 0;

            _ActiveCDPToleranceST23Button.SetMultilineLabels(_res.GetString("ActiveCDPTolerance"));
            _ActiveCDPToleranceST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Active CDP Tolerance ST2_3");
            _ActiveCDPToleranceST23Button.HelpContext = 28619;
            _ActiveCDPToleranceST23Button.Position = 1;

            // RRI takes position 2 and DRC position 3, matching the order in which they are added
            // below, although DRC was created first.
            _RRIChanGainST23Button.SetMultilineLabels(_res.GetString("RRIChanGain"));
            _RRIChanGainST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_RRI Chan Gain ST2_3");
            _RRIChanGainST23Button.HelpContext = 28622;
            _RRIChanGainST23Button.Position = 2;

            _DRCChanGainST23Button.SetMultilineLabels(_res.GetString("DRCChanGain"));
            _DRCChanGainST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_DRC Chan Gain ST2_3");
            _DRCChanGainST23Button.HelpContext = 28621;
            _DRCChanGainST23Button.Position = 3;

            _ACKChanGainST23Button.SetMultilineLabels(_res.GetString("ACKChanGain"));
            _ACKChanGainST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_ACK Chan Gain ST2_3");
            _ACKChanGainST23Button.HelpContext = 28624;
            _ACKChanGainST23Button.Position = 4;

            _T2PTotalST23Button.SetMultilineLabels(_res.GetString("T2PTotal"));
            _T2PTotalST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_T2P Total ST2_3");
            _T2PTotalST23Button.HelpContext = 28627;
            _T2PTotalST23Button.Position = 5;

            _DSCChanGainST23Button.SetMultilineLabels(_res.GetString("DSCChanGain"));
            _DSCChanGainST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_DSC Chan Gain ST2_3");
            _DSCChanGainST23Button.HelpContext = 28625;
            // DSC Chan Gain is created among the second-page keys but sits at position 0 on the
            // third page, where it is added after the second page break.
            _DSCChanGainST23Button.Position = 0;
            
            _AuxPilotGainST23Button.SetMultilineLabels(_res.GetString("AuxPilotGain"));
            _AuxPilotGainST23Button.SelectedDataParameter = (IParameter)_dataDictionary.SafeGet<INumericParameter>("RLRhoCdma1xev_Meas_Aux Pilot Gain ST2_3");
            _AuxPilotGainST23Button.HelpContext = 28628;
            // Last key, position 1 on the third page, leaving that page with two keys.
            _AuxPilotGainST23Button.Position = 1;

            // Add our Active Function SoftKeys to the panel
            this.Add(_RMSEVMST23Button);
            // Add order must agree with the Position values and the page breaks; moving a key to
            // another page needs both its Position and its place in this sequence changed.
            this.Add(_PeakEvmST23Button);
            this.Add(_RhoST23Button);
            this.Add(_PeakCDEST23Button);
            this.Add(_FreqErrorST23Button);
            this.Add(_PilotOffsetST23Button);
            // Ends the first page after six keys; the next Add starts page two.
            this.AddPageBreak();
            this.Add(_InactiveCDPST23Button);
            this.Add(_ActiveCDPToleranceST23Button);
            this.Add(_RRIChanGainST23Button);
            this.Add(_DRCChanGainST23Button);
            this.Add(_ACKChanGainST23Button);
            this.Add(_T2PTotalST23Button);
            // Ends the second page; only DSC Chan Gain and Aux Pilot Gain follow.
            this.AddPageBreak();
            this.Add(_DSCChanGainST23Button);
            this.Add(_AuxPilotGainST23Button);

            // Name and Title come from SoftpanelResources.Limits rather than _res; after them the
            // RMS EVM key is set as the active function, once every key has been added.
            this.Name = SoftpanelResources.Limits;
            this.Title = SoftpanelResources.Limits;

            // Need to set the active function 
            this.ActiveFunction = _RMSEVMST23Button;
        }

        #region Variables
        /// <summary>
        /// Created in each constructor before initialization and read only for key labels.
        /// </summary>
        private ResourceManager _res;
        
        /// <summary>
        /// Softkeys
        /// </summary>
        private IActiveFunctionSoftKeyInfo _RMSEVMST23Button;
        /// <summary>
        /// Each key field is assigned once in InitializeSoftPanelInfo and keeps that instance
        /// afterwards.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _PeakEvmST23Button;
        private IActiveFunctionSoftKeyInfo _RhoST23Button;
        private IActiveFunctionSoftKeyInfo _PeakCDEST23Button;
        private IActiveFunctionSoftKeyInfo _FreqErrorST23Button;
        private IActiveFunctionSoftKeyInfo _PilotOffsetST23Button;
        private IActiveFunctionSoftKeyInfo _InactiveCDPST23Button;
        private IActiveFunctionSoftKeyInfo _ActiveCDPToleranceST23Button;
        private IActiveFunctionSoftKeyInfo _DRCChanGainST23Button;
        private IActiveFunctionSoftKeyInfo _RRIChanGainST23Button;
        private IActiveFunctionSoftKeyInfo _ACKChanGainST23Button;
        private IActiveFunctionSoftKeyInfo _DSCChanGainST23Button;
        private IActiveFunctionSoftKeyInfo _T2PTotalST23Button;
        /// <summary>
        /// Fourteen key fields in all: six on the first page, six on the second and two on the
        /// third.
        /// </summary>
        private IActiveFunctionSoftKeyInfo _AuxPilotGainST23Button;

        #endregion

    }
}
