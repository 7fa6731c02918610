using System.IO;
using System.Text;
using Xunit;
using Zenmerio.Calculator.ReferenceResources;

namespace Zenmerio.Tests.Resources {
	public class ReferenceFileAdditionsTests {
		[Theory]
		[InlineData("Sin/Cos?", "Sin_Cos_")]
		[InlineData(" Algebra 2.1 ", "Algebra 2.1")]
		public void ToValidFilenameReplacesCharactersAFileNameMayNotHold(string name, string expected) {
			Assert.Equal(expected, name.ToValidFilename());
		}

		[Theory]
		[InlineData("", 0)]
		[InlineData("ab", 1)]
		[InlineData("aé", 0.5)]
		public void AsciiProportionCountsCharactersBelow128(string text, double expected) {
			Assert.Equal(expected, text.AsciiProportion());
		}

		[Fact]
		public void ReturnOrConvertKeepsAMemoryStreamAndCopiesOtherStreams() {
			var memory = new MemoryStream(Encoding.UTF8.GetBytes("x"));
			Assert.Same(memory, ((Stream)memory).ReturnOrConvert<MemoryStream, Stream>(s => null));
			var buffered = new BufferedStream(new MemoryStream(Encoding.UTF8.GetBytes("plist")));
			var copy = ((Stream)buffered).ReturnOrConvert<MemoryStream, Stream>(s => { var m = new MemoryStream(); s.CopyTo(m); m.Position = 0; return m; });
			Assert.Equal("plist", copy.ReadToEnd());
			Assert.True(copy.CanRead);
		}
	}
}
