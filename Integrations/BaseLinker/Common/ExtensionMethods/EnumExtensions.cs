/*
 * Turns an enum value into display text taken from the EnumStringValueAttribute on its member.
 * When there is none, it falls back to the value's own name.
 */
using System;
using System.Reflection;
using GALBEVIA.Integrations.BaseLinker.Common.Attributes;

namespace GALBEVIA.Integrations.BaseLinker.Common.ExtensionMethods
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Funkcja zwraca stringowy czytelny opis enuma
        /// </summary>
        /// <param name="en">Wartość czytywana z enuma</param>
        public static string GetString(this System.Enum en)
        {
            Type type = en.GetType();

            // Combined flags or undefined numbers make ToString return text like "A, B" or "7".
            // That names no member, so the code falls back to ToString.
            MemberInfo[] memInfo = type.GetMember(en.ToString());
            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(
                    typeof(EnumStringValueAttribute), false);

                if (attrs != null && attrs.Length > 0)
                {
                    return ((EnumStringValueAttribute)attrs[0]).StringReprezentation;
                }
            }

            return en.ToString();
        }
    }
}
