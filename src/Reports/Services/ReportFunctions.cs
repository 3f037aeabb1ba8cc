/*
 * Supplies the static helper functions that Telerik report expressions call under the "Rpt"
 * namespace: translated labels, organization name and tag line, logos, item label text and
 * visibility, and formatting of hours, yes/no flags, ordinal numbers and custom field values. Most
 * functions first call CheckCommonValues, which fetches one ReportCommonDto through the data
 * service resolved by MEF and keeps it in a static field until ResetCommonValues clears it.
 * Translations are loaded the same lazy way into a static list. A user report logo is cached for
 * one report id at a time, and ResetReportSpecifics drops it for that id.
 */
using prironor.DataAccess.DataCommands;
using prironor.Enum;
using prironor.Mef;
using prironor.Shared.DTOs;
using prironor.Shared.DTOs.General;
using prironor.Shared.DTOs.Reports;
using prironor.Shared.Extensions;
using prironor.Shared.Interfaces.Services;
using prironor.Shared.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Reporting.Expressions;

namespace prironor.Client.Reports.Services
{
	public static class ReportFunctions
	{
		#region Private Attributes
		/// <summary>
		/// Resolved from MEF on first use by CheckDataService and then reused.
		/// </summary>
		private static IDataService _dataSvc;
		/// <summary>
		/// Null means not loaded yet, so the next CheckCommonValues call fetches it; a failed fetch
		/// leaves it null so later calls retry.
		/// </summary>
		private static ReportCommonDto _commonValues;
		/// <summary>
		/// Single-entry cache holding the logo of the report id in _currentUdfReportLogoReportId;
		/// an id of 0 means nothing is cached.
		/// </summary>
		private static byte[] _currentUdfReportLogo;
		private static int _currentUdfReportLogoReportId;
		/// <summary>
		/// Once loaded it stays for the life of the process, since nothing in this class clears it.
		/// </summary>
		private static List<TranslationDto> _translations;
		#endregion

		#region Common Report Code
		public static void ResetReportSpecifics(int reportId)
		{
			// Only clears the cache when it belongs to reportId, so resetting a different report
			// leaves another report's cached logo in place.
			if (_currentUdfReportLogoReportId == reportId)
			{
				_currentUdfReportLogo = null;
				_currentUdfReportLogoReportId = 0;
			}
		}

