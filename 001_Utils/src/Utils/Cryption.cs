using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace Utils
{
	public class Cryption
	{
		public enum ServiceProviderEnum
		{
			Rijndael,
			RC2,
			DES,
			TripleDES
		};

		private ServiceProviderEnum mAlgorithm;
		private SymmetricAlgorithm mCryptoService;

		private string mKey = string.Empty;
		private string mSalt = string.Empty;

        private bool skipEncoding = false;

		#region " Constructors "

		public Cryption()
		{
			mCryptoService = new RijndaelManaged();
			mCryptoService.Mode = CipherMode.CBC;
			mAlgorithm = ServiceProviderEnum.Rijndael;
            Key = "ENCRYPTION_KEY_PLACEHOLDER";
		}

		public Cryption( string keyAddon, int pos )
		{
			mCryptoService = new RijndaelManaged();
			mCryptoService.Mode = CipherMode.CBC;
			mAlgorithm = Cryption.ServiceProviderEnum.Rijndael;
			Key = "ENCRYPTION_KEY_PLACEHOLDER".Insert( pos, keyAddon );
		}

		public Cryption(ServiceProviderEnum serviceProvider)
		{
			//  Create the requested symmetric encryption service.
			switch(serviceProvider)
			{
				case ServiceProviderEnum.Rijndael:
					mCryptoService = new RijndaelManaged();
					mAlgorithm = ServiceProviderEnum.Rijndael;
					break;
				case ServiceProviderEnum.RC2:
					mCryptoService = new RC2CryptoServiceProvider();
					mAlgorithm = ServiceProviderEnum.RC2;
					break;
				case ServiceProviderEnum.DES:
					mCryptoService = new DESCryptoServiceProvider();
					mAlgorithm = ServiceProviderEnum.DES;
					break;
				case ServiceProviderEnum.TripleDES:
					mCryptoService = new TripleDESCryptoServiceProvider();
					mAlgorithm = ServiceProviderEnum.TripleDES;
					break;
			}

			//  Set the cipher mode
			mCryptoService.Mode = CipherMode.CBC;
		}

		/// <summary>
		/// This constructor allows you to specify the .NET Cryptographic Service Provider
		/// service, such as Rijndael, RC2, DES, or TripleDES.
		/// </summary>
		/// <param name="serviceProviderName">A .NET Provider service from the Cryption.ServiceProviderEnum enumeration, such as Rijndael, RC2, DES, or TripleDES</param>
		/// <remarks>
		/// Valid values for the serviceProviderName are Rijndael, RC2, DES, and TripleDES. 
		/// An example is serviceProviderName = Cryption.ServiceProviderEnum.TripleDES.ToString()
		/// </remarks>
		public Cryption( string serviceProviderName )
		{
			try
			{
                string s = serviceProviderName.ToLower();
                switch (s)
                {
                    case "rijndael":
                        {
                            serviceProviderName = "Rijndael";
                            mAlgorithm = ServiceProviderEnum.Rijndael;
                        }
                        break;
                    case "rc2":
                        {
                            serviceProviderName = "RC2";
                            mAlgorithm = ServiceProviderEnum.RC2;
                        }
                        break;
                    case "des":
                        {
                            serviceProviderName = "DES";
                            mAlgorithm = ServiceProviderEnum.DES;
                        }
                        break;
                    case "tripledes":
                        {
                            serviceProviderName = "TripleDES";
                            mAlgorithm = ServiceProviderEnum.TripleDES;
                        }
                        break;
                }
				
				mCryptoService = 
					(SymmetricAlgorithm)CryptoConfig.CreateFromName(serviceProviderName);
				mCryptoService.Mode = CipherMode.CBC;
			}

			//  Catch the cryptographic exception.
			catch (Exception ex)
			{
				LogClass.Log.AddLog( ex.Message, true );
			}		
		}

		#endregion

		#region " Key Creation and Security "

		/// <summary>
		/// This overloaded GetLegalKey() function identifies the largest bit size in the 
		/// LegalKeySizes property and uses the first byte of the MinSize determined in the
		/// calculation to pad out the remainder of a key, whose lenght is less than the 
		/// minimum.
		/// </summary>
		public virtual byte[] GetLegalKey()
		{
			int keylen, legallen, minSize, maxSize, skipSize;

			//  Supported Legal Key Sizes are stored in a property of the crypto service.  
			//  We'll grab the minimum size and the number of bytes from it.
			if( mCryptoService.LegalKeySizes.Length > 0 )
			{
				//  Key Length
				keylen = mKey.Length * 8;

				//  Minimum legal key length
				minSize = mCryptoService.LegalKeySizes[0].MinSize;

				//  Maximum legal key length
				maxSize = mCryptoService.LegalKeySizes[0].MaxSize;

				//  Increments between legal key lengths
				skipSize = mCryptoService.LegalKeySizes[0].SkipSize;

				//  If  the length of the key is too big, truncate to the max size
				if( keylen > maxSize )
				{
					mKey = mKey.Substring( 0, maxSize / 8 );
				}

					//  If the key is less than the max size, pad out missing bytes
				else if( keylen < maxSize )
				{
					//  Number of bytes required to normalize key
					legallen = keylen <= minSize ? 
						minSize :
						keylen - ( keylen % skipSize ) + skipSize; 

					if( keylen < legallen )
					{
						mKey = mKey.PadRight( legallen / 8, '*' );
					}
				}
			}

			//  Derive the key bytes from the key and the salt.
			PasswordDeriveBytes pdb = new PasswordDeriveBytes(
				mKey, Encoding.UTF8.GetBytes( mSalt )
				);

			//  Return the key
			return pdb.GetBytes( mKey.Length );
		}

        private void SetLegalIV()
        {
            switch (mAlgorithm)
            {
                case ServiceProviderEnum.Rijndael:
                    mCryptoService.IV = new byte[] { 
                                            0xf, 0x6f, 0x13, 0x2e, 0x35, 0xc2, 0xcd, 0xf9, 
                                            0x05, 0x46, 0x9c, 0xea, 0xa8, 0x4b, 0x73, 0xcc };
                break;
                default:
                     mCryptoService.IV = new byte[] { 
                                            0xf, 0x6f, 0x13, 0x2e, 0x35, 0xc2, 0xcd, 0xf9 };
                break;
            }
        }

		#endregion

		#region " Encryption Routines "

		/// <summary>
		/// A Public method that accepts a string as it's only parameter and returns an encrypted string.
		/// </summary>
		/// <param name="plainText">the String to Encrypt</param>
		/// <returns>An Encrypted string</returns>
		public virtual string Encrypt( string plainText )
		{

            if (skipEncoding)
            {
                return plainText;
            }

			//  Translates our text value into a byte array.
			Byte [] bytValue = System.Text.Encoding.UTF8.GetBytes( plainText );

			//  Get the encryption key.
			Byte [] bytKey = GetLegalKey();

			//  Assign the secrect key to the crypto service's Key property.
			mCryptoService.Key = bytKey;

            //  Get the IV
            SetLegalIV();

			//  Encrypts the string.
			ICryptoTransform encrypto = mCryptoService.CreateEncryptor();

			//  Saves the encrypted version as binary data in memory.
			MemoryStream ms = new MemoryStream();
			CryptoStream cs = 
				new CryptoStream(ms, encrypto, CryptoStreamMode.Write);
			//Write the byte array into the crypto stream 
			//(It will end up in the memory stream)
			cs.Write(bytValue, 0, bytValue.Length);
			cs.FlushFinalBlock();

			//  The binary data needs to be encoded, because it contains bytes that are outside
			//  the bounds of an ASCII character.  Convert.ToBase64String will do the job.
			byte [] bytEncoded = ms.ToArray();

			return Convert.ToBase64String( bytEncoded, 0, bytEncoded.GetLength(0) );
		}

		public virtual string Decrypt( string cryptoText, out bool isInvalidInput )
		{

            isInvalidInput = false;
            if (skipEncoding)
            {
                return cryptoText;
            }

            try
            {

                //  Turns the encrypted standard ascii string into a byte array.
                Byte[] bytValue = Convert.FromBase64String(cryptoText);

                //  Get the secret legal key and assign it to the crypto service's Key property.
                byte[] bytKey = GetLegalKey();
                mCryptoService.Key = bytKey;

                //  Get the IV
                SetLegalIV();

                //  Create the decryptor.
                ICryptoTransform decrypto = mCryptoService.CreateDecryptor();

                //  Put the byte array into the a memory stream for subsequent read by the crypto object.                  
                MemoryStream ms = new MemoryStream(bytValue, 0, bytValue.Length);

                //  Read the binary data into the decryption service
                CryptoStream cs = new CryptoStream(ms, decrypto, CryptoStreamMode.Read);

                //  Read the decrypted data as a string using the StreamReader
                StreamReader sr = new StreamReader(cs);

                //  Return our new unencrypted value
                return sr.ReadToEnd();

            }
            catch (Exception ex)
            {
                isInvalidInput = true;
                LogClass.Log.AddLog(ex.Message, true);
            }

            return "";

		}
		#endregion

		#region "Properties "

		public string Key
		{
			get{ return this.mKey; }
			set{ this.mKey = value; }
		}

		public string Salt
		{
			get{ return this.mSalt; }
			set{ this.mSalt = value; }
		}

		#endregion

	}

	#region " Oneway Encryption "

	public class Hash
	{
		public enum ServiceProviderEnum
		{
			SHA1,
			SHA256,
			SHA384,
			SHA512,
			MD5
		};

		private string mSalt;
		private HashAlgorithm mCryptoService;

		public Hash()
		{
			mCryptoService = new System.Security.Cryptography.SHA1Managed();
		}

		/// <summary>
		/// This constructor allows you to specify the .NET Hash Provider service, such as
		/// SHA1, SHA256, SHA384, SHA512, or MD5.
		/// </summary>
		/// <param name="serviceProvider">A .NET Hash Provider service from the Hash.ServiceProviderEnum enumeration, such as MD5, SHA1, SHA256, SHA384, SHA512</param>
		/// <remarks>
		/// Valid values for the serviceProviderName are SHA1, SHA256, SHA384, SHA512, and MD5. 
		/// An example is serviceProviderName = Hash.ServiceProviderEnum.MD5.ToString()
		/// </remarks>
		public Hash(ServiceProviderEnum serviceProvider)
		{
			//  Create the requested hashing provider.
			switch(serviceProvider)
			{
				case ServiceProviderEnum.MD5:
					mCryptoService = new MD5CryptoServiceProvider();
					break;

				case ServiceProviderEnum.SHA1:
					mCryptoService = new SHA1Managed();
					break;

				case ServiceProviderEnum.SHA256:
					mCryptoService = new SHA256Managed();
					break;

				case ServiceProviderEnum.SHA384:
					mCryptoService = new SHA384Managed();
					break;

				case ServiceProviderEnum.SHA512:
					mCryptoService = new SHA512Managed();
					break;
			}
		}

		public Hash( string serviceProviderName )
		{
			try
			{
				mCryptoService = 
					(HashAlgorithm)CryptoConfig.CreateFromName(serviceProviderName.ToUpper());
			}

			//  Catch the cryptographic exception.
			catch (Exception ex)
			{
				LogClass.Log.AddLog( ex.Message, true );
			}		
		}


		/// <summary>
		/// A Public method that accepts a string as it's only parameter and returns 
		/// a hashed string.
		/// </summary>
		/// <param name="plainText">The String to Hash</param>
		/// <returns>A hashed string</returns>
		public virtual string Encrypt( string plainText )
		{

			//  Translates our text value into a byte array.
			Byte [] bytValue = System.Text.Encoding.UTF8.GetBytes(plainText + Salt);

			// Compute the hash and return the byte array
			Byte [] bytHash = mCryptoService.ComputeHash(bytValue);

			// Encode the binary hash to a string and return it
			return Convert.ToBase64String(bytHash, 0, bytHash.Length);
		}

		/// <summary>
		/// Optional additional string to add to the source value during the hashing process
		/// </summary>
		public string Salt
		{
			get{ return this.mSalt; }
			set{ this.mSalt = value; }
		}
	}

	#endregion

}
