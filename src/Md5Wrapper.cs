using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

	[NotRenamed]
	[NotConverted]
	public static class MD5Wrapper
	{
		/// <summary>
		/// Hash strToEncrypt with MD5
		/// </summary>
		/// <param name="strToEncrypt">Data to hash</param>
		/// <returns>Hash as a hexadecimal string</returns>
		[NotRenamed]
		public static string Md5Sum(string strToEncrypt)
		{
		    System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		    // A null input throws here, because GetBytes rejects null.
		    byte[] bytes = ue.GetBytes(strToEncrypt);

		    // hash bytes
		    System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		    byte[] hashBytes = md5.ComputeHash(bytes);
		    md5.Clear();

		    // Convert the hash bytes to a string (base 16)
		    string hashString = string.Empty;

		    for (int i = 0; i < hashBytes.Length; i++)
		    {
		        // Each byte is padded to two lowercase hex digits, so 0x0a becomes "0a" rather
		        // than "a". The 16 hash bytes give 32 characters.
		        hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		    }

		    return hashString.PadLeft(32, '0');
		}
	}
