using System;
using System.Windows.Forms;

using Keysight.SA.Data;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Vsa;
using Agilent.SA.Vsa.AppFramework;

using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph.DrawEngineInternal;
using Agilent.SA.Vsa.GraphProperties;

namespace Agilent.SA.Measurements.ADemod
{
	/// <summary>
    /// Soft panel for selecting the trace of the selected marker.
	/// </summary>
	internal partial class MarkerTracePanelInfo : SoftPanelInfo 
	{
        
        private IDataDictionary m_data;

        private IIntParameter m_selectedMarker;
        private IEnumParameterArray m_markerTrace;

        //Soft key for MPX path
        private IOneOfNFanoutSoftKeyInfo m_MPX;
        //Soft key for Mono path
        private IOneOfNFanoutSoftKeyInfo m_Mono;
        //Soft key for Stereo path
        private IOneOfNFanoutSoftKeyInfo m_Stereo;
        //Soft key for Left path
        private IOneOfNFanoutSoftKeyInfo m_Left;
        //Soft key for Right path
        private IOneOfNFanoutSoftKeyInfo m_Right;

        //Soft key for MPX path's RF Spectrum
        private IOneOfNSelectionSoftKeyInfo m_RfSpectrum;
        //Soft key for MPX demod trace
        private IOneOfNSelectionSoftKeyInfo m_MPXDemod;
        //Soft key for MPX demod average trace
        private IOneOfNSelectionSoftKeyInfo m_MPXDemodAvg;
        //Soft key for MPX demod max trace
        private IOneOfNSelectionSoftKeyInfo m_MPXDemodMax;
        //Soft key for MPX demod min trace
        private IOneOfNSelectionSoftKeyInfo m_MPXDemodMin;
        //Soft key for MPX spectrum trace
        private IOneOfNSelectionSoftKeyInfo m_MPXSpectrum;

        //Soft key for Mono path demod trace
        private IOneOfNSelectionSoftKeyInfo m_MonoDemod;
        //Soft key for Mono path demod average trace
        private IOneOfNSelectionSoftKeyInfo m_MonoDemodAvg;
        //Soft key for Mono path demod max trace
        private IOneOfNSelectionSoftKeyInfo m_MonoDemodMax;
        //Soft key for Mono path demod min trace
        private IOneOfNSelectionSoftKeyInfo m_MonoDemodMin;
        //Soft key for Mono path spectrum trace
        private IOneOfNSelectionSoftKeyInfo m_MonoSpectrum;

        //Soft key for Stereo path demod trace
        private IOneOfNSelectionSoftKeyInfo m_StereoDemod;
        //Soft key for Stereo path demod average trace
        private IOneOfNSelectionSoftKeyInfo m_StereoDemodAvg;
        //Soft key for Stereo path demod max trace
        private IOneOfNSelectionSoftKeyInfo m_StereoDemodMax;
        //Soft key for Stereo path demod min trace
        private IOneOfNSelectionSoftKeyInfo m_StereoDemodMin;
        //Soft key for Stereo path spectrum trace
        private IOneOfNSelectionSoftKeyInfo m_StereoSpectrum;

        //Soft key for Left path demod trace
        private IOneOfNSelectionSoftKeyInfo m_LeftDemod;
        //Soft key for Left path demod average trace
        private IOneOfNSelectionSoftKeyInfo m_LeftDemodAvg;
        //Soft key for Left path demod max trace
        private IOneOfNSelectionSoftKeyInfo m_LeftDemodMax;
        //Soft key for Left path demod min trace
        private IOneOfNSelectionSoftKeyInfo m_LeftDemodMin;
        //Soft key for Left path spectrum trace
        private IOneOfNSelectionSoftKeyInfo m_LeftSpectrum;

