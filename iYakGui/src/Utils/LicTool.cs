/*
 * Checks a license key whose first seven characters are plain text and whose rest is base64 RC2
 * ciphertext. The RC2 key and IV come from a SHA-1 hash of a fixed string. The decrypted text
 * carries a five-digit length prefix, and the key passes when the text after it equals the plain
 * prefix. Key and IV live in static arrays rewritten on each decryption.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using System.Text;

using iYakGui.Auxillary;

namespace iYakGui.Utils
{
	/// <summary>
	/// Summary description for LicTool.
	/// </summary>
	public class LicTool
	{
		/// <summary>
		/// Filled by InitKey and shared by all instances.
		/// </summary>
		static private byte[] m_Key = new byte[8];
		static private byte[] m_IV = new byte[8];

		private string webColor = "LICENSE_KEY_PLACEHOLDER";
		private int licLen = 7;


		public LicTool()
		{
		}

		/// <summary>
		/// Keys shorter than 15 characters return false. For a 20-character key, comp is the first
		/// 7 characters and licString the remaining 13. Bad ciphertext throws iYakException rather
		/// than returning false.
		/// </summary>
		public bool IsKeyLegit(string argLicKey)
		{
			if(argLicKey.Length < 15) return false;
			
			string comp;
			string licString;

			licString = argLicKey.Remove(0,licLen);
			comp = argLicKey.Substring(0,licLen);

			//Decrypt
			string decData = DecryptData(webColor,licString);
			return (decData.Equals(comp));
		}
		public string DecryptData(string strKey, string strData)
		{
			if(InitKey(strKey)==false)
			{
		
				throw new Auxillary.iYakException("LicTool.DecryptData: Failed to generate key for decryption",null, "Could not read key.");
			}

			String outputString;
			Int32 count=0;

			RC2CryptoServiceProvider rc2CSP = new RC2CryptoServiceProvider();
			ICryptoTransform ct = rc2CSP.CreateDecryptor(m_Key, m_IV);
			MemoryStream msDecrypt = new MemoryStream();
			CryptoStream csDecrypt = new CryptoStream(msDecrypt, ct, CryptoStreamMode.Write);
			byte[] fromEncrypt = new byte[strData.Length];
	
			//Convert the data from a string to a byte array. 
			try
			{
				// Non-base64 input is reported as an invalid license.
				fromEncrypt = Convert.FromBase64CharArray(strData.ToCharArray(), 0, strData.Length);
			}
			catch (System.Exception)
			{
				throw new Auxillary.iYakException("LicTool.Decrypt: Input Data is not base64 encoded.", null, "License key appears to be invalid.");
			}

			long min = 0;
			long max = strData.Length ;
			
			//Decrypt the data.
			
			try
			{
				// Runs at least once because min starts at 0; after each write, min is recomputed
				// from the decrypted length so far.
				for(; max >= min; min = msDecrypt.Length + Convert.ToUInt32(fromEncrypt.Length/rc2CSP.BlockSize*rc2CSP.BlockSize))
				{
					csDecrypt.Write(fromEncrypt, 0, fromEncrypt.Length);
				}

				// out as string
				ASCIIEncoding ae = new ASCIIEncoding();

				// GetBuffer can be longer than the data written, so Length bounds the read.
				outputString = ae.GetString(msDecrypt.GetBuffer(),0, (int) msDecrypt.Length);

				// The first five characters are a decimal length; "00007ABCDEFG" gives 7 and keeps
				// "ABCDEFG".
				string sLen = outputString.Substring(0,5);
				int iLen = Convert.ToInt32(sLen);

				outputString = outputString.Substring(5,iLen);

				

				count=(int)msDecrypt.Length;
				
				
				return outputString;
			}
			catch (Exception err)
			{
				throw new iYakException("LicTool.DecryptData error: " + err.Message,null, "Invalid license key.");
			}
		}

		/// <summary>
		/// Hashes the ASCII bytes of the string with SHA-1 (20 bytes): bytes 0–7 become the key,
		/// 8–15 the IV, and the rest are unused. Any exception returns false.
		/// </summary>
		private static  bool InitKey(string strKey)
		{
			try
			{
				// Convert Key to byte array
				byte[] bytes = new byte[strKey.Length];
				ASCIIEncoding encoding= new ASCIIEncoding();
				encoding.GetBytes(strKey,0,strKey.Length,bytes,0 );

				//Hash the key using SHA1
				SHA1CryptoServiceProvider sha1CSP = new SHA1CryptoServiceProvider();

				byte[] hash = sha1CSP.ComputeHash(bytes);

				//use the first 8 bytes of hash as the key
				//and the next 8 bytes of the hash as the IV
				for(int i = 0; i<8; i++)m_Key[i] = hash[i];
				for(int i = 8; i<16;i++)m_IV[i-8] = hash[i];   

				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}
	}
}
