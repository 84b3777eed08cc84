/*
 * Builds the limit properties panel. It offers a menu to pick one of six limits, an optional
 * test-trace menu, and branch keys to the interpolation, fixed/relative, description and comment
 * panels. Each branch key shows supplemental text summarizing the selected limit's current
 * setting. OnActiveContext rebinds the trace menu and both editor branches to the limit selected
 * at that moment and refreshes all four texts. Value-change handlers registered in the constructor
 * refresh a single text when a parameter changes.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
	public class LimitPropertiesPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// View container taken from the first constructor argument and passed on to the text
		/// editor panels; it stays null when no argument was given.
		/// </summary>
		private Agilent.SA.Application.Controls.MeasurementViewContainer m_vc;

		private IIntParameter m_selectedLimit;
        /// <summary>
        /// Null when the data dictionary has no LimitTrace entry. In that case no test-trace key is
        /// built, and each later use checks for it.
        /// </summary>
        private IIntParameterArray m_limitTrace;

		protected IOneOfNMenuSoftKeyInfo m_selectLimit;
        protected IOneOfNMenuSoftKeyInfo m_testTrace;
		protected IBranchSoftKeyInfo m_interpolation;
		protected IBranchSoftKeyInfo m_fixedRelative;
        protected IBranchSoftKeyInfo m_description;
        protected IBranchSoftKeyInfo m_comment;

		public LimitPropertiesPanelInfo(IDataDictionary data, object[] args)
			: base(data, args)
		{
			if (args != null && args[0] != null)
			{
				m_vc = (Agilent.SA.Application.Controls.MeasurementViewContainer)args[0];
			}

			m_selectedLimit = _dataDictionary.SafeGet<IIntParameter>("SelectedLimit");
            m_limitTrace = _dataDictionary.SafeGet<IIntParameterArray>("LimitTrace");

			InitializePanel();
            AddHelpMapID();

            // The interpolation and fixed/relative handlers are hooked to the elements of the
            // limit selected at construction; this index is not recomputed when the selection
            // later changes.
            int index = (int)_dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;

            IBooleanParameter cf = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[index];
            this.AddEventInfo(cf, new EventHandler(FixedRelative_ValueChanged), "AfterValueChanged", true);

            IBooleanParameter rl = _dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[index];
            this.AddEventInfo(rl, new EventHandler(FixedRelative_ValueChanged), "AfterValueChanged", true);

            IEnumParameter interp = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[index];
            this.AddEventInfo(interp, new EventHandler(Interpolation_ValueChanged), "AfterValueChanged", true);
            var amp = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[index];
            this.AddEventInfo(amp, new EventHandler(Interpolation_ValueChanged), "AfterValueChanged", true);

            // Comment and description are hooked as whole list parameters rather than as single
            // elements.
            this.AddEventInfo(_dataDictionary["LimitComment"], new EventHandler(Comment_ValueChanged), "AfterValueChanged", true);
            this.AddEventInfo(_dataDictionary["LimitDescription"], new EventHandler(Description_ValueChanged), "AfterValueChanged", true);
		}

		private void InitializePanel()
		{
			m_selectLimit = SoftKeyInfoFactory.CreateInstance(m_selectLimit);
			m_selectLimit.AutoReturn = 1;
			m_selectLimit.ButtonStyle = OneOfNBranchStyle.OneOfN_Standard;
			m_selectLimit.MenuTitle = SoftpanelResources.SelectLimitTitle;
			m_selectLimit.SetMultilineLabels(SoftpanelResources.SelectLimit);
			m_selectLimit.Name = "m_selectLimit";
			m_selectLimit.Param = m_selectedLimit;
			// Choice values 1 to 6 map to SelectedLimit values, which the rest of the panel turns
			// into array indexes by subtracting 1.
			m_selectLimit.Add(1, String.Format(SoftpanelResources.LimitFormat, 1), null, "1");
			m_selectLimit.Add(2, String.Format(SoftpanelResources.LimitFormat, 2), null, "2");
			m_selectLimit.Add(3, String.Format(SoftpanelResources.LimitFormat, 3), null, "3");
			m_selectLimit.Add(4, String.Format(SoftpanelResources.LimitFormat, 4), null, "4");
			m_selectLimit.Add(5, String.Format(SoftpanelResources.LimitFormat, 5), null, "5");
			m_selectLimit.Add(6, String.Format(SoftpanelResources.LimitFormat, 6), null, "6");
			m_selectLimit.Position = 0;
			this.Add(m_selectLimit);

            if (m_limitTrace != null)
            {
                m_testTrace = SoftKeyInfoFactory.CreateInstance(m_testTrace);
                m_testTrace.AutoReturn = 1;
                m_testTrace.ButtonStyle = OneOfNBranchStyle.OneOfN_Standard;
                m_testTrace.MenuTitle = SoftpanelResources.TestTraceTitle;
                m_testTrace.SetMultilineLabels(SoftpanelResources.TestTrace);
                m_testTrace.Name = "m_testTrace";
                // Binds the trace choice (1 to 3) of the selected limit. It is rebound each time
                // the panel becomes the active context.
                m_testTrace.Param = m_limitTrace[(int)m_selectedLimit.Value - 1];
                m_testTrace.Add(1, string.Format(SoftpanelResources.TraceFormat, 1), null, "1");
                m_testTrace.Add(2, string.Format(SoftpanelResources.TraceFormat, 2), null, "2");
                m_testTrace.Add(3, string.Format(SoftpanelResources.TraceFormat, 3), null, "3");
                m_testTrace.Position = 1;
                this.Add(m_testTrace);
            }

			m_interpolation = AddBranchKey(BranchStyle.PanelBranch, SoftpanelResources.Interpolation);
			m_interpolation.BranchContext = new SoftPanelActivationInfo(typeof(LimitInterpolationPanelInfo));
            m_interpolation.Position = 3;

			m_fixedRelative = AddBranchKey(BranchStyle.ImmediateBranch, SoftpanelResources.FixedRelative);
			m_fixedRelative.BranchContext = new SoftPanelActivationInfo(typeof(LimitFixedRelativePanelInfo));
            m_fixedRelative.Position = 4;

			m_description = AddBranchKey(BranchStyle.ImmediateBranch, SoftpanelResources.Description);
			// The editor receives the view container, the whole list and the limit's 0-based
			// index; this construction-time index is replaced in OnActiveContext.
			m_description.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), new Object[] { m_vc,
               _dataDictionary.SafeGet<IListParameter>("LimitDescription"), (int)m_selectedLimit.Value - 1 });
            m_description.Position = 5;

            m_comment = AddBranchKey(BranchStyle.ImmediateBranch, SoftpanelResources.Comment);
            m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), new Object[] { m_vc, 
                _dataDictionary.SafeGet<IListParameter>("LimitComment"), (int)m_selectedLimit.Value - 1});
            m_comment.Position = 6;

            Name = "LimitPropertiesPanelInfo";
			Title = SoftpanelResources.PropertiesTitle;
            // This hook keeps the bindings in step with SelectedLimit each time the panel becomes
            // the active context.
            ActiveContext = new EventHandler(OnActiveContext);
		}

        /// <summary>
        /// Runs after InitializePanel; the test-trace key gets a help context only when it was
        /// created.
        /// </summary>
        protected virtual void AddHelpMapID()
        {
            HelpContext = 47561;
            m_selectLimit.HelpContext = 47562;
            if(m_limitTrace != null)
            {
                m_testTrace.HelpContext = 47563;
            }
            m_interpolation.HelpContext = 47564;
            m_fixedRelative.HelpContext = 47567;
            m_description.HelpContext = 47570;
            m_comment.HelpContext = 47571;
        }

        private void OnActiveContext(object sender, EventArgs e)
        {
            int index = (int)m_selectedLimit.Value - 1;
            if (m_limitTrace != null)
            {
                m_testTrace.Param = m_limitTrace[index];
            }
            // New activation infos replace the earlier ones so that the editors open on the
            // currently selected limit.
            m_description.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), new Object[] { m_vc,
               _dataDictionary.SafeGet<IListParameter>("LimitDescription"), index });
            m_comment.BranchContext = new SoftPanelActivationInfo(typeof(AlphaEditorPanel), new Object[] { m_vc,
                _dataDictionary.SafeGet<IListParameter>("LimitComment"), index });
            // Refreshes all four supplemental texts, which covers a change of selected limit that
            // none of the value-change handlers observes.
            UpdateInterpSupText();
            UpdateFixedRelativeSupText();
            UpdateDescriptionSupText();
            UpdateCommentSupText();        
        }

        void Interpolation_ValueChanged(object sender, EventArgs e)
        {
            UpdateInterpSupText();
        }

        void FixedRelative_ValueChanged(object sender, EventArgs e)
        {
            UpdateFixedRelativeSupText();
        }

        void Description_ValueChanged(object sender, EventArgs e)
        {
            UpdateDescriptionSupText();
        }

        void Comment_ValueChanged(object sender, EventArgs e)
        {
            UpdateCommentSupText();
        }

        /// <summary>
        /// Each update method reads SelectedLimit afresh rather than using a stored index. LinScale
        /// shows as Linear and any other value as Logarithmic, and the format gets the frequency
        /// text first and the amplitude text second.
        /// </summary>
        void UpdateInterpSupText()
        {
            int index = (int)_dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            var frequency = _dataDictionary.SafeGet<IEnumParameterArray>("LimitControlInterpolate")[index].Value;
            string xInterp = (frequency.Equals(Agilent.SA.Types.EnumLogLin.LinScale)) ? SoftpanelResources.Linear : SoftpanelResources.Logarthmic;
            var amplitude = _dataDictionary.SafeGet<IEnumParameterArray>("LimitAmplitudeInterpolate")[index].Value;
            string yInterp = (amplitude.Equals(Agilent.SA.Types.EnumLogLin.LinScale)) ? SoftpanelResources.Linear : SoftpanelResources.Logarthmic;
            m_interpolation.SetMultilineSupplemental(string.Format(SoftpanelResources.LimitInterpolation, xInterp, yInterp));
        }

        /// <summary>
        /// Four cases from the two flags: both on gives RelToCfAndRl, only center frequency gives
        /// RelToCf, only reference level gives RelToRl, and neither gives Fixed2.
        /// </summary>
        void UpdateFixedRelativeSupText()
        {
            int index = (int)_dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;

            if (_dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToCF")[index].Value)
            {
                if (_dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[index].Value)
                {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToCfAndRl);
                }
                else
                {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToCf);
                }
            }
            else
            {
                if (_dataDictionary.SafeGet<IBooleanParameterArray>("LimitRelToRL")[index].Value)
                {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.RelToRl);
                }
                else
                {
                    m_fixedRelative.SetMultilineSupplemental(SoftpanelResources.Fixed2);
                }
            }
        }

        void UpdateDescriptionSupText()
        {
            int index = (int)_dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            // The list holds one entry per limit; that entry's ToString is shown in abbreviated
            // form.
            string description = _dataDictionary.SafeGet<IListParameter>("LimitDescription").Value[index].ToString();
            m_description.SetMultilineSupplemental(AbbrevString(description));
        }

        void UpdateCommentSupText()
        {
            int index = (int)_dataDictionary.SafeGet<IIntParameter>("SelectedLimit").Value - 1;
            string comment = _dataDictionary.SafeGet<IListParameter>("LimitComment").Value[index].ToString();
            m_comment.SetMultilineSupplemental(AbbrevString(comment));
        }

        /// <summary>
        /// Strings over 13 characters become their first 10 characters plus "...", 13 characters in
        /// all. A 20-character description shows as its first 10 characters and "...", while one of
        /// exactly 13 characters is shown unchanged.
        /// </summary>
        static string AbbrevString(string s)
        {
            if (s.Length > 13)
            {
                return s.Substring(0, 10) + "...";
            }
            return s;
        }
	}
}
