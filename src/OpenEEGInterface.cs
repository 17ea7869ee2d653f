using System;
using System.IO.Ports;
using System.Threading;

namespace OpenEEG
{
    public class DataFrame
    {
        public int[] samples = new int[6];
    }

    public class OpenEEGInterface
    {
        SerialPort port;
        DataFrame[] block, newestBlock;

        public event EventHandler DataBlockReady;

        public OpenEEGInterface(string portName, int blockSize)
        {
            block = new DataFrame[blockSize];
            port = new SerialPort(portName, 57600);
            port.Open();
            new Thread(Read) { IsBackground = true }.Start();
        }

        public void GetBlock(out DataFrame[] frames)
        {
            frames = newestBlock;
        }

        // P2 packet: 0xA5 0x5A, version, counter, six channels high byte first, switches.
        void Read()
        {
            byte[] packet = new byte[17];
            int length = 0, count = 0;
            while (true)
            {
                int b = port.ReadByte();
                if ((length == 0 && b != 0xA5) || (length == 1 && b != 0x5A))
                    length = b == 0xA5 ? 1 : 0;
                else
                    packet[length++] = (byte)b;
                if (length < 17) continue;
                length = 0;
                DataFrame frame = new DataFrame();
                for (int i = 0; i < 6; i++)
                    frame.samples[i] = packet[4 + 2 * i] * 256 + packet[5 + 2 * i] - 512;
                block[count++] = frame;
                if (count < block.Length) continue;
                newestBlock = block;
                block = new DataFrame[count];
                count = 0;
                DataBlockReady?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
