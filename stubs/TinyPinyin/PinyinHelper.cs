// Stand-in for the TinyPinyin package, which the NuGet registry here does not serve.
// Only the member that the project calls: the pinyin initial of each Chinese character,
// worked out from its place in the GB2312 level-1 table (ordered by pinyin); for level 2 (ordered
// by radical) it is read from GB2312Level2Initials.txt.
using System.Text;

namespace TinyPinyin
{
    public static class PinyinHelper
    {
        // First GB2312 code of each initial's block; the last entry ends level 1.
        private static readonly int[] Starts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        private const string Initials = "ABCDEFGHJKLMNOPQRSTWXYZ";

        private static readonly Encoding Gb2312;

        private static readonly Dictionary<char, char> Level2 = new();

        static PinyinHelper()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Gb2312 = Encoding.GetEncoding("GB2312");
            using var reader = new StreamReader(typeof(PinyinHelper).Assembly.GetManifestResourceStream("GB2312Level2Initials.txt"));
            for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                if (line.StartsWith('#')) continue;
                foreach (var ch in line[2..]) Level2[ch] = line[0];
            }
        }

        /// <summary>
        /// Each Chinese character becomes its upper-case pinyin initial; other characters stay as they are.
        /// </summary>
        public static string GetPinyinInitials(string str)
        {
            var sb = new StringBuilder();
            foreach (var c in str ?? string.Empty)
            {
                sb.Append(GetInitial(c));
            }
            return sb.ToString();
        }

        private static char GetInitial(char c)
        {
            if (c < 0x4E00 || c > 0x9FA5) return c;
            var bytes = Gb2312.GetBytes(c.ToString());
            if (bytes.Length != 2) return c;
            var code = bytes[0] << 8 | bytes[1];
            for (var i = Initials.Length - 1; i >= 0; i--)
            {
                if (code >= Starts[i] && code < Starts[Initials.Length]) return Initials[i];
            }
            return Level2.TryGetValue(c, out var initial) ? initial : c;
        }
    }
}
