/*
 * Tests the report functions that read the database, each on a new temporary database built from
 * Schema.sql with known rows. The functions keep values in static caches, so each test resets the
 * caches it relies on before asserting. Some steps then change the stored rows, or switch to a
 * missing database, to show that a cached value survives until the matching reset call.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using prironor.Client.Reports.Services;
using prironor.DataAccess;
using Xunit;

namespace prironor.Tests
{
	/// <summary>
	/// The report functions that read the store, each on a database made from the shipped schema.
	/// </summary>
	public class ReportDataTests
	{
		private static readonly byte[] OrganizationLogo = { 1, 2, 3 };
		private static readonly byte[] ReportLogo = { 7, 7 };
		/// <summary>
		/// The tests never create this file, so opening it read-only fails and the functions take
		/// their placeholder and fallback paths.
		/// </summary>
		private static readonly string MissingDatabase = Path.Combine(Path.GetTempPath(), "prironor-missing.db");

		private static void UseNewDatabase()
		{
			// A unique file per call keeps one test from seeing another's rows.
			DataService.DatabasePath = Path.Combine(Path.GetTempPath(), $"prironor-{Guid.NewGuid()}.db");
			Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema.sql")));
			// Values are positional, so they follow the column order in Schema.sql; the logo blob
			// is bound as $value.
			Execute("INSERT INTO organization VALUES ('Acme Surveying', 'Measured twice', $value, 'Start', 'hide', 'Crew', 'Note', 'Miles', 'Hours')", OrganizationLogo);
			Execute("INSERT INTO translation VALUES (1, 'Cheque', 'cheque'), (3, 'Postcode', 'postcode')");
			// Report 7 has its own logo and report 8 has none, so that the fallback can be
			// checked.
			Execute("INSERT INTO udf_report VALUES (7, $value), (8, NULL)", ReportLogo);
		}

		private static void Execute(string sql, object value = null)
		{
			using (var connection = new SqliteConnection($"Data Source={DataService.DatabasePath}"))
			using (var command = connection.CreateCommand())
			{
				connection.Open();
				command.CommandText = sql;
				// When no value is given, $value is bound as DBNull.
				command.Parameters.AddWithValue("$value", value ?? DBNull.Value);
				command.ExecuteNonQuery();
			}
		}

		[Fact]
		public void HeaderShowsPlaceholdersUntilTheValuesLoad()
		{
			DataService.DatabasePath = MissingDatabase;
			ReportFunctions.ResetCommonValues();
			Assert.Equal("!Organization Name!", ReportFunctions.GetOrganizationName());
			Assert.Equal("!Tag Line!", ReportFunctions.GetReportTagLine());

			UseNewDatabase();
			ReportFunctions.ResetCommonValues();
			Assert.Equal("Acme Surveying", ReportFunctions.GetOrganizationName());
			Assert.Equal("Measured twice", ReportFunctions.GetReportTagLine());
		}

		[Fact]
		public void OrganizationLogoIsCachedUntilReset()
		{
			UseNewDatabase();
			ReportFunctions.ResetCommonValues();
			Assert.Equal(OrganizationLogo, ReportFunctions.GetReportLogo());
			Assert.True(ReportFunctions.GetLogoExists());

			// The stored logo is cleared, but the cached one stays until ResetCommonValues below.
			Execute("UPDATE organization SET LogoImage = NULL");
			Assert.True(ReportFunctions.GetLogoExists());
			ReportFunctions.ResetCommonValues();
			Assert.Null(ReportFunctions.GetReportLogo());
			Assert.False(ReportFunctions.GetLogoExists());
		}

		[Fact]
		public void ReportLogoIsCachedForOneReportAndFallsBackToTheOrganizationLogo()
		{
			UseNewDatabase();
			ReportFunctions.ResetCommonValues();
			ReportFunctions.ResetReportSpecifics(7);
			Assert.Equal(ReportLogo, ReportFunctions.GetUserReportLogo(7));

			byte[] changedLogo = { 9 };
			Execute("UPDATE udf_report SET LogoImage = $value WHERE Id = 7", changedLogo);
			// Resetting for another report id keeps report 7's cached logo, while resetting for 7
			// rereads it; the test expects a long id of 7L to reach the same cache.
			ReportFunctions.ResetReportSpecifics(8);
			Assert.Equal(ReportLogo, ReportFunctions.GetUserReportLogo(7L));
			ReportFunctions.ResetReportSpecifics(7);
			Assert.Equal(changedLogo, ReportFunctions.GetUserReportLogo(7L));

			// Report 8's NULL logo and report 9's failed read on the missing database both fall
			// back to the cached organization logo.
			Assert.Equal(OrganizationLogo, ReportFunctions.GetUserReportLogo(8));
			DataService.DatabasePath = MissingDatabase;
			Assert.Equal(OrganizationLogo, ReportFunctions.GetUserReportLogo(9));
		}

		[Fact]
		public void LabelsAreTranslatedOnceTheTranslationsLoad()
		{
			// The only test that reads translations, which stay cached once loaded.
			DataService.DatabasePath = MissingDatabase;
			// With no database, each label is expected as its keyword between exclamation marks.
			Assert.Equal("!Check!", ReportFunctions.GetCheckText());
			Assert.Equal("!State!", ReportFunctions.GetStateText());

			UseNewDatabase();
			Assert.Equal("Cheque", ReportFunctions.GetCheckText());
			// State has no translation row, so it is expected as Unknown rather than a
			// placeholder.
			Assert.Equal("Unknown", ReportFunctions.GetStateText());
			Assert.Equal("Postcode", ReportFunctions.GetZipCodeText());
		}

		[Fact]
		public void ItemLabelsEndInAColonAndHideWhenStoredAsHide()
		{
			UseNewDatabase();
			ReportFunctions.ResetCommonValues();
			// Indices 1 to 6 map to the six item label columns and get a colon appended, even when
			// the stored label is hide; 0 and 7 fall outside and give empty text.
			Assert.Equal(
				new[] { "", "Start:", "hide:", "Crew:", "Note:", "Miles:", "Hours:", "" },
				new[] { 0, 1, 2, 3, 4, 5, 6, 7 }.Select(ReportFunctions.GetItemLabelText));
			Assert.True(ReportFunctions.GetItemLabelVisible(1));
			Assert.False(ReportFunctions.GetItemLabelVisible(2));
		}
	}
}
