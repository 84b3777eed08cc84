/*
 * Builds a soft panel of nine one-of-N keys for the fractions 0/8 through 8/8. Each key carries an
 * FFTStartPosEnum value and returns to the previous panel when pressed. The constructor first
 * creates and labels the keys, then groups them into one list bound to the data dictionary's
 * FFTStartPos enum parameter.
 */
using System.Text;
using System.Resources;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements.CMMBEvmMeasurement
{
  internal class FFTStartPosPanelInfo : SoftPanelInfo
  {
    //
    // Keys
    //
    protected IOneOfNSelectionSoftKeyInfo m_CP0of8;
    protected IOneOfNSelectionSoftKeyInfo m_CP1of8;
    protected IOneOfNSelectionSoftKeyInfo m_CP2of8;
    protected IOneOfNSelectionSoftKeyInfo m_CP3of8;
    protected IOneOfNSelectionSoftKeyInfo m_CP4of8;
    protected IOneOfNSelectionSoftKeyInfo m_CP5of8;
    protected IOneOfNSelectionSoftKeyInfo m_CP6of8;
    protected IOneOfNSelectionSoftKeyInfo m_CP7of8;
    protected IOneOfNSelectionSoftKeyInfo m_CP8of8;     
    //
    // Constructor
    //
    public FFTStartPosPanelInfo(IDataDictionary data)
      : base(data)
    {
      InitializeComponent();
      // Must run after InitializeComponent, because the list is built from the key fields that
      // method fills.
      BindData();
    }

    private void InitializeComponent()
    {
      ResourceManager resources = new ResourceManager(typeof(EVMMeasSetupAdvancePanelInfo));
      //
      // Panel properties
      //
      HelpContext = 40217;
      //
      // create keys
      //
      m_CP0of8 = SoftKeyInfoFactory.CreateInstance(m_CP0of8);
      m_CP1of8 = SoftKeyInfoFactory.CreateInstance(m_CP1of8);
      m_CP2of8 = SoftKeyInfoFactory.CreateInstance(m_CP2of8);
      m_CP3of8 = SoftKeyInfoFactory.CreateInstance(m_CP3of8);
      m_CP4of8 = SoftKeyInfoFactory.CreateInstance(m_CP4of8);
      m_CP5of8 = SoftKeyInfoFactory.CreateInstance(m_CP5of8);
      m_CP6of8 = SoftKeyInfoFactory.CreateInstance(m_CP6of8);
      m_CP7of8 = SoftKeyInfoFactory.CreateInstance(m_CP7of8);
      m_CP8of8 = SoftKeyInfoFactory.CreateInstance(m_CP8of8);

      //
      // Key properties
      //
      m_CP0of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP0of8.LabelText1 = resources.GetString("CP0of8LabelText1");
      m_CP0of8.Name = "0/8";
      m_CP0of8.UserEnabled = false;
      m_CP0of8.ButtonData = FFTStartPosEnum.Pos0_8Samples;
      m_CP0of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP0of8.Position = 0;
      //
      m_CP1of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP1of8.LabelText1 = resources.GetString("CP1of8LabelText1");
      m_CP1of8.Name = "1/8";
      m_CP1of8.UserEnabled = false;
      m_CP1of8.ButtonData = FFTStartPosEnum.Pos1_8Samples;
      m_CP1of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP1of8.Position = 1;
      //
      m_CP2of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP2of8.LabelText1 = resources.GetString("CP2of8LabelText1");
      m_CP2of8.Name = "2/8";
      m_CP2of8.UserEnabled = false;
      m_CP2of8.ButtonData = FFTStartPosEnum.Pos2_8Samples;
      m_CP2of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP2of8.Position = 2;
      //
      m_CP3of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP3of8.LabelText1 = resources.GetString("CP3of8LabelText1");
      m_CP3of8.Name = "3/8";
      m_CP3of8.UserEnabled = false;
      m_CP3of8.ButtonData = FFTStartPosEnum.Pos3_8Samples;
      m_CP3of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP3of8.Position = 3;
      //
      m_CP4of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP4of8.LabelText1 = resources.GetString("CP4of8LabelText1");
      m_CP4of8.Name = "4/8";
      m_CP4of8.UserEnabled = false;
      m_CP4of8.ButtonData = FFTStartPosEnum.Pos4_8Samples;
      m_CP4of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP4of8.Position = 4;
      //
      m_CP5of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP5of8.LabelText1 = resources.GetString("CP5of8LabelText1");
      m_CP5of8.Name = "5/8";
      m_CP5of8.UserEnabled = false;
      m_CP5of8.ButtonData = FFTStartPosEnum.Pos5_8Samples;
      m_CP5of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP5of8.Position = 5;
      //
      m_CP6of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP6of8.LabelText1 = resources.GetString("CP6of8LabelText1");
      m_CP6of8.Name = "6/8";
      m_CP6of8.UserEnabled = false;
      m_CP6of8.ButtonData = FFTStartPosEnum.Pos6_8Samples;
      m_CP6of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP6of8.Position = 0;
      //
      m_CP7of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP7of8.LabelText1 = resources.GetString("CP7of8LabelText1");
      m_CP7of8.Name = "7/8";
      m_CP7of8.UserEnabled = false;
      m_CP7of8.ButtonData = FFTStartPosEnum.Pos7_8Samples;
      m_CP7of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP7of8.Position = 1;
      //
      m_CP8of8.ButtonStyle = ImmediateActionStyle.SingleLabel;
       m_CP8of8.LabelText1 = resources.GetString("CP8of8LabelText1");
      m_CP8of8.Name = "8/8";
      m_CP8of8.UserEnabled = false;
      m_CP8of8.ButtonData = FFTStartPosEnum.Pos8_8Samples;
      m_CP8of8.BranchContext = SoftPanelInfo.ReturnToPrevious;
      m_CP8of8.Position = 2;
      
      //
      // soft keys
      //
      Add(m_CP0of8);
      Add(m_CP1of8);
      Add(m_CP2of8);
      Add(m_CP3of8);
      Add(m_CP4of8);
      Add(m_CP5of8);
      AddPageBreak();
      Add(m_CP6of8);
      Add(m_CP7of8);
      Add(m_CP8of8);
      
      Title = resources.GetString("FFTStartPosTitle");
      //
      // soft panel's name
      //
      Name = "FFT Start Pos";
    }
    /// <summary>
    /// This function is called once to bind the SoftKeys to Data Sources
    /// </summary>
    private void BindData()
    {
      OneOfNInfoList FFTVector = new OneOfNInfoList(
        m_CP0of8, m_CP1of8, m_CP2of8, m_CP3of8, m_CP4of8, m_CP5of8,
        m_CP6of8, m_CP7of8, m_CP8of8);

      FFTVector.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("FFTStartPos");
      OneOfNInfoListCollection.Add(FFTVector);
    }
  }
}