        //Soft key for Right path demod trace
        private IOneOfNSelectionSoftKeyInfo m_RightDemod;
        //Soft key for Right path demod average trace
        private IOneOfNSelectionSoftKeyInfo m_RightDemodAvg;
        //Soft key for Right path demod max trace
        private IOneOfNSelectionSoftKeyInfo m_RightDemodMax;
        //Soft key for Right path demod min trace
        private IOneOfNSelectionSoftKeyInfo m_RightDemodMin;
        //Soft key for Right path spectrum trace
        private IOneOfNSelectionSoftKeyInfo m_RightSpectrum;

        //info to maintain help context
        private int[] PageHelpIDs = new int[6];

        public MarkerTracePanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            // The pages are split by hand with AddPageBreak, so automatic paging is turned off.
            _morePageAuto = false;
            this.HelpContext = 27241;

            m_data = data;

            // SelectedMarker is 1-based. Every page binds to m_markerTrace at SelectedMarker minus
            // 1, so a value of 0 or less fails when the pages are built.
            m_selectedMarker = m_data.SafeGet<IIntParameter>("SelectedMarker");
            m_markerTrace = m_data.SafeGet<IEnumParameterArray>("MarkerTraceNum");
            // The handler is set before the pages are built, so it runs each time the panel is
            // activated. It sets the title and the help for the page.
            this.ActiveContext = new EventHandler(OnActivated);
            // The pages are added in a fixed order, each new page after an AddPageBreak.
            // OnActivated and PageHelpIDs depend on this order: marker trace, MPX, Mono, Stereo,
            // Left, Right.
            InitializeMarkerTracePanel();
            AddPageBreak();
            InitializeMPXPanel();
            AddPageBreak();
            InitializeMonoPanel();
            AddPageBreak();
            InitializeStereoPanel();
            AddPageBreak();
            InitializeLeftPanel();
            AddPageBreak();
            InitializeRightPanel();

            // SkipLogging is set only after all keys have been added.
            SkipLogging = true;

            // An EventHandler passed as the first argument is called once, with this panel as
            // sender, after the panel is fully built. Any other first argument is ignored.
            if (args != null && args.Length >= 1)
            {
                if (args[0] is EventHandler)
                {
                    EventHandler callBackMethod = args[0] as EventHandler;
                    callBackMethod(this, System.EventArgs.Empty);
                }
            }  
        }

