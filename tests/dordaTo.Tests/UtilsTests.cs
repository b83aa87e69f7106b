/*
 * Pins down the Utils helpers that other tools depend on: CRC and byte swap, BCD and bit fields,
 * big-endian array conversions, Intel-HEX checks and the ASCII read-out, section reading, date
 * lists and key filters. Most tests call a helper with a small input and compare its result with a
 * value worked out by hand. The file tests are the only ones that touch the disk; they write temp
 * files and delete them in finally blocks. The section tests also run the reader over a GZip
 * stream, which cannot seek back.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Windows.Forms;

// The rules of Utils that the tools rest on: CRCs, number and byte-order conversions, Intel-HEX
// checks, the section reader, the date list and the key filters.
public class UtilsTests
{
    [Fact]
    public void Crc16_ModbusFrame_And_ByteSwapForTheWire()
    {
        using (var u = new Utils())
        {
            // 01 03 00 00 00 0A is sent with C5 CD; ModbusMasterPort sends the swapped value high byte first
            int crc = u.Crc16(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A, 0xFF }, 6);
            // The count of 6 leaves out the trailing 0xFF, so only the first six bytes enter the
            // CRC.
            Assert.Equal(0xCDC5, crc);
            Assert.Equal(0xC5CD, u.UnsignedShort_ByteSwap(crc));
        }
        // The static self-test is expected to report success.
        Assert.True(Utils.Debug_Unit_Tests());
    }

    [Fact]
    public void Bcd_And_BitRanges()
    {
        // Each decimal digit goes into its own nibble, so 59 becomes 0x59.
        Assert.Equal(0x59, Utils.Convert_Int_To_BCD(59));
        Assert.Equal(0x07, Utils.Convert_Int_To_BCD(7));
        // Bits 11 down to 8 of 0xABCD form the nibble 0xB.
        Assert.Equal(0xB, Utils.Int16_BitRange_Unpack(0xABCD, 11, 8));
    }

    [Fact]
    public void ByteAndWordArrays_ConvertHighByteFirst_AndCompareRanges()
    {
        using (var u = new Utils())
        {
            // Each word is split high byte first.
            byte[] bytes = u.Convert_usArray_To_ucArray(new ushort[] { 0x1234, 0xE80A });
            Assert.Equal(new byte[] { 0x12, 0x34, 0xE8, 0x0A }, bytes);
            // Start 0 and byte count 4 give back both words.
            Assert.Equal(new ushort[] { 0x1234, 0xE80A }, u.Convert_ucArray_To_usArray(bytes, 0, 4));
            // 0xE80A is read as 59402, positive, with no sign extension.
            Assert.Equal(59402, Utils.Convert_ucArray_To_Int16BE(bytes, 2));
            Assert.Equal(new byte[] { 0x55, 0xAA }, Utils.Convert_Int16_To_ucArray(0x55AA));
            // The round trip keeps the non-ASCII è and the newline.
            Assert.Equal("\u00E8\n", Utils.Convert_ucArray_SysStr(Utils.Convert_SysStr_ucArray("\u00E8\n")));
            // 0x4142 gives 'A' and 'B', and 0x4300 gives 'C' and then a zero byte that ends the
            // string, so 0x4444 is never read.
            Assert.Equal("ABC", u.Convert_Int16ArrayPackedChars_To_SysStr(new short[] { 0x4142, 0x4300, 0x4444 }));

            byte[] rx = Encoding.ASCII.GetBytes("OK\r\n");
            Assert.True(u.Compare_ucArrays(rx, 2, new byte[] { 13, 10 }, 0, 2));
            Assert.False(u.Compare_ucArrays(rx, 1, new byte[] { 13, 10 }, 0, 2));
            // Offset 3 leaves one byte for a two-byte match; the expected result is false rather
            // than an exception.
            Assert.False(u.Compare_ucArrays(rx, 3, new byte[] { 13, 10 }, 0, 2));      // past the end
            Assert.True(u.Compare_usArrays(new ushort[] { 1, 2, 3 }, 0, new ushort[] { 1, 2 }, 0, 2));
            Assert.False(u.Compare_usArrays(new ushort[] { 1, 9, 3 }, 0, new ushort[] { 1, 2 }, 0, 2));
        }
    }

    [Fact]
    public void IntelHex_Verify_GoodAndBrokenLine_AndAsciiBlock()
    {
        // Checksum: 03+00+30+00+02+33+7A = 0xE2, whose two's complement is 0x1E.
        string good = ":0300300002337A1E";
        string end = ":00000001FF";
        using (var u = new Utils())
        {
            // With 0 in the last two arguments the file passes; 1 and 3 match its single data
            // record of three bytes.
            Assert.True(u.IntelHexFile_Verify(new[] { good, end }, 0, 0, 0));
            Assert.True(u.IntelHexFile_Verify(new[] { good, end }, 0, 1, 3));
            Assert.False(u.IntelHexFile_Verify(new[] { ":0300300002337A1F", end }, 0, 0, 0));   // checksum
            Assert.False(u.IntelHexFile_Verify(new[] { ":0400300002337A1E", end }, 0, 0, 0));   // length
            Assert.False(u.IntelHexFile_Verify(new[] { good }, 0, 0, 0));                       // no end record
            // Even an empty line after the end record fails the check.
            Assert.False(u.IntelHexFile_Verify(new[] { good, end, "" }, 0, 0, 0));              // a line after the end record
            Assert.False(u.IntelHexFile_Verify(new[] { good, end }, 0, 2, 0));                  // record count
            Assert.False(u.IntelHexFile_Verify(new[] { good, end }, 0, 0, 32));                 // record length

            // "V1.2" at 0xB030, then a zero byte
            string path = Path.Combine(Path.GetTempPath(), "UtilsTests_" + Guid.NewGuid().ToString("N") + ".hex");
            File.WriteAllLines(path, new[] { Hex_Record(0xB030, new byte[] { 0x56, 0x31, 0x2E, 0x32, 0x00, 0x41 }), end });
            try
            {
                // The zero byte and the two addresses past the data each come out as a space.
                Assert.Equal("V1.2 A  ", u.IntelHexFile_GetAsciiBlock(path, 0xB030, 8, false));
                // With true, the zero byte comes out as "\n".
                Assert.Equal("1.2\nA", u.IntelHexFile_GetAsciiBlock(path, 0xB031, 5, true));
            }
            finally { File.Delete(path); }
        }
    }

    /// <summary>
    /// Builds a type-00 record whose checksum is the two's complement of the byte sum, so all its
    /// bytes add up to 0 mod 256; only a 16-bit address fits.
    /// </summary>
    static string Hex_Record(int address, byte[] data)
    {
        var sb = new StringBuilder(":" + data.Length.ToString("X2") + address.ToString("X4") + "00");
        // For 0xB030 and six bytes, the sum starts as 6 + 0xB0 + 0x30.
        int sum = data.Length + (address >> 8) + (address & 0xFF);
        foreach (byte b in data) { sb.Append(b.ToString("X2")); sum += b; }
        return sb.Append(((-sum) & 0xFF).ToString("X2")).ToString();
    }

    [Fact]
    public void SectionRead_OnOneReader_KeepsEachNextHeader_AsCsvLoadsIt()
    {
        string dir = Path.GetTempPath();
        string name = "UtilsTests_" + Guid.NewGuid().ToString("N") + ".csv";
        File.WriteAllText(Path.Combine(dir, name),
            "[SECTION-Header]\r\nOLCS Graphing v1\r\n\r\n[SECTION-Data]\r\nLH Ratio,RH Ratio\r\n1,2\r\n3,4\r\n[SECTION-END]\r\nx\r\n");
        try
        {
            using (var csv = new CSV())
            {
                Assert.True(csv.Data_LoadFromFile(dir, name));
                // Sections are found by the name after "SECTION-", and the blank line is not
                // returned.
                Assert.Equal(new[] { "OLCS Graphing v1" }, csv.Column_Get("Header", 0, EXCLUDE_FIRST_ROW.NO));
                // Column 1 with the names row skipped.
                Assert.Equal(new[] { "2", "4" }, csv.Column_Get("Data", 1, EXCLUDE_FIRST_ROW.YES));
                Assert.Equal(new[] { "x" }, csv.Column_Get("END", 0, EXCLUDE_FIRST_ROW.NO));
            }
        }
        finally { File.Delete(Path.Combine(dir, name)); }

        // a reader that cannot go back (nothing to rewind to): the next header must not be lost
        var packed = new MemoryStream();
        // leaveOpen keeps packed usable, and disposing gz writes the gzip footer before the stream
        // is rewound.
        using (var gz = new GZipStream(packed, CompressionMode.Compress, true))
        { byte[] b = Encoding.ASCII.GetBytes("[SECTION-A]\r\n1\r\n[SECTION-B]\r\n2\r\n"); gz.Write(b, 0, b.Length); }
        packed.Position = 0;
        using (var u = new Utils())
        using (var reader = new StreamReader(new GZipStream(packed, CompressionMode.Decompress)))
        {
            // Finding the end of A consumes the "[SECTION-B]" line from a stream that cannot seek
            // back, yet the next call must still find B.
            Assert.Equal(new object[] { "1" }, u.File_Text_SectionRead(reader, "A").ToArray());
            // "b" finds "[SECTION-B]", so the name match ignores case.
            Assert.Equal(new object[] { "2" }, u.File_Text_SectionRead(reader, "b").ToArray());
            Assert.Null(u.File_Text_SectionRead(reader, "C"));
        }
    }

    [Fact]
    public void PastDates_FromAndToIncluded_OldestFirst()
    {
        // Spans the leap day; the time of day on the end date is ignored, and both ends are
        // included.
        var dates = Utils.DateTime_GetPast_X_Dates_AsStringList(new DateTime(2024, 2, 27), new DateTime(2024, 3, 1, 15, 0, 0), "yyyy_MM_dd");
        Assert.Equal(new[] { "2024_02_27", "2024_02_28", "2024_02_29", "2024_03_01" }, dates);
    }

    [Fact]
    public void KeyGroups_DigitPassesNumericFilters_LetterOnlyTheHexFilter()
    {
        var digit = new KeyEventArgs(Keys.D5);
        var shifted_digit = new KeyEventArgs(Keys.D5 | Keys.Shift);     // '%'
        var letter = new KeyEventArgs(Keys.B);

        Assert.True(Utils.KeyEventArgs_IsKey(digit, KEY_GROUPS.INTEGERS));
        Assert.False(Utils.KeyEventArgs_IsKey(shifted_digit, KEY_GROUPS.INTEGERS));
        Assert.False(Utils.KeyEventArgs_IsKey(letter, KEY_GROUPS.NUMERIC_FIXED));
        Assert.True(Utils.KeyEventArgs_IsKey(new KeyEventArgs(Keys.OemPeriod), KEY_GROUPS.NUMERIC_FIXED));
        // The period passes the fixed-point filter but not NUMBER_ONLY.
        Assert.False(Utils.KeyEventArgs_IsKey(new KeyEventArgs(Keys.OemPeriod), KEY_GROUPS.NUMBER_ONLY));
        // Backspace passes, so a digit-only box can still be edited.
        Assert.True(Utils.KeyEventArgs_IsKey0to9(new KeyEventArgs(Keys.Back)));          // still editable
        Assert.True(Utils.KeyEventArgs_IsKey0to9_AtoF(letter));
        // G is past F, so it is rejected.
        Assert.False(Utils.KeyEventArgs_IsKey0to9_AtoF(new KeyEventArgs(Keys.G)));
        Assert.False(Utils.KeyEventArgs_IsKeyIpAddress(letter));
    }
}
