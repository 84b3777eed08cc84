/*
 * Builds the Demod Type soft panel of three one-of-N keys for BPSK, QPSK and 16QAM. Each key is
 * mapped to an enumModType value and returns to the previous panel when pressed. The constructor
 * groups the keys into one list bound to the data dictionary's ModType enum parameter, and
 * read-only properties expose them.
 */
using System;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
  internal class ModTypePanelInfo : SoftPanelInfo
  {
    //
    // Keys
    //
    protected IOneOfNSelectionSoftKeyInfo m_BPSK;
    protected IOneOfNSelectionSoftKeyInfo m_QPSK;
    protected IOneOfNSelectionSoftKeyInfo m_QAM16;
     //
    // Constructor
    //
    public ModTypePanelInfo(IDataDictionary data)
      : base(data)
    {
      InitializeComponent();
      BindData();
    }

    private void InitializeComponent()
    {
      //
      // panel props
      //
      HelpContext = 40156;
      //
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ModTypePanelInfo));
      //
      // create keys
      //
      m_BPSK = SoftKeyInfoFactory.CreateInstance(m_BPSK);
      m_QPSK = SoftKeyInfoFactory.CreateInstance(m_QPSK);
      m_QAM16 = SoftKeyInfoFactory.CreateInstance(m_QAM16);
      //
      // Key properties
      //
      m_BPSK.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_BPSK.LabelText1 = resources.GetString("BPSKLabelText1");
      m_BPSK.Name = "BPSK";
      m_BPSK.UserEnabled = false;
      m_BPSK.ButtonData = enumModType.DiversityBPSK;
      m_BPSK.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_BPSK.Position = 0;
      //
      m_QPSK.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_QPSK.LabelText1 = resources.GetString("QPSKLabelText1");
      m_QPSK.Name = "QPSK";
      m_QPSK.UserEnabled = false;
      m_QPSK.ButtonData = enumModType.DiversityQPSK;
      m_QPSK.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_QPSK.Position = 1;
      //
      m_QAM16.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_QAM16.LabelText1 = resources.GetString("QAM16LabelText1");
      m_QAM16.Name = "16QAM";
      m_QAM16.UserEnabled = false;
      m_QAM16.ButtonData = enumModType.D16QAM;
      m_QAM16.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_QAM16.Position = 2;
      //
      // soft keys
      //
      Add(m_BPSK);
      Add(m_QPSK);
      Add(m_QAM16);
      Title = resources.GetString("Title");
      //
      // soft panel's name
      //
      Name = "Demod Type";
    }

    /// <summary>
    /// This function is called once to bind the SoftKeys to Data Sources
    /// </summary>
    private void BindData()
    {
      OneOfNInfoList ModeTypeVector = new OneOfNInfoList(
        m_BPSK, m_QPSK, m_QAM16);

      // bind enumparameter.
      ModeTypeVector.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("ModType");
      
      OneOfNInfoListCollection.Add(ModeTypeVector);
    }
    protected void OnAutoClick(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The as cast always succeeds because the field already has this interface type, so each
    /// property simply returns its key.
    /// </summary>
    public IOneOfNSelectionSoftKeyInfo BPSKKeyInfo
    {
      get { return m_BPSK as IOneOfNSelectionSoftKeyInfo; }
    }
    public IOneOfNSelectionSoftKeyInfo QPSKKeyInfo
    {
      get { return m_QPSK as IOneOfNSelectionSoftKeyInfo; }
    }
    public IOneOfNSelectionSoftKeyInfo QAM16KeyInfo
    {
      get { return m_QAM16 as IOneOfNSelectionSoftKeyInfo; }
    }
  }
}
