using prironor.Shared.Interfaces.Services;
using prironor.Shared.Results;

namespace prironor.Client.Common.Services
{
	/// <summary>
	/// Base of a customer extension: the subclass sets its state in its constructor and does its work in Setup.
	/// </summary>
	public abstract class CustomizationService : ICustomerExtension
	{
		public bool IsCustomizationActive { get; protected set; }

		public int VersionMajor { get; protected set; }

		public int VersionMinor { get; protected set; }

		public abstract IResult Setup();
	}
}
