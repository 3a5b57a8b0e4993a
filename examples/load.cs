/*
 * Loads the first argument as markup if it starts with "<", else as a file path, converts the
 * result to a DOM wrapper and back, and prints each step.
 */
#:project ../src/PhpNetXmlDom/PhpNetXmlDom.csproj
#nullable disable
using System;
using PHP.Core;
using PHP.Dynamic;
using PHP.Library.Xml;

Call("simplexml_import_dom", Call("dom_import_simplexml", Call(args[0].StartsWith("<") ? "simplexml_load_string" : "simplexml_load_file", args)));

object Call(string function, params object[] arguments)
{
	PhpStack stack = new PhpStack();
	stack.AddFrame(arguments);
	object value = typeof(PhpNetXmlDom).GetMethod(function).Invoke(null, new object[] { null, stack });
	// Any bool prints as false, which is the value a failed load returns.
	Console.WriteLine(function + ": " + (value == null ? "NULL" : value is bool ? "false" : value.GetType().Name + " " + ((value as SimpleXMLElement)?.Element ?? ((DOMElement)value).Element).OuterXml));
	return value;
}
