/*
 * Turns a string into the lowercase hex text of the MD5 hash of its UTF-8 bytes.
 */
using System;
using System.Text;
using System.Security.Cryptography;
namespace CommonModule
{
    public class CommonHelper
    {
       
        public static string GetMD5(string sDataIn)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] bytes_in = System.Text.Encoding.UTF8.GetBytes(sDataIn);
            byte[] bytes_out = md5.ComputeHash(bytes_in);
            md5.Clear();
            string sTemp = "";
            for (int i = 0; i < bytes_out.Length; i++)
            {
                // "X" drops a leading zero, so byte 10 gives "A", which is padded to "0A"; sixteen
                // bytes make 32 characters.
                sTemp += bytes_out[i].ToString("X").PadLeft(2, '0');
            }
            return sTemp.ToLower();

        }
       

    }
}
