namespace Galnelin.Executables.N100003a.Data
{
	/// <summary>
	/// The subject and message of a service.
	/// </summary>
	internal class ServiceGetter : MessageBase
	{
		internal ServiceGetter() : base("Services", "ServiceID")
		{
		}
	}
}
