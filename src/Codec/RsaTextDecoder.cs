/*
 * Turns RSA-encrypted byte blocks back into text. Each 128-byte block is read as a big integer,
 * raised to the public exponent modulo the modulus, and the resulting bytes are decoded as UTF-8.
 * The exponent and modulus are static state taken from keyBlob, so they are ready before any
 * decode call. Every public DecodeRsaBlocks* method has the same shape: one path for input exactly
 * one block long, and one that joins the text of each block. The methods differ in the text helper
 * they use, the block they start from and how many characters trim removes. Every private helper
 * strips leading zero bytes before decoding.
 */
using System;
using System.Text;
using Mono.Math;
using System.Runtime.InteropServices;

namespace Codec
{
	/// <summary>
	/// Has only static members, so every decode call uses the same exponent and modulus, which are
	/// assigned only during type initialization.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public class RsaTextDecoder
	{
		// RSA public key blob (148 bytes): header, exponent at 16..18, modulus at 20..147
		private static byte[] keyBlob = new byte[148];
		/// <summary>
		/// Length in bytes of one ciphertext block and of the modulus; input is consumed in whole
		/// blocks of this size.
		/// </summary>
		private static int blockSize = 128;
		/// <summary>
		/// Static initializers run in textual order, so keyBlob already exists here. Three bytes
		/// are combined least significant first: bytes 03 02 01 give 3 + 2*256 + 1*65536 = 66051.
		/// Byte 19 is not read, so the exponent is limited to 24 bits.
		/// </summary>
		private static int publicExponent = (keyBlob[16] | (keyBlob[17] << 8) | (keyBlob[18] << 16));
		/// <summary>
		/// Modulus used by every ModPow call in the class; it is set once, in the static
		/// constructor.
		/// </summary>
		private static BigInteger rsaModulus;

		/// <summary>
		/// Runs before the first decode call. It copies the 128 modulus bytes at offset 20 out of
		/// the blob into their own array, then builds the BigInteger from them.
		/// </summary>
		static RsaTextDecoder()
		{
			byte[] modulus = new byte[blockSize];
			Buffer.BlockCopy(keyBlob, 20, modulus, 0, blockSize);
			// Reverses the byte order: the blob keeps the modulus the opposite way round from how
			// the BigInteger constructor reads bytes, so the most significant byte must come
			// first.
			Array.Reverse(modulus);
			rsaModulus = new BigInteger(modulus);
		}

		#region decrypt
		/// <summary>
		/// Input of exactly one block is decoded as a whole; any other length goes through the
		/// block loop. data must not be null, because its Length is read first.
		/// </summary>
		public static string DecodeRsaBlocks(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				// Raises the ciphertext to the public exponent modulo the modulus; the bytes of
				// the result go straight to a text helper.
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextFromSecondShifted(n);
				// With trim, the last 6 characters are dropped: a 10-character result becomes its
				// first 4. A result shorter than 6 characters makes Substring throw.
				if (trim) {
					return sOutput.Substring(0, sOutput.Length-6);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			// Integer division sets the block count: 300 bytes give 2 blocks, and the last 44
			// bytes are never read.
			for (int i = 0; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 1, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToText(n));
			}
			// Trimming drops the first character and the last two of the joined text: 10
			// characters leave indices 1 to 7.
			if (trim) {
				string _temp = _loc2.ToString();
				return _temp.Substring(1, _temp.Length - 3);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// The lone-block path uses BytesToTextPlain. The loop starts at block 1, so the first 128
		/// bytes of multi-block input are never decoded.
		/// </summary>
		public static string DecodeRsaBlocksSkipFirst(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextPlain(n);
				if (trim) {
					// Drops one leading and six trailing characters: 10 characters give
					// Substring(1, 3).
					return sOutput.Substring(1, sOutput.Length-7);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			// Starting at 1 means 384 bytes yield blocks 1 and 2 only.
			for (int i = 1; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 1, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToTextShifted(n));
			}
			// Drops the first character and the last three of the joined text.
			if (trim) {
				string _temp = _loc2.ToString();
				return _temp.Substring(1, _temp.Length - 4);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// A lone block goes through a helper that ignores result byte 0. The loop skips block 0
		/// and copies each later block without an offset.
		/// </summary>
		public static string DecodeRsaBlocksTrimTwo(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextSkipFirstShifted(n);
				// Drops the last three characters and keeps the start.
				if (trim) {
					return sOutput.Substring(0, sOutput.Length - 3);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			for (int i = 1; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				// The block lands at offset 0, so the integer is the 128 input bytes exactly as
				// stored.
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 0, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToText(n));
			}
			if (trim) {
				string _temp = _loc2.ToString();
				// Substring(1, Length - 2) removes one character from each end: 10 characters
				// leave 8.
				return _temp.Substring(1, _temp.Length - 2);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// Both paths use BytesToTextAscii, and the loop decodes every whole block from block 0.
		/// </summary>
		public static string DecodeRsaBlocksAscii(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextAscii(n);
				if (trim) {
					// Drops one character at each end, so "[abc]" becomes "abc".
					return sOutput.Substring(1, sOutput.Length - 2);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			for (int i = 0; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				// Block i covers data[i*128] through data[i*128+127].
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 0, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToTextAscii(n));
			}
			if (trim) {
				string _temp = _loc2.ToString();
				return _temp.Substring(1, _temp.Length - 2);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// The lone-block path skips result byte 0 through BytesToTextSkipFirst. The loop starts at
		/// block 1 and uses BytesToTextDefault.
		/// </summary>
		public static string DecodeRsaBlocksTrimFive(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextSkipFirst(n);
				if (trim) {
					return sOutput.Substring(0, sOutput.Length-3);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			for (int i = 1; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 1, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToTextDefault(n));
			}
			if (trim) {
				string _temp = _loc2.ToString();
				// Drops the first character and the last four: 10 characters leave indices 1 to 5.
				return _temp.Substring(1, _temp.Length - 5);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// The lone-block path skips result byte 0. The loop starts at block 1 and decodes with
		/// BytesToTextSimple.
		/// </summary>
		public static string DecodeRsaBlocksTrimEight(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextSkipFirst(n);
				if (trim) {
					// Drops one leading and seven trailing characters: 10 characters give
					// Substring(1, 2).
					return sOutput.Substring(1, sOutput.Length-8);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			for (int i = 1; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 1, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToTextSimple(n));
			}
			if (trim) {
				string _temp = _loc2.ToString();
				return _temp.Substring(1, _temp.Length - 2);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// The lone-block path uses BytesToTextSkipFirst. The loop decodes every block from 0,
		/// copied without an offset, through BytesToTextDefault.
		/// </summary>
		public static string DecodeRsaBlocksTrimSeven(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextSkipFirst(n);
				if (trim) {
					return sOutput.Substring(0, sOutput.Length-4);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			for (int i = 0; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 0, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToTextDefault(n));
			}
			if (trim) {
				string _temp = _loc2.ToString();
				// Keeps the start and drops the last seven characters; joined text shorter than 7
				// characters makes Substring throw.
				return _temp.Substring(0, _temp.Length - 7);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// A lone block goes through BytesToText and, when trimmed, loses one character at each
		/// end. Trimmed multi-block text loses only its final character.
		/// </summary>
		public static string DecodeRsaBlocksTrimOne(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToText(n);
				if (trim) {
					// "(abc)" becomes "abc".
					return sOutput.Substring(1, sOutput.Length-2);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			for (int i = 0; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 1, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToTextSkipFirstShifted(n));
			}
			if (trim) {
				string _temp = _loc2.ToString();
				return _temp.Substring(0, _temp.Length - 1);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// Pairs BytesToTextShifted for a lone block with BytesToTextFromSecond inside the loop,
		/// which starts at block 0. Trimming removes four trailing characters in the first case and
		/// six in the second.
		/// </summary>
		public static string DecodeRsaBlocksTrimSix(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextShifted(n);
				if (trim) {
					return sOutput.Substring(0, sOutput.Length-4);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			for (int i = 0; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 1, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToTextFromSecond(n));
			}
			if (trim) {
				string _temp = _loc2.ToString();
				return _temp.Substring(0, _temp.Length - 6);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// The loop decodes every block from 0, copied without an offset. The lone-block path uses
		/// BytesToTextDefault and, when trimmed, drops the last four characters.
		/// </summary>
		public static string DecodeRsaBlocksTrimZero(byte[] data, bool trim) {
			if (data.Length == blockSize) {
				BigInteger bi = new BigInteger(data);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				string sOutput = BytesToTextDefault(n);
				if (trim) {
					return sOutput.Substring(0, sOutput.Length-4);
				}
				return sOutput;
			}
			StringBuilder _loc2 = new StringBuilder();
			for (int i = 0; i < (data.Length / blockSize); i++) {
				byte[] _tempBlock = new byte[blockSize];
				Buffer.BlockCopy(data, (i * blockSize), _tempBlock, 0, blockSize);
				BigInteger bi = new BigInteger(_tempBlock);
				byte[] n = bi.ModPow(publicExponent, rsaModulus).GetBytes();
				_loc2.Append(BytesToTextShifted(n));
			}
			if (trim) {
				string _temp = _loc2.ToString();
				return _temp.Substring(1, _temp.Length);
			}
			return _loc2.ToString();
		}

		/// <summary>
		/// Skips leading zero bytes and decodes the rest as UTF-8. For example, {0, 0, 0x68, 0x69}
		/// gives "hi". An empty or all-zero array gives string.Empty.
		/// </summary>
		private static string BytesToText(byte[] _data) {
			int i = 0;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			// i reaches Length only when every byte was zero.
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 0, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Starts its scan at index 1, so byte 0 is ignored whatever its value, and any zero bytes
		/// after it are skipped too.
		/// </summary>
		private static string BytesToTextFromSecondShifted(byte[] _data) {
			int i = 1;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 1, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Works like BytesToText, but the scan begins at index 1, so byte 0 is dropped even when
		/// nonzero: {0x41, 0x68, 0x69} gives "hi".
		/// </summary>
		private static string BytesToTextSkipFirst(byte[] _data) {
			int i = 1;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 0, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Starts the zero scan at index 1, so byte 0 never reaches the output. A one-byte array
		/// returns string.Empty.
		/// </summary>
		private static string BytesToTextSkipFirstShifted(byte[] _data) {
			int i = 1;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 1, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Same steps as BytesToText: strip leading zero bytes, then decode the remainder as UTF-8.
		/// </summary>
		private static string BytesToTextDefault(byte[] _data) {
			int i = 0;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 0, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Same zero-stripping UTF-8 decode as BytesToText; an all-zero array gives string.Empty.
		/// </summary>
		private static string BytesToTextSimple(byte[] _data) {
			int i = 0;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 0, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Decodes with Encoding.UTF8 after stripping leading zeros. Bytes below 0x80 therefore
		/// come out as their ASCII characters.
		/// </summary>
		private static string BytesToTextAscii(byte[] _data) {
			int i = 0;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 0, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Drops byte 0, skips any zero bytes after it and decodes the rest as UTF-8. {0x41} alone
		/// gives string.Empty, because nothing follows index 0.
		/// </summary>
		private static string BytesToTextFromSecond(byte[] _data) {
			int i = 1;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 0, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Scans from index 0 for the first nonzero byte; an empty or all-zero array returns
		/// string.Empty.
		/// </summary>
		private static string BytesToTextShifted(byte[] _data) {
			int i = 0;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 1, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}

		/// <summary>
		/// Same zero-stripping UTF-8 decode as BytesToText.
		/// </summary>
		private static string BytesToTextPlain(byte[] _data) {
			int i = 0;
			while (i < _data.Length) {
				if (_data[i] != 0) {
					break;
				}
				i++;
			}
			if (i != _data.Length) {
				byte[] _loc2 = new byte[_data.Length - i];
				Buffer.BlockCopy(_data, i, _loc2, 0, _data.Length - i);
				return Encoding.UTF8.GetString(_loc2);
			}
			return string.Empty;
		}
		#endregion
	}
}
