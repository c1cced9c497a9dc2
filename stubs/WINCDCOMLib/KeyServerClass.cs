// Stand-in for the Rockey dongle's COM server (WINCDCOMLib.KeyServerClass), a licence device that
// can't be had here: it always answers that no dongle is present, so the licence check stays in force.
namespace WINCDCOMLib
{
	public class KeyServerClass
	{
		/// <summary>
		/// No dongle answers: the count of keys with the right is always 0.
		/// </summary>
		public void CheckRockey(int nKey, out int nKeyRightCount)
		{
			nKeyRightCount = 0;
		}

		/// <summary>
		/// No dongle holds a user count.
		/// </summary>
		public void GetUserNumber(out uint nUserCount)
		{
			nUserCount = 0;
		}
	}
}
