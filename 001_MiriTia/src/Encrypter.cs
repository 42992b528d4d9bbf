using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.ComponentModel;

namespace MiriTia
{

	#region "Encrypter Class Declaration"
	/// <summary>
	/// This is the main component for performing encrypt and decrypt operations.
	/// </summary>
	/// <remarks>
	/// The exposed methods are Encrypt() and Decrypt(). The only exposed public property is
	/// Key and must be set before attempting an Encrypt or Decrypt operation.(special care 
	/// must be exercised when encrypting since you must be able to recover the value later).
	/// </remarks>
	[DescriptionAttribute("MiriTia.Encypter is the worker component for encrypting and decrypting string data based on value set to it's key property.")]
	public class Encrypter
	{
		protected string m_Key;

		#region "Constructors"
		/// <summary>
		/// Default constructor. 
		/// </summary>
		/// <remarks>
		/// Initializes the Key property to an empty string.
		/// </remarks>
		public Encrypter() 
		{
			m_Key = "";
		}

		/// <summary>
		/// Constructor that allows the passing of a Key value to be used on encrypt and decrypt operations.
		/// </summary>
		/// <param name="sKey">String key value for encrypting and decrypting values. Same Key must be used to encrypt and decrypt</param>
		/// <returns>no return value</returns>
		public Encrypter(string sKey) 
		{
			m_Key = "";
			if (sKey.Length > 0) 
			{
				m_Key = sKey;
			}
		}
		#endregion

		#region "Public Properties"
		/// <summary>
		/// Gets/sets the Key property for the Encrypter object. Must be set before attempting encrypt or decrypt operations.
		/// </summary>
		[DescriptionAttribute("Gets/sets the Key property used to uniquely encrypt and decrypt a string value.")]
		public string Key 
		{
			get 
			{
				return m_Key;
			}
      set 
			{
				m_Key = value;
			}
	  		}
		#endregion

		/// <summary>
		/// Accepts a string value and returns a string of the encrypted value. Note that the Key value must be set in order to perform the operation
		/// </summary>
		/// <param name="strText">String value to be encrypted</param>
		/// <returns>Returns a string value that contains a string of base64 encoded characters</returns>
		[DescriptionAttribute("The Encrypt method accepts a string argument and returns the encrypted value based on it's Key property value.")]
		public string Encrypt(string strText) 
		{
			byte[] bytValue;
			byte[] bytKey;
			byte[] IV = {21,56,32,18,15,86,19,63};
			byte[] bytEncoded;

			string strRet;
			MemoryStream oMemStream;
			CryptoStream oCryptoStream;
	

			PasswordDeriveBytes oPasswordDeriveBytes;
			RC2CryptoServiceProvider oRC2CryptoServiceProvider;
			

			try 
			{
			
				if (m_Key == "") 
				{
					throw new Exception("You must set the MiriTia object's Key property before you can encrypt a value.");
				}

				//zero-filled 8 byte initialization vector used when deriving the key
				byte[] tmpBytes = new byte [8];
				bytKey = tmpBytes;

				strRet = "";

				//using a password deriver class and the RC2 cryptography service provider.
				oPasswordDeriveBytes = new PasswordDeriveBytes(m_Key,null);
				oRC2CryptoServiceProvider = new RC2CryptoServiceProvider();

				//create the hash code
				bytEncoded = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(m_Key));

				//set the RC2 cipher key to the hash code and the IV cipher key to the predefined array of bytes
				oRC2CryptoServiceProvider.Key = bytEncoded;
				oRC2CryptoServiceProvider.IV = IV;

				//convert clear text to array of byte values
				bytValue = Encoding.UTF8.GetBytes(strText);
				//set up a memory stream to hold the cipher text
				oMemStream = new MemoryStream();
				//engage a crypto stream to do the encryption
				oCryptoStream = new CryptoStream(oMemStream, oRC2CryptoServiceProvider.CreateEncryptor(),CryptoStreamMode.Write);

				//run the data thru the crypto stream to do the encryption
				oCryptoStream.Write(bytValue, 0, bytValue.Length);
				//close the stream
				oCryptoStream.Close();
				//transfer the encrypted stream of bytes from the memory stream to a byte array
				bytValue = oMemStream.ToArray();

				//convert the byte array to a base 64 string for ease of use, and return
				strRet = Convert.ToBase64String(bytValue)	;		
				return strRet;

			} 
			catch (Exception exp) 
			{
				throw exp;
			}
		}


		/// <summary>
		/// Accepts a string value and returns a string of the decrypted value. Note that the Key value must be set in order to perform the operation
		/// </summary>
		/// <param name="strText">String value to be decrypted</param>
		/// <returns>Returns a plain text string value that has been decrypted</returns>
		[DescriptionAttribute("The Decrypt method accepts a string argument and returns the decrypted value based on it's Key property value. The Key property value must be the same as when encrypted for the value to return correctly.")]
		public string Decrypt(string strText) 
		{
			byte[] bytKey;

			byte[] IV = { 21, 56, 32,			18,15,86,19,63};
			byte[] inputByteArray;


			MemoryStream oMemStream;
			RC2CryptoServiceProvider oRC2CryptoServiceProvider;
			CryptoStream oCryptoStream;
			PasswordDeriveBytes oPasswordDeriveBytes;
			Encoding oEncoding;

			try 
			{

				if (m_Key == "") 
				{
					throw new Exception("You must set the MiriTia object's Key property before you can decrypt a value.");
				}
	
				//zero-filled 8 byte initialization vector used when deriving the key
				byte[] tmpBytes = new byte [8];
				bytKey = tmpBytes;

				//password deriver used to build the cipher key from the user's key
				oPasswordDeriveBytes = new PasswordDeriveBytes(m_Key,null);

				//the encodoing class helps convert String to and from byte array depending on which direction you're going.
				//this allows us to get a byte array from a String and a string from a byte array depending on what we have and
				//what we want to do which is helpful when working with encryption and decryption
				oEncoding = Encoding.UTF8;

				oRC2CryptoServiceProvider = new RC2CryptoServiceProvider();

				//derive the compounded encryption key
				byte[] bytEncoded = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(m_Key));	
		
				//set the RC2 cipher to the hash code we just created and set the initialization vector cipher  to an
				//array of predefined bytes.
				oRC2CryptoServiceProvider.Key = bytEncoded;
				oRC2CryptoServiceProvider.IV = IV;
			

				//We have to convert the input back to a byte array. We use the Convert class for this
				inputByteArray = Convert.FromBase64String(strText);

				//create the memory stream to hold the cipher text
				oMemStream = new MemoryStream();
				//engage a crypto stream to help us decrypt
				oCryptoStream = new CryptoStream(oMemStream, oRC2CryptoServiceProvider.CreateDecryptor(),CryptoStreamMode.Write);
				//run the data through the crypto stream to do the decryption
				oCryptoStream.Write(inputByteArray, 0, inputByteArray.Length);

				//close the stream
				oCryptoStream.Close();
				//copy the decrypted stream of bytes back from the memory stream to another byte array
				byte[] result = oMemStream.ToArray();

				//get the converted string equivalent of the array of bytes
				return oEncoding.GetString(result);

			}
			catch (Exception exp) 
			{
				throw exp;
			}
		}
	}
	#endregion //end Encrypter Class
}
