/*
 * Lets the user key in a hexadecimal code digit by digit and writes its value into a numeric
 * parameter when finished. The constructor and the ActiveContext handler reset an 11-character
 * string parameter to zeros and give it input focus. Each A–F softkey and NumericKeyHandling drop
 * the leftmost character and append the new digit, so the string shifts left like a register.
 * Done_Clicked and EnterKeyHandling both run OnDone, which converts the string with HexToDecimal,
 * clips it to 42 bits and stores it in the double parameter, and then call Previous.
 */
using System;
using System.Resources;
using Agilent.SA.Application;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements;

namespace Agilent.SA.Measurements.RLRhoCdma1xev
{
    public class RLRhoCdma1xev_Meas_HexInputPanelInfo : SoftPanelInfo
    {
        #region Soft Keys 

        protected IImmediateActionSoftKeyInfo m_A;
        protected IImmediateActionSoftKeyInfo m_B;
        protected IImmediateActionSoftKeyInfo m_C;
        protected IImmediateActionSoftKeyInfo m_D;
        protected IImmediateActionSoftKeyInfo m_E;
        protected IImmediateActionSoftKeyInfo m_F;
        protected IImmediateActionSoftKeyInfo m_Done;

        #endregion

        public RLRhoCdma1xev_Meas_HexInputPanelInfo(IDataDictionary dict, object[] args) : base(dict, args)
        {
            _res = new ResourceManager(
                "Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", 
                System.Reflection.Assembly.GetExecutingAssembly());

            this.Name = _res.GetString("HexInput");
            this.Title = _res.GetString("HexInput");;
            this.HelpContext = -1;

            // args must hold the view container at index 0, the double parameter that receives the
            // result at index 1 and the hex string parameter at index 2; any other layout makes
            // these casts fail.
            m_HexString = (IStringParameter) args[2];
            m_theViewContainer = (RLRhoCdma1xevViewContainer) args[0];
            m_LongMaskCode= (IDoubleParameter) args[1];

            //Establish the input focus.
            m_theViewContainer.ActiveFunction.SelectedObject = m_HexString;
            
            //Reset the code to 0
            m_HexString.Value = "00000000000";

            // Create and add the soft-keys
            m_A = SoftKeyInfoFactory.CreateInstance(m_A);
            m_A.SetMultilineLabels(_res.GetString("A"));
            m_A.Enabled = true;
            m_A.KeyState = Agilent.SA.AppCommon.SoftKeyStates.Empty;
            m_A.Click += new EventHandler(A_Clicked);
            m_A.Position = 0;
            base.Add(m_A);

            m_B = SoftKeyInfoFactory.CreateInstance(m_B);
            m_B.SetMultilineLabels(_res.GetString("B"));
            m_B.Click += new EventHandler(B_Clicked);
            m_B.Position = 1;
            base.Add(m_B);
            m_C = SoftKeyInfoFactory.CreateInstance(m_C);
            m_C.SetMultilineLabels(_res.GetString("C"));
            m_C.Click += new EventHandler(C_Clicked);
            m_C.Position = 2;
            base.Add(m_C);

            m_D = SoftKeyInfoFactory.CreateInstance(m_D);
            m_D.SetMultilineLabels(_res.GetString("D"));
            m_D.Click += new EventHandler(D_Clicked);
            m_D.Position = 3;
            base.Add(m_D);

            m_E = SoftKeyInfoFactory.CreateInstance(m_E);
            m_E.SetMultilineLabels(_res.GetString("E"));
            m_E.Click += new EventHandler(E_Clicked);
            m_E.Position = 4;
            base.Add(m_E);

            m_F = SoftKeyInfoFactory.CreateInstance(m_F);
            m_F.SetMultilineLabels(_res.GetString("F"));
            m_F.Click += new EventHandler(F_Clicked);
            m_F.Position = 5;
            base.Add(m_F);


            m_Done = SoftKeyInfoFactory.CreateInstance(m_Done);
            m_Done.SetMultilineLabels(_res.GetString("Done"));
            m_Done.Click += new EventHandler(Done_Clicked);
            m_Done.Position = 6;
            base.Add(m_Done);

            // Because the reset is hooked to ActiveContext, each time that event is raised the
            // input starts again from eleven zeros with focus on the string, not only when the
            // panel is first built.
            this.ActiveContext += HexInputPanel_Enter;
        }

        private void HexInputPanel_Enter(object sender, EventArgs e)
        {
            //Reset the code to 0
            m_HexString.Value = "00000000000";
            m_theViewContainer.ActiveFunction.SelectedObject = m_HexString;
        }

        private void Done_Clicked(object sender, EventArgs e)
        {
            // The value is written to the long mask code parameter first, and only then is
            // Previous called.
            OnDone();
            Previous();
        }
        private void OnDone()
        {
            //Set the Select instance to the corresponding decimal value.
            double result = HexToDecimal(m_HexString.Value);
            // Eleven hex digits can reach 2^44 − 1, so anything above 2^42 − 1 is clamped; for
            // example "FFFFFFFFFFF" becomes 4398046511103 and the shown text is rewritten to the
            // matching "3FFFFFFFFFF".
            if (result > Math.Pow(2, 42) - 1)
            {  // Clip to 42 bits for long code.
                result = Math.Pow(2, 42) - 1;
                m_HexString.Value = "3FFFFFFFFFF";
            }

            // HexToDecimal returns NaN only for a null or empty string; in that case the parameter
            // keeps its previous value.
            m_LongMaskCode.Value = double.IsNaN(result) ? m_LongMaskCode.Value : result;
        }

