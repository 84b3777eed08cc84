/*
 * Builds the sweep type selection panel from an Auto key and two choice keys, Swept and FFT. Swept
 * and FFT are grouped in a one-of-N list bound to the SweepTypeUI parameter, while Auto sets
 * SweepTypeMode to true instead. Every key returns to the previous panel when pressed.
 * SweepTypeAutoChanged copies SweepTypeMode into the Auto key's indicator when the panel becomes
 * active and, while events are connected, whenever that parameter changes.
 */
using System;
using System.Collections;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;

namespace Agilent.SA.GPSA
{
  internal class SweepTypePanelInfo : SoftPanelInfo
  {
    #region Variables
    IAutoSoftKeyInfo _autoBtn = null;
    IOneOfNSelectionSoftKeyInfo _sweptBtn = null;
    IOneOfNSelectionSoftKeyInfo _fftBtn = null;
    SweepTypeGroup _swpTypeParam;
    #endregion

    public SweepTypePanelInfo(IDataDictionary data, Hashtable theParamGroup)
      : base(data, data, theParamGroup)
    {
      // If the table holds no SweepTypeGroup this is null, and ConnectEvents then subscribes
      // nothing.
      _swpTypeParam = theParamGroup["SweepTypeGroup"] as SweepTypeGroup;

      AddKeys();

      ActiveContext = SweepTypeAutoChanged;
    }

    protected override void ConnectEvents()
    {
      if (_swpTypeParam != null)
      {
        _swpTypeParam.SweepTypeMode.AfterValueChanged += SweepTypeAutoChanged;
      }
      base.ConnectEvents();
    }

    protected override void DisconnectEvents()
    {
      if (_swpTypeParam != null)
      {
        _swpTypeParam.SweepTypeMode.AfterValueChanged -= SweepTypeAutoChanged;
      }
      base.DisconnectEvents();
    }

    private void AddKeys()
    {
      ///////////////////////////////////////////////////////////////////////////
      // Panel Title: The Panel Title set to contain the panel key labels that 
      //              in a logically related group for ease of operation.
      Title = SoftpanelResources.SweepTypeTitle;

      ///////////////////////////////////////////////////////////////////////////
      // Soft Key Info
      _autoBtn = SoftKeyInfoFactory.CreateInstance(_autoBtn);
      _sweptBtn = SoftKeyInfoFactory.CreateInstance(_sweptBtn);
      _fftBtn = SoftKeyInfoFactory.CreateInstance(_fftBtn);
      HelpContext = 3281;
      _autoBtn.HelpContext = 3282;
      _sweptBtn.HelpContext = 3283;
      _fftBtn.HelpContext = 3284;

      ///////////////////////////////////////////////////////////////////////////
      // Auto Key, Turns on mode-based sweeptype calculations
      _autoBtn.Name = "m_autoBtn";
      _autoBtn.ButtonStyle = ImmediateActionStyle.SingleTouch;
      _autoBtn.SetMultilineLabels(SoftpanelResources.Auto);
      _autoBtn.Click = (a, c) =>
      {
        // While events are connected, this assignment raises AfterValueChanged, which updates this
        // key's Auto indicator through SweepTypeAutoChanged.
        _swpTypeParam.SweepTypeMode.Value = true; 
        Previous();
      };
      Add(_autoBtn);

      ///////////////////////////////////////////////////////////////////////////
      // Swept Key, Sets sweeptype selection (is not the behavior of auto)
      _sweptBtn.Name = "m_sweptBtn";
      _sweptBtn.ButtonStyle = ImmediateActionStyle.SingleTouch;
      _sweptBtn.SetMultilineLabels(SoftpanelResources.Swept);
      _sweptBtn.Click = (a, c) => { Previous(); };
      // ButtonData names the SweepTypeUI member this key stands for in the list bound at the end
      // of AddKeys; the Click handler itself writes nothing.
      _sweptBtn.ButtonData = SweepTypeUI.Swept;
      Add(_sweptBtn);

      ///////////////////////////////////////////////////////////////////////////
      // FFT Key, Sets sweeptype selection （is not the behavior of auto)
      _fftBtn.Name = "m_fftBtn";
      _fftBtn.ButtonStyle = ImmediateActionStyle.SingleTouch;
      _fftBtn.SetMultilineLabels(SoftpanelResources.FFT);
      _fftBtn.Click = (a, c) => { Previous(); };
      _fftBtn.ButtonData = SweepTypeUI.FFT;
      // Pressing FFT while it is disabled posts the disabled message of the FFT member of
      // SweepTypeUI, and posts nothing if no message service is registered.
      _fftBtn.DisabledClick = (a, c) => { var msgService = InstrumentServiceProvider.GetService<IMessageService>(); if (msgService != null) msgService.PostAdvisoryMsg(_swpTypeParam.SweepTypeUI.GetEnumMemberInfo(SweepTypeUI.FFT).DisabledErrorMessage); };
      Add(_fftBtn);

      // Auto is left out of the list because it writes SweepTypeMode, not SweepTypeUI.
      OneOfNInfoList ooNlist = new OneOfNInfoList(_sweptBtn, _fftBtn);
      ooNlist.BindParameter = _swpTypeParam.SweepTypeUI;
      OneOfNInfoListCollection.Add(ooNlist);
    }

    private void SweepTypeAutoChanged(object sender, EventArgs e)
    {
      _autoBtn.Auto = _swpTypeParam.SweepTypeMode.Value;
    }
  }
}