		public static void ResetCommonValues()
		{
			// This is used in the report viewer form - if the user ever changes the logo
			_commonValues = null;
			
			// Causes the new values to be fetch
			CheckCommonValues();
		}


		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Returns true if the value is null.")]
		public static bool GetIsNull(object value)
		{
			return value == null;
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Translate Check Label")]
		public static string GetCheckText()
		{
			return GetTranslation(TranslationKeyword.Check);
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Translate State Label")]
		public static string GetStateText()
		{
			return GetTranslation(TranslationKeyword.State);
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Translate ZIP Label")]
		public static string GetZipCodeText()
		{
			return GetTranslation(TranslationKeyword.Zip_code);
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Return licensed organization name")]
		public static string GetOrganizationName()
		{
			// The bracketed placeholder appears on the report when the common values can't be
			// loaded.
			return !CheckCommonValues() ? "!Organization Name!" : _commonValues.OrganizationName;
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Return report tag line")]
		public static string GetReportTagLine()
		{
			return !CheckCommonValues() ? "!Tag Line!" : _commonValues.TagLine;
		}


		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Returns true if a logo file exists")]
		public static bool GetLogoExists()
		{
			// Looks only at the common logo, not at any user report logo.
			return GetReportLogo() != null;
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Converts decimal hours (6.75) to time (6:45)")]
		public static string HoursToHoursMinutes(decimal? hours)
		{
			// Example: 6.75 becomes a TimeSpan of 6 h 45 min and returns "6:45"; 30.5 becomes 1
			// day 6 h 30 min, so hoursTotal is 1*24+6 = 30 and the result is "30:30".
			if (hours == null) return "0:00";

			const char sep = ':';
			var ts = TimeSpan.FromHours((double)hours);
			var hoursTotal = (ts.Days * 24) + ts.Hours;
			// Seconds are dropped rather than rounded: 0.999 hours is 59.94 minutes and yields
			// "0:59".
			var sm = ts.Minutes.ToString();
			// Pads single-digit minutes so 6.1 hours gives "6:06" instead of "6:6".
			var mins = sm.Length == 1 ? "0" + sm : sm;

			return $"{hoursTotal}{sep}{mins}";
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Returns true if application type is Professional")]
		public static bool GetIsProVersion()
		{
			// Professional and Reserved1 count as the pro version; TimeEntry and any other type do
			// not.
			switch (ApplicationService.ApplicationType)
			{
				case ApplicationTypeEnum.Professional:
					return true;

				case ApplicationTypeEnum.Reserved1:
					return true;

				case ApplicationTypeEnum.TimeEntry:
					return false;

				default:
					return false;
			}
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Return report logo binary")]
		public static byte[] GetReportLogo()
		{
			if (!CheckCommonValues())
			{
				return null;
			}

			return _commonValues.LogoImage;
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Return user report logo binary")]
		public static byte[] GetUserReportLogo(int udfReportId)
		{
			// Lets expressions passing either an int or a long resolve to the same lookup.
			return GetUserReportLogo((long)udfReportId);
		}
		
		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Return user report logo binary")]
		public static byte[] GetUserReportLogo(long udfReportId)
		{
			if (!CheckCommonValues())
			{
				return null;
			}

			var reportId = (int)udfReportId;
			// Cache hit for the same report avoids a data command on every logo reference in a
			// report.
			if (reportId == _currentUdfReportLogoReportId)
			{
				return _currentUdfReportLogo;
			}

			// A failed command or a null value falls through to the common logo below.
			var results = _dataSvc.Command(new GetUdfReportLogoCommand(reportId));
			if (results.IsOk)
			{
				var value = results.OkReturnValue;
				if (value == null)
				{
					// Using the default logo, reset the path so CheckCommonValues can check next time
					_currentUdfReportLogoReportId = 0;
					_currentUdfReportLogo = null;
				}
				else
				{
					_currentUdfReportLogoReportId = reportId;
					_currentUdfReportLogo = (byte[])value;

					return _currentUdfReportLogo;
				}
			}
			
			return _commonValues.LogoImage;
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Converts a Y/N to Yes/No")]
		public static string ConvertYesNo(string value)
		{
			// Only "Y" in any case gives "Yes"; null, empty, "N" or any other text gives "No".
			if (string.IsNullOrEmpty(value)) return "No";
			
			return !value.Equals("Y", StringComparison.OrdinalIgnoreCase) ? "No" : "Yes";
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Converts a number like 2 to 2nd, 4 to 4th, etc")]
		public static string ConvertNumberSuffix(int? value)
		{
			if (value == null)
			{
				return null;
			}

			// ReSharper disable once SwitchStatementMissingSomeCases
			switch (value)
			{
				// Zero is returned without a suffix.
				case 0: return $"{value}";
				// Example: 21 gives "21st", while 11 and 111 give "11th" and "111th" because n %
				// 100 is 11.
				case int n when n % 10 == 1 && n % 100 != 11: return $"{value}st";
				case int n when n % 10 == 2 && n % 100 != 12: return $"{value}nd";
				case int n when n % 10 == 3 && n % 100 != 13: return $"{value}rd";
				default: return $"{value}th";
			}
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Returns requested item_label.id label text.")]
		public static string GetItemLabelText(int labelId)
		{
			// Unloadable values give an empty label; otherwise a colon is appended, so a label
			// "Start" renders as "Start:".
			if (!CheckCommonValues())
			{
				return "";
			}

			switch (labelId)
			{
				case 1: return $"{_commonValues.ItemDate1Lbl}:";
				case 2: return $"{_commonValues.ItemDate2Lbl}:";
				case 3: return $"{_commonValues.ItemText1Lbl}:";
				case 4: return $"{_commonValues.ItemText2Lbl}:";
				case 5: return $"{_commonValues.ItemNbr1Lbl}:";
				case 6: return $"{_commonValues.ItemNbr2Lbl}:";
				default: return "";
			}
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Returns whether the requested Item label is to be displayed.")]
		public static bool GetItemLabelVisible(int labelId)
		{
			// NOTE: It is assumed that by the time the query is called the specific report will have already loaded the correct 
			// commonValues by calling the correct org.

			if (!CheckCommonValues()) return true;

			// A label whose text is exactly "hide" is hidden; unknown ids, and common values that
			// can't load, leave the label visible.
			switch (labelId)
			{
				case 1: return _commonValues.ItemDate1Lbl != "hide";
				case 2: return _commonValues.ItemDate2Lbl != "hide";
				case 3: return _commonValues.ItemText1Lbl != "hide";
				case 4: return _commonValues.ItemText2Lbl != "hide";
				case 5: return _commonValues.ItemNbr1Lbl != "hide";
				case 6: return _commonValues.ItemNbr2Lbl != "hide";
				default: return true;
			}
		}

		[Function(Category = "Custom Functions", Namespace = "Rpt", Description = "Formats a custom field for display")]
		public static string FormatCustomFieldValue(string value, int columnTypeId)
		{
			// Text-like types pass through unchanged, while date, time and currency values that
			// fail to parse return null and so print blank.
			switch (columnTypeId)
			{
				case (int)CustomFieldColumnTypes.String:
					return value;

				case (int)CustomFieldColumnTypes.Date:
					if (!DateTime.TryParse(value, out var dateValue)) { return null; }
					return dateValue.ToShortDateString();

				case (int)CustomFieldColumnTypes.DateTime:
					if (!DateTime.TryParse(value, out var dateTimeValue)) { return null; }
					return dateTimeValue.ToShortDateTimeString();

				case (int)CustomFieldColumnTypes.Bool:
					// Takes care of "on", "true", and "false"
					return value;

				case (int)CustomFieldColumnTypes.List:
					// Text only
					return value;

				case (int)CustomFieldColumnTypes.Currency:
					if (!decimal.TryParse(value, out var decimalValue)) { return null; }
					// C2 formats with the current culture, for example "1234.5" as "$1,234.50"
					// under en-US.
					return $"{decimalValue:C2}";

				case (int)CustomFieldColumnTypes.Time:
					if (!DateTime.TryParse(value, out var timeValue)) { return null; }
					return timeValue.ToShortTimeString();

				default:
					return value;
			}
		}
		#endregion


		#region Private Code
		/// <summary>
		/// Returns true once values are cached; when no data service is found an empty
		/// ReportCommonDto is cached, so later calls return true with blank fields.
		/// </summary>
		private static bool CheckCommonValues()
		{
			if (_commonValues != null)
			{
				return true;
			}

			try
			{
				CheckDataService();

				_commonValues = _dataSvc?.Get<ReportCommonDto>() ?? new ReportCommonDto();
			}

			catch (Exception)
			{
				// Leaves _commonValues null so callers show their placeholders and the next call
				// retries.
				return false;
			}

			return true;
		}

		private static void CheckDataService()
		{
			if (_dataSvc == null)
			{
				_dataSvc = MefService.GetExportedValue<IDataService>();
			}	
		}

		/// <summary>
		/// A load failure returns a placeholder such as "!Check!" without caching, so the load is
		/// retried next time; a keyword absent from the list gives "Unknown".
		/// </summary>
		private static string GetTranslation(TranslationKeyword keyword, bool isCapitalized = true)
		{
			if (_translations == null)
			{
				try
				{
					CheckDataService();
					// ReSharper disable once PossibleNullReferenceException
					_translations = _dataSvc?.GetCollection<TranslationDto>().ToList() ?? new List<TranslationDto>();
				}
				catch (Exception)
				{
					return $"!{keyword}!";
				}
			}

			// Matches the enum's numeric value against KeywordId.
			var translation = _translations.FirstOrDefault(p => p.KeywordId == (int) keyword);
			if (translation != null)
			{
				return isCapitalized ? translation.Capitalized : translation.Lowercase;
			}

			return "Unknown";
		}
		#endregion
	}
}
