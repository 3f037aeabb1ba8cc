/*
 * The organization row that DataService fills by matching column names to these property names.
 */
namespace prironor.Shared.DTOs.Reports
{
	/// <summary>
	/// The organization's values that every report shows.
	/// </summary>
	public class ReportCommonDto
	{
		public string OrganizationName { get; set; }

		public string TagLine { get; set; }

		/// <summary>
		/// Null where the stored blob is NULL.
		/// </summary>
		public byte[] LogoImage { get; set; }

		public string ItemDate1Lbl { get; set; }

		public string ItemDate2Lbl { get; set; }

		public string ItemText1Lbl { get; set; }

		public string ItemText2Lbl { get; set; }

		public string ItemNbr1Lbl { get; set; }

		public string ItemNbr2Lbl { get; set; }
	}
}
