/*
 * Checks that an AttributeCollection keeps its values through its text encoding, and that
 * DictionaryAttribute and ArrayAttribute settings survive a Newtonsoft JSON round trip with their
 * types intact. Most tests set values, encode them, decode the result, then compare field by
 * field. The last one checks that trimming by Requirements drops entries whose needs are not met.
 */
using System.Drawing;
using Newtonsoft.Json;
using Xunit;
using Zenmerio.Common;

namespace Zenmerio.Tests.CommonModel {
	public class AttributeModelTests {
		[Fact]
		public void AttributesSurviveEncodingAndDecoding() {
			var attributes = new AttributeCollection();
			attributes.AttributeDisplayString = "a,b}c%d";
			attributes.HorizontalAlignmentQ = HorizontalAlignmentEnum.Left;
			attributes.Location = new RectangleF(1.5f, 2, 30, 40);
			attributes.MaxWidth = 120;
			attributes.HandleSetBoolAttribute("IsPivot", true);
			attributes.CursorLogicalIndexQ = 3;

			// The display string holds ',', '}' and '%', so the escaping is exercised.
			// CursorLogicalIndexQ is set but must be absent from the text and null after decoding:
			// this handling leaves it out.
			var encoded = attributes.Encoding(EncodingAttributeHandlings.TypicalExpression);
			// What follows "@" in an encoding is read up to the next "}", and pairs split at ",".
			Assert.DoesNotContain("}", encoded);
			Assert.DoesNotContain("CursorLogicalIndex", encoded);

			var decoded = new AttributeCollection(encoded);
			Assert.Equal("a,b}c%d", decoded.AttributeDisplayString);
			Assert.Equal(HorizontalAlignmentEnum.Left, decoded.HorizontalAlignmentQ);
			Assert.Equal(new RectangleF(1.5f, 2, 30, 40), decoded.Location);
			Assert.Equal(120f, decoded.MaxWidth);
			Assert.True(decoded.HandleGetBoolAttribute("IsPivot"));
			Assert.Null(decoded.CursorLogicalIndexQ);
			// Encoding the decoded collection gives the same text again, so the encoding is stable
			// under a round trip.
			Assert.Equal(encoded, decoded.Encoding(EncodingAttributeHandlings.TypicalExpression));
		}

		[Fact]
		public void WrapperHandlingWritesOnlyDisplayAndOutputForm() {
			var attributes = new AttributeCollection("Display=pi,GhostedText=x");
			// Wrapper keeps Display and drops GhostedText, and None finds nothing at all to encode
			// in the same collection.
			Assert.Equal("Display=pi", attributes.Encoding(EncodingAttributeHandlings.Wrapper));
			Assert.False(attributes.AnythingToEncode(EncodingAttributeHandlings.None));
		}

		[Fact]
		public void SettingsSurviveJsonAndKeepTheirTypes() {
			var saved = new DictionaryAttribute();
			saved.SetInteger("count", 7);
			saved.SetBool("on", true);
			saved.SetString("name", "hi");
			saved.SetString("gone", "x");
			// Setting null is expected to remove the key: read must not contain "gone".
			saved.SetValue("gone", null);

			var json = JsonConvert.SerializeObject(saved.ToNonAttributeObjectRecursively(false));
			// The deserialized JSON is untyped, and Wrap turns it back into attributes; 7 must
			// still read as an integer.
			var read = (DictionaryAttribute)GenericAttributes.Wrap(JsonConvert.DeserializeObject(json));

			Assert.Equal(7, read.IntForKey("count", 0));
			Assert.True(read.BoolForKey("on", false));
			Assert.Equal("hi", read.StringForKey("name"));
			Assert.False(read.ContainsKey("gone"));
			Assert.Equal(-1, read.IntForKey("missing", -1));
			Assert.True(saved.EqualsAttribute(read.CloneAttribute()));
		}

		[Fact]
		public void WrappedStringsSaveSingleQuotedAndReadBack() {
			var saved = new DictionaryAttribute();
			saved.SetValue("data", new SingleQuoteSerializingStringAttribute("y'2 is 50%"));
			// The expected text is single-quoted, with ' written as %27 and % itself as %25, so
			// the escape character is escaped too.
			var json = JsonConvert.SerializeObject(saved.ToNonAttributeObjectRecursively(true),
				JsonConverters.WrappedStringDictionary, JsonConverters.SingleQuotedWrappedString);
			Assert.Contains("'y%272 is 50%25'", json);

			var read = (DictionaryAttribute)GenericAttributes.Wrap(JsonConvert.DeserializeObject(json));
			// The value read back is still in its escaped form, so it must be unescaped to compare
			// with the original.
			Assert.Equal("y'2 is 50%", CustomEscapings.SingleQuotesOnly.Unescape(read.StringForKey("data")));
		}

		[Fact]
		public void TrimDropsEntriesWithUnmetRequirements() {
			var array = (ArrayAttribute)GenericAttributes.Wrap(JsonConvert.DeserializeObject(
				"[{\"name\":\"free\"},{\"name\":\"pro\",\"requires\":\"Paid\"},\"plain\"]"));
			var free = array.TrimWithMetRequirements(new Requirements());
			var paid = new Requirements();
			paid.Add(RequirementKeys.PaidRequirementKey);

			// With no requirements, the entry carrying "requires" is dropped and 2 entries remain,
			// the plain string among them; with the paid requirement added, all 3 are kept.
			Assert.Equal(2, free.Count);
			Assert.Equal(3, array.TrimWithMetRequirements(paid).Count);
		}
	}
}
