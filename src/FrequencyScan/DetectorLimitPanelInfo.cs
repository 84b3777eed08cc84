/*
 * Builds a soft panel of six mutually exclusive limit keys that set the limit-for-delta value of
 * the currently selected detector. Each key carries OK/Cancel message box settings for a
 * confirmation, and clicking any key calls the inherited Previous. The six keys form one one-of-N
 * list whose bound parameter is the selected detector's element of the "MAM Limit For Delta"
 * array, and each key's ButtonData is 1 to 6. The detector number is read once, in the
 * constructor, and is used for both the captions and the binding.
 */
using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Types;
using Keysight.SA.Data;
using Agilent.SA.AppCommon;
using System.Windows.Forms;

namespace Agilent.SA.Measurements.FrequencyScan
{
    public  class DetectorLimitPanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// Six keys, one per limit value. Each key's ButtonData equals its label number, and its
        /// Position is that number minus one.
        /// </summary>
        protected IAlertOneOfNSelectionSoftKeyInfo m_limit1;
        protected IAlertOneOfNSelectionSoftKeyInfo m_limit2;
        protected IAlertOneOfNSelectionSoftKeyInfo m_limit3;
        protected IAlertOneOfNSelectionSoftKeyInfo m_limit4;
        protected IAlertOneOfNSelectionSoftKeyInfo m_limit5;
        protected IAlertOneOfNSelectionSoftKeyInfo m_limit6;
        /// <summary>
        /// Detector number, treated as 1-based: its value minus one indexes the limit array, and
        /// the value itself appears in every key's confirmation caption.
        /// </summary>
        private IIntParameter selectedDetector;
        public DetectorLimitPanelInfo(IDataDictionary data) 
            : base(data)
        {
            // Read before the keys are built because every caption below and the final binding use
            // its Value.
            selectedDetector = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SelectedDetector);

            Name = "DetectorLimitPanel";
            Title = SoftpanelResources.LimitForDeltaTitle;
            HelpContext = 32275;

            // Each field is still null here and is replaced by the factory's result. Every key
            // must exist before the property blocks below set it up and before the grouping list
            // collects it.
            m_limit1 = SoftKeyInfoFactory.CreateInstance(m_limit1);
            m_limit2 = SoftKeyInfoFactory.CreateInstance(m_limit2);
            m_limit3 = SoftKeyInfoFactory.CreateInstance(m_limit3);
            m_limit4 = SoftKeyInfoFactory.CreateInstance(m_limit4);
            m_limit5 = SoftKeyInfoFactory.CreateInstance(m_limit5);
            m_limit6 = SoftKeyInfoFactory.CreateInstance(m_limit6);          

            //Limit 1
            m_limit1.SetMultilineLabels(SoftpanelResources.Limit + " 1");
            // Unlatched immediate-action style. The OK/Cancel buttons, exclamation icon, caption
            // and message set next make up this key's confirmation box.
            m_limit1.ButtonStyle = ImmediateActionStyle.Unlatched;
            // ButtonData is the value this key stands for within the one-of-N group. Keys 1 to 6
            // carry 1 to 6, matching their labels.
            m_limit1.ButtonData = 1;
            m_limit1.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_limit1.MsgBoxIcon = MessageBoxIcon.Exclamation;
            // The caption embeds the detector number as read at construction: detector 2 gives the
            // limit-for-delta resource text followed by " 2 Changed". Nothing in this class
            // refreshes it later.
            m_limit1.MsgBoxCaption = SoftpanelResources.LimitForDelta + " " + selectedDetector.Value.ToString() + " Changed";
            m_limit1.MsgBoxMessage = "Changing limit for delta will discard the delta values, are you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
            m_limit1.Position = 0;
            // All six keys share this one handler, so choosing any of them ends in the same
            // Previous call.
            m_limit1.Click = new EventHandler(OnClick);

            Add(m_limit1);

