using System.ComponentModel.Composition;

using prironor.Client.Common.Services;
using prironor.Shared.Interfaces.Exceptions;
using prironor.Shared.Interfaces.Services;
using prironor.Shared.Results;


// NOTE: This file is designed to be customized and will NOT be replaced by an update to mtWorks.
// Be sure to only change VersionMinor number when making updates to this file.

namespace prironor.Client.Ext
{
	/// <summary>
	/// NOTE: Make sure to NOT store any local data in extension class instance variables as those are
	/// only created once and then maintained throughout the life of the application.
	/// </summary>
	[Export(typeof(ICustomerExtension))]
	public class CustomerExtension : CustomizationService
	{
		/// <summary>
		/// MEF creates this export once and keeps the instance for the life of the application.
		/// </summary>
		[ImportingConstructor]
		public CustomerExtension()
		{
			// NOTE: SET IsCustomizationActive = true TO ENABLE THIS EXTENSION; default is set to false
			IsCustomizationActive = false;

			// NOTE: this is the major version number for the extensions interface.  It must match the installed
			// mtWorks Extension interface version number.  If different and extension server will be disabled.
			VersionMajor = 0;

			// Customer changeable version that must be increased when an update to this file is released so that
			// Client machines know to update their local extensions component.  It must match the version number
			// of the installed mtWorks server (end of terminal line).
			VersionMinor = 0;
		}


		/// <summary>
		/// This routine is called once when the mtWorks server is first loaded in the Master Organization.
		/// </summary>
		public override IResult Setup()
		{
			// Returning Ok with no work means setup never blocks server loading.
			return new Ok();
		}
	}
}
