using System.Collections.Generic;
using prironor.DataAccess.DataCommands;
using prironor.Shared.Results;

namespace prironor.Shared.Interfaces.Services
{
	public interface IDataService
	{
		/// <summary>
		/// The one record of type T, or null where there is none.
		/// </summary>
		T Get<T>();

		IEnumerable<T> GetCollection<T>();

		/// <summary>
		/// Ok with the report's logo bytes (null where it has none), or a result that is not Ok.
		/// </summary>
		IResult Command(GetUdfReportLogoCommand command);
	}
}
