using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Evvetia.Common.Utils
{
    public static class CodeGenerator
    {
        /// <summary>
        /// Six-digit code for an exam date and subject, the same on every machine: taken from the MD5
        /// of "yyyyMMdd-subject".
        /// </summary>
        public static string GeneratePackageValidationCode(DateTime examDate, int subjectCode)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture, "{0:yyyyMMdd}-{1}", examDate, subjectCode)));
                return (BitConverter.ToUInt32(hash, 0) % 1000000).ToString("D6");
            }
        }
    }
}
