// Stand-in for Small Basic's own library (Microsoft.SmallBasic.Library in SmallBasicLibrary.dll), which
// belongs to the host and is served by no package registry. It holds only what SB_Joystick uses; on
// Windows the extension is built against the real SmallBasicLibrary.dll instead.
using System;
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// Marks a class whose static members a Small Basic program can call.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SmallBasicTypeAttribute : Attribute
    {
    }

    /// <summary>
    /// A Small Basic value: held as text, read as a number where a number is wanted.
    /// </summary>
    public struct Primitive
    {
        private readonly string m_value;

        private Primitive(string value)
        {
            m_value = value;
        }

        public static implicit operator Primitive(int value)
        {
            return new Primitive(value.ToString(CultureInfo.InvariantCulture));
        }

        public static implicit operator Primitive(string value)
        {
            return new Primitive(value);
        }

        /// <summary>
        /// The value as a whole number; text that is not a number reads 0.
        /// </summary>
        public static implicit operator int(Primitive primitive)
        {
            decimal number;
            if (decimal.TryParse(primitive.m_value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return (int)number;
            else
                return 0;
        }

        public override string ToString()
        {
            return m_value ?? "";
        }
    }
}
