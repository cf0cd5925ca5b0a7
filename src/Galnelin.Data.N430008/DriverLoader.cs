namespace Galnelin.Data.N430008 {
	using System;
	using System.Reflection;

	using Galnelin.Interfaces.N200013;

	/// <summary>
	/// Class for loading specified dataaccess driver
	/// </summary>
	internal class DriverLoader {
		
		/// <summary>
		/// Assembly to load
		/// </summary>
		private static Assembly driver;

		/// <summary>
		/// Create an instance of <see cref="DriverLoader"/>
		/// </summary>
		internal DriverLoader() {}

		/// <summary>
		/// Load a <see cref="Assembly">assembly</see>
		/// </summary>
		/// <param name="file"></param>
		internal void Load(string file) {
			// The loaded assembly is held in a static field, so every DriverLoader and every
			// Resources instance shares the driver loaded last.
			driver = Assembly.LoadFrom(file);
		}

		/// <summary>
		/// Create an <see cref="IDbQuery"/> object
		/// </summary>
		/// <returns><see cref="IDbQuery"/> object</returns>
		internal static IDbQuery CreateDbQuery() {
			// Takes the first exported public class that implements IDbQuery; if the driver
			// exports several, the order returned by GetExportedTypes decides which one is used.
			foreach (Type t in driver.GetExportedTypes()) {
				if (t.IsClass && t.IsPublic && t.GetInterface(typeof(IDbQuery).FullName) != null) {
					return (IDbQuery) driver.CreateInstance(t.FullName);
				}
			}
			// Reached when no exported class implements the interface.
			throw new BadImageFormatException(string.Format("Cannot find a public class implementing {0}", typeof(IDbQuery).FullName));
		}

	}

}
