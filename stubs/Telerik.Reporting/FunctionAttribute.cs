// Stand-in for the report engine's FunctionAttribute, which marks a static method as a user function
// that report expressions call as Namespace.Name(...). The engine itself is not here.
using System;

namespace Telerik.Reporting.Expressions
{
	[AttributeUsage(AttributeTargets.Method)]
	public class FunctionAttribute : Attribute
	{
		public string Category { get; set; }

		public string Namespace { get; set; }

		public string Description { get; set; }
	}
}