        // F pressed
        private void F_Clicked(object sender, EventArgs e)
        {
            //Remove first 
            m_HexString.Value = m_HexString.Value.Remove(0, 1);
            // Appending after removing the first character keeps the reset length of 11:
            // "00000000001" followed by F gives "0000000001F". EndInput on the active function
            // follows the change.
            m_HexString.Value = m_HexString.Value + "F";
            m_theViewContainer.ActiveFunction.EndInput();
        }

        // E pressed
        private void E_Clicked(object sender, EventArgs e)
        {
            m_HexString.Value = m_HexString.Value.Remove(0, 1);
            m_HexString.Value = m_HexString.Value + "E";
            m_theViewContainer.ActiveFunction.EndInput();
        }

        // D pressed
        private void D_Clicked(object sender, EventArgs e)
        {
            m_HexString.Value = m_HexString.Value.Remove(0, 1);
            m_HexString.Value = m_HexString.Value + "D";
            m_theViewContainer.ActiveFunction.EndInput();
        }

        // C pressed
        private void C_Clicked(object sender, EventArgs e)
        {
            m_HexString.Value = m_HexString.Value.Remove(0, 1);
            m_HexString.Value = m_HexString.Value + "C";
            m_theViewContainer.ActiveFunction.EndInput();
        }

        // B pressed
        private void B_Clicked(object sender, EventArgs e)
        {
            m_HexString.Value = m_HexString.Value.Remove(0, 1);
            m_HexString.Value = m_HexString.Value + "B";
            m_theViewContainer.ActiveFunction.EndInput();
        }

        // A pressed
        private void A_Clicked(object sender, EventArgs e)
        {
            m_HexString.Value = m_HexString.Value.Remove(0, 1);
            m_HexString.Value = m_HexString.Value + "A";
            m_theViewContainer.ActiveFunction.EndInput();
        }

        /// <summary>
        /// Public entry for the Enter key; it does the same as the Done softkey: OnDone, then
        /// Previous.
        /// </summary>
        public void EnterKeyHandling()
        {
            OnDone();
            Previous();
        }

        /// <summary>
        /// The key code is turned into text by HexDecimalUtility.NumericKeyCodeToString and shifted
        /// in like a softkey letter; the string keeps 11 characters only when that text is one
        /// character long.
        /// </summary>
        public void NumericKeyHandling(System.Windows.Forms.Keys keyData)
        {
            string digit = HexDecimalUtility.NumericKeyCodeToString(keyData);
            m_HexString.Value = m_HexString.Value.Remove(0, 1);
            m_HexString.Value = m_HexString.Value + digit;
            m_theViewContainer.ActiveFunction.EndInput();
        }

        // Return decimal converted from a hex digit (number from 0 to 15 represented in hex base);
        // A = 10, B = 11, C = 12, D = 13, E  = 14, F = 15;

        private int HexDigitToDecimal(string hexDigit)
        {
            if ((hexDigit == null) || (hexDigit.Length == 0))
            {
                return 0;
            }
            int result;
            // Parsed as a hex number; null, empty or unparsable text yields 0 rather than an
            // exception, so such a digit adds nothing to HexToDecimal.
            if (!int.TryParse(hexDigit, System.Globalization.NumberStyles.HexNumber,
                System.Globalization.CultureInfo.CurrentCulture, out result))
            {
                result = 0;
            }

            return result;
        }

        // Return the base 10 value of a base 16 string.
        // For example
        //		hex input = "A8"
        //		decimal output = 168
        private double HexToDecimal(string hex)
        {
            if ((hex == null) || (hex.Length == 0))
            {
                return Double.NaN;
            }

            int arraySize = hex.Length;
            double decimalNum = 0.0;

            double decimalValue;
            double multiplier; //pow(16,0), pow(16,1), pow(16,2)...
            double product;


            // Walks from the rightmost character, with i as that digit's power of sixteen; for
            // "00000000100" only i = 2 is nonzero and adds 1 × 2^8 = 256.
            for (int i = 0; i < (arraySize); i++)
            {
                decimalValue = HexDigitToDecimal(hex.Substring((arraySize - i - 1), 1));
                // 16^i is computed as 2^(4i); for eleven digits the largest power is 2^40, and all
                // sums up to 2^44 − 1 are exact in a double.
                multiplier = (Math.Pow(2.0, (i*4)));
                product = decimalValue*multiplier;
                decimalNum = decimalNum + product;
            }
            return (decimalNum);
        }

        /// <summary>
        /// The 11-character text that the keys shift into and that OnDone reads and may rewrite.
        /// </summary>
        private IStringParameter m_HexString;
        /// <summary>
        /// Receives the decimal value in OnDone; unchanged when the text is empty.
        /// </summary>
        private IDoubleParameter m_LongMaskCode;
        /// <summary>
        /// Used to point the active function's selection at the hex string and to call EndInput.
        /// </summary>
        private RLRhoCdma1xevViewContainer m_theViewContainer;
        private ResourceManager _res;

    }
}
