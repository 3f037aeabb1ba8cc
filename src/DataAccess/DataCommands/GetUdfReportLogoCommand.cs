using Microsoft.Data.Sqlite;
using prironor.Shared.Results;

namespace prironor.DataAccess.DataCommands
{
	/// <summary>
	/// Reads a user-defined report's own logo: Ok with its bytes, or with null where it has none.
	/// </summary>
	public class GetUdfReportLogoCommand
	{
		private readonly int _udfReportId;

		public GetUdfReportLogoCommand(int udfReportId)
		{
			_udfReportId = udfReportId;
		}

		public IResult Execute(SqliteConnection connection)
		{
			using (var command = connection.CreateCommand())
			{
				command.CommandText = "SELECT LogoImage FROM udf_report WHERE Id = $id";
				command.Parameters.AddWithValue("$id", _udfReportId);
				return new Ok(command.ExecuteScalar() as byte[]);
			}
		}
	}
}
