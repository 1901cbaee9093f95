/*
 * Stores string values in Unity PlayerPrefs under a hashed key name, as RC2-encrypted Base64 text
 * tied to the device. SetValue builds the plaintext from three parts: the key's length in decimal,
 * then the value, then SystemInfo.deviceUniqueIdentifier. GetValue decrypts and strips those two
 * wrappers off again. The key name comes from GetHashString, and the cipher key and IV are cut
 * from the device identifier, so an entry written on one device is neither found nor readable on
 * another.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs{

	/// <summary>
	/// Shared hashing instance used by every GetHash call.
	/// </summary>
	private static SHA1 m_SHA1HashProvider = new SHA1CryptoServiceProvider();

	private const string ENCRYPTION_PREFIX = "ENCRYPTION_PREFIX_PLACEHOLDER";
	private const string ENCRYPTION_SUFFIX = "ENCRYPTION_SUFFIX_PLACEHOLDER";

	
	public static void SetValue(string key, string value)
	{
		// Example: key "score" and value "42" give the plaintext "5" + "42" + device id before
		// encryption.
		PlayerPrefs.SetString(GetHashString(key),
		                      Encrypt (key.Length+value+SystemInfo.deviceUniqueIdentifier));
	}



	public static string GetValue(string key)
	{
		if(PlayerPrefs.HasKey(GetHashString(key)))
		{
			string value = Decrypt(PlayerPrefs.GetString(GetHashString(key)));
			// Drops as many leading chars as the key's decimal length has digits; for key "score"
			// that is one char ("5"), leaving "42" + device id.
			value = value.Substring(key.Length.ToString().Length);
			// Cuts the device identifier off the end, leaving the stored value.
			return value.Substring(0,value.Length-SystemInfo.deviceUniqueIdentifier.Length);
		}
		return null;
	}

	
	public static void RemoveKey(string key)
	{
		if(PlayerPrefs.HasKey(GetHashString(key)))
		{
			PlayerPrefs.DeleteKey(GetHashString(key));
		}
	}
	
	
	private static string Encrypt(string input)
	{
		return Convert.ToBase64String(EncryptToByteArray(input));
	}
	
	
	private static string Decrypt(string input)
	{
		return DecryptByteArray(Convert.FromBase64String(input));
	}
	
	
	private static byte[] EncryptToByteArray(string input)
	{
		RC2CryptoServiceProvider serviceProvider = new RC2CryptoServiceProvider();
		
		// The cipher key is the first 10 chars of the device identifier and the IV is the last 10;
		// an identifier shorter than 10 chars makes Substring throw. DecryptByteArray derives both
		// the same way, so the two match.
		byte[] key = Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier.Substring(0, 10));
		byte[] iv = Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier.Substring(SystemInfo.deviceUniqueIdentifier.Length-10, 10));
		
		ICryptoTransform encryptor = serviceProvider.CreateEncryptor(key, iv);
		
		MemoryStream memoryStream = new MemoryStream();
		CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write);
		
		// The plaintext is encoded as ASCII; DecryptByteArray turns each decrypted byte back into
		// one char to mirror this.
		byte[] inputBuffer = Encoding.ASCII.GetBytes(input);
		cryptoStream.Write(inputBuffer, 0, inputBuffer.Length);
		// FlushFinalBlock writes the padded last block; without it the output would be cut short.
		cryptoStream.FlushFinalBlock();
		
		byte[] output = memoryStream.ToArray();
		
		return output;
	}
	
	
	private static string DecryptByteArray(byte[] input)
	{
		RC2CryptoServiceProvider serviceProvider = new RC2CryptoServiceProvider();
		
		byte[] key = Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier.Substring(0, 10));
		byte[] iv = Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier.Substring(SystemInfo.deviceUniqueIdentifier.Length-10, 10));
		
		ICryptoTransform decryptor = serviceProvider.CreateDecryptor(key, iv);
		MemoryStream memoryStream = new MemoryStream(input);
		CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read);
		
		StringBuilder output = new StringBuilder();
		
		int read = 0;
		do
		{
			// ReadByte returns -1 at the end of the stream, which ends the loop.
			read = cryptoStream.ReadByte();
			
			if (read != -1)
			{
				output.Append((char)read);
			}
		}
		while(read != -1);
		
		return output.ToString();
	}
	
	
	private static byte[] GetHash(string input)
	{
		// Salting with the fixed prefix, the suffix and the device id means the same key hashes to
		// a different name on each device.
		input = string.Format("{0}{1}{2}{3}", ENCRYPTION_PREFIX, SystemInfo.deviceUniqueIdentifier, input, ENCRYPTION_SUFFIX);
		return m_SHA1HashProvider.ComputeHash(Encoding.UTF8.GetBytes(input));
	}
	
	
	private static string GetHashString(string inputString)
	{
		StringBuilder stringBuilder = new StringBuilder();
		foreach (byte currentByte in GetHash(inputString))
		{
			// Writes two uppercase hex digits per byte, so SHA-1's 20 bytes give a 40-char key
			// name.
			stringBuilder.Append(currentByte.ToString("X2"));
		}
		
		return stringBuilder.ToString();
	}
}
