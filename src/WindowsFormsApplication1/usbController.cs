/*
 * Opens the controller by its USB vendor and product id and talks to it only through control
 * transfers. Init seeds a count for each of the four edges, then getChannelMap reads two
 * configuration blocks from the device. It matches each output in portMap against the device's
 * port and pin pairs, looks up each matching channel's area record, fills config and bumps the
 * edge counts through areaName. setColor writes one color to a channel as three vendor transfers,
 * one per component, to output indices chosen by channel number. The device handle and the counts
 * are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibUsbDotNet.Main;
using LibUsbDotNet;

namespace WindowsFormsApplication1
{
    class usbController
    {

        /// <summary>
        /// Matches the device by vendor id 0x16C0 and product id 0x05DC.
        /// </summary>
        public static UsbDeviceFinder df10chFinder = new UsbDeviceFinder(0x16C0, 0x05dc);
        /// <summary>
        /// Static, so the handle opened by the most recent instance is the one every instance uses.
        /// </summary>
        public static UsbDevice df10ch;
        private Dictionary<String, Dictionary<String,String>> config = new Dictionary<string, Dictionary<string, string>>();       
        /// <summary>
        /// Static and filled with Add, so Init can succeed only once per process; a second call
        /// throws because the keys already exist.
        /// </summary>
        private static Dictionary<String, int> parts = new Dictionary<String, int>();

        /// <summary>
        /// Order matters: areaName indexes this array with the upper six bits of a record byte, and
        /// only indices 0 to 3 are counted as edges.
        /// </summary>
        private static String[] areaNames = new String[] {"Top", "Bottom", "Left", "Right", "Center", "TopLeft", "TopRight","BottomLeft", "BottomRight"};
 

        public usbController()
        {
            // A message box is shown and an exception thrown when no matching device is found, so
            // no instance exists without a device handle.
            df10ch = UsbDevice.OpenUsbDevice(df10chFinder);
            if (df10ch == null)
            {
                System.Windows.Forms.MessageBox.Show("Es wurde kein Controller gefunden");
                throw new Exception("Device Not Found.");
            }
        }

        /// <summary>
        /// Packs channel into the upper bits and port into the low two: channel 5 and port 2 give
        /// 22. channelShift and portShift undo it.
        /// </summary>
        public int cm_code(int port, int channel)
        {
            return (channel << 2) | port;
        }

        public int cm_bit(byte bit)
        {
            return 1 << bit;
        }

        public int channelShift(byte ch)
        {
            return ch >> 2; 
        }

        public int portShift(byte port)
        {
            return port & 3;
        }

        /// <summary>
        /// Each edge starts at 1 before getChannelMap adds one per matching record, so the caller
        /// sees 1 plus the number of matches.
        /// </summary>
        public Dictionary<String, int> Init()
        {          
            parts.Add(areaNames[0], 1);//Top
            parts.Add(areaNames[1], 1);//Bottom
            parts.Add(areaNames[2], 1);//Left
            parts.Add(areaNames[3], 1);//Right
            this.getChannelMap();
            return parts;
        }

        public void getChannelMap()
        {
            int n_channels = 9;
            int[] channels = new int[n_channels];
            
            Dictionary<String, int[]> portMap = this.portMap();
            // One row per settings pair: column 0 holds the pin mask, column 1 the port and column
            // 2 the channel.
            int[,] activeChannels = new int[10 * 3, 3];
            // Under the USB standard, 0xC0 is a vendor-specific device-to-host request. This block
            // holds 30 two-byte pairs: a code byte packing channel and port as cm_code does, then
            // a pin mask.
            byte[] settings = GetData(0xC0, 0x85, 0, 0, 60);
            // In this 197-byte block, nine channel bytes start at byte 4, and 6-byte records start
            // at byte 14. The last record's bytes end at 14 + 29 × 6 + 2 = 190, inside the block.
            byte[] value = GetData(0xC0, 0x01, 0, 1, 197);
            int count = 4;
            for (int i = 0; i < n_channels; i++)
            {
                channels[i] = value[count];
                count++;
            }
            
            for (int i = 0; i < 30; i++)
            {
                int channel = this.channelShift(settings[i*2]);
                int port = this.portShift(settings[i*2]);
                int assignedPort = settings[i*2+1];
                activeChannels[i, 0] = assignedPort;
                activeChannels[i, 1] = port;
                activeChannels[i, 2] = channel;
            }
            // For each output, any pair on the same port whose mask shares the output's bit
            // selects a channel. Every record whose first byte equals that channel sets area and
            // color, so the last such record wins. Outputs left without an area are not added to
            // config.
            foreach (KeyValuePair<String, int[]> entry in portMap)
            {
                int color = 0;
                String area = "";
                int port = portMap[entry.Key][0];
                int usedPin = portMap[entry.Key][1];
                for (int i = 0; i < 30; i++)
                {
                    int channel = activeChannels[i, 2];
                    int testPort = activeChannels[i, 1];
                    int testPin = activeChannels[i, 0];
                    // check is a bitwise AND, so a nonzero result means the pair's mask includes
                    // the output's single bit.
                    if (testPort == port && this.check((byte)testPin, (byte)usedPin) != 0)
                    {
                        count = 5 + channels.Length;
                        for (int j = 0; j < 30; j++)
                        {
                            if (value[count] == channel)
                            {                           
                                area = this.areaName(value[count + 1], value[count + 2]);
                                // The low two bits of the record's second byte.
                                color = value[count + 1] & 3;
                            }
                            count = count + 6;
                        }
                    }

                }
                if (area != "")
                {
                    Dictionary<String, String> values = new Dictionary<String, String>();
                    values.Add("area",area);
                    values.Add("color", color.ToString());
                    // Keys are unique within portMap, but a second call of getChannelMap would
                    // throw here on a duplicate key.
                    config.Add(entry.Key, values);
                }
            }
        }

        public int check(byte outPins, byte pin)
        {
            return outPins & pin;
        }

        /// <summary>
        /// The upper six bits of code pick an entry in areaNames. For the first four entries the
        /// match is counted in parts and the name is returned with areaNum + 1: code 5 with areaNum
        /// 0 gives "Bottom-1". Indices 4 to 8 return the bare name. Anything beyond returns an
        /// empty string, which the caller treats as no area.
        /// </summary>
        public String areaName(int code, int areaNum)
        {
            int area = code >> 2;
            if (area < 4)
            {
                switch (areaNames[area])
                {

                    case "Top":
                        parts["Top"] = parts["Top"] + 1;
                        break;
                    case "Bottom":
                        parts["Bottom"] = parts["Bottom"] + 1;
                        break;
                    case "Left":
                        parts["Left"] = parts["Left"] + 1;
                        break;
                    case "Right":
                        parts["Right"] = parts["Right"] + 1;
                        break;
                    default: 
                        break;
                }
                return areaNames[area] + "-" + (areaNum + 1);

            }
            else if(area < areaNames.Length){
                return areaNames[area];
            }
            return "";

        }

        /// <summary>
        /// Get status Bytes from Device 
        /// </summary>
        /// <param name="requestType">Requested Type</param>
        /// <param name="request">for which request</param>
        /// <param name="value">request value</param>
        /// <param name="index">for which Index</param>
        /// <param name="length">in which length</param>
        /// <returns>Request Data as Byte[] Array</returns>
        public byte[] GetData(byte requestType, byte request, short value, short index, short length)
        {
            // The transferred length is not checked, so a short transfer leaves the rest of the
            // buffer zero.
            UsbSetupPacket pack = new UsbSetupPacket(requestType, request, value, index, length);
            int lenTransfer;
            byte[] buf = new byte[length];
            if (!df10ch.ControlTransfer(ref pack, buf, length, out lenTransfer))
            {
                // The buffer is still returned after a failed transfer, so callers then parse
                // zero-filled data.
                System.Windows.Forms.MessageBox.Show("TRANSFER FAILED");
            }

            return buf;
        }

        /// <summary>
        /// Sends request 0x81 with value 0 three times, once per component, each to the output
        /// index chosen for that component by channel number. Channels outside 1 to 10 leave all
        /// three indices at 0, so all three components go to index 0. Each byte array is sent
        /// whole.
        /// </summary>
        public void setColor(byte[] redColor, byte[] greenColor, byte[] blueColor, int channel)
        {

            byte request = 0x81;
            short value = 0x0000;
            short redIndex = 0x0000;
            short greenIndex = 0x0000;
            short blueIndex = 0x0000;
            switch (channel)
            {
                case 1:
                    redIndex = 2;
                    greenIndex = 3;
                    blueIndex = 4;
                    break;
                case 2:
                    redIndex = 16;
                    greenIndex = 15;
                    blueIndex = 14;
                    break;
                case 3:
                    redIndex = 6;
                    greenIndex = 29;
                    blueIndex = 7;
                    break;
                case 4:
                    redIndex = 18;
                    greenIndex = 17;
                    blueIndex = 19;
                    break;
                case 5:
                    redIndex = 0;
                    greenIndex = 1;
                    blueIndex = 22;
                    break;
                case 6:
                    redIndex = 10;
                    greenIndex = 9;
                    blueIndex = 8;
                    break;
                case 7:
                    redIndex = 12;
                    greenIndex = 13;
                    blueIndex = 11;
                    break;
                case 8:
                    redIndex = 21;
                    greenIndex = 20;
                    blueIndex = 23;
                    break;
                case 9:
                    redIndex = 26;
                    greenIndex = 27;
                    blueIndex = 28;
                    break;
                case 10:
                    redIndex = 24;
                    greenIndex = 5;
                    blueIndex = 25;
                    break;
                    
            }
            // Under the USB standard, 0x40 is a vendor-specific host-to-device request.
            this.SendRaw(0x40, request, value, redIndex, redColor, (short)redColor.Length);
            this.SendRaw(0x40, request, value, greenIndex, greenColor, (short)greenColor.Length);
            this.SendRaw(0x40, request, value, blueIndex, blueColor, (short)blueColor.Length);
         }


        /// <summary>
        /// Sets given Byte Array Package to defined Device
        /// </summary>
        /// <param name="requestType">Request Type</param>
        /// <param name="request">Command initialised as identifier as what to do</param>
        /// <param name="value">request value</param>
        /// <param name="index">index identifies the target output</param>
        /// <param name="data">value to process</param>
        /// <param name="length">package </param>
        /// <returns>true if the transfer succeeded</returns>
        public bool SendRaw(byte requestType, byte request, short value, short index, byte[] data, short length)
        {
            // Only success or failure is reported; the number of bytes sent is dropped.
            UsbSetupPacket pack = new UsbSetupPacket(requestType, request, value, index, length); 
            int lenTransfer = 0;
            if (!df10ch.ControlTransfer(ref pack, data, length, out lenTransfer))
            {

                return false;
            }
            return true;
        }
      
        /// <summary>
        /// Builds a new map on each call with 30 entries. Each maps a string key to a port from 0
        /// to 3 and a single-bit pin mask from cm_bit. getChannelMap matches these against the
        /// device's pairs and uses the keys as config keys.
        /// </summary>
        public Dictionary<String, int[]> portMap()
        {
            Dictionary<String, int[]> map = new Dictionary<String, int[]>();
            map.Add("8.2", new int[] {1,cm_bit(7)});
            map.Add("6.3", new int[] { 3, cm_bit(0) });
            map.Add("8.3", new int[] { 3, cm_bit(2) });
            map.Add("1.3", new int[] { 0, cm_bit(0) });
            map.Add("1.2", new int[] { 0, cm_bit(1) });
            map.Add("1.1", new int[] { 0, cm_bit(2) });
            map.Add("10.2", new int[] { 1, cm_bit(1) });
            map.Add("3.3", new int[] { 0, cm_bit(6) });
            map.Add("3.1", new int[] { 2, cm_bit(7) });
            map.Add("6.1", new int[] { 3, cm_bit(6) });
            map.Add("6.2", new int[] { 3, cm_bit(7) });
            map.Add("3.2", new int[] { 0, cm_bit(7) });
            map.Add("7.1", new int[] { 3, cm_bit(3) });
            map.Add("7.3", new int[] { 3, cm_bit(5) });
            map.Add("7.2", new int[] { 3, cm_bit(4) });
            map.Add("2.1", new int[] { 0, cm_bit(5) });
            map.Add("2.2", new int[] { 0, cm_bit(4) });
            map.Add("2.3", new int[] { 0, cm_bit(3) });
            map.Add("4.2", new int[] { 2, cm_bit(5) });
            map.Add("4.3", new int[] { 2, cm_bit(6) });
            map.Add("4.1", new int[] { 2, cm_bit(4) });
            map.Add("5.3", new int[] { 2, cm_bit(3) });
            map.Add("5.2", new int[] { 2, cm_bit(2) });
            map.Add("5.1", new int[] { 2, cm_bit(1) });
            map.Add("8.1", new int[] { 1, cm_bit(6) });
            map.Add("10.3", new int[] { 1, cm_bit(2) });
            map.Add("10.1", new int[] { 1, cm_bit(0) });
            map.Add("9.3", new int[] { 1, cm_bit(5) });
            map.Add("9.2", new int[] { 1, cm_bit(4) });
            map.Add("9.1", new int[] { 1, cm_bit(3) });
            return map;
        }
    }
}
