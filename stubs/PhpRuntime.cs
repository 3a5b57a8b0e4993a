// Stand-in for the PHP runtime that loads this extension: only the members it calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using static System.Globalization.CultureInfo;

namespace PHP.Core
{
	public class PhpStack
	{
		Stack<object[]> frames = new Stack<object[]>();
		public int ArgCount { get { return frames.Peek().Length; } }
		public object PeekValueUnchecked(int i) { return frames.Peek()[i - 1]; }
		public void AddFrame(params object[] args) { frames.Push(args); }
		public void RemoveFrame() { frames.Pop(); }
	}

	public static class PhpException
	{
		public static void Warning(string functionName, string message) { Console.Error.WriteLine("Warning: " + functionName + "(): " + message); }
		public static void InvalidImplicitCast(object value, string type, string functionName) { Warning(functionName, "expects " + type + ", " + value.GetType().Name + " given"); }
		public static void InvalidArgumentCount(string type, string functionName) { Warning(functionName, "wrong parameter count"); }
	}

	public static class Convert
	{
		public static string ObjectToString(object value) { return value is bool ? ((bool)value ? "1" : "") : System.Convert.ToString(value, InvariantCulture); }
		public static int ObjectToInteger(object value)
		{
			double number;
			// Text with trailing characters such as "12abc" fails to parse here and gives 0,
			// unlike PHP, which converts the numeric prefix to 12.
			double.TryParse(ObjectToString(value), NumberStyles.Float, InvariantCulture, out number);
			return (int)number;
		}
	}
}

namespace PHP.Core.Reflection
{
	public class DObject
	{
	}
}
