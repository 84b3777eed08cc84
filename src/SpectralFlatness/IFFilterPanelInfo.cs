/*
 * Builds the soft panel that picks the IF filter shape, offering Gaussian and Flattop keys as one
 * mutually exclusive set. The constructor sets the panel's name, title and help context, then
 * calls CreateKeys and AddKeys in that order. CreateKeys builds both keys and places them in a
 * OneOfN list bound to the FilterType parameter, and AddKeys then registers that list and the keys
 * with the panel.
 */
using System.Resources;
using Agilent.SA.MAC;
using Agilent.SA.Application;
using Agilent.SA.InstInterfaces;


namespace Agilent.SA.Measurements.SpectralFlatness
{
	internal class IFFilterPanelInfo : SoftPanelInfo
	{
		/// <summary>
		/// Group that makes the Gaussian and Flattop keys a one-of-N choice; AddKeys reads it, so
		/// CreateKeys must run first.
		/// </summary>
		protected OneOfNInfoList selections;
		protected IOneOfNSelectionSoftKeyInfo _Gaussian;
		protected IOneOfNSelectionSoftKeyInfo _Flattop;

        protected IDataDictionary m_data;
        public IFFilterPanelInfo(IDataDictionary data)
            :base(data)
		{
            m_data = data;
			ResourceManager res = new ResourceManager(typeof(IFFilterPanelInfo));
			
			Name = "IFFilter";
            Title = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.FilterType);
			HelpContext = 45708;

			CreateKeys(res);
			AddKeys();
		}

		/// <summary>
		/// Each key carries its RBWType value as ButtonData and returns to the previous panel when
		/// pressed; Position 0 is Gaussian and 1 is Flattop, and both share the panel's help
		/// context.
		/// </summary>
		protected virtual void CreateKeys( ResourceManager res )
		{
            selections = new OneOfNInfoList(new IOneOfNSelectionInfo[] { _Flattop, _Gaussian });

            selections.BindParameter = _dataDictionary.SafeGet<Keysight.SA.Data.IParameter>(NameStrings.FilterType);

            _Gaussian = SoftKeyInfoFactory.CreateInstance(_Gaussian);
			_Gaussian.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Gaussaian);
			_Gaussian.Position = 0;
			_Gaussian.HelpContext = 45708;
			_Gaussian.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Manual;
			_Gaussian.ButtonData = Agilent.SA.MAC.PhysicsEnums.RBWType.Gaussian;
            _Gaussian.BranchContext = SoftPanelInfo.ReturnToPrevious;

			selections.Add(_Gaussian);

			_Flattop = SoftKeyInfoFactory.CreateInstance(_Flattop);
			_Flattop.LabelText1 = ApplicationResourceHelper.GetMessage(ApplicationResourceHelper.SoftpanelKeys.Flattop);
			_Flattop.Position = 1;
			_Flattop.HelpContext = 45708;
			_Flattop.ButtonStyle = Agilent.SA.AppCommon.ImmediateActionStyle.Manual;
			_Flattop.ButtonData = Agilent.SA.MAC.PhysicsEnums.RBWType.Flattop;
            _Flattop.BranchContext = SoftPanelInfo.ReturnToPrevious;

			selections.Add(_Flattop);
		}

		/// <summary>
		/// The null checks skip a key that a derived CreateKeys did not create, so an override may
		/// build fewer keys.
		/// </summary>
		protected virtual  void AddKeys()
		{
			OneOfNInfoListCollection.Add(selections);
            if (_Flattop != null)
            {
                Add(_Flattop);
            }
            if (_Gaussian != null)
            {
                Add(_Gaussian);
            }
		}
	}
}
