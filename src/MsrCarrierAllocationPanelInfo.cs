using System;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Geometry;
using Agilent.SA.Application;
using Agilent.SA.AppCommon;
using Agilent.SA.Utils;

namespace Agilent.SA.Measurements
{
    /// <summary>
    /// Summary description for MsrCarrierAllocationPanelInfo.
    /// </summary>
    public class MsrCarrierAllocationPanelInfo : SoftPanelInfo
    {
        #region data members
        protected IOneOfNSelectionSoftKeyInfo _contiguous;
        protected IOneOfNSelectionBranchSoftKeyInfo _nonContiguous;
        #endregion


        /// <summary>
        /// initialize the Panel with the dictionary
        /// </summary>
        /// <param name="dic"></param>
        public MsrCarrierAllocationPanelInfo(IDataDictionary dic, Object[] args)
            : base(dic, args)
        {
            // Creates the soft keys before the selection list is built, because the list captures
            // the key references and would otherwise hold nulls.
            InitializePanel();

            //now we can safely create the OneOfNInfoList
            OneOfNInfoList infoList = new OneOfNInfoList(new IOneOfNSelectionInfo[]
						{
                            _contiguous,
							_nonContiguous
						});

            //bind the parameter to the info list
            infoList.BindParameter =
                dic.SafeGet<Keysight.SA.Data.IParameter>(
                    "CarrierAllocation");
            // Binding the list to "CarrierAllocation" makes the key whose ButtonData matches the
            // parameter value the selected one.
            OneOfNInfoListCollection.Add(infoList);
        }

        /// <summary>
        /// Create the softkeys and set their properties.
        /// </summary>
        private void InitializePanel()
        {
            // Both fields are still null when passed in, so the factory can only use the declared
            // field type to choose what to create.
            _contiguous = SoftKeyInfoFactory.CreateInstance(_contiguous);
            _nonContiguous = SoftKeyInfoFactory.CreateInstance(_nonContiguous);

            _contiguous.ButtonData = Msr.CarrierAllocationType.Contiguous;
            _contiguous.ButtonStyle = ImmediateActionStyle.Normal;
            _contiguous.Enabled = true;
            _contiguous.HelpContext = 45087;
            _contiguous.KeyState = SoftKeyStates.Normal;
            _contiguous.LabelText1 = "Contiguous";
            _contiguous.Name = "_contiguous";
            _contiguous.Position = 0;
            _contiguous.UserEnabled = true;
            _contiguous.Visible = true;

			//Non-Contiguous branch key
			_nonContiguous.BranchContext = new SoftPanelActivationInfo(typeof(MsrNonContiguousPanelInfo));
			_nonContiguous.ButtonData = Msr.CarrierAllocationType.NonContiguous;
            _nonContiguous.ButtonStyle = BranchStyle.SelectLabel;
			_nonContiguous.Enabled = true;
			_nonContiguous.HelpContext = 45088;
			_nonContiguous.KeyState = SoftKeyStates.Normal;			
			_nonContiguous.LabelText1 = "Non-";
			_nonContiguous.LabelText2 = "Contiguous";
			_nonContiguous.Name = "_nonContiguous";
            _nonContiguous.Position = 1;
			_nonContiguous.UserEnabled = true;
			_nonContiguous.Visible = true;

			//add the softkeys to the panel
			Add(_contiguous);
			Add(_nonContiguous);

			//set the Panel's name, title and help
            Name = "MsrCarrierAllocPanelInfo";
			Title = "Carrier Alloc";
			HelpContext = 45087;
        }

		protected override void ConnectEvents()
		{
			base.ConnectEvents();

			// Uses a null-checked cast, so a dictionary without an int "AllocationBreakPoint"
			// leaves the key without break-point text and throws nothing.
			Keysight.SA.Data.IIntParameter breakpoint = _dataDictionary.SafeGet("AllocationBreakPoint") as Keysight.SA.Data.IIntParameter;
			if (breakpoint != null)
			{
                // Subscribes once per connect; DisconnectEvents removes it again, so a panel that
                // is not shown is not refreshed.
                breakpoint.AfterValueChanged += new EventHandler(UpdatePanel);
			}

			// Show the current break point on the non-contiguous key
			UpdatePanel(this, null);
		}

		protected override void DisconnectEvents()
		{
			base.DisconnectEvents();

            Keysight.SA.Data.IIntParameter breakpoint = _dataDictionary.SafeGet("AllocationBreakPoint") as Keysight.SA.Data.IIntParameter;
			if (breakpoint != null)
			{
                // A new delegate on the same instance method compares equal to the one added, so
                // this removes the earlier subscription.
                breakpoint.AfterValueChanged -= new EventHandler(UpdatePanel);
			}
		}

        /// <summary>
        /// Update the break point text shown on the non-contiguous key
        /// Called by AfterValueChanged event from the break point parameter
        /// </summary>
        /// <param name="sender">Sender of event</param>
        /// <param name="e">Event arguments</param>
        private void UpdatePanel(object sender, EventArgs e)
        {
            // Reads the break point inside the delegate, so the text uses the value current when
            // the UI thread runs it, not when the event fired.
            System.Windows.Forms.MethodInvoker mi = new System.Windows.Forms.MethodInvoker(() =>
            {

                Keysight.SA.Data.IIntParameter breakpoint = _dataDictionary.SafeGet("AllocationBreakPoint") as Keysight.SA.Data.IIntParameter;
                if (breakpoint != null)
                {
                    // For a break point of 3 the key shows "Break at Carr 3".
                    _nonContiguous.SupplementalText = string.Format("Break at Carr {0}", breakpoint.Value);
                }
            });

            // The parameter event may arrive off the UI thread, so the key update is queued to the
            // control's thread.
            ControlsHelper.SafeBeginInvoke(ParentControl, mi);
        }
    }
}
