namespace Galnelin.Data.N430008 {
	using System;

	/// <summary>
	/// Contains data access properties
	/// </summary>
	internal static class Properties {
		/// <summary>
		/// Backing field for saving the current application key (access point)
		/// </summary>
		private static string akey;

		private static string datadriver;

		/// <summary>
		/// Implementing property to set and get <see cref="akey">ApplicationKey</see>
		/// </summary>
		internal static string ApplicationKey {
			get {
				return akey;
			}
			set {
				// Strips one trailing backslash so that the registry path built from the key has
				// no doubled separator; the value must not be null.
				if (value.EndsWith("\\")) {
					akey = value.Substring(0, value.Length - 1);
				} else {
					akey = value;
				}
			}
		}

		internal static string DataDriver {
			get {
				return datadriver;
			}
			set {
				datadriver = value;
			}
		}	
	}
}
