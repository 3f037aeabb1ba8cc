/*
 * Evaluates report functions from the command line. The first argument becomes DataService's
 * database path. The customer extension is taken from MEF and set up only when active. Each
 * further argument, written as Namespace.Name(args), is matched to a public static ReportFunctions
 * method by its Function attribute namespace, its name and its parameter count, then invoked and
 * its result printed.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using prironor.Client.Reports.Services;
using prironor.DataAccess;
using prironor.Mef;
using prironor.Shared.Interfaces.Services;
using Telerik.Reporting.Expressions;

namespace prironor.Example
{
	/// <summary>
	/// Does the hosts' part: sets up the customer extension as the program that loads extensions would,
	/// then evaluates report expressions such as Rpt.GetOrganizationName() as the report engine would.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("usage: example DATABASE [\"Rpt.Function(arg, ...)\" ...]");
				return 2;
			}
			DataService.DatabasePath = args[0];

			var extension = MefService.GetExportedValue<ICustomerExtension>();
			Console.WriteLine($"{extension.GetType().Name} {extension.VersionMajor}.{extension.VersionMinor} active: {extension.IsCustomizationActive}");
			if (extension.IsCustomizationActive)
			{
				Console.WriteLine($"Setup ok: {extension.Setup().IsOk}");
			}

			foreach (var expression in args.Skip(1))
			{
				var call = Regex.Match(expression, @"^\s*(\w+)\.(\w+)\((.*)\)\s*$");
				// Splits on commas outside double quotes: for 1, "a,b" it yields 1 and "a,b", and
				// empty parentheses give no arguments.
				var arguments = Regex.Matches(call.Groups[3].Value, "\"[^\"]*\"|[^,\\s][^,]*").Select(m => m.Value.Trim()).ToArray();
				var function = typeof(ReportFunctions).GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m =>
					m.GetCustomAttribute<FunctionAttribute>()?.Namespace == call.Groups[1].Value
					&& m.Name == call.Groups[2].Value && m.GetParameters().Length == arguments.Length);
				// A failed match leaves empty groups, so the lookup above still runs harmlessly;
				// the first expression that fits nothing ends the run with code 1, skipping the
				// rest.
				if (!call.Success || function == null)
				{
					Console.Error.WriteLine($"no report function fits: {expression}");
					return 1;
				}

				var values = function.GetParameters().Select((p, i) => ToParameterType(arguments[i], p.ParameterType)).ToArray();
				var result = function.Invoke(null, values);
				// Byte arrays such as logos print as their length.
				Console.WriteLine($"{expression} = {(result is byte[] bytes ? $"{bytes.Length} bytes" : result ?? "null")}");
			}
			return 0;
		}

		private static object ToParameterType(string argument, Type type)
		{
			// The word null gives a null argument, and quoted text loses its quotes. Other text is
			// converted in the invariant culture to the parameter type, unwrapping Nullable, so
			// 27.5 fits a decimal? parameter.
			if (argument == "null") return null;
			if (argument.StartsWith("\"")) return argument.Trim('"');
			return Convert.ChangeType(argument, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
		}
	}
}
