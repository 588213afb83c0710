// Stand-in for LibUsbDotNet and for the USB controller behind it: the controller is the text file that
// the environment variable USB_DEVICE_FILE names. Its first line holds the vendor and product id in
// hex; each further line "RR: b0 b1 ..." holds a request number in hex and the bytes the controller
// answers to it. What the host sends is written to standard output, one line a transfer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LibUsbDotNet.Main;

namespace LibUsbDotNet.Main
{
    public class UsbDeviceFinder
    {
        public int Vid;
        public int Pid;

        public UsbDeviceFinder(int vid, int pid)
        {
            this.Vid = vid;
            this.Pid = pid;
        }
    }

    public struct UsbSetupPacket
    {
        public byte RequestType;
        public byte Request;
        public short Value;
        public short Index;
        public short Length;

        public UsbSetupPacket(byte requestType, byte request, short value, short index, short length)
        {
            this.RequestType = requestType;
            this.Request = request;
            this.Value = value;
            this.Index = index;
            this.Length = length;
        }
    }
}

namespace LibUsbDotNet
{
    public class UsbDevice
    {
        private Dictionary<byte, byte[]> answers = new Dictionary<byte, byte[]>();

        /// <summary>
        /// Returns null when USB_DEVICE_FILE is unset, the file is missing or its ids differ from the finder's.
        /// </summary>
        public static UsbDevice OpenUsbDevice(UsbDeviceFinder finder)
        {
            String file = Environment.GetEnvironmentVariable("USB_DEVICE_FILE");
            if (file == null || !File.Exists(file))
            {
                return null;
            }
            String[] lines = File.ReadAllLines(file);
            int[] ids = lines[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(id => int.Parse(id, NumberStyles.HexNumber)).ToArray();
            if (ids[0] != finder.Vid || ids[1] != finder.Pid)
            {
                return null;
            }
            UsbDevice device = new UsbDevice();
            foreach (String line in lines.Skip(1).Where(l => l.Contains(":")))
            {
                String[] parts = line.Split(':');
                byte[] bytes = parts[1].Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(b => byte.Parse(b, NumberStyles.HexNumber)).ToArray();
                device.answers[byte.Parse(parts[0].Trim(), NumberStyles.HexNumber)] = bytes;
            }
            return device;
        }

        /// <summary>
        /// Device to host (bit 0x80 of the request type): copies the answer to the request into the buffer,
        /// false for a request the file does not answer. Host to device: prints request, index and data.
        /// </summary>
        public bool ControlTransfer(ref UsbSetupPacket setupPacket, byte[] buffer, int bufferLength, out int lengthTransferred)
        {
            if ((setupPacket.RequestType & 0x80) != 0)
            {
                byte[] answer;
                if (!this.answers.TryGetValue(setupPacket.Request, out answer))
                {
                    lengthTransferred = 0;
                    return false;
                }
                lengthTransferred = Math.Min(Math.Min(bufferLength, buffer.Length), answer.Length);
                Array.Copy(answer, buffer, lengthTransferred);
                return true;
            }
            lengthTransferred = Math.Min(bufferLength, buffer.Length);
            Console.WriteLine("{0:X2} {1}: {2}", setupPacket.Request, setupPacket.Index, BitConverter.ToString(buffer, 0, lengthTransferred).Replace("-", " "));
            return true;
        }
    }
}
