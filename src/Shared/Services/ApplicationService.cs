using prironor.Enum;

namespace prironor.Shared.Services
{
	public static class ApplicationService
	{
		/// <summary>
		/// The edition, which the hosting program sets.
		/// </summary>
		public static ApplicationTypeEnum ApplicationType { get; set; }
	}
}
