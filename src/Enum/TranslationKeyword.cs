namespace prironor.Enum
{
	/// <summary>
	/// A translated keyword; its value is the translation's KeywordId.
	/// </summary>
	public enum TranslationKeyword
	{
		Check = 1,
		State = 2,
		Zip_code = 3
	}
}
