namespace Galnelin.Executables.N100003a
{
	/// <summary>
	/// What the whole program shares; the start fills it before anything else runs.
	/// </summary>
	internal static class Resources
	{
		internal static SettingsManager Settings;
		internal static DataProvider dProvider;
		/// <summary>
		/// Messages handed to the mail server since the start.
		/// </summary>
		internal static int MessageCount;
	}
}
