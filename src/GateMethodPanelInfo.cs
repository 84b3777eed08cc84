/*
 * Builds the gate method softpanel with three selectable keys: LO, Video and FFT. Each key carries
 * its GateMethod enum value in ButtonData. The three keys are grouped in one OneOfNInfoList bound
 * to the "GateMethod" enum parameter from the data dictionary, which ties each key's ButtonData to
 * that parameter through the base OneOfN infrastructure. Choosing any key calls the base class
 * Previous(). Pressing a key while it is disabled posts an advisory message saying that gate
 * method is not available. All keys and the binding are set up within the constructor.
 */
using System;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Application;
using Agilent.SA.Types;
using Agilent.SA.AppCommon;
using Agilent.SA.Application.ResourceCatalog.files;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// The softpanel setup for the gate method (LO, Video or FFT)
    /// </summary>
    class GateMethodPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Each key is created in AddKeys by SoftKeyInfoFactory, which is handed the field while it
        /// is still unassigned.
        /// </summary>
        private IOneOfNSelectionSoftKeyInfo m_lo;
        private IOneOfNSelectionSoftKeyInfo m_video;
        private IOneOfNSelectionSoftKeyInfo m_fft;

        /// <summary>
        /// All keys and the parameter binding are built here, in the constructor, through AddKeys.
        /// </summary>
        public GateMethodPanelInfo(IDataDictionary data)
            : base(data)
        {
            AddKeys();
        }

        private void AddKeys()
        {
            this.Title = Application.ResourceCatalog.SoftpanelResources.GateMethodTitle;

            m_lo = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_lo);
            m_video = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_video);
            m_fft = SoftKeyInfoFactory.CreateInstance<IOneOfNSelectionSoftKeyInfo>(m_fft);

            // Key help contexts 3301 to 3303 follow the panel's own 3300, one per method in LO,
            // Video, FFT order.
            m_lo.HelpContext = 3301;
            m_video.HelpContext = 3302;
            m_fft.HelpContext = 3303;
            this.HelpContext = 3300;

            m_lo.Name = "m_lo";
            m_video.Name = "m_video";
            m_fft.Name = "m_fft";

            // Setup LO as a selectable state
            ((IImmediateActionSoftKeyInfo)m_lo).ButtonStyle = ImmediateActionStyle.Selectable; // background color of button
            m_lo.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.LO);
            // Link to enum value.
            m_lo.ButtonData = GateMethod.LO;

            // Handler for a press on the LO key while it is disabled. It fetches the message
            // service, looks up the LO-not-available text and posts it as an advisory; the Video
            // and FFT keys repeat this pattern with their own messages.
            m_lo.DisabledClick = delegate(object sender, EventArgs e)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                string msgStr = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.GateMethodLOIsNotAvailable);
                msgService.PostAdvisoryMsg(msgStr);
            };

            // goes through base class
            m_lo.Click = delegate(object sender, EventArgs e)
            {
                // Choosing a method leaves this panel through the base class Previous().
                Previous();
            };

            base.Add(m_lo);

            // Setup video as a selectable state
            ((IImmediateActionSoftKeyInfo)m_video).ButtonStyle = ImmediateActionStyle.Selectable; // background color of button
            m_video.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.Video1);
            // Link to enum value.
            m_video.ButtonData = GateMethod.Video;

            m_video.DisabledClick = delegate(object sender, EventArgs e)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                string msgStr = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.GateMethodVideoIsNotAvailable);
                msgService.PostAdvisoryMsg(msgStr);
            };

            // goes through base class
            m_video.Click = delegate(object sender, EventArgs e)
            {
                Previous();
            };

            base.Add(m_video);

            // Setup FFT as a selectable state
            ((IImmediateActionSoftKeyInfo)m_fft).ButtonStyle = ImmediateActionStyle.Selectable; // background color of button
            m_fft.SetMultilineLabels(Application.ResourceCatalog.SoftpanelResources.FFT);
            // Link to enum value.
            m_fft.ButtonData = GateMethod.FFT;

            m_fft.DisabledClick = delegate(object sender, EventArgs e)
            {
                IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                string msgStr = ApplicationResourceHelper.GetMessage(Application.ResourceCatalog.files.Common.CommonResources.GateMethodFFTIsNotAvailable);
                msgService.PostAdvisoryMsg(msgStr);
            };

            // goes through base class
            m_fft.Click = delegate(object sender, EventArgs e)
            {
                Previous();
            };

            base.Add(m_fft);

            // The list holds the keys in the same order they were added to the panel. Binding it
            // to "GateMethod" links each key's ButtonData enum value to that parameter.
            OneOfNInfoList ol = new OneOfNInfoList(m_lo, m_video, m_fft);
            ol.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("GateMethod");
            OneOfNInfoListCollection.Add(ol);

        }


    }
}
