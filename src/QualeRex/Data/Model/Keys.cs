/*
 * Maps rows of the "Keys" table holding key file bytes with exam, region and station metadata, and
 * bases equality and hashing only on Md5.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace QualeRex.Data.Model
{
	[Table("Keys")]
	public class Keys: BaseTable
	{
		[Key]
		[DatabaseGenerated(DatabaseGeneratedOption.Identity)]
		public override int Id { get; set; }
		[Required]
		[StringLength(255)]
		public string FileName { get; set; }

		[Required]
		public virtual byte[] KeyData { get; set; }
		[Required]
		[StringLength(50)]
		public string Md5 { get; set; }
		public DateTime ExamDate { get; set; }
		public int RegionCode { get; set; }
		public int StationCode { get; set; }
		public DateTime CreateTime { get; set; }
		public bool OriginalKeys { get; set; }
		public double TimeZone { get; set; }

		public virtual ICollection<KeyExchangeData> KeyExchangeInfo { get; set; }

		public override bool Equals(object obj)
		{
			// Null or non-Keys arguments become null through the as cast, so they compare unequal.
			return Equals(obj as Keys);
		}
		protected bool Equals(Keys other)
		{
			// Ignores Id, so records sharing an Md5, even both null, are equal.
			return other != null && string.Equals(Md5, other.Md5);
		}

		public override int GetHashCode()
		{
			// A null Md5 hashes to 0, consistent with null Md5 values being equal.
			if (Md5 == null)
			{
				return 0;
			}
			return Md5.GetHashCode();
		}
	}
}