        /// <summary>
        /// Initializes the MPX Panel
        /// </summary>
        private void InitializeMPXPanel()
        {
            //create soft key for rf spectrum
            m_RfSpectrum = SoftKeyInfoFactory.CreateInstance(m_RfSpectrum);
            // ReadOnly is used for the style of every selection key on every path page.
            m_RfSpectrum.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_RfSpectrum.SetMultilineLabels(SoftpanelResources.MpxRfSpectrum);
            m_RfSpectrum.ButtonData = MarkerTrace_Stereo.MarkerTrace_MPX_RFSpectrum;
            // Choosing a trace returns to the previous panel instead of staying on this page.
            m_RfSpectrum.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RfSpectrum.Position = 0;

            //create soft key for demod trace
            m_MPXDemod = SoftKeyInfoFactory.CreateInstance(m_MPXDemod);
            m_MPXDemod.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MPXDemod.SetMultilineLabels(SoftpanelResources.MpxDemod);
            m_MPXDemod.ButtonData = MarkerTrace_Stereo.MarkerTrace_MPX_Demod;
            m_MPXDemod.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MPXDemod.Position = 1;

            //create soft key for demod average trace
            m_MPXDemodAvg = SoftKeyInfoFactory.CreateInstance(m_MPXDemodAvg);
            m_MPXDemodAvg.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MPXDemodAvg.SetMultilineLabels(SoftpanelResources.MpxDemodAvg);
            m_MPXDemodAvg.ButtonData = MarkerTrace_Stereo.MarkerTrace_MPX_DemodAvg;
            m_MPXDemodAvg.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MPXDemodAvg.Position = 2;

            //create soft key for demod max trace
            m_MPXDemodMax = SoftKeyInfoFactory.CreateInstance(m_MPXDemodMax);
            m_MPXDemodMax.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MPXDemodMax.SetMultilineLabels(SoftpanelResources.MpxDemodMax);
            m_MPXDemodMax.ButtonData = MarkerTrace_Stereo.MarkerTrace_MPX_DemodMax;
            m_MPXDemodMax.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MPXDemodMax.Position = 3;

            //create soft key for demod min trace
            m_MPXDemodMin = SoftKeyInfoFactory.CreateInstance(m_MPXDemodMin);
            m_MPXDemodMin.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MPXDemodMin.SetMultilineLabels(SoftpanelResources.MpxDemodMin);
            m_MPXDemodMin.ButtonData =MarkerTrace_Stereo.MarkerTrace_MPX_DemodMin;
            m_MPXDemodMin.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MPXDemodMin.Position = 4;

            //create soft key for spectrum trace
            m_MPXSpectrum = SoftKeyInfoFactory.CreateInstance(m_MPXSpectrum);
            m_MPXSpectrum.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MPXSpectrum.SetMultilineLabels(SoftpanelResources.MpxAFSpectrum);
            m_MPXSpectrum.ButtonData = MarkerTrace_Stereo.MarkerTrace_MPX_Spectrum;
            m_MPXSpectrum.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MPXSpectrum.Position = 5;

            // The key order in this list has to match the Position values 0 to 5 set above. RF
            // spectrum appears only on the MPX page, which is why this page has six keys and the
            // others have five.
            OneOfNInfoList oneOfNMPX = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_RfSpectrum, m_MPXDemod, m_MPXDemodAvg, m_MPXDemodMax, m_MPXDemodMin, m_MPXSpectrum });
            // The selected marker's trace is read once, when the panel is built, so the binding
            // does not follow later marker changes. All six pages bind to the same parameter, so
            // only the key whose ButtonData matches that parameter's value is selected.
            oneOfNMPX.BindParameter = m_markerTrace[m_selectedMarker.Value - 1]; 
            OneOfNInfoListCollection.Add(oneOfNMPX);

            Add(m_RfSpectrum);
            Add(m_MPXDemod);
            Add(m_MPXDemodAvg);
            Add(m_MPXDemodMax);
            Add(m_MPXDemodMin);
            Add(m_MPXSpectrum);
        }

        /// <summary>
        /// Initializes the Mono Panel
        /// </summary>
        private void InitializeMonoPanel()
        {
            //create soft key for demod trace
            m_MonoDemod = SoftKeyInfoFactory.CreateInstance(m_MonoDemod);
            m_MonoDemod.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MonoDemod.SetMultilineLabels(SoftpanelResources.MonoLRDemod);
            m_MonoDemod.ButtonData = MarkerTrace_Stereo.MarkerTrace_Mono_Demod;
            m_MonoDemod.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MonoDemod.Position = 0;

            //create soft key for demod average trace
            m_MonoDemodAvg = SoftKeyInfoFactory.CreateInstance(m_MonoDemodAvg);
            m_MonoDemodAvg.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MonoDemodAvg.SetMultilineLabels(SoftpanelResources.MonoLRDemodAvg);
            m_MonoDemodAvg.ButtonData = MarkerTrace_Stereo.MarkerTrace_Mono_DemodAvg;
            m_MonoDemodAvg.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MonoDemodAvg.Position = 1;

            //create soft key for demod max trace
            m_MonoDemodMax = SoftKeyInfoFactory.CreateInstance(m_MonoDemodMax);
            m_MonoDemodMax.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MonoDemodMax.SetMultilineLabels(SoftpanelResources.MonoLRDemodMax);
            m_MonoDemodMax.ButtonData = MarkerTrace_Stereo.MarkerTrace_Mono_DemodMax;
            m_MonoDemodMax.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MonoDemodMax.Position = 2;

            //create soft key for demod min trace
            m_MonoDemodMin = SoftKeyInfoFactory.CreateInstance(m_MonoDemodMin);
            m_MonoDemodMin.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MonoDemodMin.SetMultilineLabels(SoftpanelResources.MonoLRDemodMin);
            m_MonoDemodMin.ButtonData = MarkerTrace_Stereo.MarkerTrace_Mono_DemodMin;
            m_MonoDemodMin.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MonoDemodMin.Position = 3;

            //create soft key for spectrum trace
            m_MonoSpectrum = SoftKeyInfoFactory.CreateInstance(m_MonoSpectrum);
            m_MonoSpectrum.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_MonoSpectrum.SetMultilineLabels(SoftpanelResources.MonoLRAFSpectrum);
            m_MonoSpectrum.ButtonData = MarkerTrace_Stereo.MarkerTrace_Mono_Spectrum;
            m_MonoSpectrum.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_MonoSpectrum.Position = 4;

            OneOfNInfoList oneOfNMono = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_MonoDemod, m_MonoDemodAvg, m_MonoDemodMax, m_MonoDemodMin, m_MonoSpectrum });
            oneOfNMono.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNMono);

            Add(m_MonoDemod);
            Add(m_MonoDemodAvg);
            Add(m_MonoDemodMax);
            Add(m_MonoDemodMin);
            Add(m_MonoSpectrum);
        }

        /// <summary>
        /// Initializes the Stereo Panel
        /// </summary>
        private void InitializeStereoPanel()
        {
            //create soft key for demod trace
            m_StereoDemod = SoftKeyInfoFactory.CreateInstance(m_StereoDemod);
            m_StereoDemod.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_StereoDemod.SetMultilineLabels(SoftpanelResources.StereoLRDemod);
            m_StereoDemod.ButtonData = MarkerTrace_Stereo.MarkerTrace_Stereo_Demod;
            m_StereoDemod.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_StereoDemod.Position = 0;

            //create soft key for demod average trace
            m_StereoDemodAvg = SoftKeyInfoFactory.CreateInstance(m_StereoDemodAvg);
            m_StereoDemodAvg.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_StereoDemodAvg.SetMultilineLabels(SoftpanelResources.StereoLRDemodAvg);
            m_StereoDemodAvg.ButtonData = MarkerTrace_Stereo.MarkerTrace_Stereo_DemodAvg;
            m_StereoDemodAvg.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_StereoDemodAvg.Position = 1;

            //create soft key for demod max trace
            m_StereoDemodMax = SoftKeyInfoFactory.CreateInstance(m_StereoDemodMax);
            m_StereoDemodMax.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_StereoDemodMax.SetMultilineLabels(SoftpanelResources.StereoLRDemodMax);
            m_StereoDemodMax.ButtonData = MarkerTrace_Stereo.MarkerTrace_Stereo_DemodMax;
            m_StereoDemodMax.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_StereoDemodMax.Position = 2;

            //create soft key for demod min trace
            m_StereoDemodMin = SoftKeyInfoFactory.CreateInstance(m_StereoDemodMin);
            m_StereoDemodMin.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_StereoDemodMin.SetMultilineLabels(SoftpanelResources.StereoLRDemodMin);
            m_StereoDemodMin.ButtonData = MarkerTrace_Stereo.MarkerTrace_Stereo_DemodMin;
            m_StereoDemodMin.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_StereoDemodMin.Position = 3;

            //create soft key for spectrum trace
            m_StereoSpectrum = SoftKeyInfoFactory.CreateInstance(m_StereoSpectrum);
            m_StereoSpectrum.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_StereoSpectrum.SetMultilineLabels(SoftpanelResources.StereoLRAFSpectrum);
            m_StereoSpectrum.ButtonData = MarkerTrace_Stereo.MarkerTrace_Stereo_Spectrum;
            m_StereoSpectrum.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_StereoSpectrum.Position = 4;

            OneOfNInfoList oneOfNStereo = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_StereoDemod, m_StereoDemodAvg, m_StereoDemodMax, m_StereoDemodMin, m_StereoSpectrum });
            oneOfNStereo.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNStereo);

            Add(m_StereoDemod);
            Add(m_StereoDemodAvg);
            Add(m_StereoDemodMax);
            Add(m_StereoDemodMin);
            Add(m_StereoSpectrum);
        }

        /// <summary>
        /// Initializes the Left Panel
        /// </summary>
        private void InitializeLeftPanel()
        {
            //create soft key for demod trace
            m_LeftDemod = SoftKeyInfoFactory.CreateInstance(m_LeftDemod);
            m_LeftDemod.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_LeftDemod.SetMultilineLabels(SoftpanelResources.LeftDemod);
            m_LeftDemod.ButtonData = MarkerTrace_Stereo.MarkerTrace_Left_Demod;
            m_LeftDemod.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_LeftDemod.Position = 0;

            //create soft key for demod average trace
            m_LeftDemodAvg = SoftKeyInfoFactory.CreateInstance(m_LeftDemodAvg);
            m_LeftDemodAvg.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_LeftDemodAvg.SetMultilineLabels(SoftpanelResources.LeftDemodAvg);
            m_LeftDemodAvg.ButtonData = MarkerTrace_Stereo.MarkerTrace_Left_DemodAvg;
            m_LeftDemodAvg.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_LeftDemodAvg.Position = 1;

            //create soft key for demod max trace
            m_LeftDemodMax = SoftKeyInfoFactory.CreateInstance(m_LeftDemodMax);
            m_LeftDemodMax.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_LeftDemodMax.SetMultilineLabels(SoftpanelResources.LeftDemodMax);
            m_LeftDemodMax.ButtonData = MarkerTrace_Stereo.MarkerTrace_Left_DemodMax;
            m_LeftDemodMax.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_LeftDemodMax.Position = 2;

            //create soft key for demod min trace
            m_LeftDemodMin = SoftKeyInfoFactory.CreateInstance(m_LeftDemodMin);
            m_LeftDemodMin.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_LeftDemodMin.SetMultilineLabels(SoftpanelResources.LeftDemodMin);
            m_LeftDemodMin.ButtonData = MarkerTrace_Stereo.MarkerTrace_Left_DemodMin;
            m_LeftDemodMin.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_LeftDemodMin.Position = 3;

            //create soft key for spectrum trace
            m_LeftSpectrum = SoftKeyInfoFactory.CreateInstance(m_LeftSpectrum);
            m_LeftSpectrum.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_LeftSpectrum.SetMultilineLabels(SoftpanelResources.LeftAFSpectrum);
            m_LeftSpectrum.ButtonData = MarkerTrace_Stereo.MarkerTrace_Left_Spectrum;
            m_LeftSpectrum.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_LeftSpectrum.Position = 4;

            OneOfNInfoList oneOfNLeft = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_LeftDemod, m_LeftDemodAvg, m_LeftDemodMax, m_LeftDemodMin, m_LeftSpectrum });
            oneOfNLeft.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNLeft);

            Add(m_LeftDemod);
            Add(m_LeftDemodAvg);
            Add(m_LeftDemodMax);
            Add(m_LeftDemodMin);
            Add(m_LeftSpectrum);

        }

        /// <summary>
        /// Initializes the Right Panel
        /// </summary>
        private void InitializeRightPanel()
        {
            //create soft key for demod trace
            m_RightDemod = SoftKeyInfoFactory.CreateInstance(m_RightDemod);
            m_RightDemod.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_RightDemod.SetMultilineLabels(SoftpanelResources.RightDemod);
            m_RightDemod.ButtonData = MarkerTrace_Stereo.MarkerTrace_Right_Demod;
            m_RightDemod.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RightDemod.Position = 0;

            //create soft key for demod average trace
            m_RightDemodAvg = SoftKeyInfoFactory.CreateInstance(m_RightDemodAvg);
            m_RightDemodAvg.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_RightDemodAvg.SetMultilineLabels(SoftpanelResources.RightDemodAvg);
            m_RightDemodAvg.ButtonData = MarkerTrace_Stereo.MarkerTrace_Right_DemodAvg;
            m_RightDemodAvg.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RightDemodAvg.Position = 1;

            //create soft key for demod max trace
            m_RightDemodMax = SoftKeyInfoFactory.CreateInstance(m_RightDemodMax);
            m_RightDemodMax.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_RightDemodMax.SetMultilineLabels(SoftpanelResources.RightDemodMax);
            m_RightDemodMax.ButtonData = MarkerTrace_Stereo.MarkerTrace_Right_DemodMax;
            m_RightDemodMax.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RightDemodMax.Position = 2;

            //create soft key for demod min trace
            m_RightDemodMin = SoftKeyInfoFactory.CreateInstance(m_RightDemodMin);
            m_RightDemodMin.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_RightDemodMin.SetMultilineLabels(SoftpanelResources.RightDemodMin);
            m_RightDemodMin.ButtonData = MarkerTrace_Stereo.MarkerTrace_Right_DemodMin;
            m_RightDemodMin.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RightDemodMin.Position = 3;

            //create soft key for spectrum trace
            m_RightSpectrum = SoftKeyInfoFactory.CreateInstance(m_RightSpectrum);
            m_RightSpectrum.ButtonStyle = ImmediateActionStyle.ReadOnly;
            m_RightSpectrum.SetMultilineLabels(SoftpanelResources.RightAFSpectrum);
            m_RightSpectrum.ButtonData = MarkerTrace_Stereo.MarkerTrace_Right_Spectrum;
            m_RightSpectrum.BranchContext = SoftPanelInfo.ReturnToPrevious;
            m_RightSpectrum.Position = 4;

            OneOfNInfoList oneOfNRight = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_RightDemod, m_RightDemodAvg, m_RightDemodMax, m_RightDemodMin, m_RightSpectrum });
            oneOfNRight.BindParameter = m_markerTrace[m_selectedMarker.Value - 1];
            OneOfNInfoListCollection.Add(oneOfNRight);

            Add(m_RightDemod);
            Add(m_RightDemodAvg);
            Add(m_RightDemodMax);
            Add(m_RightDemodMin);
            Add(m_RightSpectrum);
        }

        /// <summary>
        /// OnActivated update title and update help context per page.
        /// </summary>
        /// <param name="sender">The SoftPanel sender.</param>
        /// <param name="ea">Event args.</param>
        private void OnActivated(object sender, EventArgs ea)
        {
            Title = SoftpanelResources.MarkerTraceTitle;

            // CurrentPage counts from 1, and page 1 is the marker trace page built by
            // InitializeMarkerTracePanel. Pages 2 to 6 follow the order of the page breaks in the
            // constructor: MPX, Mono, Stereo, Left, Right. If a page is added or moved, these
            // cases and PageHelpIDs must change with it.
            switch (CurrentPage)
            {
                case 1:
                    // The readbacks are only refreshed when page 1, which holds the path fanout
                    // keys, becomes active.
                    UpdateSymbolBoundaryLabel();
                    // On page 1 the help ID is set on the SoftPanel itself. The other pages set it
                    // on this panel info.
                    this.SoftPanel.HelpContext = this.PageHelpIDs[0];//help id for marker trace panel
                    break;
                case 2: 
                    this.HelpContext = this.PageHelpIDs[1];//help id for MPX panel
                    break;
                case 3: 
                    this.HelpContext = this.PageHelpIDs[2];//help id for Mono panel
                    break;
                case 4: 
                    this.HelpContext = this.PageHelpIDs[3];//help id for Stereo panel
                    break;
                case 5: 
                    this.HelpContext = this.PageHelpIDs[4];//help id for Left panel
                    break;
                // An unknown page number falls back to the Right page's help ID.
                case 6: 
                // Any page number outside 1 to 6 also lands here.
                default:
                    this.HelpContext = this.PageHelpIDs[5];//help id for Right panel
                    break;
            }
        }
        
        /// <summary>
        /// Updates the readbacks of each path's soft key with the labels of the selected marker trace
        /// </summary>
        private void UpdateSymbolBoundaryLabel()
        {
            //gets selected soft key
            IOneOfNSelectionSoftKeyInfo selectedMarkerTrace = null;
            // Looks through every key on all pages for the one whose ButtonData matches the trace
            // value of the selected marker. If no key matches, the readbacks are left as they
            // were.
            foreach (Object obj in InfoList)
            {
                IOneOfNSelectionSoftKeyInfo selectionKey = obj as IOneOfNSelectionSoftKeyInfo;
                if (selectionKey != null)
                    if (m_markerTrace[m_selectedMarker.Value - 1].Value.Equals(selectionKey.ButtonData))
                        selectedMarkerTrace = selectionKey;
            }

            if (selectedMarkerTrace != null)
            {
                //update keystates 
                IOneOfNFanoutSoftKeyInfo[] softKeyArray = { m_MPX, m_Mono, m_Stereo, m_Left, m_Right };
                foreach (IOneOfNFanoutSoftKeyInfo currKey in softKeyArray)
                {
                    // A fanout key with no SoftKey yet is skipped, because it has no live key
                    // state to copy.
                    if (currKey.SoftKey != null)
                    {
                        // The state is copied from the live key before it is tested, so the Bold
                        // test sees what is actually on screen.
                        currKey.KeyState = currKey.SoftKey.KeyState;
                        // Only the bold fanout key gets the readback. This shows which path holds
                        // the selected trace, using label lines 2 and 3 of that trace's key.
                        if (currKey.KeyState == SoftKeyStates.Bold)
                        {
                            if (selectedMarkerTrace != null)
                            {
                                currKey.Readback1 = selectedMarkerTrace.LabelText2;
                                currKey.Readback2 = selectedMarkerTrace.LabelText3;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Takes the help IDs in a fixed order: ids[0] is the help for the marker trace page, and
        /// ids[1..31] go to the 31 keys in markerTraceSK, in the order that array lists them. The
        /// loop reads ids[1] through ids[31], so the guard asks for at least 32 IDs and a shorter
        /// array is ignored. If the caller reorders the keys or the IDs, help moves to the
        /// wrong key.
        /// </summary>
        public virtual void BindHelpContext(int[] ids)
        {
            if (ids != null && ids.Length >= 32)
            {
                //create Soft Key array for easy binding with help ids
                ISoftKeyInfo[] markerTraceSK = new ISoftKeyInfo[] {m_MPX, m_RfSpectrum, m_MPXDemod, m_MPXDemodAvg, m_MPXDemodMax, m_MPXDemodMin, m_MPXSpectrum,
                    m_Mono, m_MonoDemod, m_MonoDemodAvg, m_MonoDemodMax, m_MonoDemodMin, m_MonoSpectrum,
                    m_Stereo, m_StereoDemod, m_StereoDemodAvg, m_StereoDemodMax, m_StereoDemodMin, m_StereoSpectrum,
                    m_Left, m_LeftDemod, m_LeftDemodAvg, m_LeftDemodMax, m_LeftDemodMin, m_LeftSpectrum,
                    m_Right, m_RightDemod, m_RightDemodAvg, m_RightDemodMax, m_RightDemodMin, m_RightSpectrum};

                //set the help context in the softkey and PageHelpId array
                PageHelpIDs[0] = ids[0];
                // The index starts at 1 because ids[0] is already used for page one. Each key
                // takes the next ID, so m_MPX gets ids[1], m_RfSpectrum gets ids[2], and m_Right
                // gets ids[26].
                int helpIdc = 1;
                foreach (ISoftKeyInfo  sk in markerTraceSK)
                {
                   sk.HelpContext = ids[helpIdc++];
                }

                //update the PageHelpIDs array accordingly depending on path
                PageHelpIDs[1] = m_MPX.HelpContext;
                PageHelpIDs[2] = m_Mono.HelpContext;
                PageHelpIDs[3] = m_Stereo.HelpContext;
                PageHelpIDs[4] = m_Left.HelpContext;
                PageHelpIDs[5] = m_Right.HelpContext;
            }
        }
    }
}
