/*
 * Drives the sweep control soft panel of the disturbance analyzer: three top keys start or stop a
 * sweep, pause or resume it, and start analysis. The key labels double as state, since each click
 * handler reads the current label to decide which way to toggle, then passes a flag to a callback
 * stored in the data dictionary. The resume and start parameters in the dictionary are watched so
 * labels and enabled states follow changes made without these keys. The measurement and view
 * container come in through the constructor arguments and are shared by all handlers.
 */
using System;
using System.Linq;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog;
using Keysight.SA.Data;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.DisturbanceAnalyzer
{
    public class SweepControlPanelInfo : SoftPanelInfo
    {
        private DanViewContainer m_vc;
        private DanMeasurement m_meas;
        /// <summary>
        /// Re-read from the dictionary on each change event rather than relied on from
        /// construction.
        /// </summary>
        private IBooleanParameter m_isResume = null;
        private IBooleanParameter m_isStart = null;
        private IBooleanParameter m_showAnalysisGraph;

        protected IImmediateActionSoftKeyInfo m_startStop = null;
        protected IImmediateActionSoftKeyInfo m_resumePause = null;
        protected IImmediateActionSoftKeyInfo m_startAnalysis = null;
        private IIntParameter m_numOfDist= null;
        private IFrequencyParameter m_frequency = null;
        protected IEnumParameter m_inputCoupling;
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;

        /// <summary>
        /// args must hold the measurement at index 0 and the view container at index 1; other types
        /// make the casts throw InvalidCastException.
        /// </summary>
        public SweepControlPanelInfo(IDataDictionary data, object[] args)
            : base(data, args)
        {
            m_meas = (DanMeasurement)args[0];
            m_vc = (DanViewContainer)args[1];

            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // Used only to look up the advisory text shown when the disabled resume/pause key is
            // pressed.
            m_resources = factory.GetResourceManager("EMIReceiver");

            Name = "SweepControlPanelInfo";
            Title = SoftpanelResources.SweepControlTitle;
            HelpContext = 47092;

            m_isResume = _dataDictionary[NameStrings.m_isResume] as IBooleanParameter;
            m_resumePause = AddImmediateActionKey(ImmediateActionStyle.Top, SoftpanelResources.Pause);
            m_resumePause.HelpContext = 47093;
            m_resumePause.Position = 1;
            m_resumePause.Click += new EventHandler(OnResumePauseButton_Click);
            m_resumePause.DisabledClick += new EventHandler(OnResumePauseButtonDisableClick);

            m_startStop = AddImmediateActionKey(ImmediateActionStyle.Top, SoftpanelResources.Start);
            m_startStop.HelpContext = 47094;
            m_startStop.Position = 2;
            m_startStop.Click += new EventHandler(OnStartStopButton_Click);

            m_startAnalysis = AddImmediateActionKey(ImmediateActionStyle.Top, SoftpanelResources.StartAnalysis);
            m_startAnalysis.HelpContext = 47095;
            m_startAnalysis.Position = 3;
            m_startAnalysis.Click += new EventHandler(OnStartAnalysisButton_Click);

            // Fresh keys show Start and Pause, so resume/pause starts disabled; pressing it then
            // goes to the disabled-click handler instead of toggling.
            if (m_startStop.LabelText1 == SoftpanelResources.Start && m_resumePause.LabelText1 == SoftpanelResources.Pause)
            {
                m_resumePause.Enabled = false;
            }

            // Keeps labels in step when the resume or start parameters change by any route other
            // than these keys, which matters because the click handlers branch on the label text.
            AddEventInfo(_dataDictionary[NameStrings.m_isResume], OnIsResumeChanged, "AfterValueChanged");
            AddEventInfo(_dataDictionary[NameStrings.m_isStart], OnIsStartChanged, "AfterValueChanged");
        }

        /// <summary>
        /// True shows Resume, meaning the sweep is paused and the next click resumes; false shows
        /// Pause.
        /// </summary>
        private void OnIsResumeChanged(object sender, EventArgs e)
        {
            m_isResume = _dataDictionary[NameStrings.m_isResume] as IBooleanParameter;
            if(m_isResume != null)
            {
                if(m_isResume.Value == true)
                {
                    m_resumePause.SetMultilineLabels(SoftpanelResources.Resume);
                }else
                {
                    m_resumePause.SetMultilineLabels(SoftpanelResources.Pause);
                }
            }
        }

        /// <summary>
        /// True enables pausing, brings back the sweep graph, clears the analysis graph flag and
        /// locks analysis out while running; false reverses the key states but leaves the displayed
        /// graph alone.
        /// </summary>
        private void OnIsStartChanged(object sender, EventArgs e)
        {
            m_isStart = _dataDictionary[NameStrings.m_isStart] as IBooleanParameter;
            m_showAnalysisGraph = _dataDictionary[NameStrings.ShowAnalysisGraph] as IBooleanParameter;
            if(m_isStart != null)
            {
                if(m_isStart.Value == true)
                {
                    m_resumePause.Enabled = true;
					m_vc.ShowGraph();
                    m_showAnalysisGraph.Value = false;
                    m_startAnalysis.Enabled = false;
                    m_startStop.SetMultilineLabels(SoftpanelResources.Stop);
                    m_isResume.Enabled = true;
                }else
                {
                    m_resumePause.Enabled = false;
                    m_startAnalysis.Enabled = true;
                    m_startStop.SetMultilineLabels(SoftpanelResources.Start);
                    m_isResume.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Handler for the start/stop button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnStartStopButton_Click(object sender, EventArgs e)
        {
            m_numOfDist = _dataDictionary[NameStrings.NumberOfDists] as IIntParameter;
            m_frequency = _dataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            m_inputCoupling = _dataDictionary["Input Coupling"] as IEnumParameter;
            bool isStart;
            // A Stop label means a sweep is running, so this branch ends it; the callback then
            // receives true, and it receives false when a sweep starts.
            if (m_startStop.LabelText1 == SoftpanelResources.Stop)
            {
                m_startStop.SetMultilineLabels(SoftpanelResources.Start);
                m_resumePause.SetMultilineLabels(SoftpanelResources.Pause);
                isStart = true;
                m_resumePause.Enabled = false;
                m_isResume.Enabled = false;
            }
            else
            {
                // Either check failing aborts the start before any label changes, so the panel
                // stays in its stopped state and no callback runs.
                if(!m_meas.UseValidInputCoupling())
                    return;
                
                if(!m_meas.ConfirmToProceed())
                    return;

                m_startStop.SetMultilineLabels(SoftpanelResources.Stop);
                m_resumePause.SetMultilineLabels(SoftpanelResources.Pause);
                isStart = false;
                m_resumePause.Enabled = true;
                m_isResume.Enabled = true;
                // Changing view to normal display is needed for Start button.
                _dataDictionary.SafeGet<IEnumParameter>(NameStrings.View).Value = View.Normal;
            }

            // Labels are already switched here; if no action or delegate is registered the panel
            // shows the new state without anything being started or stopped. DynamicInvoke wraps
            // callback exceptions in TargetInvocationException.
            var callbackAction = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.StartStop);
            if (callbackAction != null && callbackAction.CallbackDelegate != null)
            {
                callbackAction.CallbackDelegate.DynamicInvoke(isStart);
            }
        }

        /// <summary>
        /// Handler for the Resume/Pause button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResumePauseButton_Click(object sender, EventArgs e)
        {
            bool isResume;
            // A Pause label means running: the click pauses and sends true; otherwise it resumes,
            // sends false and switches back to the sweep graph.
            if (m_resumePause.LabelText1 == SoftpanelResources.Pause)
            {
                m_resumePause.SetMultilineLabels(SoftpanelResources.Resume);
                isResume = true;
            }
            else
            {
                m_resumePause.SetMultilineLabels(SoftpanelResources.Pause);
                isResume = false;
                m_vc.ShowGraph();
            }

            var callbackAction = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.ResumePause);
            if (callbackAction != null && callbackAction.CallbackDelegate != null)
            {
                callbackAction.CallbackDelegate.DynamicInvoke(isResume);
            }
        }

        /// <summary>
        /// The view is switched to the analysis result before the parameterless callback runs, so
        /// the switch happens even with no callback registered.
        /// </summary>
        private void OnStartAnalysisButton_Click(object sender, EventArgs e)
        {
            // show graph contolcan be switch from/to sweep result and analysis result
            m_vc.ShowAnalysisResult();

            // find from the dictionary and invoke callback if it is not null.
            var callbackAction = _dataDictionary.SafeGet<ImmediateAction>(NameStrings.StartAnalysis);
            if (callbackAction != null && callbackAction.CallbackDelegate != null)
            {
                callbackAction.CallbackDelegate.DynamicInvoke();
            }
        }

        /// <summary>
        /// Raised only while resume/pause is disabled; the advisory is skipped when no message
        /// service is available.
        /// </summary>
        private void OnResumePauseButtonDisableClick(object sender, EventArgs e)
        {
            var messager = InstrumentServiceProvider.GetService<IMessageService>();
            if (messager != null)
                messager.PostAdvisoryMsg(m_resources.GetMessage("EMIReceiver.MeasurementNotRunning"));
        }

    }
}
