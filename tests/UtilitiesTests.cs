/*
 * Checks the checksum, IP-address and string encoders, the file-size formatter and both
 * PropertyComparer classes against fixed inputs and known results.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Checksum;
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Encoders;
using TigerSwLoadUtils.Converters;
using Xunit;

namespace Tests
{
    public class UtilitiesTests
    {
        /// <summary>
        /// The ASCII digits 1 to 9 are the usual CRC check input.
        /// </summary>
        private static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

        [Theory]
        [InlineData(CRC.CRCMode.CRC16, 0xBB, 0x3D)]
        [InlineData(CRC.CRCMode.CRC16_CCITT, 0x29, 0xB1)]
        public void CrcGivesTheCheckValueHighByteFirst(CRC.CRCMode mode, byte high, byte low)
        {
            // The 16-bit result comes back as two bytes, high first: 0xBB3D for CRC16 gives {0xBB,
            // 0x3D}.
            Assert.Equal(new[] { high, low }, new CRC(mode).ComputeChecksumBytes(Check, Check.Length));
        }

        [Fact]
        public void ChecksumByteIsTheComplementOfTheLowByteOfTheSum()
        {
            // 0x10 + 0x20 = 0x30, whose complement is 0xCF.
            Assert.Equal(0xCF, new CRC(CRC.CRCMode.CRC16).ComputeChecksumByte(new byte[] { 0x10, 0x20 }, 2));
        }

        [Fact]
        public void CrcWithoutAModeFails()
        {
            // A CRC built without a mode refuses to compute.
            Assert.Throws<System.Exception>(() => new CRC().ComputeChecksumBytes(Check, Check.Length));
        }

        [Fact]
        public void IPAddressEncoderRoundTrips()
        {
            // Octets pack big-endian: 192, 168, 1, 10 become C0 A8 01 0A; hex is written upper
            // case, and lower case is accepted back.
            Assert.Equal(0xC0A8010AU, IPAddressEncoder.IPv4ToUInt32("192.168.1.10"));
            Assert.Equal("192.168.1.10", IPAddressEncoder.UInt32ToIPv4(0xC0A8010AU));
            Assert.Equal("C0A8010A", IPAddressEncoder.IPv4ToHex("192.168.1.10"));
            Assert.Equal("192.168.1.10", IPAddressEncoder.HexToIPv4("c0a8010a"));
        }

        [Fact]
        public void StringEncoderRoundTrips()
        {
            // Applying Convert twice gives the input back.
            Assert.Equal("Tiger 1", StringEncoder.Convert(StringEncoder.Convert("Tiger 1")));
        }

        [Theory]
        [InlineData(512L, "512 Bytes")]
        [InlineData(1536L, "1.5 KB")]
        [InlineData(3145728L, "3 MB")]
        [InlineData(-5L, "-5 Bytes")]
        public void FileSizeUsesBinaryUnits(long bytes, string text)
        {
            // Units step by 1024: 1536 is 1.5 KB and 3145728 is 3 MB; the comma replacement keeps
            // the test independent of the culture's decimal separator.
            Assert.Equal(text, FileSizeConverter.ToFileSize(bytes).Replace(',', '.'));
        }

        [Fact]
        public void PropertyComparersTakeANewPropertyOfAnotherType()
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(Tuple<int, string>));
            var first = new TigerSwLoadUtils.Lists.PropertyComparer<Tuple<int, string>>(properties["Item1"], ListSortDirection.Ascending);
            var second = new DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Utilities.Lists.PropertyComparer<Tuple<int, string>>(properties["Item1"], ListSortDirection.Ascending);
            // Both comparers switch from Item1 to Item2: ascending puts "a" (Item1 2) first,
            // descending puts "b" (Item1 1) first.
            first.SetPropertyAndDirection(properties["Item2"], ListSortDirection.Ascending);
            second.SetPropertyAndDirection(properties["Item2"], ListSortDirection.Descending);
            var items = new List<Tuple<int, string>> { Tuple.Create(1, "b"), Tuple.Create(2, "a") };
            items.Sort(first);
            Assert.Equal(2, items[0].Item1);
            items.Sort(second);
            Assert.Equal(1, items[0].Item1);
        }
    }
}
