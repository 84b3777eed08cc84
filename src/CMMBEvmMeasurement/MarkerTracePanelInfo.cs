/*
 * Builds a marker trace panel of six one-of-N keys, one per trace view, all sharing the click
 * handler passed as the first event argument. The keys form a single list whose bound parameter is
 * not fixed. Each marker owns its own enum parameter in the MarkerTraceEnum array, and the list is
 * rebound to the entry of the currently selected marker. Rebinding happens when SelectedMarker
 * changes and when the panel becomes active, so the keys show the choice for the marker in use.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
  internal class MarkerTracePanelInfo : SoftPanelInfo
  {
    #region Member

    // handle to keys
    private IOneOfNSelectionSoftKeyInfo m_PolarTraceButton;
    private IOneOfNSelectionSoftKeyInfo m_MERvsCarrButton;
    private IOneOfNSelectionSoftKeyInfo m_AmpvsCarrButton;
    private IOneOfNSelectionSoftKeyInfo m_PhasevsCarrButton;
    private IOneOfNSelectionSoftKeyInfo m_GDvsCarrButton;
    private IOneOfNSelectionSoftKeyInfo m_AmpvsTimeButton;

    /// <summary>
    /// Holds one entry per marker; marker numbers start at 1, so marker n uses index n minus 1.
    /// </summary>
    private IEnumParameterArray m_MarkerTraceArray;
    private IIntParameter m_SelectedMarker;
    #endregion

    #region Constructor

    public MarkerTracePanelInfo(IDataDictionary data, object[] args_event)
      : base(data, args_event)
    {
      m_MarkerTraceArray = data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
      m_SelectedMarker = data.SafeGet<IIntParameter>("SelectedMarker");
      
      // Must run before OnSelectedMarkerChanged can fire, since that handler reads the first list
      // that AddKeys adds.
      AddKeys(args_event);

      AddEventInfo(m_SelectedMarker, OnSelectedMarkerChanged, "AfterValueChanged", true);



      ActiveContext = delegate(object sender, EventArgs args)
      {
        OnSelectedMarkerChanged(sender, args);
      };
    }

    private void OnSelectedMarkerChanged(object sender, EventArgs args)
    {
      // For example, a SelectedMarker value of 3 binds the list to element 2 of the array.
      OneOfNInfoListCollection[0].BindParameter = m_MarkerTraceArray[m_SelectedMarker.Value - 1];
    }
    #endregion

    #region Protected Methods

    //===========================
    // Add keys here
    private void AddKeys(object[] args)
    {
      Title = SoftpanelResources.MarkerTrace;
      Name = @"_MarkerTrace";
      HelpContext = 40139;

      m_PolarTraceButton = AddOneOfN("m_PolarTraceButton", "Polar Trace");
      m_MERvsCarrButton = AddOneOfN("m_MERvsCarrButton", "MER/EVM vs.", "Carr/Freq");
      m_AmpvsCarrButton = AddOneOfN("m_AmpvsCarrButton", "Amptd vs. Carr");
      m_PhasevsCarrButton = AddOneOfN("m_PhasevsCarrButton", "Phase vs. Carr");
      m_GDvsCarrButton = AddOneOfN("m_GDvsCarrButton", "GD vs. Carr");
      m_AmpvsTimeButton = AddOneOfN("m_AmpvsTimeButton", "Amptd vs. Time");

      m_PolarTraceButton.ButtonData = MarkerTrace.PolarTrace;
      m_MERvsCarrButton.ButtonData = MarkerTrace.MERvsCarr;
      m_AmpvsCarrButton.ButtonData = MarkerTrace.AmpvsCarr;
      m_PhasevsCarrButton.ButtonData = MarkerTrace.PhasevsCarr;
      m_GDvsCarrButton.ButtonData = MarkerTrace.GDvsCarr;
      m_AmpvsTimeButton.ButtonData = MarkerTrace.AmpvsTime;

      // Because of the as cast, a first argument that is not an EventHandler leaves every key's
      // Click set to null.
      EventHandler handler = args[0] as EventHandler;
      m_PolarTraceButton.Click = handler;
      m_MERvsCarrButton.Click = handler;
      m_AmpvsCarrButton.Click = handler;
      m_PhasevsCarrButton.Click = handler;
      m_GDvsCarrButton.Click = handler;
      m_AmpvsTimeButton.Click = handler;


      // No parameter is bound here; OnSelectedMarkerChanged sets it later.
      OneOfNInfoList list = new OneOfNInfoList(
                m_PolarTraceButton, m_MERvsCarrButton, m_AmpvsCarrButton,
                m_PhasevsCarrButton, m_GDvsCarrButton, m_AmpvsTimeButton);
      OneOfNInfoListCollection.Add(list);

     
    }
    // Use this to add OneOfN key
    private IOneOfNSelectionSoftKeyInfo AddOneOfN(string name, string label, string label2 = null)
    {
      IOneOfNSelectionSoftKeyInfo temp = null;
      temp = SoftKeyInfoFactory.CreateInstance(temp);
      temp.Name = name;
      temp.LabelText1 = label;
      temp.ButtonStyle = ImmediateActionStyle.SingleLabel;
      // A second label, as on the MER/EVM key, switches the key to the two-line style.
      if (label2 != null)
      {
        temp.LabelText2 = label2;
        temp.ButtonStyle = ImmediateActionStyle.DoubleLabel;
      }
      temp.BranchContext = SoftPanelInfo.ReturnToPrevious;
      Add(temp);
      return temp;
    }

    #endregion
  }
}
