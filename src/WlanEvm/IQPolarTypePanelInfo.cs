/*
 * Builds the I/Q Polar panel, a three-key menu that sets the VecConstln parameter to vector and
 * constellation, vector only, or constellation only. CreateKeys makes the keys and a one-of-N
 * group bound to that parameter, and AddKeys registers the group and places the keys on the panel.
 * ConnectEvents and DisconnectEvents attach and detach handlers that run when a disabled Vector or
 * Vec&Constln key is pressed. Each of those handlers posts the advisory message that the parameter
 * defines for its disabled enum member.
 */
using System;

using Keysight.SA.Data;

using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.Graph.DrawEngine;
using Agilent.SA.InstInterfaces;
using Agilent.SA.AppCommon;
using Agilent.SA.Measurements.WlanEvm;
using Agilent.SA.Measurements.WlanEvm.Native;
using Agilent.SA.PlatformDatabase;
using Agilent.SA.Types;

namespace Agilent.SA.Measurements.WlanEvm
{
    /// <summary>
    /// I/Q Polar
    /// </summary>
    internal class IQPolarTypePanelInfo : SoftPanelInfo
    {
        /// <summary>
        /// The group that binds the three keys to the VecConstln parameter, with each key's
        /// ButtonData set to its VecConstlnEnum member.
        /// </summary>
        protected OneOfNInfoList selections;
        protected IOneOfNSelectionSoftKeyInfo _vecAndConstln;
        protected IOneOfNSelectionSoftKeyInfo _vector;
        protected IOneOfNSelectionSoftKeyInfo _constln;

        public IQPolarTypePanelInfo(IDataDictionary data) : this(data, new object[] { }) { }
        public IQPolarTypePanelInfo(IDataDictionary data, object[] args) : base(data, args)
        {
            this.Name = "IQPolarType";
            this.Title = "I/Q Polar";
            this.HelpContext = 46418;

            // CreateKeys must run before AddKeys, which reads selections and the three key fields.
            CreateKeys(args);
            AddKeys(args);
        }

        protected virtual void CreateKeys(object[] args)
        {
            selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _vecAndConstln, _vector, _constln });
            selections.BindParameter = _dataDictionary.SafeGet<IParameter>(NameStrings.VecConstln);

            _vecAndConstln = SoftKeyInfoFactory.CreateInstance(_vecAndConstln);
            _vecAndConstln.LabelText1 = "Vec&&Constln";
            _vecAndConstln.HelpContext = 46418;
            _vecAndConstln.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            _vecAndConstln.ButtonData = VecConstlnEnum.VecAndConstln;
            // After a pick, each key branches back to the previous panel.
            _vecAndConstln.BranchContext = SoftPanelInfo.ReturnToPrevious;
            selections.Add(_vecAndConstln);
            _vector = SoftKeyInfoFactory.CreateInstance(_vector);
            _vector.LabelText1 = "Vector";
            _vector.HelpContext = 46418;
            _vector.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            _vector.ButtonData = VecConstlnEnum.Vector;
            _vector.BranchContext = SoftPanelInfo.ReturnToPrevious;
            selections.Add(_vector);
            _constln = SoftKeyInfoFactory.CreateInstance(_constln);
            _constln.LabelText1 = "Constellation";
            _constln.HelpContext = 46418;
            _constln.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Normal;
            _constln.ButtonData = VecConstlnEnum.Constln;
            _constln.BranchContext = SoftPanelInfo.ReturnToPrevious;
            selections.Add(_constln);
        }

        protected virtual void AddKeys(object[] args)
        {
            // The group is registered first, and the keys are then placed in the same order in
            // which they were grouped.
            OneOfNInfoListCollection.Add(selections);
            this.Add(_vecAndConstln);
            this.Add(_vector);
            this.Add(_constln);
        }
        /// <summary>
        /// Only Vector and Vec&amp;Constln get disabled-click handlers, so pressing a disabled
        /// Constellation key posts nothing from this class.
        /// </summary>
        protected override void ConnectEvents()
        {
            base.ConnectEvents();

            _vecAndConstln.DisabledClick += new EventHandler(VecAndConstlnDisabledClick);
            _vector.DisabledClick += new EventHandler(VectorDisabledClick);
        }

        protected override void DisconnectEvents()
        {
            base.DisconnectEvents();

            // Removing a newly built delegate over the same method and instance detaches the
            // handler added in ConnectEvents, because delegates compare equal by target and
            // method.
            _vecAndConstln.DisabledClick -= new EventHandler(VecAndConstlnDisabledClick);
            _vector.DisabledClick -= new EventHandler(VectorDisabledClick);
        }

        /// <summary>
        /// Looks up the enum member info for VecAndConstln and posts its DisabledErrorMessage as an
        /// advisory; if no message service is registered, nothing is shown.
        /// </summary>
        private void VecAndConstlnDisabledClick(Object sender, EventArgs e)
        {
            IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();
            if (ims != null)
            {
                EnumMemberInfo info = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.VecConstln).GetEnumMemberInfo(VecConstlnEnum.VecAndConstln);
                ims.PostAdvisoryMsg(info.DisabledErrorMessage);
            }
        }

        /// <summary>
        /// Works the same way as the handler above, but uses the Vector member's disabled message.
        /// </summary>
        private void VectorDisabledClick(Object sender, EventArgs e)
        {
            IMessageService ims = InstrumentServiceProvider.GetService<IMessageService>();
            if (ims != null)
            {
                EnumMemberInfo info = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.VecConstln).GetEnumMemberInfo(VecConstlnEnum.Vector);
                ims.PostAdvisoryMsg(info.DisabledErrorMessage);
            }
        }
    }
}
