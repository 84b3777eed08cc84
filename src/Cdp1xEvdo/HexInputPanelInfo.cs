/*
 * Lets the user enter an 11-character hex value with keys and stores it as the long mask code. The
 * string parameter works as a fixed-length shift register. Every digit, whether from the A–F soft
 * keys or a numeric key through NumericKeyHandling, drops the leftmost character and appends the
 * new one. Each time the panel becomes active the string is reset to eleven zeros. Done or Enter
 * converts the string with HexToDecimal, clamps it, writes the double parameter and returns
 * through Previous().
 */
using System;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;
using Agilent.SA.Mathematics;
using Agilent.SA.Measurements;
using Agilent.SA.Mesl;
using Agilent.SA.Utils;
using Agilent.SA;
using System.Reflection;

namespace Agilent.SA.Measurements.Cdp1xEvdo
{
	/// <summary>
	/// Summary description for HexInputPanelInfo.
	/// </summary>
	public class HexInputPanelInfo : SoftPanelInfo
	{
		#region fields
		protected IImmediateActionSoftKeyInfo m_A;
		protected IImmediateActionSoftKeyInfo m_B;
		protected IImmediateActionSoftKeyInfo m_C;
		protected IImmediateActionSoftKeyInfo m_D;
		protected IImmediateActionSoftKeyInfo m_E;
		protected IImmediateActionSoftKeyInfo m_F;
		protected IImmediateActionSoftKeyInfo m_Done;
		private IStringParameter m_HexString;
		private IDoubleParameter m_LongMaskCode;
		private CdpRL1xEvdoViewContainer m_theViewContainer;

		private ResourceManager _res = new ResourceManager ("Agilent.SA.MeasPresentation.Common.SoftPanelInfos.Resources.Cdma1xev_PanelInfo", Assembly.GetExecutingAssembly ());

		#endregion fields

		#region constructors
		/// <summary>
		/// args must hold the view container at index 0, the long mask parameter at index 1 and the
		/// hex string parameter at index 2. A different type throws InvalidCastException, and fewer
		/// than three items throws IndexOutOfRangeException.
		/// </summary>
		public HexInputPanelInfo(IDataDictionary dict, object[] args) : base(dict, args)
		{
			m_HexString = (IStringParameter)args[2];
			m_theViewContainer = (CdpRL1xEvdoViewContainer)args[0];
			m_LongMaskCode = (IDoubleParameter)args[1];
			m_theViewContainer.ActiveFunction.SelectedObject = m_HexString;

			//Start the user with "0" in the hex masked string
			m_HexString.Value = "00000000000";

			// Initialize each soft key
			m_A = SoftKeyInfoFactory.CreateInstance(m_A);
			m_A.SetMultilineLabels(_res.GetString ("A"));
			m_A.Enabled = true;
			m_A.KeyState = 0;
			m_A.Click = new EventHandler(A_Clicked);
			m_A.Position = 0;
			Add(m_A);

			// Initialize each soft key
			m_B = SoftKeyInfoFactory.CreateInstance(m_B);
			m_B.SetMultilineLabels(_res.GetString ("B"));
			m_B.Click = new EventHandler(B_Clicked);
			m_B.Position = 1;
			Add(m_B);

			// Initialize each soft key
			m_C = SoftKeyInfoFactory.CreateInstance(m_C);
			m_C.SetMultilineLabels(_res.GetString ("C"));
			m_C.Click = new EventHandler(C_Clicked);
			m_C.Position = 2;
			Add(m_C);

			// Initialize each soft key
			m_D = SoftKeyInfoFactory.CreateInstance(m_D);
			m_D.SetMultilineLabels(_res.GetString ("D"));
			m_D.Click = new EventHandler(D_Clicked);
			m_D.Position = 3;
			Add(m_D);

			// Initialize each soft key
			m_E = SoftKeyInfoFactory.CreateInstance(m_E);
			m_E.SetMultilineLabels(_res.GetString ("E"));
			m_E.Click = new EventHandler(E_Clicked);
			m_E.Position = 4;
			Add(m_E);

			// Initialize each soft key
			m_F = SoftKeyInfoFactory.CreateInstance(m_F);
			m_F.SetMultilineLabels(_res.GetString ("F"));
			m_F.Click = new EventHandler(F_Clicked);
			m_F.Position = 5;
			Add(m_F);

			m_Done = SoftKeyInfoFactory.CreateInstance(m_Done);
			m_Done.SetMultilineLabels(_res.GetString ("Done"));
			m_Done.Click = new EventHandler(Done_Clicked);
			m_Done.Position = 6;
			Add(m_Done);

			// Subscribing to ActiveContext repeats the reset on every activation, not only at
			// construction.
			ActiveContext += new EventHandler(HexInputPanel_Enter);
			Name = _res.GetString ("HexInput");
			Title = _res.GetString ("HexInput");
			HelpContext = -1;
		}
		#endregion constructors

		#region properties
		#endregion properties

