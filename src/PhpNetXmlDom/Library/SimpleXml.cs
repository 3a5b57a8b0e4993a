/*
 * Both wrapper kinds hold the same XmlElement, so converting between them shares the node rather
 * than copying it. A load first resolves the result class through New, which warns and gives null
 * for a bad class name, then parses and gives false on a parse error. In the options bitmask, bit
 * 256 drops insignificant whitespace and bit 32 silences the parse warning.
 */
using System;
using System.Linq;
using System.Xml;
using PHP.Core;
using PHP.Core.Reflection;

namespace PHP.Library.Xml
{
	public class SimpleXMLElement : DObject
	{
		public XmlElement Element { get; set; }
	}

	public class DOMElement : DObject
	{
		public XmlElement Element { get; set; }
	}

	public static class XmlDom
	{
		public static object ImportSimpleXml(DObject node)
		{
			SimpleXMLElement element = node as SimpleXMLElement;
			if (element != null) return new DOMElement { Element = element.Element };
			PhpException.Warning("dom_import_simplexml", "Invalid Nodetype to import");
			return null;
		}
	}

	public static class SimpleXml
	{
		public static object LoadFile(string fileName, string className = "", int options = 0) { return Load("simplexml_load_file", className, options, doc => doc.Load(fileName)); }
		public static object LoadString(string data, string className = "", int options = 0) { return Load("simplexml_load_string", className, options, doc => doc.LoadXml(data)); }

		public static object ImportDom(DObject node, string className = "")
		{
			DOMElement element = node as DOMElement;
			// Only a DOMElement reaches New, so a wrong node kind produces a single warning.
			SimpleXMLElement result = element == null ? null : New("simplexml_import_dom", className);
			if (element == null) PhpException.Warning("simplexml_import_dom", "Invalid Nodetype to import");
			else if (result != null) result.Element = element.Element;
			return result;
		}

		static object Load(string functionName, string className, int options, Action<XmlDocument> load)
		{
			SimpleXMLElement result = New(functionName, className);
			// For "<a> <b/></a>" the space survives as "<a> <b /></a>"; with bit 256 set it
			// becomes "<a><b /></a>".
			XmlDocument doc = new XmlDocument { PreserveWhitespace = (options & 256) == 0 };
			if (result == null) return null;
			try { load(doc); }
			catch (Exception e)
			{
				if ((options & 32) == 0) PhpException.Warning(functionName, e.Message);
				return false;
			}
			result.Element = doc.DocumentElement;
			return result;
		}

		static SimpleXMLElement New(string functionName, string className)
		{
			// An empty name means the base class. Otherwise the lookup takes the first type in any
			// loaded assembly that is or derives from SimpleXMLElement and whose simple name
			// matches, ignoring case, so "myxml" finds MyXml.
			Type type = className == "" ? typeof(SimpleXMLElement) : AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => typeof(SimpleXMLElement).IsAssignableFrom(t) && string.Equals(t.Name, className, StringComparison.OrdinalIgnoreCase));
			if (type == null) PhpException.Warning(functionName, "expects parameter 2 to be a class name derived from SimpleXMLElement, '" + className + "' given");
			return type == null ? null : (SimpleXMLElement)Activator.CreateInstance(type);
		}
	}
}
