using System;
using Agilent.SA.Application;
using Agilent.SA.Application.ResourceCatalog;
using Agilent.SA.AppCommon;
using Agilent.SA.InstInterfaces;
using Agilent.SA.Physics;
using Agilent.SA.Utils;
using Keysight.SA.Data;

namespace Agilent.SA.Measurements.ComplexSpectrum
{
	/// <summary>
	/// Summary description for BwPanel.  Allows user to set resolution BW
	/// </summary>
	public class BwPanelInfo : SoftPanelInfo
	{
		#region Class Members
		protected IActiveFunctionSoftKeyInfo _resbw = null;
		private IFrequencyParameter m_resBw = null;
		private IBooleanParameter m_resBwAutoMan = null;

		#endregion

		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public BwPanelInfo( IDataDictionary data ) : this( data, new Object[1] )
		{}

		public BwPanelInfo( IDataDictionary data, object[] args)
			: base( data, args )
		{
			m_resBw = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_ResBw");
			m_resBwAutoMan = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_ResBwAutoMan");

			// Keeps the key's enabled state in step with the parameter for the life of the panel.
			m_resBw.EnabledChanged += new EventHandler(OnResBw_EnabledChanged);

			Name  = "BwPanel";
			Title = SoftpanelResources.BWTitle;
			// Help Mapping 
			HelpContext = 10052;

			CreateKeys( args );
			AddKeys( args );
			// The resolution BW key is the active function when the panel opens.
			ActiveFunction = _resbw;

			// update *each* IInputSoftKeyInfo with appropriate user parameter limits and info
			OnResBw_EnabledChanged(this, EventArgs.Empty);
		}
		#endregion 

		#region Protected Methods

		/// <summary>
		/// Create all the key infos.
		/// </summary>
		/// <param name="args"></param>
		protected virtual void CreateKeys( Object[] args )
		{
 			_resbw = SoftKeyInfoFactory.CreateInstance(_resbw);
			_resbw.SetMultilineLabels(SoftpanelResources.ResBw);
			_resbw.Position = 0;
			_resbw.SelectedDataParameter = m_resBw;
			_resbw.SelectedBooleanParameter = m_resBwAutoMan;
			_resbw.BinaryLeftText	= SoftpanelResources.Auto;
			_resbw.BinaryRightText	= SoftpanelResources.Man;
			_resbw.HelpContext = 10013; 
			_resbw.ButtonStyle = ActiveFunctionStyle.ActivateOnFocusReturnValue;
		}

		/// <summary>
		/// add keys to the panel.
		/// </summary>
		/// <param name="args"></param>
		protected virtual void AddKeys( Object[] args )
		{
			// add keys to the panel
			if ( _resbw != null )
			{
				Add(_resbw );
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Sets whether the resbw key is enabled or not.
		/// </summary>
		private void OnResBw_EnabledChanged(object sender, EventArgs e)
		{
			// Disabling is used rather than hiding, because a hidden key would still respond.
			if (m_resBw.Enabled == false) // setting visibility to false does not prevent key from responding to CCL
			{
				_resbw.Enabled = false;
				return; // nothing to do
			}
			_resbw.Enabled = true;
 		}
		#endregion
	}
}
