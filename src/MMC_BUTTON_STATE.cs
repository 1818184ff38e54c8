namespace ValvoRa
{
	/// <summary>
	/// Summary description for MMC_BUTTON_STATE.
	/// </summary>
	//+++++ MMC_BUTTON_STATE +++++
	public enum MMC_BUTTON_STATE
	{
		/// <summary>
		/// The values count up from 0 in order, so inserting a member shifts every later one.
		/// </summary>
		ENABLED = 0,
		CHECKED,
		HIDDEN,
		INDETERMINATE,
		BUTTONPRESSED,
		FLAGS_ENABLED,
		FLAGS_CHECKED,
		/// <summary>
		/// This is a count of the members above it, not a state.
		/// </summary>
		MMC_BUTTON_STATE_COUNT
	};
}
