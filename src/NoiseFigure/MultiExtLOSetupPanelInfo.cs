/*
 * Builds the external LO setup panel shared by the DUT LO and system LO setups, with the second
 * constructor argument choosing the mode. That choice fixes the title, help context, the boolean
 * behind the On/Off LO control key, the flag forwarded to the LO control setup branch, and which
 * selection flag the Select key raises. Selecting sets that flag on the measurement's ExtLO
 * controller, asks the shared ExtLO pool singleton to select the highlighted device, then
 * refocuses the setup window's list view.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.NoiseFigure
{
    internal class MultiExtLOSetupPanelInfo : SoftPanelInfo
    {
        private IImmediateActionSoftKeyInfo m_SelectExtLOKey;
        private IRotarySoftKeyInfo m_LOControlKey;
        private IBranchSoftKeyInfo m_LOCtlSetupKey;
        private MeasurementViewContainer m_MeasView;
        private NoiseFigureExtLOPool m_ExtLOPool;
        private INoiseFigureExtLOController m_ExtLOController;
        private NoiseFigureEnums.ExtLOSelectionType m_ExtLOSelection;

        public MultiExtLOSetupPanelInfo(Agilent.SA.InstInterfaces.IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            // Defaults to DUT LO mode when args does not carry a mode.
            bool bPanelOpenFromDUTLOSetup = true;

            // Only a two-element args array supplies the view, mode and controller. Otherwise
            // m_MeasView and m_ExtLOController stay null. args[1] must be a boxed bool for the
            // unboxing cast.
            if (args.Length == 2)
            {
                m_MeasView = (MeasurementViewContainer)args[0];
                bPanelOpenFromDUTLOSetup = (bool)args[1];
                // Direct cast, so it throws if the view's measurement is not a
                // NoiseFigureMeasurement.
                NoiseFigureMeasurement measurement = (NoiseFigureMeasurement)m_MeasView.Measurement;
                m_ExtLOController = measurement.ExtLOController;
            }

            m_ExtLOPool = NoiseFigureExtLOPool.Instance;

            m_SelectExtLOKey = SoftKeyInfoFactory.CreateInstance(m_SelectExtLOKey);
            m_SelectExtLOKey.Name = "m_SelectExtLOKey";
            m_SelectExtLOKey.ButtonStyle = ImmediateActionStyle.Wide;
            m_SelectExtLOKey.SetMultilineLabels(SoftpanelResources.SelectHighlightedSource);
            m_SelectExtLOKey.Click += this.OnSelectClicked;
            m_SelectExtLOKey.Position = 0;
            m_SelectExtLOKey.HelpContext = 27406;
            this.Add(m_SelectExtLOKey);

            m_LOControlKey = SoftKeyInfoFactory.CreateInstance(m_LOControlKey);
            m_LOControlKey.Name = "m_LOControlKey";
            m_LOControlKey.ButtonStyle = RotaryStyle.Small;
            m_LOControlKey.SetMultilineLabels(SoftpanelResources.LOControl);
            // DUT mode binds "LOControlOnOff" and system mode binds NameStrings.SysLOControlOnOff.
            // The On element below writes true and Off writes false to the chosen parameter.
            m_LOControlKey.SelectedBooleanParameter = bPanelOpenFromDUTLOSetup ? _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("LOControlOnOff") :
                                                                                 _dataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>(NameStrings.SysLOControlOnOff);
            m_LOControlKey.AddElement(NoiseFigureResources.On, true);  
            m_LOControlKey.AddElement(NoiseFigureResources.Off, false);
            m_LOControlKey.Position = 1;
            m_LOControlKey.HelpContext = 27407;            
            this.Add(m_LOControlKey);


            m_LOCtlSetupKey = SoftKeyInfoFactory.CreateInstance(m_LOCtlSetupKey);
            m_LOCtlSetupKey.Name = "m_DUTLOSetupKey";
            m_LOCtlSetupKey.ButtonStyle = BranchStyle.Small;
            m_LOCtlSetupKey.SetMultilineLabels(SoftpanelResources.LOControlSetup);
            // Forwards the same view and mode flag to MultiExtLOCtlSetupPanelInfo, captured at
            // construction.
            m_LOCtlSetupKey.BranchContext = new SoftPanelActivationInfo(typeof(MultiExtLOCtlSetupPanelInfo), new object[] { m_MeasView, bPanelOpenFromDUTLOSetup });
            m_LOCtlSetupKey.Position = 3;
            m_LOCtlSetupKey.HelpContext = 28036;
            this.Add(m_LOCtlSetupKey);

            this.Title = bPanelOpenFromDUTLOSetup ? SoftpanelResources.DUTLOSetupTitle : SoftpanelResources.SysLOSetupTitle;
            m_ExtLOSelection = bPanelOpenFromDUTLOSetup ? NoiseFigureEnums.ExtLOSelectionType.DUTLO : NoiseFigureEnums.ExtLOSelectionType.SysLO;
            this.HelpContext = bPanelOpenFromDUTLOSetup ? 28069 : 28070;

            // The as-cast yields null when the current window is not an ExtLOSetupControl, and the
            // focus call is then skipped.
            ExtLOSetupControl context = m_MeasView.CurrentView.CurrentWindow as ExtLOSetupControl;

            if (context != null)
            {
                context.SetListViewFocus();
            }
        }

        #region Event Handlers

        private void OnSelectClicked(object sender, System.EventArgs e)
        {
            if (m_ExtLOController != null)
            {
                // The selection flag is set before SelectDevice is called, so it is already in
                // place while the pool selects. With no controller, SelectDevice still runs but no
                // flag is set.
                if (m_ExtLOSelection == NoiseFigureEnums.ExtLOSelectionType.DUTLO)
                {
                    m_ExtLOController.SelectingDUTLO = true;
                }
                else
                {
                    m_ExtLOController.SelectingSysLO = true;
                }                
            }
            m_ExtLOPool.SelectDevice();

            ExtLOSetupControl context = m_MeasView.CurrentView.CurrentWindow as ExtLOSetupControl;

            if (context != null)
            {
                context.SetListViewFocus();
            }
        }

        #endregion
    }
}
