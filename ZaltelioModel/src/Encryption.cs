/*
 * Wraps two functions of the native "Encryption" library as byte-array extension methods. Each
 * passes the array with its length; the [In, Out] marshaling copies native changes back into the
 * caller's array, and the out values are returned as an int or an EncryptionExtras.
 */
using System.Runtime.InteropServices;

namespace Zaltelio.Model
{
	// ReSharper disable once InconsistentNaming
	public static class Encryption
	{
		[DllImport("Encryption", EntryPoint = "EncryptLight")]
		static extern void EncryptLight([In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] input, int length, out int keyStartIndex);

		[DllImport("Encryption", EntryPoint = "Encrypt")]
		static extern void Encrypt([In, Out, MarshalAs(UnmanagedType.LPArray)] byte[] input, int length,
			out int num0, out int num1, out int num2, out int num3);

		public static int EncryptLight(this byte[] input)
		{
			int keyStartIndex;
			EncryptLight(input, input.Length, out keyStartIndex);
			return keyStartIndex;
		}

		public static EncryptionExtras Encrypt(this byte[] input)
		{
			int randomNumber0, randomNumber1, keyIndex, randomNumber2;
			// The third native output becomes KeyIndex and the fourth becomes RandomNumber2, so
			// the property order differs from the call order.
			Encrypt(input, input.Length, out randomNumber0, out randomNumber1, out keyIndex, out randomNumber2);

			return new EncryptionExtras
			{
				RandomNumber0 = randomNumber0,
				RandomNumber1 = randomNumber1,
				KeyIndex = keyIndex,
				RandomNumber2 = randomNumber2,
			};
		}
	}
}
