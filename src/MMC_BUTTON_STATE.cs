namespace ValvoRa
{
	/// <summary>
	/// Summary description for MMC_BUTTON_STATE.
	/// </summary>
	//+++++ MMC_BUTTON_STATE +++++
	public enum MMC_BUTTON_STATE
	{
		/// <summary>
		/// The console's bit flags, starting at 1.
		/// </summary>
		ENABLED = 0x1,
		CHECKED = 0x2,
		HIDDEN = 0x4,
		INDETERMINATE = 0x8,
		BUTTONPRESSED = 0x10,
		FLAGS_ENABLED,
		FLAGS_CHECKED,
		/// <summary>
		/// This is a count of the members above it, not a state.
		/// </summary>
		MMC_BUTTON_STATE_COUNT = 7
	};
}
