/*
 * Holds a device identifier as a settable byte array.
 */
namespace Zaltelio.Model
{
    public class DeviceSettings
	{
        public byte[] DeviceId { get; set; }
	}
}
