/*
 * Column types of custom fields, numbered from 1, so 0 matches none.
 */
namespace prironor.Enum
{
	public enum CustomFieldColumnTypes
	{
		String = 1,
		Date = 2,
		DateTime = 3,
		Bool = 4,
		List = 5,
		Currency = 6,
		Time = 7
	}
}
