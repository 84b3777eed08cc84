namespace Agilent.SA.UI.VSA.Common
{
    internal partial class ObwSetupPanel
    {
        /// <summary>
        /// The occupied bandwidth is measured on a spectrum, so it is allowed while the active
        /// trace shows frequency-domain data.
        /// </summary>
        private bool ObwAllowed
        {
            get { return ActiveTrc != null && ActiveTrc.IsMkrFreq; }
        }
    }
}
