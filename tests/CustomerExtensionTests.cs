/*
 * Checks that MEF resolves ICustomerExtension to CustomerExtension, which reports itself inactive
 * at version 0.0, and that its Setup still returns an Ok result.
 */
using prironor.Client.Ext;
using prironor.Mef;
using prironor.Shared.Interfaces.Services;
using Xunit;

namespace prironor.Tests
{
	public class CustomerExtensionTests
	{
		[Fact]
		public void MefHandsOutTheShippedExtensionInactiveAndItsSetupIsOk()
		{
			var extension = MefService.GetExportedValue<ICustomerExtension>();

			Assert.IsType<CustomerExtension>(extension);
			Assert.False(extension.IsCustomizationActive);
			Assert.Equal(0, extension.VersionMajor);
			Assert.Equal(0, extension.VersionMinor);
			Assert.True(extension.Setup().IsOk);
		}
	}
}
