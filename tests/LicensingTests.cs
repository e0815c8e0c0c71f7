/*
 * Checks the licence wrapper for the email service product. With no licence granted, it reports
 * demo settings: not valid, version 12, no days left and two machines. Each lifecycle call returns
 * false and fills its error string.
 */
using Garvavia.Framework;
using Xunit;

namespace Garvavia.Tests
{
	/// <summary>
	/// Licensing through the real InvisiForm and the licensing stand-in, which refuses every call.
	/// </summary>
	public class LicensingTests
	{
		[Fact]
		public void EmailServiceGetsTheDemoLicence()
		{
			using (LicenseWrapper licensing = new LicenseWrapper(Products.EmailService))
			{
				LicenseSettings settings = licensing.GetLicenseSettings(false);
				Assert.False(settings.Valid);
				Assert.Equal(12, settings.Version);
				Assert.Equal(0, settings.DaysRemaining);
				Assert.Equal(2, settings.MachineCount);
			}
		}

		[Fact]
		public void RefusedCallsReportFailureWithAnErrorString()
		{
			using (LicenseWrapper licensing = new LicenseWrapper(Products.EmailService))
			{
				// The error starts out null, so each call passed by ref must set it to a non-empty
				// message.
				string error = null;
				Assert.False(licensing.StartupOrUpgrade(ref error));
				Assert.NotEmpty(error);
				Assert.False(licensing.KeepAlive(ref error));
				Assert.NotEmpty(error);
				Assert.False(licensing.ShutDown(ref error));
				Assert.NotEmpty(error);
			}
		}
	}
}
