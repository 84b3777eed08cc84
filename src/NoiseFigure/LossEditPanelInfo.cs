/*
 * Builds the loss-table panel for one side of the device under test, with an Edit key and a Clear
 * Table key. The constructor selects that side's frequency list and loss-value list. Setting up
 * Edit writes the side into the shared "CurrentLossCompType" parameter and binds the view
 * container's table editor to the editor-state boolean. It then branches to
 * NFLossTableEditorPanelInfo. Clear Table empties both of that side's lists.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.NoiseFigure
{
  // Loss Compensation Loss Table Panel Info
  internal class LossEditPanelInfo : SoftPanelInfo
  {
    #region Local Variables
    #region SoftKeys

    private IImmediateActionSoftKeyInfo m_ClearTableKey;
    private IBranchSoftKeyInfo m_EditKey;

    #endregion

    private NoiseFigureEnums.LossCompType m_Type;
    private IListParameter m_MeasLossFrequencies;
    private IListParameter m_MeasLossValues;
    private NoiseFigureViewContainer m_ViewContainer;
    #endregion

    public LossEditPanelInfo(IDataDictionary dd, object[] args)
      : base(dd, args)
    {
      // Arguments come from LossCompSetupPanelInfo's Table key: the side at index 0 and the view
      // container at index 1.
      m_ViewContainer = (NoiseFigureViewContainer)args[1];
      m_Type = (NoiseFigureEnums.LossCompType)args[0];

      // These lists are used here only for their DisplayName, which is handed to the editor panel.
      if (m_Type == NoiseFigureEnums.LossCompType.BeforeDUT)
      {
        m_MeasLossFrequencies = _dataDictionary.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies);
        m_MeasLossValues = _dataDictionary.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues);
      }
      else
      {
        m_MeasLossFrequencies = _dataDictionary.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies);
        m_MeasLossValues = _dataDictionary.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues);
      }

      InitEditKey();
      InitClearTableKey();

      Name = "Loss Table";
      Title = SoftpanelResources.LossTableTitle;
      HelpContext = 27484;
    }

    private void InitEditKey()
    {
      m_EditKey = (IBranchSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_EditKey);
      m_EditKey.Name = "EditKey";
      m_EditKey.ButtonStyle = BranchStyle.Normal;
      m_EditKey.Position = 3;
      m_EditKey.SetMultilineLabels(SoftpanelResources.Edit);

      // The side is written when this panel is built, not when Edit is pressed.
      var select = _dataDictionary.SafeGet<IEnumParameter>("CurrentLossCompType");
      select.Value = m_Type;

      IBooleanParameter enabler = _dataDictionary.SafeGet<IBooleanParameter>(NameStrings.NFLossTableEditorState);

      // The editor and the editor panel get the same boolean, so both follow one state source.
      var tableEditor = m_ViewContainer.GetTableEditorResult();
      tableEditor.BindStateSource(enabler);
      // The editor panel receives the state boolean, the editor, then the frequency and value list
      // display names, in that order.
      m_EditKey.BranchContext = new SoftPanelActivationInfo(typeof(NFLossTableEditorPanelInfo), enabler, tableEditor,
      m_MeasLossFrequencies.DisplayName, m_MeasLossValues.DisplayName);

      m_EditKey.HelpContext = 27596;
      Add(m_EditKey);
    }

    private void InitClearTableKey()
    {
      m_ClearTableKey = (IImmediateActionSoftKeyInfo)SoftKeyInfoFactory.CreateInstance(m_ClearTableKey);
      m_ClearTableKey.Name = "ClearTableKey";
      m_ClearTableKey.ButtonStyle = ImmediateActionStyle.Normal;
      // Edit sits at position 3 and Clear Table at position 6.
      m_ClearTableKey.Position = 6;
      m_ClearTableKey.SetMultilineLabels(SoftpanelResources.ClearTable);

      m_ClearTableKey.HelpContext = 27488;
      m_ClearTableKey.Click += new EventHandler(OnClearTableClick);
      Add(m_ClearTableKey);
    }

    /// <summary>
    /// Each list is fetched again by name rather than through the fields, and values are cleared
    /// before frequencies.
    /// </summary>
    private void OnClearTableClick(object sender, EventArgs e)
    {
      // Any type other than AfterDUT clears the before-DUT lists.
      if (m_Type == NoiseFigureEnums.LossCompType.AfterDUT)
      {
        NoiseFigureFunctions.ClearTable(_dataDictionary, _dataDictionary.SafeGet<IListParameter>(NameStrings.LossAfterDUTValues));
        NoiseFigureFunctions.ClearTable(_dataDictionary, _dataDictionary.SafeGet<IListParameter>(NameStrings.LossAfterDUTFrequencies));
      }
      else
      {
        NoiseFigureFunctions.ClearTable(_dataDictionary, _dataDictionary.SafeGet<IListParameter>(NameStrings.LossBeforeDUTValues));
        NoiseFigureFunctions.ClearTable(_dataDictionary, _dataDictionary.SafeGet<IListParameter>(NameStrings.LossBeforeDUTFrequencies));
      }
    }
  }
}
