using System;
using System.ComponentModel.Composition.Hosting;

namespace prironor.Mef
{
	/// <summary>
	/// Hands out the project's own exported parts from one MEF container, made on first use.
	/// </summary>
	public static class MefService
	{
		private static readonly Lazy<CompositionContainer> _container = new Lazy<CompositionContainer>(
			() => new CompositionContainer(new AssemblyCatalog(typeof(MefService).Assembly)));

		public static T GetExportedValue<T>()
		{
			return _container.Value.GetExportedValue<T>();
		}
	}
}
