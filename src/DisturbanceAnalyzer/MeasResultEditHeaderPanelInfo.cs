/*
 * Builds the Edit Header panel with five branch keys: title, client, operator, product description
 * and comment. Each key opens an AlphaEditorPanel on one header string parameter. A change handler
 * for each parameter updates the matching key's supplemental text with an abbreviated copy of the
 * new value, posted through ParentControl. The view container is held in a static field, set only
 * by the constructor taking an argument array, and passed to every editor branch.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Utils;
using Keysight.SA.Data;


namespace Agilent.SA.Measurements.DisturbanceAnalyzer
	{
	/// ----------------------------------------------
	/// <summary>
	/// This Panel is the Edit Header Soft Panel, which is a branch
	/// soft panel under Meas Results.
	/// </summary>
	public class MeasResultEditHeaderPanelInfo : SoftPanelInfo
		{
		protected IBranchSoftKeyInfo			m_title;
		protected IBranchSoftKeyInfo			m_client;
		protected IBranchSoftKeyInfo			m_operator;
		protected IBranchSoftKeyInfo			m_productDesc;
		protected IBranchSoftKeyInfo			m_comment;

		/// <summary>
		/// Static and shared across instances; the constructor without arguments keeps the value an
		/// earlier instance stored.
		/// </summary>
		static DanViewContainer				m_vc;

        /// ----------------------------------------------
        /// <summary>
		/// Constructor of MeasResultEditHeaderPanelInfo
		/// </summary>
		/// <returns>none</returns>
        public MeasResultEditHeaderPanelInfo(IDataDictionary data, object[] args)
            : base(data)
			{
			// Assigned before InitializeParameters because each branch context captures the
			// current m_vc.
			m_vc = (DanViewContainer) args[0];

			InitializeParameters();
			}

		public MeasResultEditHeaderPanelInfo(IDataDictionary data) : base(data)
			{
			InitializeParameters();
			}


		void InitializeParameters()
			{
			ResourceManager rm = new ResourceManager(typeof(DanExportDataPanelInfo));
			Name = "MeasResultEditHeaderPanel";
			Title = SoftpanelResources.EditHeader;
			HelpContext = 47078;


			m_title = AddBranchKey(BranchStyle.Transmitting, 
                SoftpanelResources.TitleLabel);
			// The title, client, operator and product keys get On/Off rotary texts; the comment
			// key gets none.
			m_title.RotaryTexts = new List<string> { "On", "Off" };
			// AND-ing with the complement clears any HasMultilineSupData bits from the
			// HasRotaryInput value; the same state is applied to all five keys.
			m_title.KeyState = SoftKeyStates.HasRotaryInput & ~SoftKeyStates.HasMultilineSupData;
			// The editor branch receives the view container and the specific string parameter it
			// edits; the other four keys follow the same pattern with their own parameters.
			m_title.BranchContext = new SoftPanelActivationInfo(
				typeof(AlphaEditorPanel), m_vc,
				_dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderTitle));
			m_title.HelpContext=47079;
			m_title.Position = 0;

			m_client = AddBranchKey(BranchStyle.Transmitting, 
                SoftpanelResources.Client);
			m_client.RotaryTexts = new List<string> { "On", "Off" };
			m_client.KeyState = SoftKeyStates.HasRotaryInput & ~SoftKeyStates.HasMultilineSupData;
			m_client.BranchContext = new SoftPanelActivationInfo(
				typeof(AlphaEditorPanel), m_vc,
				_dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderClient));
			m_client.HelpContext=47080;
			m_client.Position = 1;

			m_operator = AddBranchKey(BranchStyle.Transmitting, 
				SoftpanelResources.Operator);
			m_operator.RotaryTexts = new List<string> { "On", "Off" };
			m_operator.KeyState = SoftKeyStates.HasRotaryInput & ~SoftKeyStates.HasMultilineSupData;
			m_operator.BranchContext = new SoftPanelActivationInfo(
				typeof(AlphaEditorPanel), m_vc,
				_dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderOperator));
			m_operator.HelpContext=47081;
			m_operator.Position = 2;

			m_productDesc = AddBranchKey(BranchStyle.Transmitting, 
 				SoftpanelResources.ProductDesc);
			m_productDesc.RotaryTexts = new List<string> { "On", "Off" };
			m_productDesc.KeyState = SoftKeyStates.HasRotaryInput & ~SoftKeyStates.HasMultilineSupData;
			m_productDesc.BranchContext = new SoftPanelActivationInfo(
				typeof(AlphaEditorPanel), m_vc,
				_dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderProductDesc));
			m_productDesc.HelpContext=47082;
			m_productDesc.Position = 3;

			m_comment = AddBranchKey(BranchStyle.Transmitting, 
				SoftpanelResources.Comment);
			m_comment.KeyState = SoftKeyStates.HasRotaryInput & ~SoftKeyStates.HasMultilineSupData;
			m_comment.BranchContext = new SoftPanelActivationInfo(
				typeof(AlphaEditorPanel), m_vc,
				_dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderComment));
			m_comment.HelpContext=47083;
			m_comment.Position = 4;

			// Ties each header parameter's AfterValueChanged event to the handler that refreshes
			// its key's supplemental text.
			AddEventInfo(_dataDictionary[NameStrings.MeasResultHeaderTitle],
				new EventHandler(OnTitleChanged), "AfterValueChanged", true);
			AddEventInfo(_dataDictionary[NameStrings.MeasResultHeaderClient],
				new EventHandler(OnClientChanged), "AfterValueChanged", true);
			AddEventInfo(_dataDictionary[NameStrings.MeasResultHeaderOperator],
				new EventHandler(OnOperatorChanged), "AfterValueChanged", true);
			AddEventInfo(_dataDictionary[NameStrings.MeasResultHeaderProductDesc],
				new EventHandler(OnProductDescChanged), "AfterValueChanged", true);
			AddEventInfo(_dataDictionary[NameStrings.MeasResultHeaderComment],
				new EventHandler(OnCommentChanged), "AfterValueChanged", true);
			}
		
		/// <summary>
		/// Strings longer than 13 characters become their first 10 plus "...", 13 in all; for
		/// example, "ABCDEFGHIJKLMN" (14) gives "ABCDEFGHIJ...", while 13 or fewer are returned
		/// unchanged. s must not be null.
		/// </summary>
		string AbbrevString(string s)
			{
			if (s.Length > 13)
				return s.Substring(0, 10) + "...";
			else
				return s;
			}

		/// ----------------------------------------------
		/// <summary>
		/// Sets the external supplemental text of the Title soft key to the Title.
		/// </summary>
		void OnTitleChanged(object sender, EventArgs e)
			{
			// The update is posted through SafeBeginInvoke on ParentControl, so it runs
			// asynchronously and reads the parameter value current when it runs, not the value at
			// the time of the event.
			ControlsHelper.SafeBeginInvoke(ParentControl,
            (MethodInvoker)delegate()
                {
				// The value is re-read from the data dictionary rather than taken from the event
				// arguments.
				string s = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderTitle).Value;
				m_title.SupplementalText = AbbrevString( s );
				}
			);
			}

		/// ----------------------------------------------
		/// <summary>
		/// Sets the external supplemental text of the Client soft key to the client.
		/// </summary>
		void OnClientChanged(object sender, EventArgs e)
			{
			// Same posting pattern as the title handler, applied to the client parameter and key.
			ControlsHelper.SafeBeginInvoke(ParentControl,
            (MethodInvoker)delegate()
                {
				string s = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderClient).Value;
				m_client.SupplementalText = AbbrevString( s );
				}
			);
			}
		/// ----------------------------------------------
		/// <summary>
		/// Sets the external supplemental text of the Operator soft key to the operator.
		/// </summary>
		void OnOperatorChanged(object sender, EventArgs e)
			{
			// Same pattern, for the operator parameter and key.
			ControlsHelper.SafeBeginInvoke(ParentControl,
            (MethodInvoker)delegate()
                {
				string s = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderOperator).Value;
				m_operator.SupplementalText = AbbrevString( s );
				}
			);
			}
		/// ----------------------------------------------
		/// <summary>
		/// Sets the external supplemental text of the Product Description soft key to the Product Description.
		/// </summary>
		void OnProductDescChanged(object sender, EventArgs e)
			{
			// Same pattern, for the product description parameter and key.
			ControlsHelper.SafeBeginInvoke(ParentControl,
            (MethodInvoker)delegate()
                {
				string s = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderProductDesc).Value;
				m_productDesc.SupplementalText = AbbrevString( s );
				}
			);
			}
		/// ----------------------------------------------
		/// <summary>
		/// Sets the external supplemental text of the Comment soft key to the Comment.
		/// </summary>
		void OnCommentChanged(object sender, EventArgs e)
			{
			// Same pattern, for the comment key; that key has no rotary texts, but its
			// supplemental text is still abbreviated the same way.
			ControlsHelper.SafeBeginInvoke(ParentControl,
            (MethodInvoker)delegate()
                {
				string s = _dataDictionary.SafeGet<IStringParameter>(NameStrings.MeasResultHeaderComment).Value;
				m_comment.SupplementalText = AbbrevString( s );
				}
			);
			}	
		}
	}
