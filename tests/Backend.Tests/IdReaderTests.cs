/*
 * Writes a card folder holding a fixed-width UTF-16 text file and a bitmap photo, points the
 * TERMB_CARD environment variable at it, and checks that IDReader opens, reports a SAM id, parses
 * each field and returns the photo pixel for pixel. A second test points the variable at an empty
 * folder and checks that the read fails with an empty name and no image. Both tests clear the
 * variable and close the reader in finally, because the variable belongs to the whole process.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using OBMEVAN.MachinesManager;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The ID-card reader through IDReader and the reader stand-in; the card on the reader is the folder named by
    /// TERMB_CARD.
    /// </summary>
    public class IdReaderTests
    {
        /// <summary>
        /// wz.txt: UCS-2 fields of 15, 1, 2, 8, 35, 18, 15, 8, 8 and 18 characters, padded with spaces.
        /// </summary>
        private static byte[] CardText(params string[] fields)
        {
            // Fields left out come out as blanks. With nine arguments, the tenth field is 18
            // spaces.
            int[] widths = { 15, 1, 2, 8, 35, 18, 15, 8, 8, 18 };
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < widths.Length; i++)
                sb.Append((i < fields.Length ? fields[i] : "").PadRight(widths[i]));
            // Encoding.Unicode is little-endian UTF-16 at two bytes per character, so the 128
            // characters of the ten widths make 256 bytes.
            return Encoding.Unicode.GetBytes(sb.ToString());
        }

        [Fact]
        public void ACardOnTheReaderIsReadWithItsFieldsAndPhoto()
        {
            string card = TestDirs.New();
            File.WriteAllBytes(Path.Combine(card, "wz.txt"), CardText("张三", "1", "01", "19800102", "北京市东城区东长安街1号", "11010119800102001X", "北京市公安局东城分局", "20150101", "20350101"));
            using (Bitmap photo = new Bitmap(102, 126))
            {
                // One coloured pixel lets the test tell that the returned image was decoded from
                // this file and not just made at the right size.
                photo.SetPixel(3, 4, Color.FromArgb(255, 200, 10, 20));
                photo.Save(Path.Combine(card, "xp.wlt"), ImageFormat.Bmp);
            }
            Environment.SetEnvironmentVariable("TERMB_CARD", card);

            IDReader reader = new IDReader();
            try
            {
                // Open reports success with a positive value.
                Assert.True(reader.Open() > 0);
                Assert.True(reader.IsConnected);
                string samId;
                Assert.Equal(1, reader.GetSAMId(out samId));
                Assert.NotEqual("", samId);

                IDCardInfo info;
                Image img;
                Assert.Equal(1, reader.ReadIDInfo(1, out info, out img));
                Assert.Equal("张三", info.Name);
                Assert.Equal("1", info.Sex);
                // The nation field was written as "01", and GetMinZuText maps that code to the
                // expected text.
                Assert.Equal("汉", IDReader.GetMinZuText(info.Nation));
                Assert.Equal("19800102", info.Birthday);
                Assert.Equal("北京市东城区东长安街1号", info.Address);
                Assert.Equal("11010119800102001X", info.IDNumber);
                Assert.Equal("北京市公安局东城分局", info.Department);
                Assert.Equal("20350101", info.EndDate);
                Assert.Equal(new Size(102, 126), img.Size);
                Assert.Equal(Color.FromArgb(255, 200, 10, 20).ToArgb(), ((Bitmap)img).GetPixel(3, 4).ToArgb());
            }
            finally
            {
                Environment.SetEnvironmentVariable("TERMB_CARD", null);
                // Close runs in finally after the variable is cleared and is expected to return 1.
                // IsConnected is checked false only after it.
                Assert.Equal(1, reader.Close());
            }
            Assert.False(reader.IsConnected);
        }

        [Fact]
        public void ReadingWithNoCardOnTheReaderFailsWithNoDataAndNoPhoto()
        {
            Environment.SetEnvironmentVariable("TERMB_CARD", TestDirs.New());
            IDReader reader = new IDReader();
            try
            {
                IDCardInfo info;
                Image img;
                // No Open call comes before this read. IsConnected is still expected to be true
                // afterwards, even though the read fails.
                Assert.Equal((int)IDReader.IDReaderError.FailedOrReadCardError, reader.ReadIDInfo(1, out info, out img));
                Assert.True(reader.IsConnected);
                Assert.Equal("", info.Name);
                Assert.Null(img);
                // The code "1" has no mapping, so the fallback text carries the code as given.
                Assert.Equal("未知民族代号 1", IDReader.GetMinZuText("1"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TERMB_CARD", null);
                reader.Close();
            }
        }
    }
}
