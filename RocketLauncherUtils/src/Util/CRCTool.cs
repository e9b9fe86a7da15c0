namespace RocketLauncher.Utils.Util
{
    /// <summary>
    /// Table-driven CRC calculation. Init chooses the CRC; crctablefast computes it over a byte array.
    /// </summary>
    public class CRCTool
    {
        public enum CRCCode
        {
            CRC32
        }

        // The CRC's parameters, in the bit-reflected (LSB first) form the table uses.
        private ulong polynom;
        private ulong crcinit;
        private ulong crcxor;
        private ulong[] crctab = new ulong[256];

        /// <summary>
        /// Sets the parameters of the chosen CRC and builds its lookup table.
        /// CRC32 is the one of zip and PNG: polynom 0x04C11DB7 (0xEDB88320 reflected), init and
        /// final xor 0xFFFFFFFF.
        /// </summary>
        public void Init(CRCCode code)
        {
            switch (code)
            {
                case CRCCode.CRC32:
                    polynom = 0xEDB88320;
                    crcinit = 0xFFFFFFFF;
                    crcxor = 0xFFFFFFFF;
                    break;
            }

            for (ulong i = 0; i < 256; i++)
            {
                ulong crc = i;
                for (int j = 0; j < 8; j++)
                {
                    crc = ((crc & 1) != 0) ? (crc >> 1) ^ polynom : crc >> 1;
                }
                crctab[i] = crc;
            }
        }

        /// <summary>
        /// CRC of the whole array, with the table built by Init.
        /// </summary>
        public ulong crctablefast(byte[] p)
        {
            ulong crc = crcinit;
            foreach (byte b in p)
            {
                crc = (crc >> 8) ^ crctab[(crc & 0xff) ^ b];
            }
            return crc ^ crcxor;
        }
    }
}
