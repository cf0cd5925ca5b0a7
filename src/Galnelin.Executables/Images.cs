using System;
using System.Drawing;
using System.Reflection;

namespace Galnelin.Executables
{
	/// <summary>
	/// Images embedded in the program as manifest resources.
	/// </summary>
	class Images
	{
		internal Images()
		{
		}

		/// <summary>
		/// The icon whose resource name ends with the name, e.g. "Courier.ico" finds
		/// "Galnelin.Executables.Courier.ico".
		/// </summary>
		internal Icon GetEmbeddedIcon(String name)
		{
			Assembly assembly = Assembly.GetExecutingAssembly();
			String resource = Array.Find(assembly.GetManifestResourceNames(), delegate(String n) { return n.EndsWith(name); });

			return new Icon(assembly.GetManifestResourceStream(resource));
		}
	}
}
