/*
 * Holds the registry path, under LocalMachine, that contains the per-application settings keys.
 */
namespace Galnelin.Data.N430010
{
	internal static class Constants
	{
		internal const string KEY_GALNELIN = @"SOFTWARE\Galnelin";

	}
}
