using Agilent.SA.InstInterfaces;
using System.Resources;
using Agilent.SA.Application;

namespace Agilent.SA.Measurements
{
	/// <summary>
	/// EmiIOPanelInfo creates/retains the SoftPanel information
	/// </summary>
	/// <remarks>
	/// It redirects the RF and output configuration keys to the EMI specific panels.
	/// </remarks>
	public class EmiIOPanelInfo : IOPanelInfo
	{
		#region Constructor

		/// <summary>
		/// The base constructor builds the RF and output keys; this one then points their branches
		/// at the EMI panels, so the base panels are never opened.
		/// </summary>
		public EmiIOPanelInfo(IDataDictionary data, object[] args) : base(data, args)
		{
			((IBranchInfo)_rf).BranchContext = null;
			((IBranchInfo)_rf).BranchContext = new SoftPanelActivationInfo(typeof(EmiRFIOPanel));

			((IBranchInfo)_outputConfigBtn).BranchContext = null;
			((IBranchInfo)_outputConfigBtn).BranchContext = new SoftPanelActivationInfo(typeof(EmiIOOutputConfigPanel));
		}
		#endregion

	}

}
