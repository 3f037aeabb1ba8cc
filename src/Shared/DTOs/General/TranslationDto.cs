/*
 * One row of the translation table, matched by property name.
 */
namespace prironor.Shared.DTOs.General
{
	public class TranslationDto
	{
		public int KeywordId { get; set; }

		public string Capitalized { get; set; }

		public string Lowercase { get; set; }
	}
}
