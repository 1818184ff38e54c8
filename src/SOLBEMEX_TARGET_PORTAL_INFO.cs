using Interop.SolbemexVssApi;

namespace ValvoRa
{
	// -----------------------------------------------------------------------
	/// <summary>
	/// COM data type definitions
	/// </summary>
	// -----------------------------------------------------------------------
	public struct SOLBEMEX_TARGET_PORTAL_INFO
	{
		/// <summary> IP address of the target portal </summary>
		public string s_ipAddress;

		/// <summary> Error code, 0 is success, >0 - unavaliablee - eg. ListenTimedout, ECONNREFUSED, etc </summary>
		public EQL_TARGET_PORTAL_STATUS s_discoverCode;

		/// <summary>
		/// A status code of 0 means the portal was reached; values above 0 give the reason it was
		/// not.
		/// </summary>
		public SOLBEMEX_TARGET_PORTAL_INFO(string ip, EQL_TARGET_PORTAL_STATUS code)
		{
			this.s_ipAddress = ip;
			this.s_discoverCode = code;
		}
	}
}
