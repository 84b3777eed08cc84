/*
 * Shows six immediate-action keys, one per data register, that copy the active trace into the
 * chosen register. Each key's ButtonData holds its 1-based register number. A single click handler
 * copies the trace, posts an advisory message and returns to the previous panel. While events are
 * connected, register changes refresh the keys' supplemental text. An empty register shows an
 * icon-style note, and a filled one shows the date and time it was measured.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Agilent.SA.AppCommon;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Measurements.VSA;

namespace Agilent.SA.UI.VSA.Common
{
#pragma warning disable 1591

    #region CopyToRegPanel Implementation
    internal class CopyToRegPanel : TraceDependentPanel
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Data dictionary</param>
        public CopyToRegPanel(IDataDictionary data)
            :base(data)
        {
        }

        /// <summary>
        /// Initialize Panel. Called by base class constructor.
        /// </summary>
        protected override void InitializePanel()
        {
            base.InitializePanel();

            ResourceManager r = ResourceMgr;
            // One shared handler serves all six keys; ButtonData tells them apart.
            EventHandler onClick = OnButtonClick;
            HelpContext = 25806;

            // The register number counts from 1, so _data3 copies into register index 2.
            _data1.ButtonData = 1;
            _data1.Click = onClick;
            Add(_data1);

            _data2.ButtonData = 2;
            _data2.Click = onClick;
            Add(_data2);

            _data3.ButtonData = 3;
            _data3.Click = onClick;
            Add(_data3);

            _data4.ButtonData = 4;
            _data4.Click = onClick;
            Add(_data4);

            _data5.ButtonData = 5;
            _data5.Click = onClick;
            Add(_data5);

            _data6.ButtonData = 6;
            _data6.Click = onClick;
            Add(_data6);
        }

        /// <summary>
        /// Gets resource manager for this panel.
        /// </summary>
        protected ResourceManager ResourceMgr
        {
            get { return new ResourceManager(typeof(TraceDetectorPanel)); }
        }

        /// <summary>
        /// Connect event handlers
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();
            // Subscribes to register changes so the key texts follow the registers.
            this.Measurement.DataRegisters.OnChange += new DataRegisters.ChangedHandler(this.OnRegisterChange);

            //call event once to ensure that display matches data
            OnRegisterChange(-1);
        }

        /// <summary>
        /// Disconnect event handlers
        /// </summary>
        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();
            // Removing a new delegate with the same target and method detaches the one added in
            // ConnectEvents, because delegate equality compares target and method.
            this.Measurement.DataRegisters.OnChange -= new DataRegisters.ChangedHandler(this.OnRegisterChange);
        }

        private void OnButtonClick(object sender, EventArgs e)
        {
            ImmediateActionButton button = sender as ImmediateActionButton;
            // The unboxing cast expects ButtonData to hold an int, which InitializePanel sets.
            int index = (int) button.ButtonData;

            // execute a copy to register action
            Measurement.CopyTraceToRegister(ActiveTrcInx - 1, index - 1);
            // The message gets the trace and register numbers in their 1-based form.
            MessageService.PostAdvisoryMsg(ResourceMgr, "CopiedTraceToReg", ActiveTrcInx, index);
            // Returns to the previous panel once the copy is done.
            Previous();
        }

        private void OnRegisterChange(int index0)
        {
            // A negative index means refresh every key. For example, -1 gives the range 0 to
            // InfoList.Count, while 4 gives only index 4.
            int i0 = index0 < 0 ? 0 : index0;
            int i1 = index0 < 0 ? InfoList.Count : index0 + 1;
            ResourceManager r = ResourceMgr;

            for (int index = i0; index < i1; index++)
            {
                // The same index selects both the InfoList entry and the register, so keys must be
                // added in register order with nothing before them.
                IImmediateActionSoftKeyInfo info = InfoList[index] as IImmediateActionSoftKeyInfo;

                // An empty register switches the key to icon style with the "EmptyRegister" text.
                if (this.Measurement.DataRegisters[index].IsEmpty)
                {
                    info.ButtonStyle = ImmediateActionStyle.IconStyle;
                    info.SupplementalText = r.GetString("EmptyRegister");
                }
                else
                {
                    DateTime measTime = this.Measurement.DataRegisters[index].MeasureTime;
                    info.ButtonStyle = ImmediateActionStyle.TwoLineStyle;
                    // Both date and time strings follow the current culture. The date goes on the
                    // first supplemental line and the time on the second.
                    info.SupplementalText = r.GetString("LastRegister") + measTime.ToShortDateString();
                    // The closing bracket goes after the time on the second line.
                    info.SupplementalText2 = measTime.ToShortTimeString() + "]";
                }
            }
        }

        private IImmediateActionSoftKeyInfo _data1;
        private IImmediateActionSoftKeyInfo _data2;
        private IImmediateActionSoftKeyInfo _data3;
        private IImmediateActionSoftKeyInfo _data4;
        private IImmediateActionSoftKeyInfo _data5;
        private IImmediateActionSoftKeyInfo _data6;
    }
    #endregion // CopyToRegPanel Implementation
#pragma warning restore 1591
}
