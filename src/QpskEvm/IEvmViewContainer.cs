using System.ComponentModel;
using System.Windows.Forms;
using Agilent.SA.Application.Controls;
using Agilent.SA.InstInterfaces;

namespace Agilent.SA.Measurements.QpskEvm
{
	/// <summary>
	/// Interface to QpskEvm view container forms
	/// </summary>
	public interface IEvmViewContainer : IMeasurementViewContainer, IContainerControl, ISynchronizeInvoke
	{
		/// <summary>
		/// Raised when the X delta of a selected sub view changes; this interface adds no other
		/// members of its own.
		/// </summary>
		event System.EventHandler XDeltaChanged;
	}
}
