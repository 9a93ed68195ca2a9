using System;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Checksum
{
    /// <summary>
    /// Module name: CRC.cs
    /// 
    /// Description: Contains the CRC class.
    /// 
    /// The CRC class calculates a CRC checksum from an array of bytes. The CRC checksum is of a sixteen bit
    /// length.
    /// </summary>
    public class CRC
    {
        /// <summary>
        /// Enuum defines the different CRC modes available
        /// </summary>
        public enum CRCMode
        {
            /// <summary>
            /// CRC mode used by LHMI for the Company internal transfer
            /// </summary>
            CRC16,
            /// <summary>
            /// CCITT CRC mode used by LHMI for the external PC - LHMI transfer
            /// </summary>
            CRC16_CCITT,
            /// <summary>
            /// IBM CRC mode for the external PC - LHMI transfer
            /// </summary>
            CRC16_IBM
        }

        /// <summary>
        /// Defines different initial CRC values 
        /// </summary>
        public enum InitialCRCValue
        {
#pragma warning disable 1591
            /// <summary>
            /// Start values for the CRC register. In the constructors shown, only NONZERO_1 is
            /// used; CRC16 mode starts from 0.
            /// </summary>
            ZEROS = 0x0000,
            NONZERO_1 = 0xffff,
            NONZERO_2 = 0x1d0f
#pragma warning restore 1591
        }

        #region Class members

        /// <summary>
        /// Holds the CRCMode as an int, which ComputeChecksum switches on. The parameterless
        /// constructor leaves no table, and computing a CRC with it then fails.
        /// </summary>
        private int m_CRCMode;
        private UInt16 m_polynomial;
        private UInt16[] m_table;
        private UInt16 m_initialValue;

        #endregion // Class members

        #region Constructors
        /// <summary>
        /// Default constructor for the CRC object
        /// </summary>
        public CRC()
        { }

        /// <summary>
        /// Constructor for the CRC object
        /// </summary>
        /// <param name="crcMode">CRC mode used for the CRC calculation</param>
        public CRC(CRCMode crcMode)
        {
            m_CRCMode = (int)crcMode;
            switch (crcMode)
            {
                case CRCMode.CRC16:
                    // 0xA001 is the bit-reversed form of 0x8005, used with the right-shifting
                    // (LSB-first) table.
                    m_polynomial = 0xA001;
                    m_table = new UInt16[256];
                    CreateCRCTable();
                    break;
                case CRCMode.CRC16_CCITT:
                    // 4129 is 0x1021 and 32773 is 0x8005, both used with the left-shifting
                    // (MSB-first) table.
                    m_polynomial = 4129;
                    m_table = new UInt16[256];
                    CreateCRCTable(InitialCRCValue.NONZERO_1);
                    break;
                case CRCMode.CRC16_IBM:
                    m_polynomial = 32773;
                    m_table = new UInt16[256];
                    CreateCRCTable(InitialCRCValue.NONZERO_1);
                    break;
                default:
                    throw new Exception("CRC mode missing.");
            }
        }
        #endregion // Constructors

        /// <summary>
        /// Method that creates the CRC table
        /// </summary>
        private void CreateCRCTable()
        {
            // One entry per byte value, 256 in all. Bits are shifted out to the right, so each
            // byte is processed low bit first.
            for (UInt16 i = 0; i < m_table.Length; ++i)
            {
                UInt16 value = 0;
                UInt16 temp = i;
                for (byte j = 0; j < 8; ++j)
                {
                    if (((value ^ temp) & 0x0001) != 0)
                    {
                        value = (UInt16)((value >> 1) ^ m_polynomial);
                    }
                    else
                    {
                        value >>= 1;
                    }
                    temp >>= 1;
                }
                m_table[i] = value;
            }
        }

        /// <summary>
        /// Method that creates the CRC table by given initual value
        /// </summary>
        /// <param name="initialValue">Initial value to start calculating the table items.
        /// See InitialCRCValue enum for allowed initial values.</param>
        private void CreateCRCTable(InitialCRCValue initialValue)
        {
            // The start value only seeds the register in ComputeChecksum; it does not change the
            // table.
            m_initialValue = (UInt16)initialValue;
            for (int i = 0; i < m_table.Length; ++i)
            {
                ushort value = 0;
                // The byte goes in the high 8 bits, so it is processed high bit first.
                ushort temp = (ushort)(i << 8);
                for (int j = 0; j < 8; ++j)
                {
                    if (((value ^ temp) & 0x8000) != 0)
                    {
                        value = (ushort)((value << 1) ^ m_polynomial);
                    }
                    else
                    {
                        value <<= 1;
                    }
                    temp <<= 1;
                }
                m_table[i] = value;
            }
        }

        /// <summary>
        /// Compute checksum on the buffer of a specifieddefined length
        /// </summary>
        /// <param name="bytes">Buffer for which the checksum needs to be calculated</param>
        /// <param name="length">Length of the buffer for which the checksum needs to be calculated</param>
        private UInt16 ComputeChecksum(Byte[] bytes, int length)
        {
            UInt16 crc = 0;
            int i;
            switch (m_CRCMode)
            {
                case (int)CRCMode.CRC16:
                    crc = 0;
                    // length must not exceed bytes.Length. A length of 0 returns the start value:
                    // 0 for CRC16, 0xFFFF for the others.
                    for (i = 0; i < length; ++i)
                    {
                        // Reflected step: the low register byte XOR the input byte selects the
                        // table entry.
                        byte index = (byte)(crc ^ bytes[i]);
                        crc = (ushort)((crc >> 8) ^ m_table[index]);
                    }
                    break;
                case (int)CRCMode.CRC16_CCITT:
                case (int)CRCMode.CRC16_IBM:
                    crc = m_initialValue;
                    for (i = 0; i < length; ++i)
                    {
                        // (crc >> 8) and the masked byte are both at most 0xFF, so the index stays
                        // in 0..255. Bits shifted past 16 by crc << 8 are dropped by the ushort
                        // cast.
                        crc = (ushort)(((crc << 8)) ^ m_table[((crc >> 8) ^ (0x00FF & bytes[i]))]);
                    }
                    break;
            }
            return crc;
        }

        /// <summary>
        /// Compute checksum on the buffer of a specifieddefined length and return the checksum in 
        /// a byte array with two bytes.
        /// </summary>
        /// <param name="bytes">Buffer for which the checksum needs to be calculated</param>
        /// <param name="length">Length of the buffer for which the checksum needs to be calculated</param>
        /// <returns>array of two bytes including the checksum value</returns>
        public byte[] ComputeChecksumBytes(byte[] bytes, int length)
        {
            try
            {
                UInt16 crcRaw = this.ComputeChecksum(bytes, length);

                // High byte first: 0x1234 becomes {0x12, 0x34}.
                return new byte[] { (byte)(crcRaw >> 8), (byte)(crcRaw & 0xff) };
            }
            catch (Exception exc)
            {
                // Rethrown as a plain Exception carrying only the inner message text.
                throw new Exception("Failed to compute crc. " + exc.Message);
            }
        }

        /// <summary>
        /// Function that computes the checksum byte for a range of bytes with a passed length
        /// </summary>
        /// <param name="bytes">Byte array that needs to be computed the checksum byte value for</param>
        /// <param name="length">Length of the byte array that needs tp be computed the checksum byte value for</param>
        /// <returns>Checksum byte value for the specified byte array</returns>
        public byte ComputeChecksumByte(byte[] bytes, int length)
        {
            try
            {
                int sum = 0;

                // length must not exceed bytes.Length; the sum is a plain int.
                for (int i = 0; i < length; i++)
                {
                    if (bytes[i] < 0) sum += bytes[i] + 256;
                    else sum += bytes[i];
                }

                // Ones' complement of the low byte of the sum. {0x10, 0x20} gives 0x30 ^ 0xFF =
                // 0xCF. A sum of 0x1F0 gives 0x10F, truncated to 0x0F.
                return (byte)(sum ^ 0xff);
            }
            catch (Exception exc)
            {
                throw new Exception("Failed to compute crc. " + exc.Message);
            }
        }
    }
}
