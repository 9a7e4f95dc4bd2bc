using System;

namespace ALLAVO
{
    /// <summary>
    /// Converts enumeration values to and from the strings the data attributes keep in Value.
    /// </summary>
    public class ConversionObject
    {
        public string SetEnumObjectToString(Enum value)
        {
            return value.ToString();
        }

        /// <summary>Throws ArgumentException when the text names no member of enumType.</summary>
        public object SetStringToEnumObject(string value, Type enumType)
        {
            return Enum.Parse(enumType, value);
        }

        public Array GetValuesEnumToArray(Type enumType)
        {
            return Enum.GetValues(enumType);
        }
    }
}
