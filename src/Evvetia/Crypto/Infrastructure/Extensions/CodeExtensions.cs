using System;

namespace Evvetia.Crypto.Infrastructure.Extensions
{
    /// <summary>
    /// Short codes people type or read out: numbers written in digits and Russian capitals.
    /// </summary>
    public static class CodeExtensions
    {
        /// <summary>
        /// Digits, then the Russian capitals without Ё: 42 symbols.
        /// </summary>
        private const string Alphabet = "0123456789АБВГДЕЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЫЬЭЮЯ";

        /// <summary>
        /// The number a code writes in the alphabet, most significant symbol first, in either case:
        /// "7" is 7, "А" is 10, "Б" is 11, "10" is 42.
        /// </summary>
        public static long DeCompress(this string value)
        {
            long result = 0;
            foreach (var symbol in value.ToUpperInvariant())
            {
                result = checked(result * Alphabet.Length + IndexOf(symbol));
            }
            return result;
        }

        /// <summary>
        /// Each symbol moved along the alphabet by the key's symbol at the same place (the key
        /// repeats), wrapping round: "070123" with the key "АБВГДЕ" is "АИВДЖИ".
        /// </summary>
        public static string Encode(this string value, string key)
        {
            var symbols = value.ToUpperInvariant().ToCharArray();
            var keySymbols = key.ToUpperInvariant();
            for (var i = 0; i < symbols.Length; i++)
            {
                var shift = IndexOf(keySymbols[i % keySymbols.Length]);
                symbols[i] = Alphabet[(IndexOf(symbols[i]) + shift) % Alphabet.Length];
            }
            return new string(symbols);
        }

        private static int IndexOf(char symbol)
        {
            var index = Alphabet.IndexOf(symbol);
            if (index < 0)
            {
                throw new FormatException($"Символ «{symbol}» не может входить в код");
            }
            return index;
        }
    }
}
