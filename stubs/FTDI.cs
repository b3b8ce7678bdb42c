// Stand-in for the FTDI D2XX driver's managed wrapper and the USB device behind it, which are not
// on this machine. The environment variable FTDI_DEVICE is the description of the one connected
// device; unset or empty means no device. Each call that acts on the device prints one line with
// its bytes in hex on standard output, and the device never sends anything back. The call named in
// FTDI_FAIL (for example SetBitMode) is still printed but answers FT_IO_ERROR.
using System;
using System.Linq;

namespace FTD2XX_NET
{
    public class FTDI
    {
        public enum FT_STATUS { FT_OK, FT_DEVICE_NOT_FOUND, FT_IO_ERROR }
        public enum FT_DATA_BITS { FT_BITS_8 = 8 }
        public enum FT_STOP_BITS { FT_STOP_BITS_1 = 0 }
        public enum FT_PARITY { FT_PARITY_NONE = 0 }
        public enum FT_FLOW_CONTROL { FT_FLOW_NONE = 0 }

        private static string Device()
        {
            return Environment.GetEnvironmentVariable("FTDI_DEVICE") ?? "";
        }

        private static FT_STATUS Report(string call, params byte[] data)
        {
            Console.WriteLine(string.Join(" ", new[] { "FTDI", call }.Concat(data.Select(b => b.ToString("X2")))));
            return call == Environment.GetEnvironmentVariable("FTDI_FAIL") ? FT_STATUS.FT_IO_ERROR : FT_STATUS.FT_OK;
        }

        public FT_STATUS GetNumberOfDevices(ref UInt32 devcount)
        {
            devcount = Device().Length > 0 ? 1u : 0u;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenByIndex(UInt32 index)
        {
            UInt32 count = 0;
            GetNumberOfDevices(ref count);
            return index < count ? FT_STATUS.FT_OK : FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS GetDescription(out string description)
        {
            description = Device();
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBitMode(byte mask, byte mode) { return Report("SetBitMode", mask, mode); }

        public FT_STATUS SetBaudRate(UInt32 baudRate) { return FT_STATUS.FT_OK; }

        public FT_STATUS SetDataCharacteristics(FT_DATA_BITS dataBits, FT_STOP_BITS stopBits, FT_PARITY parity) { return FT_STATUS.FT_OK; }

        public FT_STATUS SetFlowControl(FT_FLOW_CONTROL flowControl, byte xon, byte xoff) { return FT_STATUS.FT_OK; }

        public FT_STATUS SetTimeouts(UInt32 readTimeout, UInt32 writeTimeout) { return FT_STATUS.FT_OK; }

        public FT_STATUS GetRxBytesAvailable(ref UInt32 rxQueue)
        {
            rxQueue = 0;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Read(byte[] dataBuffer, UInt32 numBytesToRead, ref UInt32 numBytesRead)
        {
            numBytesRead = 0;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS Write(byte[] dataBuffer, UInt32 numBytesToWrite, ref UInt32 numBytesWritten)
        {
            numBytesWritten = numBytesToWrite;
            return Report("Write", dataBuffer.Take((int)numBytesToWrite).ToArray());
        }

        public FT_STATUS Close() { return Report("Close"); }
    }
}
