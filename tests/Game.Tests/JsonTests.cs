/*
 * Tests the streaming JsonWriter and JsonFragment. Commas between members and elements are added
 * automatically, and pretty printing indents with TabString. Calls made out of order throw
 * InvalidOperationException. Raw JSON given to WriteSerialized or to the fragment constructor is
 * validated and copied as written.
 */
using System;
using System.IO;
using Wellezo.Core.JsonUtil;
using Xunit;

public class JsonTests
{
	[Fact]
	public void WriterStreamsObjectsAndArraysWithCommas()
	{
		StringWriter text = new StringWriter();
		JsonWriter writer = new JsonWriter(text);
		writer.ObjectBegin();
		writer.Put("a", 1);
		writer.ObjectKey("list");
		writer.ArrayBegin();
		writer.Write(true);
		writer.Write(1.5);
		// A null string is written as the JSON literal null.
		writer.Write((string)null);
		writer.ArrayEnd();
		// The embedded quote is escaped with a backslash in the output.
		writer.Put("s", "q\"");
		writer.ObjectEnd();
		Assert.Equal("{\"a\":1,\"list\":[true,1.5,null],\"s\":\"q\\\"\"}", text.ToString());
	}

	[Fact]
	public void PrettyPrintIndentsWithTabString()
	{
		StringWriter text = new StringWriter();
		JsonWriter writer = new JsonWriter(text, true) { TabString = "  " };
		writer.ObjectBegin();
		writer.Put("a", 1);
		writer.Put("b", 2);
		writer.ObjectEnd();
		// Replace lets the check pass whether the writer ends lines with \r\n or \n.
		Assert.Equal("{\n  \"a\":1,\n  \"b\":2\n}", text.ToString().Replace("\r\n", "\n"));
	}

	[Fact]
	public void MisorderedCallsThrow()
	{
		JsonWriter writer = new JsonWriter(new StringWriter());
		writer.ObjectBegin();
		// Inside an object a value needs a key first, ArrayEnd needs an open array, and ObjectEnd
		// with nothing open throws.
		Assert.Throws<InvalidOperationException>(() => writer.Write(1));
		Assert.Throws<InvalidOperationException>(() => writer.ArrayEnd());
		Assert.Throws<InvalidOperationException>(() => new JsonWriter(new StringWriter()).ObjectEnd());
	}

	[Fact]
	public void WriteSerializedCopiesValidJsonAndRejectsMalformed()
	{
		StringWriter text = new StringWriter();
		JsonWriter writer = new JsonWriter(text);
		writer.ArrayBegin();
		// The exponent form 1e-5 is copied exactly as written, not reformatted.
		writer.WriteSerialized("{\"x\":[1e-5,\"y\"]}");
		writer.Write(2);
		writer.ArrayEnd();
		Assert.Equal("[{\"x\":[1e-5,\"y\"]},2]", text.ToString());
		// Neither 1.2.3 nor 1-2 is a valid number, so both raise ArgumentException.
		Assert.Throws<ArgumentException>(() => new JsonWriter(new StringWriter()).WriteSerialized("[1.2.3]"));
		Assert.Throws<ArgumentException>(() => new JsonFragment("[1-2]"));
	}

	[Fact]
	public void FragmentsNestUnderKeysAndCompareCharForChar()
	{
		JsonFragment inner = new JsonFragment("{\"key\":123}");
		JsonFragment built = new JsonFragment();
		built.ObjectBegin();
		built.Put("key", 123);
		built.ObjectEnd();
		// Equality compares the JSON text, so a parsed fragment equals a built one, while 123 and
		// 1230 differ.
		Assert.Equal(inner, built);
		Assert.NotEqual(new JsonFragment("{\"key\":1230}"), built);

		JsonFragment outer = new JsonFragment();
		outer.ObjectBegin();
		// A fragment put under a key is embedded as nested JSON, not as a quoted string.
		outer.Put("keyA", inner);
		outer.ObjectEnd();
		Assert.Equal("{\"keyA\":{\"key\":123}}", outer.ToString());
	}
}
