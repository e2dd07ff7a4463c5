// Plays Small Basic's part, since Small Basic runs on Windows only: each argument is one call,
// Type.Member for a property, Type.Member() or Type.Member(argument) for a method, on a class of
// SB_Joystick.dll that carries [SmallBasicType]. The calls run in order in this one process.
using System;
using System.Linq;
using System.Reflection;
using Microsoft.SmallBasic.Library;

namespace SB_Joystick.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            foreach (string call in args)
            {
                int dot = call.IndexOf('.');
                int open = call.IndexOf('(');
                string typeName = call.Substring(0, dot);
                string memberName = open < 0 ? call.Substring(dot + 1) : call.Substring(dot + 1, open - dot - 1);
                // Looks the type up by its simple name in the extension's assembly; a name with no
                // class marked [SmallBasicType] makes First throw.
                Type type = typeof(JoystickForSmallBasic).Assembly.GetTypes()
                    .First(candidate => candidate.Name == typeName && candidate.IsDefined(typeof(SmallBasicTypeAttribute), false));
                object result;
                if (open < 0)
                {
                    result = type.GetProperty(memberName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
                }
                else
                {
                    // Drops the "(" and the last character, so "Joystick.GetPOV(1)" passes "1".
                    string argument = call.Substring(open + 1, call.Length - open - 2);
                    // At most one argument, handed over as Primitive text just as a Small Basic
                    // value arrives.
                    object[] arguments = argument.Length == 0 ? new object[0] : new object[] { (Primitive)argument };
                    result = type.GetMethod(memberName, BindingFlags.Public | BindingFlags.Static).Invoke(null, arguments);
                }
                // A void method gives null from Invoke, so only the call itself is echoed.
                Console.WriteLine(result == null ? call : call + " = " + result);
            }
        }
    }
}
