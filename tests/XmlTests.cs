/*
 * Calls each entry point as a delegate with a one-frame PhpStack while standard error is
 * redirected, so the warnings a call prints end up in a static string. The cases cover whitespace
 * handling, node sharing, failed loads and class-name lookup.
 */
using System;
using System.IO;
using PHP.Core;
using PHP.Dynamic;
using PHP.Library.Xml;
using Xunit;

public class XmlTests
{
	/// <summary>
	/// A derived type that the lookup finds when asked for "myxml", since case is ignored.
	/// </summary>
	public class MyXml : SimpleXMLElement { }

	/// <summary>
	/// Each call overwrites this, so assertions see only the latest call's warnings.
	/// </summary>
	static string warnings;

	static object Call(Func<object, PhpStack, object> function, params object[] args)
	{
		StringWriter error = new StringWriter();
		Console.SetError(error);
		PhpStack stack = new PhpStack();
		stack.AddFrame(args);
		object result = function(null, stack);
		warnings = error.ToString();
		return result;
	}

	static string Xml(object result) { return ((SimpleXMLElement)result).Element.OuterXml; }

	[Fact]
	public void LoadsFileAndStringWithOrWithoutBlanks()
	{
		File.WriteAllText("a.xml", "<a> <b/></a>");
		Assert.Equal("<a> <b /></a>", Xml(Call(PhpNetXmlDom.simplexml_load_file, "a.xml")));
		Assert.Equal("<a><b /></a>", Xml(Call(PhpNetXmlDom.simplexml_load_string, "<a> <b/></a>", null, "256")));
	}

	[Fact]
	public void ImportsTheSameNodeFromTheOtherKindOnly()
	{
		object simple = Call(PhpNetXmlDom.simplexml_load_string, "<a/>");
		object dom = Call(PhpNetXmlDom.dom_import_simplexml, simple);
		Assert.Same(((SimpleXMLElement)simple).Element, ((DOMElement)dom).Element);
		Assert.Same(((DOMElement)dom).Element, ((SimpleXMLElement)Call(PhpNetXmlDom.simplexml_import_dom, dom)).Element);
		// Each import rejects the wrapper kind that it produces itself.
		Assert.Null(Call(PhpNetXmlDom.simplexml_import_dom, simple));
		Assert.Null(Call(PhpNetXmlDom.dom_import_simplexml, dom));
		Assert.Contains("Invalid Nodetype to import", warnings);
	}

	[Fact]
	public void FailedLoadWarnsUnlessNoError()
	{
		Assert.Equal(false, Call(PhpNetXmlDom.simplexml_load_file, "missing.xml"));
		Assert.StartsWith("Warning: simplexml_load_file(): ", warnings);
		// An empty string fails to parse, and bit 32 silences the warning, but the result is still
		// false.
		Assert.Equal(false, Call(PhpNetXmlDom.simplexml_load_string, "", null, 32));
		Assert.Equal("", warnings);
	}

	[Fact]
	public void ClassNameMustDeriveFromSimpleXMLElement()
	{
		Assert.IsType<MyXml>(Call(PhpNetXmlDom.simplexml_load_string, "<a/>", "myxml"));
		// DOMElement matches by name but does not derive from SimpleXMLElement, so the lookup
		// finds nothing and the load gives null.
		Assert.Null(Call(PhpNetXmlDom.simplexml_load_string, "<a/>", "DOMElement"));
		Assert.Contains("derived from SimpleXMLElement, 'DOMElement' given", warnings);
	}
}
