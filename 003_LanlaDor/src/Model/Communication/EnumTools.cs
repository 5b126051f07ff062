using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace LanlaDor.Model.Communication
{
  public class EnumTools
  {
    /// <summary>
    /// Get the description for an Enum, only works if the enum has a [Description] attribute
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static String GetEnumDescription(Enum value)
    {
      // Looks up the member with the same name as the value, then reads its Description attribute
      // if it has one.
      DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                                          .GetCustomAttributes(typeof(DescriptionAttribute), false);

      // If there is no Description, the member name is returned, the same fallback that
      // GetValueFromDescription uses.
      return attributes.Length > 0 ? attributes[0].Description : value.ToString();
    }

    /// <summary> 
    /// Get an enum value from a given descriptor. 
    /// </summary> 
    /// <typeparam name="T">The enum type.</typeparam> 
    /// <param name="description">The type's descriptor.</param> 
    /// <returns>The enum value.</returns> 
    public static T GetValueFromDescription<T>(string description)
    {
      Type type = typeof(T);
      if (!type.IsEnum) throw new InvalidOperationException();
      // A member with a Description is matched only by that text and never by its name. Members
      // without one are matched by name. The first match wins.
      foreach (var field in type.GetFields())
      {
        if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
        {
          if (attribute.Description == description)
            return (T)field.GetValue(null);
        }
        else
        {
          if (field.Name == description)
            return (T)field.GetValue(null);
        }
      }
      // Throws rather than returning a default, so an unknown text can never be silently mapped to
      // the zero value.
      throw new ArgumentException("Not found.", nameof(description));
    }

    public static IEnumerable<T> EnumToList<T>()
    {
      Type enumType = typeof(T);

      // Can't use type constraints on value types, so have to do check like this
      if (enumType.BaseType != typeof(Enum))
        throw new ArgumentException("T must be of type System.Enum");

      Array enumValArray = Enum.GetValues(enumType);

      List<T> enumValList = new List<T>(enumValArray.Length);

      // Each value is cast to int, so this expects an enum whose underlying type is int.
      foreach (int val in enumValArray)
      {
        enumValList.Add((T)Enum.Parse(enumType, val.ToString()));
      }

      return enumValList;
    }

    public static IEnumerable<T> ValuesOf<T>()
    {
      // Does no enum check of its own. Enum.GetValues throws ArgumentException when T is not an
      // enum.
      return Enum.GetValues(typeof(T)).Cast<T>();
    }
  }
}
