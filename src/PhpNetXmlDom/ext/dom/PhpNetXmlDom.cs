/*
 * Exposes four PHP functions that move data between DOM and SimpleXML objects or load SimpleXML
 * from a file or string, using the PhpStack calling convention. Each method checks the argument
 * count and reads arguments by 1-based position. It converts them to a string, an int or a
 * DObject, removes the stack frame, and then hands off to XmlDom or SimpleXml. An unexpected
 * argument count reports an error and returns null.
 */
using System;
using System.Xml;
using PHP.Core;
using PHP.Core.Reflection;
using PHP.Library.Xml;

namespace PHP.Dynamic
{
	public sealed class PhpNetXmlDom
	{
		/// <summary>
		/// The instance parameter is not read; the single argument must be a PHP object or null.
		/// </summary>
		public static object dom_import_simplexml(object instance, PhpStack stack)
		{
			if (stack.ArgCount == 1)
			{
				object arg = stack.PeekValueUnchecked(1);
				DObject node = arg as DObject;
				// A null argument passes this check and reaches ImportSimpleXml as null, while a
				// non-object value such as a string is reported as an invalid cast and yields
				// null.
				if (arg != null && node == null)
				{
					PHP.Core.PhpException.InvalidImplicitCast(arg, "object", "dom_import_simplexml");
					return null;
				}
				// All arguments are read with PeekValueUnchecked before RemoveFrame, so they are
				// taken from the current call's frame.
				stack.RemoveFrame();
				return PHP.Library.Xml.XmlDom.ImportSimpleXml(node);
			}
			else
			{
				PHP.Core.PhpException.InvalidArgumentCount(null, "dom_import_simplexml");
				return null;
			}
		}

		public static object simplexml_load_file(object instance, PhpStack stack)
		{
			// Each case calls the LoadFile overload with as many parameters as there are
			// arguments; for example, with three arguments the first two become strings and the
			// third is converted to an integer options value.
			switch (stack.ArgCount)
			{
				case 1:
					{
						string fileName = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
						stack.RemoveFrame();
						return PHP.Library.Xml.SimpleXml.LoadFile(fileName);
					}
				case 2:
					{
						string fileName = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
						string className = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
						stack.RemoveFrame();
						return PHP.Library.Xml.SimpleXml.LoadFile(fileName, className);
					}
				case 3:
					{
						string fileName = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
						string className = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
						int options = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
						stack.RemoveFrame();
						return PHP.Library.Xml.SimpleXml.LoadFile(fileName, className, options);
					}
				default:
					PHP.Core.PhpException.InvalidArgumentCount(null, "simplexml_load_file");
					return null;
			}
		}

		public static object simplexml_load_string(object instance, PhpStack stack)
		{
			// Same dispatch as simplexml_load_file, except that the first argument is the XML text
			// itself, handed to LoadString.
			switch (stack.ArgCount)
			{
				case 1:
					{
						string data = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
						stack.RemoveFrame();
						return PHP.Library.Xml.SimpleXml.LoadString(data);
					}
				case 2:
					{
						string data = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
						string className = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
						stack.RemoveFrame();
						return PHP.Library.Xml.SimpleXml.LoadString(data, className);
					}
				case 3:
					{
						string data = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(1));
						string className = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
						int options = PHP.Core.Convert.ObjectToInteger(stack.PeekValueUnchecked(3));
						stack.RemoveFrame();
						return PHP.Library.Xml.SimpleXml.LoadString(data, className, options);
					}
				default:
					PHP.Core.PhpException.InvalidArgumentCount(null, "simplexml_load_string");
					return null;
			}
		}

		public static object simplexml_import_dom(object instance, PhpStack stack)
		{
			switch (stack.ArgCount)
			{
				case 1:
					{
						object arg = stack.PeekValueUnchecked(1);
						DObject node = arg as DObject;
						if (arg != null && node == null)
						{
							PHP.Core.PhpException.InvalidImplicitCast(arg, "object", "simplexml_import_dom");
							return null;
						}
						stack.RemoveFrame();
						return PHP.Library.Xml.SimpleXml.ImportDom(node);
					}
				case 2:
					{
						// The two-argument case repeats the object-or-null check before converting
						// the second argument to the class name.
						object arg = stack.PeekValueUnchecked(1);
						DObject node = arg as DObject;
						if (arg != null && node == null)
						{
							PHP.Core.PhpException.InvalidImplicitCast(arg, "object", "simplexml_import_dom");
							return null;
						}
						string className = PHP.Core.Convert.ObjectToString(stack.PeekValueUnchecked(2));
						stack.RemoveFrame();
						return PHP.Library.Xml.SimpleXml.ImportDom(node, className);
					}
				default:
					PHP.Core.PhpException.InvalidArgumentCount(null, "simplexml_import_dom");
					return null;
			}
		}
	}
}
