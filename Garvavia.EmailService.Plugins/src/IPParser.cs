/*
 * Splits host text into an address and a port. The port comes from parsing the text as a URI. The
 * host is resolved through DNS to its first IPv4 address, or falls back to the host text with
 * scheme and port stripped when resolution fails or yields no IPv4 address.
 */
using System;

namespace Garvavia.EmailService.Plugins {
	
	public static class IPParser
	{
		
		static public Tuple<string,uint> CleanPortAndIP(string address, uint defaultPort = 8194) {
			string cleanedIP = address;
			uint port;
			try {
				Uri host;
				if (address.Contains(":") && !address.Contains("http://"))
					host = new("http://" + address);
				else
					host = new(address);

				// Only a port written in the address counts; a scheme's own default port does not.
				port = address.IndexOf(host.Host + ":" + host.Port, StringComparison.OrdinalIgnoreCase) >= 0 ? (uint)host.Port : defaultPort;
			} catch {
				port = defaultPort;
			}
			try {
				var addresses = System.Net.Dns.GetHostAddresses(IPAndPortCleanup(address));
				if (addresses.Length > 0)
					foreach (var ipv4 in addresses) {
						var bytes = ipv4.GetAddressBytes();
						if (bytes.Length == 4) {
							cleanedIP = bytes[0] + "." + bytes[1] + "." + bytes[2] + "." + bytes[3];
							return new Tuple<string, uint>(cleanedIP, port);
						}
					}
			} catch (Exception) { }
			cleanedIP = IPAndPortCleanup(address);
			return new Tuple<string, uint>(cleanedIP, port);
		}

		private static string IPAndPortCleanup(string urlToClean)
		{

			string returnValue = urlToClean
				.Replace("http://", string.Empty)
				.Replace("https://", string.Empty)
				.Replace("ftp://", string.Empty);

			if (returnValue.Contains(":"))
				returnValue = returnValue.Split(':')[0];


			return returnValue;
		}
	}
}
