using Xunit;
namespace Garvavia.Tests {
	public class SmokeTests {
		[Fact] public void Alphanum() { Assert.True(new Garvavia.Generics.AlphanumComparator<string>().Compare("Device2", "Device10") < 0); }
	}
}
