/*
 * Attribute that carries a single integer Number, set once through its constructor.
 */
using System;

namespace StationClient.Core.Utils
{
    public class DescriptionGroupAttribute : Attribute
    {
        public DescriptionGroupAttribute(int number)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }
}
