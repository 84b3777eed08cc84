/*
 * Builds a soft-key panel for typing a hexadecimal value into a string parameter and committing it
 * to a paired integer parameter. Entering the panel clears the hex string and makes it the active
 * function's selected object. The A to F keys and numeric key codes append characters and then end
 * input, so the active function picks up each edit. The Done key trims the string to the digit
 * limit and converts it into the integer parameter, or sets both to zero when it is empty, then
 * returns to the previous panel. Leaving the panel rewrites the hex string from the integer, so
 * the two stay in step.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.Controls;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Keysight.SA.Data;
using Agilent.SA.Graph;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SA.Vsa.ObjectModel.GeneratedAutomationInterfaces;
using Agilent.SA.Tm.Framework.MeasApplication;
using System.Windows.Forms;

namespace Agilent.SA.Measurements
{
  public class HexInputPanelInfo : SoftPanelInfo
  {
    /// <summary>
    /// Eight hex digits cover the 32 bits of an int, so this is the default limit when no other
    /// limit is passed.
    /// </summary>
    public const int MAX_NUM_OF_HEX_DIGITS_FOR_INT = 8;
    MeasurementViewContainer _theView;
    IImmediateActionSoftKeyInfo m_keyHexInputA;
    IImmediateActionSoftKeyInfo m_keyHexInputB;
    IImmediateActionSoftKeyInfo m_keyHexInputC;
    IImmediateActionSoftKeyInfo m_keyHexInputD;
    IImmediateActionSoftKeyInfo m_keyHexInputE;
    IImmediateActionSoftKeyInfo m_keyHexInputF;
    IImmediateActionSoftKeyInfo m_keyHexInputDone;

    IStringParameter _hexParameter;
    IIntParameter _decParameter;

    /// <summary>
    /// Uses the default eight-digit limit.
    /// </summary>
    public HexInputPanelInfo(IDataDictionary data, MeasurementViewContainer viewContainer, string hexParamName, string decParamName, int helpId)
      : this(data, viewContainer, hexParamName, decParamName, helpId, MAX_NUM_OF_HEX_DIGITS_FOR_INT)
    {
    }

    int _maxNumOfHexDigits = MAX_NUM_OF_HEX_DIGITS_FOR_INT;

    /// <summary>
    /// Passes every argument on to the base as its construction array. AddKeys runs before the
    /// limit is stored, which is fine because the Done handler reads _maxNumOfHexDigits only when
    /// it is clicked.
    /// </summary>
    public HexInputPanelInfo(IDataDictionary data, MeasurementViewContainer viewContainer, string hexParamName, string decParamName, int helpId, int maxNumOfHexDigits)
      : base(data, new object[] { data, viewContainer, hexParamName, decParamName, helpId, maxNumOfHexDigits})
    {
      _hexParameter = data.SafeGet<IStringParameter>(hexParamName);
      _decParameter = data.SafeGet<IIntParameter>(decParamName);
      _theView = viewContainer;
      AddKeys();

      this.HelpContext = helpId;
      _maxNumOfHexDigits = maxNumOfHexDigits;

      this.ActiveContext = delegate(object sender, EventArgs e)
      {
        // Starting from an empty string means key presses build a fresh value instead of appending
        // to the one shown before.
        _hexParameter.Value = "";
        _theView.ActiveFunction.SelectedObject = _hexParameter;
      };

      this.InactiveContext = delegate(object sender, EventArgs e)
      {
        // Formats the committed integer as uppercase hex, so 255 becomes "FF". This keeps the
        // string matching the integer even when the user leaves without pressing Done.
        _hexParameter.Value = _decParameter.Value.ToString("X");
      };

    }

    void AddKeys()
    {
      Title = SoftpanelResources.HexInputTitle;
      Name = "_hexInput";
      m_keyHexInputA = AddImmediateActionKey("m_keyHexInputA", "A");
      m_keyHexInputA.Click = delegate(object sender, EventArgs e)
      {
        // Each letter key appends its digit and then calls EndInput so the active function takes
        // the edited value. The other letter keys repeat this pattern.
        _hexParameter.Value = _hexParameter.Value + "A";
        _theView.ActiveFunction.EndInput();
      };

      m_keyHexInputB = AddImmediateActionKey("m_keyHexInputB", "B");
      m_keyHexInputB.Click = delegate(object sender, EventArgs e)
      {
        _hexParameter.Value = _hexParameter.Value + "B";
        _theView.ActiveFunction.EndInput();
      };
      m_keyHexInputC = AddImmediateActionKey("m_keyHexInputC", "C");
      m_keyHexInputC.Click = delegate(object sender, EventArgs e)
      {
        _hexParameter.Value = _hexParameter.Value + "C";
        _theView.ActiveFunction.EndInput();
      };
      m_keyHexInputD = AddImmediateActionKey("m_keyHexInputD", "D");
      m_keyHexInputD.Click = delegate(object sender, EventArgs e)
      {
        _hexParameter.Value = _hexParameter.Value + "D";
        _theView.ActiveFunction.EndInput();
      };
      m_keyHexInputE = AddImmediateActionKey("m_keyHexInputE", "E");
      m_keyHexInputE.Click = delegate(object sender, EventArgs e)
      {
        _hexParameter.Value = _hexParameter.Value + "E";
        _theView.ActiveFunction.EndInput();
      };
      m_keyHexInputF = AddImmediateActionKey("m_keyHexInputF", "F");
      m_keyHexInputF.Click = delegate(object sender, EventArgs e)
      {
        _hexParameter.Value = _hexParameter.Value + "F";
        _theView.ActiveFunction.EndInput();
      };
      m_keyHexInputDone = AddImmediateActionKey("m_keyHexInputDone", "Done");

      m_keyHexInputDone.Click = delegate(object sender, EventArgs e)
      {
          // Trimming keeps only the leftmost digits. With a limit of 8, "123456789" becomes
          // "12345678".
          String strHex = _hexParameter.Value;
          if (strHex.Length > _maxNumOfHexDigits)
          {
              strHex = strHex.Substring(0, _maxNumOfHexDigits);

            _hexParameter.Value = strHex;
          }

          // An empty entry is committed as "0" and 0 instead of being converted.
          if (_hexParameter.Value != "")
          {
              _decParameter.Value = HexDecimalUtility.HexToDecimal(_hexParameter.Value);
              
          }
          else
          {
              _hexParameter.Value = "0";
              _decParameter.Value = 0;

          }
          // Returns to the previous panel after every Done press, whatever the entry was.
          Previous();


      };
    }

    /// <summary>
    /// Creates an immediate-action key with the given name and label, adds it to this panel and
    /// returns it so the caller can attach a Click handler.
    /// </summary>
    IImmediateActionSoftKeyInfo AddImmediateActionKey(string name, string label)
    {
      IImmediateActionSoftKeyInfo key = null;
      key = SoftKeyInfoFactory.CreateInstance(key);
      key.Name = name;
      key.ButtonStyle = ImmediateActionStyle.Normal;
      key.LabelText1 = label;
      Add(key);
      return key;
    }
    public void EnterKeyHandling()
    {
        // Only marks the Done key as selected; no conversion happens here.
        m_keyHexInputDone.SelectedKeyState = true;

    }
    public void NumericKeyHandling(Keys keyData)
    {

      // Appends the text mapped from a keyboard key code and then ends input, just as the letter
      // keys do. The digit limit is applied only when Done is pressed.
      String inputStr = HexDecimalUtility.NumericKeyCodeToString(keyData);

            _hexParameter.Value = _hexParameter.Value + inputStr;
        
        _theView.ActiveFunction.EndInput();
    }
  }
}
