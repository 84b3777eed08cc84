using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.TextFormatting;
using System.Windows.Controls;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.Dsp;
using Agilent.SA.Dsp.DisplayTraces;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// Panel of one-of-N soft keys that selects a PXI trigger line and writes the chosen line
	/// number to an int parameter in the data dictionary.
	/// </summary>
	public class SelectPxiTriggerLinePanelInfo : SoftPanelInfo
	{
		#region panel key fields
		private IOneOfNSelectionSoftKeyInfo _line1;
		private IOneOfNSelectionSoftKeyInfo _line2;
		private IOneOfNSelectionSoftKeyInfo _line3;
		private IOneOfNSelectionSoftKeyInfo _line4;
		private IOneOfNSelectionSoftKeyInfo _line5;
		private IOneOfNSelectionSoftKeyInfo _line6;
		private IOneOfNSelectionSoftKeyInfo _line7;
		private IOneOfNSelectionSoftKeyInfo _line8;

		// Reference to OneOfNInfoList for easy access to radiobutton group
		private OneOfNInfoList _selections;
		// Start line
		private int _lineStart;
		// Number of lines
		private int _lineLength;
		// Name of trigger line parameter in data dictionary 
		private string _lineName;

		// List of all possible ioneofninfo to display
		private List<IOneOfNSelectionSoftKeyInfo> _lines;

		// total number of backplane lines 
		private const int backplaneLines = 7;

		#endregion

		#region constructors

		/// <summary>
		/// constructor 1st way
		/// </summary>
		/// <param name="dictionary">dictionary</param>
		/// <param name="helpid">helpid</param>
		/// <param name="linename">line retrieved from</param>
		/// <param name="start">start line parameter</param>
		/// <param name="length">number of lines parameter</param>
		public SelectPxiTriggerLinePanelInfo(IDataDictionary dictionary, int[] helpid, string linename, int start, int length)
			: base(dictionary, new object[] { helpid, linename, start, length })
		{
			// Initialize fields
			_lineName = linename;
            _lineStart = start;
			_lineLength = length;

			// initialize softkey list
			_lines = new List<IOneOfNSelectionSoftKeyInfo>();

			// Create Softkeys and insert into list
			CreateSoftKeys();
			// initialize the panel
			InitializePanel();
		}

		/// <summary>
		/// constructor 2nd way
		/// </summary>
		/// <param name="dictionary">dictionary</param>
		/// <param name="args">args</param>
		public SelectPxiTriggerLinePanelInfo(IDataDictionary dictionary, object[] args): base(dictionary, args)
		{
		}

		#endregion

		#region private methods

		/// <summary>
		/// Builds all eight line keys in order, so _lines[n] is always the key for line n and its
		/// ButtonData is n; InitializePanel indexes _lines by line number and relies on this.
		/// </summary>
		private void CreateSoftKeys()
		{
			//--------------------
			_line1 = SoftKeyInfoFactory.CreateInstance(_line1);

			_line1.BranchContext = SoftPanelInfo.ReturnToPrevious;
			// ButtonData is the value written to the bound int parameter when this key is picked,
			// so it must match the line number in the label.
			_line1.ButtonData = 0;
			_line1.ButtonStyle = ImmediateActionStyle.Normal;
			_line1.SetMultilineLabels(String.Format(SoftpanelResources.PxiLineFormat, 0));
			_line1.Name = "_line1";
			_line1.UserEnabled = true;

			_lines.Add(_line1);
			//--------------------
			_line2 = SoftKeyInfoFactory.CreateInstance(_line2);

			_line2.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_line2.ButtonData = 1;
			_line2.ButtonStyle = ImmediateActionStyle.Normal;
			_line2.SetMultilineLabels(String.Format(SoftpanelResources.PxiLineFormat, 1));
			_line2.Name = "_line2";
			_line2.UserEnabled = true;

			_lines.Add(_line2);
			//--------------------
			_line3 = SoftKeyInfoFactory.CreateInstance(_line3);

			_line3.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_line3.ButtonData = 2;
			_line3.ButtonStyle = ImmediateActionStyle.Normal;
			_line3.SetMultilineLabels(String.Format(SoftpanelResources.PxiLineFormat, 2));
			_line3.Name = "_line3";
			_line3.UserEnabled = true;
			_lines.Add(_line3);
			//--------------------
			_line4 = SoftKeyInfoFactory.CreateInstance(_line4);

			_line4.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_line4.ButtonData = 3;
			_line4.ButtonStyle = ImmediateActionStyle.Normal;
			_line4.SetMultilineLabels(String.Format(SoftpanelResources.PxiLineFormat, 3));
			_line4.Name = "_line4";
			_line4.UserEnabled = true;

			_lines.Add(_line4);
			//--------------------
			_line5 = SoftKeyInfoFactory.CreateInstance(_line5);

			_line5.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_line5.ButtonData = 4;
			_line5.ButtonStyle = ImmediateActionStyle.Normal;
			_line5.SetMultilineLabels(String.Format(SoftpanelResources.PxiLineFormat, 4));
			_line5.Name = "_line5";
			_line5.UserEnabled = true;

			_lines.Add(_line5);
			//--------------------
			_line6 = SoftKeyInfoFactory.CreateInstance(_line6);

			_line6.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_line6.ButtonData = 5;
			_line6.ButtonStyle = ImmediateActionStyle.Normal;
			_line6.SetMultilineLabels(String.Format(SoftpanelResources.PxiLineFormat, 5));
			_line6.Name = "_line6";
			_line6.UserEnabled = true;

			_lines.Add(_line6);
			//--------------------
			_line7 = SoftKeyInfoFactory.CreateInstance(_line7);

			_line7.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_line7.ButtonData = 6;
			_line7.ButtonStyle = ImmediateActionStyle.Normal;
            _line7.SetMultilineLabels(String.Format(SoftpanelResources.PxiLineFormat, 6));
			_line7.Name = "_line7";
			_line7.UserEnabled = true;

			_lines.Add(_line7);
			//--------------------
			_line8 = SoftKeyInfoFactory.CreateInstance(_line8);

			_line8.BranchContext = SoftPanelInfo.ReturnToPrevious;
			_line8.ButtonData = 7;
			_line8.ButtonStyle = ImmediateActionStyle.Normal;
			_line8.SetMultilineLabels(String.Format(SoftpanelResources.PxiLineFormat, 7));
			_line8.Name = "_line8";
			_line8.UserEnabled = true;

			_lines.Add(_line8);
		}

		/// <summary>
		/// Setting up the display of all buttons
		/// </summary>
		private void InitializePanel()
		{
			Title = SoftpanelResources.SelectPxiTriggerLineTitle;
			Name = "SelectPxiTriggerLinePanel";

			// Ensure valid line start and length parameters
			CheckLineParameters();

			// Add the keys to panel
			for (int i = 0; i < _lineLength; i++)
			{
				// Starts a new page after every six keys: with eight lines, keys 0-5 go on the
				// first page and keys 6-7 on the second.
				if (i > 0 && i%6 == 0)
				{
					this.AddPageBreak();
				}

				// _lineStart + i stays within 0..7 only because CheckLineParameters has already
				// clamped start and length.
				this.Add(_lines[_lineStart + i]);
			}

			// Add all possible one of n list to screen
			IOneOfNSelectionSoftKeyInfo[] onSelections = new IOneOfNSelectionSoftKeyInfo[_lineLength];
			// Only the keys shown on the panel go into the radio group, so the selection can never
			// land on a line that is not displayed.
			_lines.CopyTo(_lineStart, onSelections, 0, _lineLength);

			_selections = new OneOfNInfoList(onSelections);

			// Bind Parameter to trigger line
			_selections.BindParameter = _dataDictionary.SafeGet<IIntParameter>(_lineName);

			// Add to onoffs list
			OneOfNInfoListCollection.Add(_selections);
			//finish up
			if (ConstructorArgs != null && ConstructorArgs.Length > 0 && ConstructorArgs[0] is int[])
			{
				int[] helpid = (int[])ConstructorArgs[0];
				// The help array holds the panel id first, then one id per shown key, so it needs
				// at least _lineLength + 1 entries; a shorter array leaves all help contexts unset
				// rather than partly set.
				if (helpid != null && helpid.Length > _lineLength)
				{
					HelpContext = helpid[0];
					for (int i = 0; i < _lineLength; i++)
					{
						// Offset by one because helpid[0] is the panel's own help context.
						onSelections[i].HelpContext = helpid[i + 1];
					}
				}
			}
		}

		/// <summary>
		/// Check to make sure that line start and length parameters is valid.  
		/// _lineStart and _lineLength will be reset if invalid values are used.
		/// </summary>
		private void CheckLineParameters()
		{
			// valid line start
			if (_lineStart < 0)
			{
				// Start is clamped into 0..backplaneLines, so the highest start is line 7, the
				// last key.
				_lineStart = 0;
			}
			else if (_lineStart > backplaneLines)
			{
				_lineStart = backplaneLines;
			}

			// possibly make number of lines smaller.
			int lineRange = backplaneLines - _lineStart + 1;  // This is how many lines are possible when starting wiht _lineStart
			// Length is cut to the lines left after the start. For example, start 5 and length 6
			// give lineRange 7 - 5 + 1 = 3, so length becomes 3 (lines 5, 6, 7).
			_lineLength = (_lineLength < lineRange)?_lineLength:lineRange;

		}
		#endregion

		#region properties
		protected IOneOfNSelectionSoftKeyInfo Line1
		{
			get { return _line1; }
		}
		protected IOneOfNSelectionSoftKeyInfo Line2
		{
			get { return _line2; }
		}
		protected IOneOfNSelectionSoftKeyInfo Line3
		{
			get { return _line3; }
		}
		protected IOneOfNSelectionSoftKeyInfo Line4
		{
			get { return _line4; }
		}
		protected IOneOfNSelectionSoftKeyInfo Line5
		{
			get { return _line5; }
		}
		protected IOneOfNSelectionSoftKeyInfo Line6
		{
			get { return _line6; }
		}
		protected IOneOfNSelectionSoftKeyInfo Line7
		{
			get { return _line7; }
		}
		protected IOneOfNSelectionSoftKeyInfo Line8
		{
			get { return _line8; }
		}

		protected OneOfNInfoList ButtonCollection
		{
			get { return _selections; }
		}

		#endregion
	}
}