            //Limit 2
            m_limit2.SetMultilineLabels(SoftpanelResources.Limit + " 2");
            m_limit2.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_limit2.ButtonData = 2;
            m_limit2.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_limit2.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_limit2.MsgBoxCaption = SoftpanelResources.LimitForDelta + " " + selectedDetector.Value.ToString() + " Changed";
            m_limit2.MsgBoxMessage = "Changing limit for delta will discard the delta values, are you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
            m_limit2.Position = 1;
            m_limit2.Click = new EventHandler(OnClick);

            Add(m_limit2);

            //Limit 3
            m_limit3.SetMultilineLabels(SoftpanelResources.Limit + " 3");
            m_limit3.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_limit3.ButtonData = 3;
            m_limit3.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_limit3.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_limit3.MsgBoxCaption = SoftpanelResources.LimitForDelta + " " + selectedDetector.Value.ToString() + " Changed";
            m_limit3.MsgBoxMessage = "Changing limit for delta will discard the delta values, are you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
            m_limit3.Position = 2;
            m_limit3.Click = new EventHandler(OnClick);

            Add(m_limit3);

            //Limit 4
            m_limit4.SetMultilineLabels(SoftpanelResources.Limit + " 4");
            m_limit4.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_limit4.ButtonData = 4;
            m_limit4.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_limit4.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_limit4.MsgBoxCaption = SoftpanelResources.LimitForDelta + " " + selectedDetector.Value.ToString() + " Changed";
            m_limit4.MsgBoxMessage = "Changing limit for delta will discard the delta values, are you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
            m_limit4.Position = 3;
            m_limit4.Click = new EventHandler(OnClick);

            Add(m_limit4);

            //Limit 5
            m_limit5.SetMultilineLabels(SoftpanelResources.Limit + " 5");
            m_limit5.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_limit5.ButtonData = 5;
            m_limit5.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_limit5.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_limit5.MsgBoxCaption = SoftpanelResources.LimitForDelta + " " + selectedDetector.Value.ToString() + " Changed";
            m_limit5.MsgBoxMessage = "Changing limit for delta will discard the delta values, are you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
            m_limit5.Position = 4;
            m_limit5.Click = new EventHandler(OnClick);

            Add(m_limit5);

            //Limit 6
            m_limit6.SetMultilineLabels(SoftpanelResources.Limit + " 6");
            m_limit6.ButtonStyle = ImmediateActionStyle.Unlatched;
            m_limit6.ButtonData = 6;
            m_limit6.MsgBoxButtons = MessageBoxButtons.OKCancel;
            m_limit6.MsgBoxIcon = MessageBoxIcon.Exclamation;
            m_limit6.MsgBoxCaption = SoftpanelResources.LimitForDelta + " " + selectedDetector.Value.ToString() + " Changed";
            m_limit6.MsgBoxMessage = "Changing limit for delta will discard the delta values, are you sure you want to do this?\n\nPlease press Enter or OK to proceed. Press ESC or Cancel to close this dialog.";
            m_limit6.Position = 5;
            m_limit6.Click = new EventHandler(OnClick);

            Add(m_limit6);

            // Grouping makes the six keys one exclusive set tied to a single parameter rather than
            // six independent buttons. The array order matches limits 1 to 6.
            OneOfNInfoList limit = new OneOfNInfoList(new IOneOfNSelectionInfo[] { m_limit1, m_limit2, m_limit3, m_limit4, m_limit5, m_limit6 });
            IIntParameterArray limitInputEnumArry = _dataDictionary.SafeGet<IIntParameterArray>("MAM Limit For Delta");
            // Detector values are 1-based while the array is 0-based: detector 1 binds element 0,
            // and detector 3 binds element 2. This binding is fixed for this panel instance, and
            // nothing here rebinds it if the selected detector changes.
            limit.BindParameter = limitInputEnumArry[selectedDetector.Value - 1];
            OneOfNInfoListCollection.Add(limit);
        }

        /// <summary>
        /// Handler shared by all six limit keys. It does not touch the bound parameter itself; it
        /// only calls the inherited Previous.
        /// </summary>
        private void OnClick(object sender, EventArgs e)
        {
            Previous();
        }
    }
}
