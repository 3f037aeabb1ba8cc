namespace prironor.Enum
{
	public enum ApplicationTypeEnum
	{
		// First, so that the unset default grants no edition.
		TimeEntry = 0,
		Professional = 1,
		Reserved1 = 2
	}
}
