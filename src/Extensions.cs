/*
 * Looks up a key in a dictionary and returns defaultValue, or the type's default, when the key is
 * missing, instead of throwing.
 */
using System.Collections.Generic;

namespace BallJump
{
    public static class Extensions
    {
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key,
            TValue defaultValue = default(TValue))
        {
            return dict.ContainsKey(key) ? dict[key] : defaultValue;
        }
    }
}
