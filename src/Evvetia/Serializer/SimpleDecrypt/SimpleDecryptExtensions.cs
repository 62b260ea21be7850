// Stand-in for Evvetia.Serializer's SimpleDecrypt: the maker's decoding of hidden strings is not
// available here, so this decodes nothing. The shipped configuration holds no hidden strings
// (no RegionSources setting), so the only caller, RegionSourceManager, never calls it.
using System;

namespace Evvetia.Serializer.SimpleDecrypt
{
    public static class SimpleDecryptExtensions
    {
        /// <summary>
        /// Decodes nothing: null stays null, any other text throws NotSupportedException.
        /// </summary>
        public static string DecryptAsUnicode(this string source)
        {
            if (source == null)
            {
                return null;
            }

            throw new NotSupportedException("Расшифровка скрытых строк не поддерживается в этой сборке.");
        }
    }
}
