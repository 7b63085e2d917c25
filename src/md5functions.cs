using System;
using System.Security.Cryptography;
using System.Text;

public static class md5functions
{
    /// <summary>
    /// The lower-case hexadecimal MD5 of the string's UTF-8 bytes, as the server checks it.
    /// </summary>
    public static string Md5Sum(string strToEncrypt)
    {
        return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt)));
    }
}
