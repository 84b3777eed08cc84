/*
 * Builds the burst sequence soft panel. It has four keys: the burst index, the selected burst's
 * center frequency and attenuation, and a read-only burst interval that opens another panel. The
 * 1-based burst index from the data dictionary picks the element of each per-burst array, so index
 * 3 reads element 2. When the index changes, the handler moves to the UI thread, rebinds the
 * frequency and attenuation keys, then rewrites the interval text. Activating the panel rewrites
 * the text too. The interval is the selected burst's prefix plus length plus suffix, scaled to s,
 * ms, us or ns.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.Sa.Utilities.Functions;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements.CombinedFixWimax
{
  public class BurstSeqPanelInfo : SoftPanelInfo
  {
    /// <summary>
    /// Set by Initialize from the constructor. UpdatePanel and getBurstIntervalText use these
    /// fields without null checks.
    /// </summary>
    private IActiveFunctionSoftKeyInfo m_burstIndexBtn;
    private IActiveFunctionSoftKeyInfo m_centerFreqBtn;
    private IActiveFunctionSoftKeyInfo m_attenuationBtn;
    private IBranchSoftKeyInfo m_burstIntervalBtn;

    public BurstSeqPanelInfo(IDataDictionary data) : base(data)
    {
      Initialize();
    }

    /// <summary>
    /// Subscribes to BurstIndex changes so the frequency, attenuation and interval keys follow the
    /// chosen burst. DisconnectEvents removes the same method group; an unmatched connect would add
    /// one more handler call per change.
    /// </summary>
    protected override void ConnectEvents()
    {
      base.ConnectEvents();

      IIntParameter burstIndex = _dataDictionary.SafeGet<IIntParameter>("BurstIndex");
      burstIndex.AfterValueChanged += OnBurstIndexChanged;
    }

    protected override void DisconnectEvents()
    {
      base.DisconnectEvents();

      IIntParameter burstIndex = _dataDictionary.SafeGet<IIntParameter>("BurstIndex");
      burstIndex.AfterValueChanged -= OnBurstIndexChanged;
    }

    /// <summary>
    /// SafeBeginInvoke on the parent control queues the work for its UI thread, so this handler
    /// returns before the keys change. Inside, the rebinding runs before the text rewrite.
    /// </summary>
    private void OnBurstIndexChanged(object sender, EventArgs e)
    {
      this.ParentControl.SafeBeginInvoke(new System.Windows.Forms.MethodInvoker(() =>
        {
          UpdatePanel();
          getBurstIntervalText();
          return;
        }));

      return;

    }

    /// <summary>
    /// Points the frequency and attenuation keys at element index−1 of their arrays. For an index
    /// of 0 or less nothing is rebound, so both keys keep their previous parameters.
    /// </summary>
    private void UpdatePanel()
    {
      IIntParameter burstIndex = _dataDictionary.SafeGet<IIntParameter>("BurstIndex");
      if (burstIndex.Value > 0)
      {
        IFrequencyParameterArray freqArr = (IFrequencyParameterArray)_dataDictionary.SafeGet("BurstCenterFreqArray");
        m_centerFreqBtn.SelectedDataParameter = (IParameter)freqArr[burstIndex.Value - 1];
        IRelativeAmplitudeParameterArray attenArr = (IRelativeAmplitudeParameterArray)_dataDictionary.SafeGet("BurstAttenuationArray");
        m_attenuationBtn.SelectedDataParameter = (IParameter)attenArr[burstIndex.Value - 1];
      }

    }


    private int getBurstIndex()
    {
      IIntParameter burstIndex = _dataDictionary.SafeGet<IIntParameter>("BurstIndex");
      return burstIndex.Value;
    }

    /// <summary>
    /// Reads the three per-burst time arrays at the same 1-based index and adds them. With prefix
    /// 0.001, length 0.004 and suffix 0.001 the sum is about 0.006, which getBurstIntervalText
    /// shows in ms. Its only caller checks the index is positive first.
    /// </summary>
    private double getBurstInterval()
    {
      ITimeParameter burstPrefix = ((ITimeParameterArray)_dataDictionary.SafeGet("BurstPrefixArray"))[getBurstIndex()-1];
      ITimeParameter burstLength = ((ITimeParameterArray)_dataDictionary.SafeGet("BurstLengthArray"))[getBurstIndex()-1];
      ITimeParameter burstSuffix = ((ITimeParameterArray)_dataDictionary.SafeGet("BurstSuffixArray"))[getBurstIndex()-1];
      return burstPrefix.Value + burstLength.Value + burstSuffix.Value ;
    }

    private void getBurstIntervalText()
    {
      // With no burst selected, the interval key keeps whatever text it had.
      if (getBurstIndex() <= 0) return;
      double bandWidthValue = getBurstInterval();
      string units = "";

      // Picks the first threshold the value exceeds. Above 0.1 stays in s, above 0.0001 is scaled
      // by 1000 to ms, and above 0.0000001 is scaled to us. Everything else, including zero and
      // negatives, is scaled to ns. Exactly 0.1 is not above the first threshold, so it is shown
      // in ms.
      if (bandWidthValue > 0.1)
      {
        units = "s";
      }
      else if (bandWidthValue > 0.0001)
      {
        bandWidthValue = bandWidthValue*1000;
        units = "ms";
      }
      else if (bandWidthValue > 0.0000001)
      {
        bandWidthValue = bandWidthValue*1000000;
        units = "us";
      }
      else
      {
        bandWidthValue = bandWidthValue*1000000000;
        units = "ns";
      }
      // The number and unit are joined without a space inside brackets, so 0.5 gives "[0.5s]".
      // ToString uses the current culture and no fixed digit count.
      string bwtext = "[" + bandWidthValue.ToString() + units + "]";
      m_burstIntervalBtn.IndirectText = bwtext;
    }



    /// <summary>
    /// Creates the four keys, styles them, binds the index, frequency and attenuation keys, and
    /// adds them in this order. The frequency and attenuation bindings use the BurstIndex value at
    /// this moment.
    /// </summary>
    private void Initialize()
    {
      m_burstIndexBtn = SoftKeyInfoFactory.CreateInstance(m_burstIndexBtn);
      m_centerFreqBtn = SoftKeyInfoFactory.CreateInstance(m_centerFreqBtn);
      m_attenuationBtn = SoftKeyInfoFactory.CreateInstance(m_attenuationBtn);
      m_burstIntervalBtn = SoftKeyInfoFactory.CreateInstance(m_burstIntervalBtn);

      #region Burst Index Btn
      m_burstIndexBtn.ButtonStyle = ActiveFunctionStyle.ActiveFunctionWithState;
      m_burstIndexBtn.KeyState = SoftKeyStates.Off;
      m_burstIndexBtn.LabelText1 = "Burst Index";
      m_burstIndexBtn.Name = "m_burstIndexBtn";
      m_burstIndexBtn.HelpContext = -1;
      m_burstIndexBtn.SelectedDataParameter = (IParameter)(IIntParameter)_dataDictionary.SafeGet("BurstIndex");
      #endregion

      #region Center Freq Btn
      m_centerFreqBtn.ButtonStyle = ActiveFunctionStyle.ActiveFunctionWithState;
      m_centerFreqBtn.KeyState = SoftKeyStates.Off;
      m_centerFreqBtn.LabelText1 = "Center Freq";
      m_centerFreqBtn.Name = "m_centerFreqBtn";
      m_centerFreqBtn.HelpContext = -1;
      m_centerFreqBtn.SelectedDataParameter = (IParameter)((IFrequencyParameterArray)_dataDictionary.SafeGet("BurstCenterFreqArray"))[getBurstIndex()-1];
      #endregion

      #region Atten Btn
      m_attenuationBtn.ButtonStyle = ActiveFunctionStyle.ActiveFunctionWithState;
      m_attenuationBtn.KeyState = SoftKeyStates.Off;
      m_attenuationBtn.LabelText1 = "Atten";
      m_attenuationBtn.Name = "m_attenuationBtn";
      m_attenuationBtn.HelpContext = -1;
      m_attenuationBtn.SelectedDataParameter = (IParameter)((IRelativeAmplitudeParameterArray)_dataDictionary.SafeGet("BurstAttenuationArray"))[getBurstIndex()-1];
      #endregion

      #region Burst Interval 
      // This branch style carries the read-only IndirectText written by getBurstIntervalText.
      // Pressing the key opens BurstIntervalPanelInfo.
      m_burstIntervalBtn.ButtonStyle = BranchStyle.BranchableWithReadOnlyText;
      m_burstIntervalBtn.HelpContext = -1; 
      m_burstIntervalBtn.Name = "m_burstIntervalBtn";
      m_burstIntervalBtn.LabelText1 = "Burst Seq";
      m_burstIntervalBtn.UserEnabled = false;
      m_burstIntervalBtn.BranchContext = (new SoftPanelActivationInfo(typeof(BurstIntervalPanelInfo)));
      #endregion

      Add(m_burstIndexBtn);
      Add(m_centerFreqBtn);
      Add(m_attenuationBtn);
      Add(m_burstIntervalBtn);

      Name = "BurstSeqPanelInfo";
      Title = "Burst Seq";
      HelpContext = -1;

      // Recomputes the interval text on every activation. This also picks up edits to the prefix,
      // length or suffix arrays, which have no handler here.
      ActiveContext = OnActivated;
    }

    void OnActivated(object sender, EventArgs e)
    {
      getBurstIntervalText();
    }

  }
}
