using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;
using Agilent.SA.Utils;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Text;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.DemodDig
{
	[System.ComponentModel.DesignerCategory( "" )]
	public partial class frmSyncPattern : DialogBase
	{
		/// <summary>
		/// Bound sync pattern parameter; OK writes the binary text to it with all spaces removed.
		/// </summary>
		IStringParameter _syncPat;
		IEnumParameter _fmtParam;
		Dictionary<string, string> _preDef;
		const string SYNC_SUFFIX = ".sync";
		const string SYNC_FILES = "*" + SYNC_SUFFIX;
		/// <summary>
		/// Re-entry guards: each TextChanged handler rewrites the other box, so without these flags
		/// binary and hex would keep updating each other.
		/// </summary>
		bool _processingBinary = false;
		bool _processingHex = false;
		/// <summary>
		/// Set again on every hide so the next activation places focus once, on the list if a
		/// pattern matches, else on the hex box.
		/// </summary>
		bool _fixFocus = true;
		/// <summary>
		/// RPG ticks carried over between calls; only whole groups of ten move the cursor.
		/// </summary>
		int _runningCount;

		public frmSyncPattern()
		{
			InitializeComponent();
		}
        /// <summary>
        /// This is the original constructor with dictionary and panel
        /// </summary>
        /// <param name="dict">The dictionary</param>
        /// <param name="pnl">The softpanel</param>
        public frmSyncPattern(IDataDictionary dict, SoftPanel pnl)
			: base( dict, pnl )
		{
			InitializeComponent();
		}

		private void frmSyncPattern_Load( object sender, EventArgs e )
		{
			// WinForms resizes when they are loaded in VS designer, so force it to what we want here
			this.Size = new Size( 850, 290 );
			// Size is set in code first, so the minimum is exactly 850 by 290.
			this.MinimumSize = this.Size;		// Make sure we can't go smaller than this.

			// set better anchor properties
			txtBinary.Anchor = txtHex.Anchor = txtHex.Anchor | AnchorStyles.Right;
			btnOK.Anchor = btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			lstPredefinedPatterns.Anchor = lstPredefinedPatterns.Anchor | AnchorStyles.Bottom;

			// Looked up on every load; OnVisibleChanged and the format-dependent helpers assume
			// both are non-null.
			_syncPat = _dictionary[NameStringDemod.SyncPattern] as IStringParameter;
			_fmtParam = _dictionary[NameStringDemod.Type] as IEnumParameter;
			// Keep the icon the same as the parent to handle Word Generator case
			if(_parentForm != null)
			{
				this.Icon = _parentForm.Icon;
			}

			// Must run before LoadList, which reads the same folder and expects it to exist.
			CreatePredefinedPatterns();
			LoadList();		// predefined files
		}

		private void frmSyncPattern_FormClosing( object sender, FormClosingEventArgs e )
		{
			// we do this explicitly here because we opted out of the base's FormClosing implementation
			this.btnCancel_Click( btnCancel, null );
			return;
		}

		private void frmSyncPattern_KeyDown( object sender, KeyEventArgs e )
		{
			if ( e.KeyCode == Keys.Delete )
			{
				// do special stuff because our Delete will eat a space that can't be seen
				TextBox txt = null;
				// Delete over a group space would remove only the invisible separator, which the
				// re-split puts back; stepping past it deletes the next digit.
				if ( this.ActiveControl == txtBinary )
				{
					txt = txtBinary;
				}
				else if ( this.ActiveControl == txtHex )
				{
					txt = txtHex;
				}

				// special case handling if the delete brings us onto a space
				if ( txt != null &&
					 txt.SelectionStart < txt.Text.Length &&
					 ( txt.SelectionLength == 0 ) &&
					 ( txt.Text[txt.SelectionStart] == ' ' ) )
				{
					// increment the cursor so that we delete one after the space
					txt.SelectionStart++;
				}
			}
			else if ( e.KeyCode == Keys.Down )
			{
				TextBox txt = this.ActiveControl as TextBox;
				if ( txt != null && txt.Text.Contains( " " ) )
				{
					// move forward to next space
					int nextPos = txt.SelectionStart;
					// Stops on the space or at the end; the increment then lands just after the
					// space, or one past the end when no space follows.
					for ( ; nextPos < txt.Text.Length; nextPos++ )
					{
						if ( txt.Text[nextPos] == ' ' )
						{
							// include the space
							break;
						}
					}

					// move cursor forward
					txt.SelectionStart = ++nextPos;
					e.Handled = true;
				}
			}
			else if ( e.KeyCode == Keys.Up )
			{
				// special case handling of the RPG arrow presses and the space breaking symbols
				TextBox txt = this.ActiveControl as TextBox;
				if ( txt != null && txt.Text.Contains( " " ) )
				{
					// move back as far as possible past the space
					if ( txt.SelectionStart > 0 )
					{
						// Steps back first so a cursor just after a space moves to the previous
						// group's start instead of staying put.
						txt.SelectionStart--;
					}
					int nextPos = txt.SelectionStart;
					for ( ; nextPos > 0; nextPos-- )
					{
						if ( txt.Text[nextPos - 1] == ' ' )
						{
							// because it's before the space
							break;
						}
					}

					// move cursor back
					txt.SelectionStart = nextPos;
					e.Handled = true;
				}
			}
		}

		private void frmSyncPattern_KeyPress( object sender, KeyPressEventArgs e )
		{
			// Copy and paste are done by hand because every other key press is handled here and
			// routed through InsertCharacter.
			if ( e.KeyChar == 3 )		// CNTL-C / Copy
			{
				if ( this.ActiveControl == txtBinary )
				{
					if ( txtBinary.SelectionLength > 0 )
					{
						Clipboard.SetText( txtBinary.SelectedText );
					}
				}
				else if ( this.ActiveControl == txtHex )
				{
					if ( txtHex.SelectionLength > 0 )
					{
						Clipboard.SetText( txtHex.SelectedText );
					}
				}
				e.Handled = true;	// handled
			}
			else if ( e.KeyChar == 22 )	// CNTL-V/Paste
			{
				if ( this.ActiveControl == txtBinary )
				{
					// Pasted text is not filtered; the TextChanged handler re-splits it and drops
					// it from the other box if conversion throws.
					txtBinary.SelectedText = Clipboard.GetText();
				}
				else if ( this.ActiveControl == txtHex )
				{
					txtHex.SelectedText = Clipboard.GetText();
				}
				e.Handled = true;	// handled
			}
			else if ( e.KeyChar == 8 )	// Backspace special case handling
			{
				TextBox txt = null;
				if ( this.ActiveControl == txtBinary )
				{
					txt = txtBinary;
				}
				else if ( this.ActiveControl == txtHex )
				{
					txt = txtHex;
				}
				// Backspace is left for the text box to run, but the cursor first moves before the
				// space so a digit is removed, not the separator.
				if ( txt != null &&
					 txt.SelectionStart > 0 &&
					 ( txt.SelectionLength == 0 ) &&
					 ( txt.Text[txt.SelectionStart - 1] == ' ' ) )
				{
					// move cursor back one to delete last character
					txt.SelectionStart--;
				}
			}
			else
			{
				// Code to handle the digit entry
				this.InsertCharacter( e.KeyChar.ToString().ToUpper() );
				e.Handled = true;
			}
		}

		/// <summary>
		/// Used to help do the proper focus for the selection list
		/// </summary>
		private void frmSyncPattern_Activated( object sender, EventArgs e )
		{
			if ( _fixFocus )
			{
				_fixFocus = false;
				if ( lstPredefinedPatterns.SelectedIndex >= 0 )
				{
					lstPredefinedPatterns.Focus();
				}
				else
				{
					txtHex.Focus();
				}
			}
		}

		#region overrides
		/// <summary>
		/// Sets the ListBox selected item to match the SyncPattern parameter
		/// </summary>
		protected override void OnVisibleChanged( EventArgs e )
		{
			base.OnVisibleChanged(e);
			if ( this.Visible )
			{
				// Cleared first so a stale selection can't hide a parameter value that no longer
				// matches any file.
				lstPredefinedPatterns.SelectedIndex = -1;
				FindCurrentPredef( _syncPat.Value );
				if ( lstPredefinedPatterns.SelectedIndex == -1 )
				{
					// Selecting a list item already fills the text through SelectedIndexChanged,
					// so the text is set here only with no match.
					SetBinaryText( _syncPat.Value );
				}
				txtBitsPerSym.Text = DemodDigMeasurement.BitsPerSymbol( CurrentFormat ).ToString();
			}
		}

		// handle an RPG move
		protected override void ProcessRpg( int rpgCount )
		{
			_runningCount += rpgCount;
			// if we have an accumulation of ticks above a threshold, process it
			if ( Math.Abs( _runningCount ) > 10 )
			{
				// Integer division truncates toward zero, so a running count of 23 gives 2 ticks
				// and keeps 3, and -23 gives -2 and keeps -3.
				int ticks = _runningCount / 10;
				_runningCount -= ticks * 10;
				DoRpg( ticks );
			}
		}

		private void DoRpg( int ticks )
		{
			TextBox txtArea = this.ActiveControl as TextBox;
			if ( txtArea != null && txtArea.Text.Length > 0 )
			{
				// Clamped to 0..Text.Length so fast turns stop at the ends instead of throwing.
				int newPos = txtArea.SelectionStart + ticks;
				newPos = Math.Min( txtArea.Text.Length, newPos );
				txtArea.SelectionStart = Math.Max( 0, newPos );
				return;
			}

			// Maybe it's the list and then move through that
			ListBox lstBox = this.ActiveControl as ListBox;
			if ( lstBox != null && lstBox.Items.Count > 0 )
			{
				// With nothing selected the index starts from -1; the clamp still lands on a valid
				// item.
				int newIndex = lstBox.SelectedIndex + ticks;
				newIndex = Math.Min( lstBox.Items.Count - 1, newIndex );
				lstBox.SelectedIndex = Math.Max( 0, newIndex );
			}
		}

		protected override void ProcessSoftKeys( SoftKeyPosition position )
		{
			// handle the letter insert
			switch ( position )
			{
				// Soft keys 1-6 give hex letters for the front panel; InsertCharacter drops them
				// unless the hex box has focus.
				default:
					break;
				case SoftKeyPosition.SoftKey_Position_1:
					// A
					InsertCharacter( "A" );
					break;
				case SoftKeyPosition.SoftKey_Position_2:
					// B
					InsertCharacter( "B" );
					break;
				case SoftKeyPosition.SoftKey_Position_3:
					// C
					InsertCharacter( "C" );
					break;
				case SoftKeyPosition.SoftKey_Position_4:
					// D
					InsertCharacter( "D" );
					break;
				case SoftKeyPosition.SoftKey_Position_5:
					// E
					InsertCharacter( "E" );
					break;
				case SoftKeyPosition.SoftKey_Position_6:
					// F
					InsertCharacter( "F" );
					break;
				case SoftKeyPosition.SoftKey_Position_7:
					// accept things right away
					btnOK_Click( btnOK, null );
					break;
			}
		}
		#endregion

		private void CreatePredefinedPatterns()
		{
			string syncPath = this.SyncDir;

			// if it doesn't exist, then create it
			if ( !Directory.Exists( syncPath ) )
			{
				Directory.CreateDirectory( syncPath );
			}
			// Check for syncFiles
			if ( Directory.GetFiles( syncPath, SYNC_FILES, SearchOption.TopDirectoryOnly ).Length.Equals( 0 ) )
			{
				// then we need to do the install of the syncfiles
				Assembly asym = GetType().Assembly;				// Get VSA Measurement Assembly
				// Defaults are taken from a VsaFiles folder beside the parent of the assembly's
				// folder; GetFiles throws if it is missing.
				string location = Path.Combine( Path.GetDirectoryName( asym.Location ), "..\\VsaFiles" );
				string[] files = Directory.GetFiles( location, SYNC_FILES, SearchOption.TopDirectoryOnly );
				foreach ( string file in files )
				{
					File.Copy( file, Path.Combine( syncPath, Path.GetFileName( file ) ) );
				}
			}
		}

		private Format CurrentFormat
		{
			get
			{
				return (Format)_fmtParam.Value;
			}
		}

		/// <summary>
		/// Finds the pattern if in the list of available items
		/// </summary>
		/// <param name="pattern"></param>
		private void FindCurrentPredef( string pattern )
		{
			// know it shouldn't match anything
			if ( _preDef == null )
				return;

			// Returns on the first file whose pattern matches; with duplicate patterns the
			// dictionary's order picks which name is selected.
			foreach ( string key in _preDef.Keys )
			{
				// When found, find the index for the list box and set it
				if ( _preDef[key] == pattern )
				{
					for ( int ii = 0; ii < lstPredefinedPatterns.Items.Count; ii++ )
					{
						if ( lstPredefinedPatterns.Items[ii].ToString() == key )
						{
							lstPredefinedPatterns.SelectedIndex = ii;
							return;
						}
					}

					// if by the time we got here, we did not find a match, then return
					return;
				}
			}
		}

		private string GetPattern( string fileName )
		{
			fileName = Path.Combine( this.SyncDir, fileName );
			StreamReader file = null;
			string rtnValue = "";
			try
			{
				file = new StreamReader( fileName );
				// Only the first line of a file is the pattern; an unreadable file gives an empty
				// pattern rather than failing the load.
				rtnValue = file.ReadLine() ?? "";
			}
			catch
			{
				// do nothing
			}
			finally
			{
				if ( file != null )
				{
					file.Close();
				}
			}

			return rtnValue;
		}

		private void LoadList()
		{
			string[] files = Directory.GetFiles( this.SyncDir, SYNC_FILES, SearchOption.TopDirectoryOnly );

			// Names come from file names in one folder, so Add cannot meet a duplicate key there;
			// a second load into the same instance would throw.
			_preDef = new Dictionary<string, string>( files.Length );

			for ( int ii = 0; ii < files.Length; ii++ )
			{
				string ptrnName = Path.GetFileNameWithoutExtension( files[ii] );
				_preDef.Add( ptrnName, GetPattern( files[ii] ) );

				lstPredefinedPatterns.Items.Add( ptrnName );
			}
		}
		/// <summary>
		/// After a pattern is set, this will resync the predefined list
		/// </summary>
		private void ResyncPredefList()
		{
			string pattern = txtBinary.Text.Replace( " ", "" );
			// A selected item whose stored pattern no longer equals the typed bits is cleared,
			// then any other matching file is looked for.
			if ( lstPredefinedPatterns.SelectedIndex >= 0 && _preDef[(string)lstPredefinedPatterns.SelectedItem] != pattern )
			{
				lstPredefinedPatterns.SelectedIndex = -1;
			}

			// check each one until we find a match, then good
			if ( lstPredefinedPatterns.SelectedIndex < 0 )
			{
				FindCurrentPredef( pattern );
			}
		}

		/// <summary>
		/// promote the pattern to the text area, expanding into spaces if enabled
		/// </summary>
		/// <param name="txt">which textbox to work with</param>
		/// <param name="pattern">the pattern to promote</param>
		/// <param name="expand">do the split</param>
		/// <param name="charsPerSym">how many characters per symbol will be separated with a space</param>
		private void SetText( TextBox txt, string pattern, bool expand, int charsPerSym )
		{
			int selectionStart = txt.SelectionStart;
			int oldTextLength = txt.Text.Length;

			// first pay attention to the expansion
			if ( expand )
			{
				txt.Text = SymbolSplit( pattern, charsPerSym );
			}
			else
			{
				txt.Text = pattern;
			}

			// now to fix the selection so it doesn't fall into a space
			if ( ( selectionStart < txt.Text.Length && txt.Text[selectionStart] == ' ' ) ||
				 ( txt.Text.Length > oldTextLength && selectionStart > 0 && txt.Text[selectionStart - 1] == ' ' ) )
			{
				// force it to move the cursor forward
				selectionStart++;
			}
			txt.SelectionStart = selectionStart;
		}

		/// <summary>
		/// Sets the pattern text to the binary text box and resyncs the predefined list
		/// </summary>
		/// <param name="pattern">The pattern in the proper text state</param>
		private void SetBinaryText( string pattern )
		{
			int charsPerSym = DemodDigMeasurement.BitsPerSymbol( CurrentFormat );
			SetText( txtBinary, pattern.Replace( " ", "" ), charsPerSym > 1 && chkSplitSymbols.Checked, charsPerSym );
			ResyncPredefList();
		}


		/// <summary>
		/// Similar to SetBinaryText but sets the pattern text to the hexText box
		/// </summary>
		/// <param name="pattern">The pattern in the proper text state</param>
		private void SetHexText( string pattern )
		{
			int tmp = DemodDigMeasurement.BitsPerSymbol( CurrentFormat );
			// Hex chars per symbol round up from bits: 2 bits gives 1 char, 4 gives 1, 6 gives 2,
			// 8 gives 2.
			int charsPerSym = tmp / 4 + ( tmp % 4 > 0 ? 1 : 0 );
			SetText( txtHex, pattern.Replace( " ", "" ), charsPerSym > 1 && chkSplitSymbols.Checked, charsPerSym );
		}


		/// <summary>
		/// Inserts a space every so many characters
		/// </summary>
		/// <param name="pattern">original pattern</param>
		/// <returns>pattern with space</returns>
		private string SymbolSplit( string pattern, int charsPerSym )
		{
			StringBuilder rtnVal = new StringBuilder();

			int ii = 0;
			// Strict less-than leaves the last full group to the tail append, so there is no
			// trailing space: "110110" with 2 gives "11 01 10".
			for ( ; ii < pattern.Length - charsPerSym; ii += charsPerSym )
			{
				rtnVal.Append( pattern.Substring( ii, charsPerSym ) ).Append( " " );
			}
			// Don't forget to push left over as well
			if ( ii < pattern.Length )
			{
				rtnVal.Append( pattern.Substring( ii ) );
			}

			return rtnVal.ToString();
		}

		private string SyncDir
		{
			get
			{
				// Per-user folder, shared by the install copy, the list load and each pattern
				// read.
				return Path.Combine( SaveRecallHelper.GetPersonalFolder( Environment.SpecialFolderOption.None ), @"VSA\data\syncPatterns" );
			}
		}

		private void lstPredefinedPatterns_SelectedIndexChanged( object sender, EventArgs e )
		{
			if ( lstPredefinedPatterns.SelectedItem != null )
			{
				string pattern = _preDef[lstPredefinedPatterns.SelectedItem.ToString()];
				SetBinaryText( pattern );
			}
		}

		private void btnCancel_Click( object sender, EventArgs e )
		{
			_fixFocus = true;
			this.Hide();
		}

		private void btnOK_Click( object sender, EventArgs e )
		{
			_syncPat.Value = txtBinary.Text.Replace( " ", "" );
			this.btnCancel_Click( sender, e );
		}

		private void txtBinary_TextChanged( object sender, EventArgs e )
		{
			// special case logic for binary... don't process hex when doing binary changes
			if ( _processingHex == false )
			{
				try
				{
					if ( _processingBinary == false )
					{
						_processingBinary = true;
						// Re-runs itself once to re-split the typed binary; the flag stops a
						// second pass.
						SetBinaryText( txtBinary.Text );
					}

					// now to do the hex field, which should allow empty fields, but do it continuously
					SetHexText( BaseConverter.Convert( txtBinary.Text.Replace( " ", "" ), 2, 16, DemodDigMeasurement.BitsPerSymbol( CurrentFormat ) ) );
				}
				catch
				{
					// ignore bad input
				}
				finally
				{
					_processingBinary = false;
				}
			}
		}

		private void txtHex_TextChanged( object sender, EventArgs e )
		{
			// special case logic for hex... don't process binary when doing hex changes
			if ( _processingBinary == false )
			{
				try
				{
					if ( _processingHex == false )
					{
						_processingHex = true;
						SetHexText( txtHex.Text );
					}

					// now to do the binary field, which should allow empty fields, but do it continuously
					SetBinaryText( BaseConverter.Convert( txtHex.Text.Replace( " ", "" ), 16, 2, DemodDigMeasurement.BitsPerSymbol( CurrentFormat ) ) );
				}
				catch
				{
					// ignore bad input
				}
				finally
				{
					_processingHex = false;
				}
			}
		}

		private void chkSplitSymbols_CheckedChanged( object sender, EventArgs e )
		{
			SetBinaryText( txtBinary.Text.Replace( " ", "" ) );
		}

		private void InsertCharacter( string ch )
		{
			if ( this.ActiveControl == txtHex )
			{
				// Checked with Contains on a string of hex characters, so only single upper-case
				// hex digits get through.
				if ( "01234567879ABCDEF".Contains( ch ) )
				{
					txtHex.SelectedText = ch;
				}
			}
			else if ( this.ActiveControl == txtBinary )
			{
				if ( "01".Contains( ch ) )
				{
					txtBinary.SelectedText = ch;
				}
			}
		}

		protected override void ProcessEnterKey()
		{
			btnOK_Click( btnOK, null );
		}

		protected override void ProcessEscapeKey()
		{
			btnCancel_Click( btnCancel, null );
		}

		protected override void ProcessReturnKey()
		{
			// Return is mapped to cancel here, unlike Enter which accepts.
			btnCancel_Click( btnCancel, null );
		}
	}
}
