using prironor.Shared.Results;

namespace prironor.Shared.Interfaces.Services
{
	/// <summary>
	/// The contract under which the hosting program finds a customer extension through MEF and sets it up.
	/// </summary>
	public interface ICustomerExtension
	{
		bool IsCustomizationActive { get; }

		int VersionMajor { get; }

		int VersionMinor { get; }

		IResult Setup();
	}
}

// Extensions import this namespace for the exceptions they may raise; none is needed yet.
namespace prironor.Shared.Interfaces.Exceptions
{
}
