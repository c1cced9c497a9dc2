// Stand-in for the PDA's soft keyboard (Compact Framework's Microsoft.WindowsCE.Forms.InputPanel),
// a device part: on a desktop the keyboard is the real one, so the panel only keeps its state.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		/// <summary>
		/// Whether the soft keyboard is shown.
		/// </summary>
		public bool Enabled;
	}
}