		#region methods
		private void HexInputPanel_Enter(object sender, EventArgs e)
		{
			m_HexString.Value = "00000000000";
			m_theViewContainer.ActiveFunction.SelectedObject = m_HexString;
		}

		private void Done_Clicked(object sender, EventArgs e)
		{
			OnDone();
			this.Previous();
		}

		private void OnDone()
		{
			// For example, "00000000001" gives 1, and "3FFFFFFFFFF" gives 4398046511103, which is
			// the cap.
			double ret = HexToDecimal(m_HexString.Value);
			// A value above the cap is clamped, and the string is rewritten to the matching hex,
			// so the digits and the stored value agree. For example, "FFFFFFFFFFF" becomes
			// "3FFFFFFFFFF".
			if (ret>4.398046511103E12)
			{
				ret = 4.398046511103E12;
				m_HexString.Value = "3FFFFFFFFFF";
			}
			// NaN comes only from a null or empty string, and in that case the previous long mask
			// code is kept.
			m_LongMaskCode.Value = (double.IsNaN(ret))? m_LongMaskCode.Value : ret;
		}

		private void F_Clicked(object sender, EventArgs e)
		{
			// Removing the first character before appending keeps the length at eleven. For
			// example, "00000000000" becomes "0000000000F".
			m_HexString.Value = m_HexString.Value.Remove(0,1);
			m_HexString.Value = m_HexString.Value+"F";
			m_theViewContainer.ActiveFunction.EndInput();
		}
		private void E_Clicked(object sender, EventArgs e)
		{
			m_HexString.Value = m_HexString.Value.Remove(0,1);
			m_HexString.Value = m_HexString.Value+"E";
			m_theViewContainer.ActiveFunction.EndInput();
		}
		private void D_Clicked(object sender, EventArgs e)
		{
			m_HexString.Value = m_HexString.Value.Remove(0,1);
			m_HexString.Value = m_HexString.Value+"D";
			m_theViewContainer.ActiveFunction.EndInput();
		}
		private void C_Clicked(object sender, EventArgs e)
		{
			m_HexString.Value = m_HexString.Value.Remove(0,1);
			m_HexString.Value = m_HexString.Value+"C";
			m_theViewContainer.ActiveFunction.EndInput();
		}
		private void B_Clicked(object sender, EventArgs e)
		{
			m_HexString.Value = m_HexString.Value.Remove(0,1);
			m_HexString.Value = m_HexString.Value+"B";
			m_theViewContainer.ActiveFunction.EndInput();
		}
		private void A_Clicked(object sender, EventArgs e)
		{
			m_HexString.Value = m_HexString.Value.Remove(0,1);
			m_HexString.Value = m_HexString.Value+"A";
			m_theViewContainer.ActiveFunction.EndInput();
		}

		/// <summary>
		/// Same path as the Done soft key, reached from the keyboard Enter key.
		/// </summary>
		public void EnterKeyHandling()
		{
			OnDone();
			this.Previous();
		}

		public void NumericKeyHandling(Keys keyData)
		{
			// The digit string comes from the shared utility and is shifted in exactly like the
			// A–F keys.
			string num = HexDecimalUtility.NumericKeyCodeToString(keyData);
			m_HexString.Value = m_HexString.Value.Remove(0,1);
			m_HexString.Value = m_HexString.Value+num;
			m_theViewContainer.ActiveFunction.EndInput();
		}

		/// <summary>
		/// Returns 0 for a null, empty or non-hex digit, so a bad character adds nothing to
		/// HexToDecimal instead of throwing.
		/// </summary>
		private int HexDigitToDecimal(string hexDigit)
		{
			if(hexDigit == null || hexDigit.Length == 0)
				return 0;
			else
			{
				int num;
				if(!Int32.TryParse(hexDigit, System.Globalization.NumberStyles.HexNumber, null, out num))
					num = 0;
				return num;
			}
		}

		// Convert unsigned hex string to double
		// Octal is not supported
		private double HexToDecimal(string hex)
		{
			// Each hex digit holds 4 bits, so the digit i places from the right carries weight
			// 2^(4i), that is 16^i.
			const double cLog2Hex = 4;	// Log base 2 of 1 hex digit;
			if(hex == null || hex.Length == 0)
				return double.NaN;
			// Convert hex to decimal value.
			int nBits = hex.Length;
			double cValue = 0;
			double cWeight;
			double term;
			// Example: for "1A", i=0 reads "A" and adds 10 x 1, then i=1 reads "1" and adds 1 x
			// 16, giving 26. Eleven digits stay below 2^44, so every term and sum is exact in a
			// double.
			for(int i=0; i<nBits; i++)
			{
				int nCurrent = HexDigitToDecimal(hex.Substring(nBits-i-1,1)); // Get one hex digit. LSD first.
				cWeight = Math.Pow(2,cLog2Hex*i);
				term = nCurrent*cWeight;	// Current digit value (0...15) times power of 2.
				cValue += term;
			}
			return cValue;
		}
		#endregion methods
	}
}
