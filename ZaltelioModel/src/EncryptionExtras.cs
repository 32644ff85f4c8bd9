/*
 * Carries the four integers that the native Encrypt call returns through out parameters.
 */
namespace Zaltelio.Model
{
	public class EncryptionExtras
	{
		public int RandomNumber0 { get; set; }
		public int RandomNumber1 { get; set; }
		public int RandomNumber2 { get; set; }

		public int KeyIndex { get; set; }
	}
}
