/*
 * Builds a trigger setup panel whose title, help contexts and bound parameter names all come from
 * the args array, so one class can serve different trigger sources. It offers level, slope and
 * delay keys, plus an x-axis-relative key when the dictionary has that parameter. An empty
 * parameter name puts a blank key in that slot instead. When the panel is activated with
 * IsPrevious false, the level key becomes the active function.
 */
using System;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.Application.DataProviders;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for GenericTriggerSetupPanelInfo.
    /// </summary>
    public class GenericTriggerSetupPanelInfo : SoftPanelInfo
    {
        #region Variables

        /// <summary>
        /// Level key; stays null when parameterNames[0] is empty, which OnActiveContext and derived
        /// classes must allow for.
        /// </summary>
        protected IActiveFunctionSoftKeyInfo	m_level;
        protected IRotarySoftKeyInfo			m_slope;
        protected IActiveFunctionSoftKeyInfo	m_delay;
        /// <summary>
        /// Created only when the delay key exists and the dictionary holds
        /// "XAxisRelativeToTriggerUi" as a boolean parameter.
        /// </summary>
        protected IRotarySoftKeyInfo			m_xAxisRelative;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public GenericTriggerSetupPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            string title = string.Empty;
            int helpContext = -1;
            string[] parameterNames = null;
            int[] helpContexts = null;

            // Expected args are [0] the title, [1] an int panel help context, [2] a string[] of at
            // least four parameter names (level, slope, delay value, delay state) and [3] an int[]
            // of at least three key help contexts. Null or short arrays give ArgumentException,
            // and wrong element types fail in the casts below.
            if (args == null || args.Length < 4) { throw new System.ArgumentException(); }

            title = args[0].ToString();
            helpContext = (int)args[1];
            parameterNames = (string[])args[2];
            helpContexts = (int[])args[3];

            if (parameterNames.Length < 4 || helpContexts.Length < 3) { throw new System.ArgumentException(); }

            // A blank key keeps the slot occupied, so the later keys stay in their positions when
            // this one is left out.
            if (string.IsNullOrEmpty(parameterNames[0]))
            {
                AddBlankKey();
            }
            else
            {
                m_level = SoftKeyInfoFactory.CreateInstance(m_level);
                m_level.ButtonStyle = ActiveFunctionStyle.Amplitude;
                m_level.SetMultilineLabels(SoftpanelResources.TriggerLevel);
                m_level.SelectedDataParameter = dic.SafeGet<IAmplitudeParameter>(parameterNames[0]);
                m_level.HelpContext = helpContexts[0];

                Add(m_level);
            }

            if (string.IsNullOrEmpty(parameterNames[1]))
            {
                AddBlankKey();
            }
            else
            {
                m_slope = SoftKeyInfoFactory.CreateInstance(m_slope);
                m_slope.ButtonStyle = RotaryStyle.Toggle;
                m_slope.SetMultilineLabels(SoftpanelResources.TriggerSlope);
                m_slope.AddElement(SoftpanelResources.Positive, Slope.Positive);
                m_slope.AddElement(SoftpanelResources.Negative, Slope.Negative);
                m_slope.SelectedEnumParameter = dic.SafeGet<IEnumParameter>(parameterNames[1]);
                m_slope.HelpContext = helpContexts[1];

                Add(m_slope);
            }

            // The delay key needs both the time name and the state name. If either is empty, the
            // slot is blanked and no x-axis key is added.
            if (string.IsNullOrEmpty(parameterNames[2]) || string.IsNullOrEmpty(parameterNames[3]))
            {
                AddBlankKey();
            }
            else
            {
                m_delay = SoftKeyInfoFactory.CreateInstance(m_delay);
                m_delay.ButtonStyle = ActiveFunctionStyle.OnOffActiveFunction;
                m_delay.SetMultilineLabels(SoftpanelResources.TriggerDelay);
                m_delay.BinaryLeftText = SoftpanelResources.On;
                m_delay.BinaryRightText = SoftpanelResources.Off;
                m_delay.SelectedDataParameter = dic.SafeGet<ITimeParameter>(parameterNames[2]);
                m_delay.SelectedBooleanParameter = dic.SafeGet<IBooleanParameter>(parameterNames[3]);
                m_delay.HelpContext = helpContexts[2];

                Add(m_delay);

                // The as-cast yields null for any value that is not a boolean parameter, which
                // skips the x-axis key instead of failing.
                IBooleanParameter displayXAxisInRelationToTrigger = dic["XAxisRelativeToTriggerUi"] as IBooleanParameter;
                if (displayXAxisInRelationToTrigger != null)
                {
                    m_xAxisRelative = SoftKeyInfoFactory.CreateInstance(m_xAxisRelative);
                    m_xAxisRelative.ButtonStyle = RotaryStyle.OnOff;
                    m_xAxisRelative.SetMultilineLabels(SoftpanelResources.XAxisRelativeToTrigger);
                    m_xAxisRelative.AddElement(SoftpanelResources.On, true);
                    m_xAxisRelative.AddElement(SoftpanelResources.Off, false);

                    m_xAxisRelative.SelectedBooleanParameter = displayXAxisInRelationToTrigger;

                    Add(m_xAxisRelative);
                }
            }

            ActiveContext = new EventHandler(OnActiveContext);

            HelpContext = helpContext;
            Title = title;
        }
        
        #endregion

        #region Event Handlers

        private void OnActiveContext(object sender, EventArgs e)
        {
            // Acts only when IsPrevious is false. The cast assumes the event args are always
            // ActiveContextEventArgs.
            if (!((ActiveContextEventArgs)e).IsPrevious)
            {
                // Null when the level slot was blanked; the active function is then left
                // unchanged.
                if (m_level != null)
                {
                    ActiveFunction = m_level;
                }
            }
        }
        #endregion
    }
}
