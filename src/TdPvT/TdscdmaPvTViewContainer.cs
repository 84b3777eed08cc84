namespace Agilent.SA.Measurements.TdPvT
{
    using Agilent.SA.Application;
    using Agilent.SA.Application.Controls;
    using Agilent.SA.Application.ResourceCatalog;
    using Agilent.SA.AppCommon;
    using Agilent.SA.InstInterfaces;
    using Agilent.SA.Measurements.Interfaces;
    using Agilent.SA.Measurements.Misc;
    using Agilent.SA.Measurements.PvT;
    using Agilent.SA.Measurements.SoftPanelInfos;
    using Agilent.SA.Types;
    using Agilent.SA.Utils;
    using Keysight.SA.Data;
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
   
   [DesignerCategory("")]
   public class TdscdmaPvTViewContainer : MeasurementViewContainer, ISummaryViewToggle
   {
      private IDataDictionary            m_data;
      private TdscdmaPvTMeasurement      m_parentMeas;
      private CommonMeasBar              m_measBar;
      private readonly SOAppsTerminationProvider m_yUnitTermProvider;
      private PvTRfEnvelopeView          m_pvtRfEnvelopeView;
      
      private MarkerUIHandler  m_markerUIHandler;
        
      /// <summary>
      /// Initializes a new instance of the <see cref="TdscdmaPvTViewContainer" /> class.
      /// </summary>
      /// <param name="theMeas">The meas.</param>
      /// <param name="parentView">The parent view.</param>
      public TdscdmaPvTViewContainer(IMeasurement theMeas, IApplicationView parentView)
          : base(theMeas, parentView)
      {
         // If the cast fails, this is null. Every member that later uses the measurement would
         // then throw.
         m_parentMeas = theMeas as TdscdmaPvTMeasurement;

         // initialize class object
         InitializeDataObject();

         // The data dictionary is read before the components are built, because the meas bar, the
         // termination provider and the displays below all take values from it.
         InitializeComponent();

         InitializeMeasBarAndAF();
         
         CreateSoftPanels();

         // This is assigned in the constructor because the field is readonly. It needs m_data,
         // which InitializeDataObject has already filled.
         m_yUnitTermProvider = new SOAppsTerminationProvider(m_data);
         TerminationProvider = m_yUnitTermProvider;

         // INITIALIZE AND ADD EACH DISPLAY                        
         AddDisplays();
         // AddDisplays must run first, or DefaultView and the active view would be set to null.
         DefaultView = m_pvtRfEnvelopeView;

         // Initialize the container's active view with the default view.
         InitializeActiveView();
         // This is created last because it receives the fully built container. Dispose disconnects
         // it only when it is not null.
         m_markerUIHandler = new MarkerUIHandler(m_parentMeas, this);
         IsDynamic = true;        
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (null != m_markerUIHandler)
            {
                m_markerUIHandler.DisconnectEvents();
            }           
            if (null != m_measBar)
            {
               // The active function's selection is cleared before the meas bar is disposed, so
               // nothing stays pointed at a parameter through a control that is gone.
               m_measBar.ActiveFunction.SelectedObject = null;
               m_measBar.Dispose();
            }                                                                                
         }

         base.Dispose(disposing);
      }

      // .NET Windows form designer 'generated code'.
      /// <summary>
      /// Init Method for Designer Support
      /// </summary>
      private void InitializeComponent()
      {
          this.Name = "PVT_ViewContainer";
      }
      
      /// <summary>
      /// Get Pvt RfEnvelope View
      /// </summary>
      public PvTRfEnvelopeView RfEnvelopeView
      {
         get { return m_pvtRfEnvelopeView; }
      }
      
      private void InitializeDataObject()
      {
         IDataContainer dataContainer = m_parentMeas;
         m_data = dataContainer.DataDictionary;

         // This is wired only when the measurement defines "Y Axis Unit". A change marks the
         // results as updated and redraws them on the UI thread, so the values are shown again in
         // the new unit.
         if (m_data.Contains("Y Axis Unit"))
         {
            var yScaleUnit = m_data.SafeGet<IEnumParameter>("Y Axis Unit");
            EventConnectionManager.Add(yScaleUnit,
                (sender, args) =>
                ControlsHelper.SafeBeginInvoke
                (this, new MethodInvoker(() =>
                                {
                                    m_parentMeas.ResultsUpdated = true;
                                    DrawResults();
                                })));
         }
      }

      private void InitializeMeasBarAndAF()
      {
         // The six true flags are passed straight through to the meas bar constructor.
         m_measBar = new TdscdmaMeasBar(Measurement, true, true, true, true, true, true);
         MeasurementBar = m_measBar;
         Controls.Add(m_measBar);

         // Update the AF-to-measbar associations.
         UpdateAssociations();
         // Associations must be updated before the value-changed events are hooked.
         m_measBar.InitializeValueChangedEvents(EventConnectionManager);

         // Update the measurements active function.
         // During construction this affects the measurement data.
         ActiveFunction.SelectedObject =
             m_data.SafeGet<IParameter>("Center Frequency");
      }

      private void CreateSoftPanels()
      {
         // define the default panel for the SA app
         DefaultPanel = new SoftPanelActivationInfo(
             typeof(FreqPanelInfo), new object[]{Measurement, true, false});          
      }
      
      private void AddDisplays()
      {
         m_pvtRfEnvelopeView =
            new PvTRfEnvelopeView(m_parentMeas, EventConnectionManager)
               {
                  ViewName = "PVT_RfEnvelopeView"
               };
         AddView(m_pvtRfEnvelopeView);
      }

      private void InitializeActiveView()
      {
         ActiveView(m_pvtRfEnvelopeView);
      }

      #region SoftKey Events       
      /// <summary>
      /// This method corresponds to the SoftKey 'SOFTKEY_IO'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessInputOutputKey()
      {
         PanelBase.SetContext(new SoftPanelActivationInfo(
                                 typeof(IOPanelInfo),
                                 this,
                                 KeyState.Off,
                                 KeyState.OnHwrd,
                                 KeyState.OnHwrd));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKey 'Freq'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessFrequencyKey()
      {
         PanelBase.SetContext(new SoftPanelActivationInfo(
                                 typeof(FreqPanelInfo),
                                 Measurement, true, false));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKey 'Span'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessSpanKey()
      {         
         PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TdscdmaPvTXScalePanelInfo)));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKey 'Ampitude'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessAmplitudeKey()
      {
         PanelBase.SetContext(new SoftPanelActivationInfo(
                                 typeof(TdscdmaPvTAmplitudeYScalePanelInfo),
                                 this));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKeys tied to 'Source', 'InputZ',
      /// 'TgSweep', and 'Attenuation'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessSourceKey()
      {
         PanelBase.SetContext(
            new SoftPanelActivationInfo(
               typeof(BlankPanelInfo), "Source", 26728));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKeys tied to 'Trigger'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessTriggerKey()
      {
         PanelBase.SetContext(
            new SoftPanelActivationInfo(
               typeof(TriggerPanelInfoEx), true, false, true));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKey 'Sweep'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessSweepKey()
      {
          PanelBase.SetContext(new SoftPanelActivationInfo(
                                  typeof(TdscdmaSweepControlPanelInfo), 3290, 3273));
      }

      /// <summary>
      /// This method corresponds to the SoftKey 'View Display'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessViewDisplayKey()
      {
         PanelBase.SetContext(new SoftPanelActivationInfo(
                                 typeof(TdscdmaPvTViewDisplayPanelInfo),
                                 this));
      }

      /// <summary>
      /// This method corresponds to the SoftKey 'Trace'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessTraceKey()
      {
         PanelBase.SetContext(new SoftPanelActivationInfo(typeof(TraceDetectorPanelInfo)));
      }

      /// <summary>
      /// This method corresponds to the SoftKeys tied to 'BW'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessBWKey()
      {
         PanelBase.SetContext(
            new SoftPanelActivationInfo(
               typeof(BlankPanelInfo), ResourceCatalog.SoftpanelResources.BandWidth, 20765));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKey 'Marker'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessMarkerKey()
      {
         // The SelectedMarker parameter is 1-based, while the marker arrays are 0-based. For
         // example, marker 1 maps to index 0.
         int index = m_data.SafeGet<IIntParameter>("SelectedMarker").Value - 1;

         var markerType = 
            (MarkerDepInfos.MarkerType) m_data.SafeGet<IEnumParameterArray>("MarkerTypeEnum")[index].Value;

         // Only a marker of type Trace is switched on when the Marker key is pressed. Other types
         // keep their current state.
         if (markerType == MarkerDepInfos.MarkerType.Trace)
         {
            m_data.SafeGet<IBooleanParameterArray>("MarkerState")[index].Value = true;
         }

         PanelBase.SetContext(new SoftPanelActivationInfo(
                                 typeof(TdscdmaPvTMarkerPanelInfo)));

         var markerPoint = m_data.SafeGet<ITimeParameterArray>("MarkerXValue");

         // This makes the selected marker's X value the active function, so the knob and entry act
         // on it.
         ActiveFunction.SelectedObject = markerPoint[index];
      }
      
      /// <summary>
      /// This method corresponds to the SoftKey 'Next Peak'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessNextMarkerKey()
      {
         PanelBase.SetContext(
            new SoftPanelActivationInfo(
               typeof(BlankPanelInfo),
               ResourceCatalog.SoftpanelResources.MarkerTo, 
               26480));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKey 'Peak Search'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessPeakSearchKey()
      {
         PanelBase.SetContext(
            new SoftPanelActivationInfo(
               typeof(BlankPanelInfo),
               ResourceCatalog.SoftpanelResources.PeakSearch, 
               26481));
      }
      
      /// <summary>
      /// This method corresponds to the SoftKey 'Marker Function'.
      /// This method is called by ProcessHardkey method of the base class, when the user presses
      /// the corresponding hardkey on the instrument, the display bar or the SA graph control.
      /// </summary>
      protected override void ProcessMarkerFunctionKey()
      {
         PanelBase.SetContext(
            new SoftPanelActivationInfo(
               typeof(BlankPanelInfo), 
               ResourceCatalog.SoftpanelResources.MarkerFunction, 
               26479));
      }

      protected override void ProcessMeasSetupKey()
      {
          PanelBase.SetContext(new SoftPanelActivationInfo(typeof(MeasSetupPanelInfo), m_parentMeas));
      }
      #endregion

      #region Private Methods

      /// <summary>
      /// The measurement's lock is held so that results do not change during the redraw. A new
      /// result refreshes the graph, the table and the pass/fail cell, then clears the flag.
      /// Otherwise only the markers are refreshed.
      /// </summary>
      protected override void DrawResults()
      {
         lock (m_parentMeas.SyncRoot)
         {
             if (m_parentMeas.ResultsUpdated)
             {
                 m_pvtRfEnvelopeView.UpdateResults();
                 UpdatePassFailOnMeasbar();
                 m_parentMeas.ResultsUpdated = false;
             }
             else
             {
                 m_pvtRfEnvelopeView.UpdateMarkers();
                 Update();
             }
             m_markerUIHandler.UpdateMarkers();
        }
      }

      public void OnSummaryViewSettingsButtonClicked(object sender, EventArgs e)
      {
          ImmediateActionButton btn = sender as ImmediateActionButton;
          if (btn == null)
          {
              return;
          }
          // ButtonData has to hold a PagingType, or this cast throws.
          TdscdmaPagingEventArgs.PagingType btnPressed = (TdscdmaPagingEventArgs.PagingType)btn.ButtonData;

          FlickerFreeListView list = m_pvtRfEnvelopeView.PvTNumericResultWindow.SlotTable;

          int numOfItemsInTable = list.Items.Count;
          if (numOfItemsInTable < 1)
          {
              return;
          }

          int currTableHeight = list.ClientSize.Height;
          double itemHight = list.Font.Height;
          // The number of visible rows is the client height divided by the font height. For
          // example, 200 px / 13 px gives 15 rows. Real row height can differ from font height.
          int numOfLinesVisible = (int)Math.Floor(currTableHeight / itemHight);

          // TopItem is read only after the empty-table check, so the list has at least one item
          // here.
          int currTopItemIndex = list.TopItem.Index;
          int newTopItemIndex = 0, newBottomItemIndex = 0;


          bool shouldScroll = CalcItemsToShowAfterScroll(
              btnPressed,
              numOfItemsInTable,
              numOfLinesVisible,
              currTopItemIndex,
              out newTopItemIndex,
              out newBottomItemIndex);

          if (shouldScroll)
          {
              // EnsureVisible is called on the new top first and then on the new bottom, so the
              // list scrolls to show the whole new page.
              list.EnsureVisible(newTopItemIndex);
              list.EnsureVisible(newBottomItemIndex);
          }
      }

      /// <summary>
      /// CalcItemsToShowAfterScroll
      /// </summary>
      private bool CalcItemsToShowAfterScroll(
              TdscdmaPagingEventArgs.PagingType btnPressed,
              int numOfItemsInTable,
              int numOfLinesVisible,
              int oldTopItemIndex,
              out int newTopItemIndex,
              out int newBottomItemIndex)
      {
          newTopItemIndex = 0;
          newBottomItemIndex = 0;
          if (numOfLinesVisible < 1)
          {
              return false;
          }
          if (numOfItemsInTable < 1)
          {
              return false;
          }

          // This is the index of the last row, because indices start at 0. For example, 40 rows
          // give a botIndx of 39.
          int botIndx = numOfItemsInTable - 1;       // index startes from 0


          if (btnPressed == TdscdmaPagingEventArgs.PagingType.PAGE_UP)
          {
              // For example, a top of 20 with 15 visible rows gives 5. A negative result is
              // clamped to 0 below.
              newTopItemIndex = oldTopItemIndex - numOfLinesVisible;
          }
          else if (btnPressed == TdscdmaPagingEventArgs.PagingType.PAGE_DWON)
          {
              newTopItemIndex = oldTopItemIndex + numOfLinesVisible;
          }
          else if (btnPressed == TdscdmaPagingEventArgs.PagingType.PREVIOUS)
          {
              newTopItemIndex = oldTopItemIndex - 1;            // most top item is visible
          }
          else if (btnPressed == TdscdmaPagingEventArgs.PagingType.NEXT)
          {
              newTopItemIndex = oldTopItemIndex + 1;            // most bottom item is visible
          }
          else if (btnPressed == TdscdmaPagingEventArgs.PagingType.TOP)
          {
              newTopItemIndex = 0;
          }
          else if (btnPressed == TdscdmaPagingEventArgs.PagingType.BOTTOM)
          {
              // The page is placed so the last row sits at the bottom. For example, botIndx 39 and
              // 15 rows give 25. With fewer rows than that, the result is negative and becomes 0.
              newTopItemIndex = botIndx - numOfLinesVisible + 1;
          }

          // The top index is clamped to the range 0..botIndx. An unknown paging type keeps 0,
          // which acts like TOP.
          newTopItemIndex = Math.Min(Math.Max(0, newTopItemIndex), botIndx);

          newBottomItemIndex = newTopItemIndex + numOfLinesVisible - 1;
          // For example, a top of 30 with 15 rows gives 44, which is capped to 39 in a 40-row
          // table.
          newBottomItemIndex = Math.Min(newBottomItemIndex, botIndx);

          return true;
      }

      /// <summary>
      /// Raises the <see cref="E:VisibleChanged" /> event.
      /// </summary>
      /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
      protected override void OnVisibleChanged(EventArgs e)
      {
          base.OnVisibleChanged(e);
          // The pass/fail cell is refreshed on show. On hide, the graph's resources are released.
          if (Visible)
          {
              UpdatePassFailOnMeasbar();
          }
          else
          {
              m_pvtRfEnvelopeView.ReleaseResources();
          }
      }

      private void UpdatePassFailOnMeasbar()
      {
          // This requires "Calculate Climits Fail" to exist as a boolean parameter. Otherwise the
          // cast yields null and reading Value throws.
          var caclcFail = m_data["Calculate Climits Fail"] as IBooleanParameter;
          if (caclcFail.Value)
          {
              m_measBar.CellAB = "FAIL";
          }
          else
          {
              m_measBar.CellAB = "PASS";
          }
      }
      #endregion
   }
   
    internal class AvgTypePanelInfo : SoftPanelInfo
    {
        private readonly IOneOfNSelectionSoftKeyInfo m_pwrAvg;
        private readonly IOneOfNSelectionSoftKeyInfo m_logPwrAvg;
        private IEnumParameter m_avgTypeValue;

        public AvgTypePanelInfo(IDataDictionary data)
            : base(data)
        {
            Name = "AvgTypePanelInfo";
            Title = SoftpanelResources.AverageTypeTitle;

            // The factory is given the still-null field. Its return value becomes the key.
            m_pwrAvg = SoftKeyInfoFactory.CreateInstance(m_pwrAvg);
            m_pwrAvg.ButtonStyle = ImmediateActionStyle.Pulse;
            m_pwrAvg.LabelText1 = SoftpanelResources.PwrAvg;
            m_pwrAvg.SupplementalText = SoftpanelResources.Rms;
            m_pwrAvg.ButtonData = AverageTypePvT.RMS;
            m_pwrAvg.Click = PwrAvgClicked;
            m_pwrAvg.Position = 0;
            Add(m_pwrAvg);

            m_logPwrAvg = SoftKeyInfoFactory.CreateInstance(m_logPwrAvg);
            m_logPwrAvg.ButtonStyle = ImmediateActionStyle.Pulse;
            m_logPwrAvg.LabelText1 = SoftpanelResources.LogPwrAvg;
            m_logPwrAvg.SupplementalText = SoftpanelResources.Video;
            m_logPwrAvg.ButtonData = AverageTypePvT.Video;
            m_logPwrAvg.Click = LogPwrAvgClicked;
            m_logPwrAvg.Position = 1;
            Add(m_logPwrAvg);

            var oneOfN = new OneOfNInfoList { m_pwrAvg, m_logPwrAvg };
            // Binding both keys to "Average Type PvT" keeps the one-of-N highlight matched to the
            // parameter.
            oneOfN.BindParameter = data["Average Type PvT"] as IParameter;
            OneOfNInfoListCollection.Add(oneOfN);
        }

        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            // The parameter is fetched at connect time. The click handlers depend on ConnectEvents
            // having run, because until then m_avgTypeValue is null.
            m_avgTypeValue = _dataDictionary["Average Type PvT"] as IEnumParameter;
        }

        private void PwrAvgClicked(object sender, EventArgs e)
        {
            // After the value is set, the menu returns to the previous panel.
            m_avgTypeValue.Value = AverageTypePvT.RMS;
            Previous();
        }

        private void LogPwrAvgClicked(object sender, EventArgs e)
        {
            m_avgTypeValue.Value = AverageTypePvT.Video;
            Previous();
        }
    }
}
