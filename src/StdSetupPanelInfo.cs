/*
 * Defines two standard-setup soft panels. StdSetupDevicePanelInfo shows a single Device key, and
 * StdSetupIs97dPanelInfo shows a Band Class key followed by the same Device key. The keys are
 * built by public static methods, so other panels can add the same keys to themselves. The band
 * class panel also watches its band class parameter and rewrites the key's readbacks whenever that
 * parameter changes.
 */
using System;
using System.Windows.Forms;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.Dsp;
using Agilent.SA.Data;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Serialize;
using Agilent.SA.Types;
using Agilent.SA.Utils;
using Agilent.SAPhysics;
using Keysight.SA.Data;

// aliases to eliminate ambiguity
using SoftKeyInfo = Agilent.SA.Application.SoftKeyInfo;

namespace Agilent.SA.Measurements
{
    public class StdSetupDevicePanelInfo : SoftPanelInfo
    {
        #region Construction
        public StdSetupDevicePanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            InitializePanel();
        }

        /// <summary>
        /// Convenience overload that passes null constructor arguments to the main constructor.
        /// </summary>
        public StdSetupDevicePanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        private void InitializePanel()
        {
            AddDeviceButton(this, _dataDictionary);

            Title = "Std Setup";
            Name = Title;
            HelpContext = 4002;

        }

        #endregion Construction

        /// <summary>
        /// The key is always added to the panel; without a "Radio Device" enum parameter it is
        /// added disabled with no choices.
        /// </summary>
        public static void AddDeviceButton(SoftPanelInfo panel, IDataDictionary dic)
        {
            IRotarySoftKeyInfo _device = SoftKeyInfoFactory.CreateInstance(default(IRotarySoftKeyInfo));
            _device.LabelText1 = "Device";
            _device.HelpContext = 4005;

            IEnumParameter<RadioDevice> radioDevState = dic.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            if (radioDevState != null)
            {
                _device.SelectedEnumParameter = radioDevState;
                // Only the FET and Diode values are offered as choices.
                _device.AddElement(RadioDevice.FET, RadioDevice.Diode);
            }
            else
            {
                _device.Enabled = false;
            }

            panel.Add(_device);
        }
    }

    public class StdSetupIs97dPanelInfo : SoftPanelInfo
    {
        #region Construction
        public StdSetupIs97dPanelInfo(IDataDictionary dic, object[] args)
            : base(dic, args)
        {
            InitializePanel();
        }

        public StdSetupIs97dPanelInfo(IDataDictionary dic)
            : this(dic, null)
        {
        }

        private void InitializePanel()
        {
            // The returned key is kept so that OnBandClassChanged can update its readbacks.
            _bandClassBtn = AddBandClassButton(this, _dataDictionary);
            StdSetupDevicePanelInfo.AddDeviceButton(this, _dataDictionary);

            // Subscribes OnBandClassChanged to the band class parameter's AfterValueChanged event
            // through the base panel's event registration.
            AddEventInfo(_dataDictionary[Names.Is97d98dBandClass], new EventHandler(OnBandClassChanged), "AfterValueChanged", true);

            Title = "Std Setup";
            Name = Title;
            HelpContext = 4002;

        }

        #endregion Construction

        #region Event Handlers

        /// <summary>
        /// Readback1 takes the member's display name and Readback2 a fixed band label; for example
        /// Band1900 sets Readback2 to "(1900 MHz Band)", while any other value leaves Readback2 as
        /// it was.
        /// </summary>
        private void OnBandClassChanged(object sender, EventArgs ea)
        {
            IEnumParameter ep = sender as IEnumParameter;

            // Ignores events whose sender is not an enum parameter.
            if (ep == null) { return; }

            Is97d98dBandClass val = (Is97d98dBandClass)ep.Value;

            _bandClassBtn.Readback1 = ep.Members[val].DisplayName;

            switch (val)
            {
                case Is97d98dBandClass.Band800:
                    _bandClassBtn.Readback2 = Band800MHz;
                    break;
                case Is97d98dBandClass.Band1900:
                    _bandClassBtn.Readback2 = Band1900MHz;
                    break;
            }
        }

        #endregion
        #region Static method to build Band Class button

        private IOneOfNBranchSoftKeyInfo _bandClassBtn;

        /// <summary>
        /// Shared by the menu key labels and the change handler so both show the same text.
        /// </summary>
        const string Band800MHz = "(800 MHz Band)";
        const string Band1900MHz = "(1900 MHz Band)";

        /// <summary>
        /// Builds a Band Class key that opens a two-entry one-of-N menu bound to the band class
        /// parameter, adds it to the panel, and returns it so the caller can update its readbacks.
        /// </summary>
        public static IOneOfNBranchSoftKeyInfo AddBandClassButton(SoftPanelInfo panel, IDataDictionary dic)
        {
            IOneOfNBranchSoftKeyInfo softKey = SoftKeyInfoFactory.CreateInstance(default(IOneOfNBranchSoftKeyInfo));
            softKey.LabelText1 = "Band Class";
            softKey.HelpContext = 4006;
            softKey.ButtonStyle = OneOfNBranchStyle.OneOfNAuto;

            var menu = new OneOfNMenuInfo
            {
                HelpContext = softKey.HelpContext,
                Title = softKey.LabelText1,
            };

            menu.Add(Is97d98dBandClass.Band800, "0", null, null, softKey.HelpContext, null);
            menu.Add(Is97d98dBandClass.Band1900, "1", null, null, softKey.HelpContext, null);

            // A missing or non-enum band class entry leaves the menu with a null state object.
            menu.StateObject = dic[Names.Is97d98dBandClass] as IEnumParameter;

            // The first and second menu keys receive the 800 and 1900 MHz labels, matching the
            // order the entries were added above.
            OneOfNSelectionSoftKeyInfo key = menu.Keys[0] as OneOfNSelectionSoftKeyInfo;
            if (key != null)
            {
                key.ButtonStyle = ImmediateActionStyle.Normal;
                key.LabelText2 = Band800MHz;
            }

            key = menu.Keys[1] as OneOfNSelectionSoftKeyInfo;
            if (key != null)
            {
                key.ButtonStyle = ImmediateActionStyle.Normal;
                key.LabelText2 = Band1900MHz;
            }

            softKey.OneOfNMenuInfo = menu;
            softKey.AutoExpandOneOfNMenu = true;

            panel.Add(softKey);

            return softKey;
        }


        #endregion
    }
}
