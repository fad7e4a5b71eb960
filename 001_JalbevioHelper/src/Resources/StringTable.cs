using System.Runtime.InteropServices;
using System.Text;

namespace Resources;

/// <summary>
/// Holds the program's UI and log strings as one byte array. MessageN returns entry N, decoding it
/// on first use and caching it afterwards.
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class StringTable
{
    /// <summary>
    /// The UTF-8 bytes of every entry, stored end to end. After the static constructor they are in
    /// plain form and are not changed again.
    /// </summary>
    internal static byte[] encodedData;
    /// <summary>
    /// One slot per accessor, Message0 to Message44. The size 45 must grow with any new accessor.
    /// </summary>
    internal static string?[] decodedCache;

    /// <summary>
    /// Offset and length count bytes, not characters, so an entry with multi-byte characters is
    /// longer in bytes than in chars. Encoding.UTF8 replaces an invalid sequence with U+FFFD
    /// instead of throwing. An offset plus length past the array end throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static string Decode(int index, int offset, int length)
    {
        string text = Encoding.UTF8.GetString(encodedData, offset, length);
        // Two threads reading the same entry at once may both decode it. Each stores equal text,
        // so either write leaves the same value.
        decodedCache[index] = text;
        return text;
    }

    /// <summary>
    /// Entries are contiguous: each offset is the previous offset plus the previous length. For
    /// example, 0 + 25 = 25 for Message1 and 25 + 30 = 55 for Message2. The last entry ends at 1287
    /// + 10 = 1297, where a new entry would start, with its bytes appended to the array.
    /// </summary>
    public static string Message0() => decodedCache[0] ?? Decode(0, 0, 25);
    public static string Message1() => decodedCache[1] ?? Decode(1, 25, 30);
    public static string Message2() => decodedCache[2] ?? Decode(2, 55, 34);
    public static string Message3() => decodedCache[3] ?? Decode(3, 89, 50);
    public static string Message4() => decodedCache[4] ?? Decode(4, 139, 34);
    public static string Message5() => decodedCache[5] ?? Decode(5, 173, 38);
    public static string Message6() => decodedCache[6] ?? Decode(6, 211, 14);
    public static string Message7() => decodedCache[7] ?? Decode(7, 225, 36);
    public static string Message8() => decodedCache[8] ?? Decode(8, 261, 46);
    public static string Message9() => decodedCache[9] ?? Decode(9, 307, 52);
    public static string Message10() => decodedCache[10] ?? Decode(10, 359, 67);
    public static string Message11() => decodedCache[11] ?? Decode(11, 426, 39);
    public static string Message12() => decodedCache[12] ?? Decode(12, 465, 9);
    public static string Message13() => decodedCache[13] ?? Decode(13, 474, 22);
    public static string Message14() => decodedCache[14] ?? Decode(14, 496, 12);
    public static string Message15() => decodedCache[15] ?? Decode(15, 508, 9);
    public static string Message16() => decodedCache[16] ?? Decode(16, 517, 25);
    public static string Message17() => decodedCache[17] ?? Decode(17, 542, 1);
    public static string Message18() => decodedCache[18] ?? Decode(18, 543, 23);
    public static string Message19() => decodedCache[19] ?? Decode(19, 566, 25);
    public static string Message20() => decodedCache[20] ?? Decode(20, 591, 10);
    public static string Message21() => decodedCache[21] ?? Decode(21, 601, 10);
    public static string Message22() => decodedCache[22] ?? Decode(22, 611, 9);
    public static string Message23() => decodedCache[23] ?? Decode(23, 620, 83);
    public static string Message24() => decodedCache[24] ?? Decode(24, 703, 24);
    public static string Message25() => decodedCache[25] ?? Decode(25, 727, 42);
    public static string Message26() => decodedCache[26] ?? Decode(26, 769, 29);
    public static string Message27() => decodedCache[27] ?? Decode(27, 798, 37);
    public static string Message28() => decodedCache[28] ?? Decode(28, 835, 43);
    public static string Message29() => decodedCache[29] ?? Decode(29, 878, 42);
    public static string Message30() => decodedCache[30] ?? Decode(30, 920, 28);
    public static string Message31() => decodedCache[31] ?? Decode(31, 948, 16);
    public static string Message32() => decodedCache[32] ?? Decode(32, 964, 21);
    public static string Message33() => decodedCache[33] ?? Decode(33, 985, 18);
    public static string Message34() => decodedCache[34] ?? Decode(34, 1003, 20);
    public static string Message35() => decodedCache[35] ?? Decode(35, 1023, 24);
    public static string Message36() => decodedCache[36] ?? Decode(36, 1047, 26);
    public static string Message37() => decodedCache[37] ?? Decode(37, 1073, 24);
    public static string Message38() => decodedCache[38] ?? Decode(38, 1097, 31);
    public static string Message39() => decodedCache[39] ?? Decode(39, 1128, 36);
    public static string Message40() => decodedCache[40] ?? Decode(40, 1164, 74);
    public static string Message41() => decodedCache[41] ?? Decode(41, 1238, 26);
    public static string Message42() => decodedCache[42] ?? Decode(42, 1264, 19);
    public static string Message43() => decodedCache[43] ?? Decode(43, 1283, 4);
    public static string Message44() => decodedCache[44] ?? Decode(44, 1287, 10);

    /// <summary>
    /// Runs once, before the first MessageN call, so every accessor sees the restored bytes.
    /// </summary>
    static StringTable()
    {
        decodedCache = new string?[45];
        encodedData = new byte[] { 235, 219, 216, 197, 199, 204, 205, 217, 203, 204, 206, 129, 202, 200, 203, 213, 154, 200, 204, 216, 204, 203, 213, 211, 213, 254, 213, 223, 195, 151, 215, 221, 229, 226, 235, 236, 174, 253, 233, 238, 231, 234, 246, 228, 226, 189, 164, 254, 217, 243, 247, 240, 253, 250, 225, 207, 247, 240, 255, 231, 243, 229, 245, 247, 134, 142, 200, 136, 158, 159, 128, 132, 129, 130, 148, 136, 137, 137, 196, 137, 149, 148, 136, 217, 155, 141, 142, 146, 128, 161, 149, 159, 146, 146, 134, 156, 164, 172, 232, 186, 173, 189, 169, 168, 172, 227, 188, 225, 139, 168, 160, 160, 224, 251, 163, 148, 177, 187, 185, 160, 242, 175, 240, 130, 162, 182, 160, 160, 89, 17, 8, 82, 125, 91, 77, 89, 87, 80, 93, 113, 84, 72, 71, 64, 73, 72, 81, 87, 89, 31, 79, 85, 93, 68, 16, 88, 82, 82, 90, 65, 99, 109, 97, 108, 124, 47, 126, 104, 115, 118, 101, 114, 114, 87, 118, 106, 121, 126, 107, 106, 119, 113, 123, 61, 100, 114, 124, 120, 114, 118, 96, 112, 74, 2, 12, 12, 0, 27, 5, 11, 11, 6, 18, 65, 20, 2, 21, 16, 31, 8, 12, 60, 6, 22, 8, 93, 0, 22, 1, 4, 19, 4, 0, 16, 46, 30, 38, 34, 32, 32, 59, 35, 98, 46, 37, 47, 51, 103, 39, 45, 53, 50, 59, 60, 101, 127, 46, 56, 33, 54, 36, 37, 63, 57, 51, 117, 217, 223, 201, 221, 203, 232, 201, 195, 199, 209, 193, 213, 207, 201, 195, 133, 223, 213, 219, 203, 199, 207, 200, 216, 214, 147, 241, 220, 223, 254, 208, 208, 228, 255, 225, 239, 231, 234, 254, 173, 228, 236, 242, 161, 226, 238, 247, 245, 246, 250, 225, 220, 240, 252, 238, 228, 226, 231, 245, 245, 182, 214, 249, 252, 163, 143, 141, 135, 154, 134, 138, 132, 135, 145, 192, 133, 143, 148, 148, 137, 155, 130, 157, 157, 222, 131, 220, 177, 151, 157, 151, 133, 158, 205, 212, 142, 134, 174, 166, 174, 186, 167, 177, 155, 163, 175, 169, 165, 167, 179, 173, 170, 180, 251, 177, 183, 174, 170, 168, 253, 160, 182, 179, 180, 191, 161, 177, 177, 10, 87, 8, 97, 79, 92, 122, 76, 78, 86, 69, 27, 6, 92, 108, 68, 73, 109, 89, 85, 75, 90, 65, 29, 78, 19, 124, 84, 88, 80, 64, 93, 48, 43, 115, 69, 107, 97, 107, 121, 106, 126, 86, 96, 106, 110, 96, 100, 110, 114, 119, 119, 62, 124, 115, 112, 98, 127, 117, 101, 115, 115, 52, 105, 74, 56, 28, 8, 26, 26, 31, 87, 66, 24, 51, 21, 7, 19, 17, 22, 7, 32, 55, 41, 42, 54, 51, 51, 33, 46, 88, 64, 95, 87, 39, 29, 37, 60, 104, 8, 35, 38, 5, 41, 39, 45, 52, 40, 32, 46, 33, 55, 114, 105, 113, 121, 8, 62, 48, 52, 54, 50, 36, 52, 126, 6, 125, 117, 239, 211, 193, 221, 164, 244, 225, 232, 241, 240, 225, 230, 227, 250, 174, 228, 215, 210, 241, 221, 219, 209, 200, 212, 212, 218, 213, 195, 140, 151, 190, 244, 231, 226, 193, 237, 235, 225, 248, 228, 228, 234, 229, 243, 166, 238, 247, 165, 236, 250, 244, 240, 250, 177, 221, 240, 251, 218, 244, 244, 248, 227, 253, 243, 131, 142, 154, 201, 135, 156, 204, 132, 140, 149, 129, 141, 143, 131, 202, 190, 183, 190, 171, 170, 191, 184, 185, 160, 248, 168, 179, 185, 185, 190, 183, 176, 151, 193, 242, 146, 135, 129, 156, 152, 150, 158, 202, 251, 142, 166, 182, 161, 173, 186, 170, 188, 254, 182, 184, 184, 188, 167, 185, 183, 191, 178, 166, 245, 89, 78, 90, 95, 71, 76, 73, 13, 75, 77, 73, 85, 79, 70, 72, 76, 64, 94, 92, 25, 66, 31, 116, 92, 64, 87, 71, 80, 68, 82, 14, 21, 113, 67, 105, 123, 106, 120, 109, 127, 103, 126, 32, 125, 38, 85, 113, 107, 110, 114, 117, 124, 36, 63, 103, 79, 103, 125, 100, 120, 123, 114, 105, 80, 4, 8, 26, 16, 30, 27, 5, 3, 5, 67, 33, 12, 15, 46, 0, 0, 20, 15, 17, 31, 23, 26, 14, 60, 31, 26, 57, 21, 19, 25, 0, 28, 44, 34, 45, 59, 110, 42, 34, 46, 48, 58, 48, 53, 35, 35, 100, 57, 122, 23, 61, 55, 57, 43, 52, 103, 114, 40, 28, 52, 56, 48, 32, 61, 215, 251, 196, 200, 199, 193, 140, 236, 207, 202, 233, 197, 195, 201, 208, 204, 220, 210, 221, 203, 158, 205, 217, 204, 199, 214, 195, 197, 211, 211, 226, 212, 230, 226, 236, 232, 250, 230, 227, 227, 162, 241, 229, 240, 243, 226, 247, 241, 255, 255, 184, 238, 247, 235, 244, 189, 247, 254, 224, 229, 239, 183, 253, 251, 154, 158, 156, 191, 143, 131, 133, 137, 131, 151, 137, 143, 129, 199, 165, 136, 147, 178, 156, 156, 144, 139, 149, 155, 155, 150, 130, 209, 138, 215, 184, 144, 164, 172, 188, 161, 244, 239, 183, 129, 167, 173, 167, 181, 174, 186, 133, 168, 179, 146, 188, 188, 176, 171, 181, 187, 187, 182, 162, 241, 160, 182, 184, 188, 78, 74, 92, 64, 65, 65, 12, 95, 71, 80, 85, 77, 82, 29, 4, 94, 115, 72, 110, 88, 82, 86, 88, 64, 123, 87, 85, 95, 66, 94, 82, 92, 111, 121, 40, 109, 107, 123, 109, 100, 110, 112, 32, 115, 99, 118, 113, 96, 105, 111, 125, 125, 95, 114, 117, 51, 90, 114, 98, 117, 97, 118, 102, 112, 68, 40, 4, 0, 38, 14, 30, 9, 21, 2, 18, 4, 70, 36, 40, 44, 90, 8, 12, 24, 12, 11, 21, 19, 21, 48, 31, 31, 5, 24, 24, 16, 106, 30, 1, 105, 45, 61, 41, 44, 54, 38, 36, 9, 39, 53, 32, 50, 59, 41, 61, 121, 29, 19, 21, 125, 33, 39, 63, 33, 38, 50, 48, 29, 203, 217, 204, 222, 207, 221, 201, 141, 225, 239, 233, 129, 192, 198, 208, 196, 214, 155, 221, 203, 204, 208, 206, 242, 221, 195, 195, 157, 150, 196, 219, 216, 239, 255, 224, 224, 224, 232, 172, 250, 231, 237, 244, 161, 241, 245, 235, 235, 253, 203, 234, 252, 237, 236, 188, 252, 252, 234, 176, 250, 243, 238, 180, 225, 133, 203, 141, 145, 135, 155, 194, 195, 204, 162, 141, 136, 200, 175, 133, 151, 158, 140, 153, 139, 155, 209, 191, 145, 155, 221, 163, 148, 132, 129, 157, 150, 175, 141, 169, 170, 186, 160, 190, 180, 129, 177, 165, 160, 178, 174, 170, 162, 250, 179, 185, 171, 186, 168, 189, 175, 183, 243, 185, 181, 179, 185, 160, 188, 76, 66, 77, 91, 14, 92, 73, 95, 84, 74, 67, 68, 101, 82, 86, 87, 95, 85, 76, 25, 127, 82, 85, 116, 86, 86, 94, 69, 95, 81, 93, 80, 120, 43, 122, 108, 125, 96, 96, 123, 103, 103, 32, 125, 38, 79, 101, 119, 126, 108, 121, 107, 123, 37, 60, 102, 90, 114, 98, 117, 97, 118, 102, 112, 23, 75, 20, 73, 60, 26, 2, 25, 11, 14, 5, 91, 70, 28, 54, 16, 20, 15, 17, 20, 27, 2, 57, 19, 17, 1, 9, 1, 2, 30, 27, 27, 106, 56, 45, 59, 56, 38, 47, 40, 98, 32, 50, 36, 39, 51, 33, 33, 35, 34, 33, 32, 19, 18, 56, 57, 127, 27, 24, 60, 59, 36, 39, 120, 204, 205, 206, 135, 194, 192, 203, 193, 195, 215, 197, 210, 210, 137, 200, 202, 221 };

        // Each byte is XORed with its own index and with 170. XOR undoes itself, so a byte b
        // stored at index 5 as b ^ 5 ^ 170 comes back as b. The loop must run exactly once,
        // because a second pass would bring back the stored form. The cast keeps only the low 8
        // bits, so at index 300 the index part is 300 & 255 = 44. Because the index takes part,
        // inserting or moving bytes means re-encoding every byte after them.
        for (int i = 0; i < encodedData.Length; i++)
        {
            encodedData[i] = (byte)(encodedData[i] ^ i ^ 170);
        }
    }
}
