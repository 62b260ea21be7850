/*
 * Data contract for a piece of text with its display color and a bold flag, exposed as public
 * fields rather than properties.
 */
using System.Drawing;
using System.Runtime.Serialization;

namespace RegionService.Infrastructure.Dto
{
    [DataContract]
    public class AvalibleSpace
    {
        [DataMember]
        public Color Color;
        [DataMember]
        public string Text;
        [DataMember]
        public bool IsBold;
    }
}
