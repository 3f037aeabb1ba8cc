/*
 * Tests the report functions that format values without the database: hours as h:mm, yes/no text,
 * English ordinal suffixes, null checks, custom field values by column type, and the edition
 * check. The current culture and ApplicationType are static settings, so each test that changes
 * one restores it in a finally block.
 */
using System.Globalization;
using prironor.Client.Reports.Services;
using prironor.Enum;
using prironor.Shared.Services;
using Xunit;

// ReportFunctions keeps static caches and settings that the tests share.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace prironor.Tests
{
	public class ReportFormattingTests
	{
		[Fact]
		public void HoursShowAsHoursAndPaddedMinutes()
		{
			// 27.5 hours is 27 hours and 0.5 × 60 = 30 minutes; 1.05 gives 0.05 × 60 = 3 minutes,
			// padded to 03; null counts as zero.
			Assert.Equal("27:30", ReportFunctions.HoursToHoursMinutes(27.5m));
			Assert.Equal("1:03", ReportFunctions.HoursToHoursMinutes(1.05m));
			Assert.Equal("0:00", ReportFunctions.HoursToHoursMinutes(null));
		}

		[Fact]
		public void YesNoSuffixAndNullChecks()
		{
			Assert.Equal("Yes", ReportFunctions.ConvertYesNo("y"));
			Assert.Equal("No", ReportFunctions.ConvertYesNo("N"));
			Assert.Equal("No", ReportFunctions.ConvertYesNo(null));
			Assert.Null(ReportFunctions.ConvertNumberSuffix(null));
			// Zero gets no suffix.
			Assert.Equal("0", ReportFunctions.ConvertNumberSuffix(0));
			Assert.Equal("1st", ReportFunctions.ConvertNumberSuffix(1));
			Assert.Equal("2nd", ReportFunctions.ConvertNumberSuffix(2));
			Assert.Equal("3rd", ReportFunctions.ConvertNumberSuffix(3));
			Assert.Equal("4th", ReportFunctions.ConvertNumberSuffix(4));
			// 11 takes th, while 21 and 103 take the suffix of their last digit, and 112 is
			// treated as a teen through its last two digits.
			Assert.Equal("11th", ReportFunctions.ConvertNumberSuffix(11));
			Assert.Equal("21st", ReportFunctions.ConvertNumberSuffix(21));
			Assert.Equal("112th", ReportFunctions.ConvertNumberSuffix(112));
			Assert.Equal("122nd", ReportFunctions.ConvertNumberSuffix(122));
			Assert.Equal("103rd", ReportFunctions.ConvertNumberSuffix(103));
			Assert.True(ReportFunctions.GetIsNull(null));
			Assert.False(ReportFunctions.GetIsNull(""));
		}

		[Fact]
		public void CustomFieldValuesFormatByColumnType()
		{
			var culture = CultureInfo.CurrentCulture;
			// en-GB fixes the day-first date order and the pound symbol that these expectations
			// rely on.
			CultureInfo.CurrentCulture = new CultureInfo("en-GB");
			try
			{
				Assert.Equal("text", ReportFunctions.FormatCustomFieldValue("text", (int)CustomFieldColumnTypes.String));
				Assert.Equal("13/12/2026", ReportFunctions.FormatCustomFieldValue("2026-12-13 14:05", (int)CustomFieldColumnTypes.Date));
				Assert.Equal("13/12/2026 14:05", ReportFunctions.FormatCustomFieldValue("2026-12-13 14:05", (int)CustomFieldColumnTypes.DateTime));
				Assert.Equal("on", ReportFunctions.FormatCustomFieldValue("on", (int)CustomFieldColumnTypes.Bool));
				Assert.Equal("Red", ReportFunctions.FormatCustomFieldValue("Red", (int)CustomFieldColumnTypes.List));
				Assert.Equal("£1,234.50", ReportFunctions.FormatCustomFieldValue("1234.5", (int)CustomFieldColumnTypes.Currency));
				Assert.Equal("14:05", ReportFunctions.FormatCustomFieldValue("14:05", (int)CustomFieldColumnTypes.Time));
				// Type 0 matches no column type, so the text comes back unchanged.
				Assert.Equal("as is", ReportFunctions.FormatCustomFieldValue("as is", 0));
				// Text that does not parse as the column's type yields null rather than an
				// exception.
				Assert.Null(ReportFunctions.FormatCustomFieldValue("soon", (int)CustomFieldColumnTypes.Date));
				Assert.Null(ReportFunctions.FormatCustomFieldValue("soon", (int)CustomFieldColumnTypes.DateTime));
				Assert.Null(ReportFunctions.FormatCustomFieldValue("much", (int)CustomFieldColumnTypes.Currency));
				Assert.Null(ReportFunctions.FormatCustomFieldValue("late", (int)CustomFieldColumnTypes.Time));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void OnlyProfessionalAndReserved1AreTheProVersion()
		{
			// Relies on ApplicationType still being at its default, TimeEntry, which is not a pro
			// edition.
			Assert.False(ReportFunctions.GetIsProVersion());
			try
			{
				ApplicationService.ApplicationType = ApplicationTypeEnum.Professional;
				Assert.True(ReportFunctions.GetIsProVersion());
				ApplicationService.ApplicationType = ApplicationTypeEnum.Reserved1;
				Assert.True(ReportFunctions.GetIsProVersion());
			}
			finally
			{
				// Restores the default so that later tests see the non-pro edition.
				ApplicationService.ApplicationType = ApplicationTypeEnum.TimeEntry;
			}
		}
	}
}
