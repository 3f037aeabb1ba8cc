/*
 * Maps database rows onto objects by reflection. Each read opens a new read-only SQLite connection
 * to the current DatabasePath, runs the query stored for the requested type, and copies each
 * non-null column into the property of the same name. Get returns the first mapped row. Command
 * runs a logo command and turns any exception into a Failed result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Microsoft.Data.Sqlite;
using prironor.DataAccess.DataCommands;
using prironor.Shared.DTOs.General;
using prironor.Shared.DTOs.Reports;
using prironor.Shared.Interfaces.Services;
using prironor.Shared.Results;

namespace prironor.DataAccess
{
	/// <summary>
	/// Reads the SQLite database made from Schema.sql.
	/// </summary>
	[Export(typeof(IDataService))]
	public class DataService : IDataService
	{
		// The query for each record type; its column names are the type's property names.
		private static readonly Dictionary<Type, string> _queries = new Dictionary<Type, string>
		{
			[typeof(ReportCommonDto)] = "SELECT * FROM organization",
			[typeof(TranslationDto)] = "SELECT * FROM translation"
		};

		/// <summary>
		/// The database file's path, which the hosting program sets.
		/// </summary>
		public static string DatabasePath { get; set; } = "prironor.db";

		public T Get<T>()
		{
			return GetCollection<T>().FirstOrDefault();
		}

		public IEnumerable<T> GetCollection<T>()
		{
			var items = new List<T>();
			using (var connection = Open())
			using (var command = connection.CreateCommand())
			{
				// A type with no entry here throws KeyNotFoundException; unlike Command, these
				// reads let exceptions reach the caller.
				command.CommandText = _queries[typeof(T)];
				using (var reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						var item = Activator.CreateInstance<T>();
						for (var i = 0; i < reader.FieldCount; i++)
						{
							var value = reader.GetValue(i);
							// NULL columns are skipped, leaving the property at its default, such
							// as a null LogoImage.
							if (value is DBNull) continue;

							var property = typeof(T).GetProperty(reader.GetName(i));
							// Blobs are assigned as is; other values are converted, so a SQLite
							// integer read as long fits an int property such as KeywordId.
							property.SetValue(item, value is byte[] ? value : Convert.ChangeType(value, property.PropertyType));
						}
						items.Add(item);
					}
				}
			}
			return items;
		}

		public IResult Command(GetUdfReportLogoCommand command)
		{
			try
			{
				using (var connection = Open())
				{
					return command.Execute(connection);
				}
			}
			catch (Exception ex)
			{
				return new Failed(ex.Message);
			}
		}

		private static SqliteConnection Open()
		{
			var builder = new SqliteConnectionStringBuilder { DataSource = DatabasePath, Mode = SqliteOpenMode.ReadOnly };
			var connection = new SqliteConnection(builder.ToString());
			connection.Open();
			return connection;
		}
	}
}
