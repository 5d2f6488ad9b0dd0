/*
 * Drives a Mifare card reader through Mwrf32 calls. The public wrappers pass straight through to
 * private rf_ helpers or to Mwrf32, and cover opening the port, reading status, beeping, selecting
 * a card, reading a block, halting and closing. Card work starts by selecting a card with
 * rf_card_1. Each sector is then reached by loading a six-byte key and authenticating, and its
 * blocks are addressed as sector * 4 + block. InitEmptyCard writes a merchant header and two
 * card-number blocks that pass through CipherEngine.A, then gives every sector the CardKeys pair.
 * Read loads card_key_a and passes the block through CipherEngine.B, and ResetToEmptyCard puts
 * all-0xFF keys back.
 */
using System;
using System.Linq;
using System.Text;
using App.Crypto;
using DALLALIN.RMS.Common.Log;

namespace DALLALIN.RMS.Common.CardOperateApi
{
    public class MifareCardUtils
    {
        public static int Init(short port, int baud)
        {
            return rf_init(port, baud);
        }

        /// <summary>
        /// Returns only the reader's status code; the 30-byte buffer filled by rf_get_status is
        /// dropped, whereas GetVersion returns that buffer as text.
        /// </summary>
        public static int Status(int handle)
        {
            return rf_status(handle);
        }

        public static void Beep(int handle, int msec)
        {
            rf_beep(handle, msec);
        }

        /// <summary>
        /// Selects a card and returns (code, serial text); code 0 means a card was found, and any
        /// other code comes with an empty string.
        /// </summary>
        public static Tuple<int, string> Card(int handle)
        {
            return rf_card_1(handle);
        }

        /// <summary>
        /// Reads one block with CardKeys.card_key_a and returns it after CipherEngine.B, which
        /// matches blocks written by InitEmptyCard; sector 1 block 0 is absolute block 4.
        /// </summary>
        public static Tuple<int, string> Read(int handle, int mode, int sector, int block)
        {
            return rf_read_1(handle, mode, sector, block);
        }

        public static int Halt(int handle)
        {
            return rf_halt(handle);
        }

        public static int Exit(int handle)
        {
            return rf_exit(handle);
        }

        /// <summary>
        /// Authenticates each sector with CardKeys.card_key_a, rewrites the sector 0 block 1
        /// header, zeroes sector 1 blocks 0–2 and sets all 16 sectors to all-0xFF keys. Returns
        /// (-1, failure text) when no card is selected, otherwise the result of selecting the card
        /// again.
        /// </summary>
        public static Tuple<int, string> ResetToEmptyCard(int handle, string merchantCode)
        {
            var res1 = rf_card_1(handle);
            
            if (res1.Item1 == 0)
            {
                // 0~62区，进行初始化处理
                var key = CardKeys.card_key_a;
                byte[] test_block = new byte[16];
                // Return codes of key load, authentication, write and read are not checked in this
                // loop, so every sector is visited and only the key change outcome is logged.
                for (int i = 0; i < 16; i++)
                {
                    Mwrf32.rf_load_key(handle, 0, i, key);
                    Mwrf32.rf_authentication(handle, 0, i);
                    // j stops at 2, so block 3 of each sector is left to rf_changeb3 below; only
                    // sector 0 block 1 and sector 1 blocks 0–2 receive data.
                    for (int j = 0; j < 3; j++)
                    {
                        //重置写空卡
                        byte[] buffer = new byte[16];
                        if (i == 0 && j == 1)
                        {
                            byte[] test_block_2 = new byte[16];
                            // Header bytes 01 00 00 00 fill bytes 0–3 and the padded merchant code
                            // starts at byte 4, e.g. "123" becomes "000123" in bytes 4–9 with
                            // bytes 10–15 left zero; a code longer than 12 characters exceeds the
                            // block and Array.Copy throws.
                            test_block_2[0] = 0x01;
                            test_block_2[1] = 0x00;
                            test_block_2[2] = 0x00;
                            test_block_2[3] = 0x00;

                            merchantCode = merchantCode.PadLeft(6, '0');
                            string str = merchantCode;
                            Array.Copy(Encoding.Default.GetBytes(str), 0, test_block_2, 4, str.Length);
                            Mwrf32.rf_write(handle, i * 4 + j, test_block_2);
                            Mwrf32.rf_read(handle, i * 4 + j, buffer);
                            LogUtil.Info("read:" + Encoding.Default.GetString(buffer));
                        }
                        else if (i == 1)
                        {
                            // test_block is a zero block allocated once before the loop and never
                            // filled, so blocks 4, 5 and 6 end up all zero.
                            Mwrf32.rf_write(handle, i * 4 + j, test_block);
                            buffer = new byte[16];
                            Mwrf32.rf_read(handle, i * 4 + j, buffer);
                            LogUtil.Info("read:" + Encoding.Default.GetString(buffer));
                        }
                    }
                    // Both keys are six 0xFF bytes, passed to rf_changeb3 for sector i with the
                    // same other arguments InitEmptyCard uses; a failure is logged and the loop
                    // goes on to the next sector.
                    byte[] ADDR_KEY_A = new byte[]
                        { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }; //main key
                    byte[] ADDR_KEY_B = new byte[]
                        { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF }; //assist key

                    //写入密钥
                    int res = Mwrf32.rf_changeb3(handle, i, ADDR_KEY_A, 0, 0, 0, 1, 0, ADDR_KEY_B);
                    if (res != 0)
                    {
                        LogUtil.Info("rf_changeb3 error!");
                    }
                    else
                    {
                        LogUtil.Info("rf_changeb3 right!");
                    }
                }
            }
            else
            {
                return new Tuple<int, string>(-1, "寻卡失败");
            }

            // Selects the card again so the caller gets its serial in the same (code, text) form
            // as Card.
            return rf_card_1(handle);
        }

        /// <summary>
        /// Prepares a card whose sectors still accept the all-0xFF key, ending with every sector
        /// holding CardKeys.card_key_a and card_key_b so Read can load them. The first failed key
        /// load, authentication, write or key change returns (-1, message) at once, and sectors
        /// handled before that point already hold the new keys.
        /// </summary>
        public static Tuple<int, string> InitEmptyCard(int handle, string card, string merchantCode)
        {
            var res1 = rf_card_1(handle);

            if (res1.Item1 == 0)
            {
                // Every sector is authenticated with this all-0xFF key, so a sector holding other
                // keys fails the check and ends the method with that sector's number.
                byte[] key = new byte[]
                    {0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF};

                // 0~62区，进行初始化处理
                for (int i = 0; i < 16; i++)
                {
                    // The || short-circuits, so authentication is skipped when loading the key
                    // fails; either failure reports sector i.
                    if (Mwrf32.rf_load_key(handle, 0, i, key) != 0 || Mwrf32.rf_authentication(handle, 0, i) != 0)
                    {
                        return new Tuple<int, string>(-1, $"验证{i}扇区密码失败");
                    }
                    // j runs 0–3, but only sector 0 block 1 and sector 1 blocks 0 and 1 match a
                    // branch, so block 3 of each sector is never written here.
                    for (int j = 0; j < 4; j++)
                    {
                        //写卡
                        if (i == 0 && j == 1)
                        {
                            byte[] test_block_2 = new byte[16];
                            test_block_2[0] = 0x01;
                            test_block_2[1] = 0x00;
                            test_block_2[2] = 0x00;
                            test_block_2[3] = 0x00;

                            // Same header layout as in ResetToEmptyCard: 01 00 00 00, then the
                            // merchant code left-padded to six characters from byte 4.
                            merchantCode = merchantCode.PadLeft(6, '0');
                            string str = merchantCode;
                            Array.Copy(Encoding.Default.GetBytes(str), 0, test_block_2, 4, str.Length);
                            if (Mwrf32.rf_write(handle, i * 4 + j, test_block_2) != 0)
                            {
                                return new Tuple<int, string>(-1, "写卡失败");
                            }
                            byte[] buffer = new byte[16];
                            Mwrf32.rf_read(handle, i * 4 + j, buffer);
                        }

                        if (i == 1)
                        {
                            //写第一个块
                            byte[] test_block = Enumerable.Repeat((byte)0, 32).ToArray();


                            Array.Copy(Encoding.Default.GetBytes(card), 0, test_block, 0, card.Length);
                            if (j == 0)
                            {
                                //写0扇区0块
                                byte[] test_block_2 = Enumerable.Repeat((byte)0, 16).ToArray();
                                // bytesToString turns these 16 bytes into 32 uppercase hex
                                // characters for HexToMatrix.
                                Array.Copy(test_block, 0, test_block_2, 0, 16);


                                HexAesCodec a_e = new HexAesCodec();
                                byte[] keyBytes = a_e.HexToBytes("");
                                // The literal's 32 characters divided by 8 give 4, and
                                // TRAND_GEN_KEY_INIT is 4 + 6 = 10; every CipherEngine call in
                                // this class uses these same two values and takes the result at
                                // index 10.
                                int decryptIterationCount = "CARD_AES_KEY_HEX_PLACEHOLDER_32C".Length / 8;
                                int TRAND_GEN_KEY_INIT = decryptIterationCount + 6;
                                byte[][] trand_gen_key = CipherEngine.A(keyBytes, decryptIterationCount);
                                
                                //加密
                                byte[,] decryptMatrix = CipherEngine.A(a_e.HexToMatrix(bytesToString(test_block_2)), trand_gen_key, TRAND_GEN_KEY_INIT)[TRAND_GEN_KEY_INIT];
                                // The 4×4 result is flattened row by row: element [x, y] lands at
                                // byte x * 4 + y, e.g. [1, 2] at byte 6.
                                byte[] encryptedArrayBytes = new byte[16];
                                for (int x = 0; x < 4; x++)
                                {
                                    for (int y = 0; y < 4; y++)
                                    {
                                        encryptedArrayBytes[x * 4 + y] = decryptMatrix[x, y];
                                    }
                                }
                                if (Mwrf32.rf_write(handle, i * 4 + j, encryptedArrayBytes) != 0)
                                {
                                    return new Tuple<int, string>(-1, "写卡失败");
                                }
                                byte[] buffer = new byte[16];
                                Mwrf32.rf_read(handle, i * 4 + j, buffer);
                            }

                            if (j == 1)
                            {
                                byte[] test_block_1 = Enumerable.Repeat((byte)0, 16).ToArray();
                                
                                // Bytes 16–31 of the card buffer, handled like the j 0 block above
                                // but written to block 5.
                                Array.Copy(test_block, 16, test_block_1, 0, 16);
                                HexAesCodec a_e = new HexAesCodec();

                                byte[] keyBytes = a_e.HexToBytes("");
                                int decryptIterationCount = "CARD_AES_KEY_HEX_PLACEHOLDER_32C".Length / 8;
                                int TRAND_GEN_KEY_INIT = decryptIterationCount + 6;
                                byte[][] trand_gen_key = CipherEngine.A(keyBytes, decryptIterationCount);


                                //加密
                                byte[,] decryptMatrix = CipherEngine.A(a_e.HexToMatrix(bytesToString(test_block_1)), trand_gen_key, TRAND_GEN_KEY_INIT)[TRAND_GEN_KEY_INIT];
                                byte[] encryptedArrayBytes = new byte[16];
                                for (int x = 0; x < 4; x++)
                                {
                                    for (int y = 0; y < 4; y++)
                                    {
                                        encryptedArrayBytes[x * 4 + y] = decryptMatrix[x, y];
                                    }
                                }
                                if (Mwrf32.rf_write(handle, i * 4 + j, encryptedArrayBytes) != 0)
                                {
                                    return new Tuple<int, string>(-1, "写卡失败");
                                }
                                byte[] buffer = new byte[16];
                                Mwrf32.rf_read(handle, i * 4 + j, buffer);
                            }
                        }
                    }

                    // Runs after the sector's writes, which the all-0xFF key authenticated; once
                    // it succeeds, Read and ResetToEmptyCard reach this sector with
                    // CardKeys.card_key_a.
                    if (Mwrf32.rf_changeb3(handle, i, CardKeys.card_key_a, 0, 0, 0, 1, 0, CardKeys.card_key_b) != 0)
                    {
                        return new Tuple<int, string>(-1, $"写入{i}扇区密钥失败");
                    }
                }
            }
            else
            {
                return new Tuple<int, string>(-1, "寻卡失败");
            }

            return rf_card_1(handle);
        }

        /// <summary>
        /// Returns all 5 bytes that rf_card fills as 10 uppercase hex characters, or an empty
        /// string when no card is selected; Card instead returns hex_a's 8-byte text built from 4
        /// bytes.
        /// </summary>
        public static string GetSnr(int handle)
        {
            byte[] snr_1 = new byte[5];
            var res = Mwrf32.rf_card(handle, 1, snr_1);
            if (res == 0)
            {
                LogUtil.Info(bytesToString(snr_1));
                return bytesToString(snr_1);
            }

            return "";
        }

        /// <summary>
        /// 打开端口,初始化设备
        /// </summary>
        /// <param name="port"></param>
        /// <param name="baud"></param>
        /// <returns></returns>
        private static int rf_init(short port, int baud)
        {
            return Mwrf32.rf_init(port, baud);
        }

        /// <summary>
        /// 读取模块状态信息
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        private static int rf_status(int handle)
        {
            byte[] status = new byte[30];
            int result = Mwrf32.rf_get_status(handle, status);
            return result;
        }

        /// <summary>
        /// Returns the 30-byte rf_get_status buffer decoded with Encoding.Default, with unfilled
        /// bytes showing as NUL characters; the status code is not returned.
        /// </summary>
        public static string GetVersion(int handle)
        {
            byte[] version = new byte[30];
            int result = Mwrf32.rf_get_status(handle, version);
            return Encoding.Default.GetString(version);
        }

        /// <summary>
        /// 指示灯和蜂鸣器
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="msec"></param>
        private static void rf_beep(int handle, int msec)
        {
            Mwrf32.rf_beep(handle, msec);
        }

        /// <summary>
        /// 读序列号
        /// </summary>
        /// <param name="handle"></param>
        /// <returns></returns>
        private static Tuple<int, string> rf_card_1(int handle)
        {
            // rf_card is called with mode 1 into a 5-byte buffer; hex_a gets 4 of those bytes and
            // an 8-byte output, whose Encoding.Default text is the serial returned.
            byte[] snr_hex = new byte[5];
            int result = Mwrf32.rf_card(handle, 1, snr_hex);
            string snr = string.Empty;
            if (result == 0)
            {
                byte[] snr_1 = new byte[8];
                Mwrf32.hex_a(snr_hex, snr_1, 4);
                LogUtil.Debug($"检测到会员卡:" + Encoding.Default.GetString(snr_1));
                snr = Encoding.Default.GetString(snr_1);
                return new Tuple<int, string>(result, snr);
            }

            return new Tuple<int, string>(result, string.Empty);
        }

        /// <summary>
        /// 读扇区数据
        /// </summary>
        /// <param name="handle">端口</param>
        /// <param name="mode">模式</param>
        /// <param name="sector">扇区</param>
        /// <param name="block"></param>
        /// <returns></returns>
        private static Tuple<int, string> rf_read_1(int handle, int mode, int sector, int block)
        {
            // Each step runs only when the previous one returned 0, and the failing step's code
            // comes back with an empty string, so only the log tells which stage failed; e.g.
            // sector 2 block 1 is absolute block 9.
            int result;
            //step1.获取扇区密码
            result = Mwrf32.rf_load_key(handle, mode, sector, CardKeys.card_key_a);
            if (result == 0)
            {
                //step2.需要验证才能读卡号
                result = Mwrf32.rf_authentication(handle, mode, sector);
                if (result == 0)
                {
                    //step3:读卡号
                    byte[] buffer = new byte[16];
                    result = Mwrf32.rf_read(handle, sector * 4 + block, buffer);
                    if (result == 0)
                    {
                        HexAesCodec a_e = new HexAesCodec();

                        byte[] keyBytes = a_e.HexToBytes("");
                        int decryptIterationCount = "CARD_AES_KEY_HEX_PLACEHOLDER_32C".Length / 8;
                        int TRAND_GEN_KEY_INIT = decryptIterationCount + 6;
                        byte[][] trand_gen_key = CipherEngine.A(keyBytes, decryptIterationCount);


                        //解密
                        byte[,] decryptMatrix = CipherEngine.B(a_e.HexToMatrix(bytesToString(buffer)), trand_gen_key, TRAND_GEN_KEY_INIT)[TRAND_GEN_KEY_INIT];
                        // After row-by-row flattening, ASCIIEncoding maps each of the 16 bytes to
                        // one char: zero bytes become NUL characters and bytes above 0x7F become
                        // '?', so the text always has 16 characters.
                        byte[] decryptedArrayBytes = new byte[16];
                        for (int i = 0; i < 4; i++)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                decryptedArrayBytes[i * 4 + j] = decryptMatrix[i, j];
                            }
                        }
                        return new Tuple<int, string>(result, new string(new ASCIIEncoding().GetChars(decryptedArrayBytes)));
                    }

                    LogUtil.Debug("读取卡数据失败!");
                    return new Tuple<int, string>(result, string.Empty);
                }

                LogUtil.Debug($"验证{sector}扇区密码失败!");
                return new Tuple<int, string>(result, string.Empty);
            }

            LogUtil.Debug("加载密钥失败!");
            return new Tuple<int, string>(result, string.Empty);
        }

        /// <summary>
        /// Follows rf_read_1 step for step but loads the all-0xFF key, so it reaches sectors not
        /// yet given the CardKeys pair; the block still passes through CipherEngine.B.
        /// </summary>
        internal static Tuple<int, string> ReadBlockDefaultKey(int handle, int mode, int sector, int block)
        {
                        byte[] key_pwd_unified = new byte[6] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };

            int result;
            //step1.获取扇区密码
                        result = Mwrf32.rf_load_key(handle, mode, sector, key_pwd_unified);

            if (result == 0)
            {
                //step2.需要验证才能读卡号
                result = Mwrf32.rf_authentication(handle, mode, sector);
                if (result == 0)
                {
                    //step3:读卡号
                    byte[] buffer = new byte[16];
                    result = Mwrf32.rf_read(handle, sector * 4 + block, buffer);
                    if (result == 0)
                    {
                        HexAesCodec a_e = new HexAesCodec();

                        byte[] keyBytes = a_e.HexToBytes("");
                        int decryptIterationCount = "CARD_AES_KEY_HEX_PLACEHOLDER_32C".Length / 8;
                        int TRAND_GEN_KEY_INIT = decryptIterationCount + 6;
                        byte[][] trand_gen_key = CipherEngine.A(keyBytes, decryptIterationCount);


                        //解密
                        byte[,] decryptMatrix = CipherEngine.B(a_e.HexToMatrix(bytesToString(buffer)), trand_gen_key, TRAND_GEN_KEY_INIT)[TRAND_GEN_KEY_INIT];
                        byte[] decryptedArrayBytes = new byte[16];
                        for (int i = 0; i < 4; i++)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                decryptedArrayBytes[i * 4 + j] = decryptMatrix[i, j];
                            }
                        }
                        return new Tuple<int, string>(result, new string(new ASCIIEncoding().GetChars(decryptedArrayBytes)));
                    }

                    LogUtil.Debug("读取卡数据失败!");
                    return new Tuple<int, string>(result, string.Empty);
                }

                LogUtil.Debug($"验证{sector}扇区密码失败!");
                return new Tuple<int, string>(result, string.Empty);
            }

            LogUtil.Debug("加载密钥失败!");
            return new Tuple<int, string>(result, string.Empty);
        }


        /// <summary>
        /// 暂停命令
        /// </summary>
        /// <param name="handle"></param>
        private static int rf_halt(int handle)
        {
            return Mwrf32.rf_halt(handle);
        }

        /// <summary>
        /// 关闭端口,不再进行任何操作
        /// </summary>
        /// <param name="port"></param>
        private static int rf_exit(int port)
        {
            return Mwrf32.rf_exit(port);
        }

        /// <summary>
        /// Formats each byte as two hex digits with a leading zero where needed and uppercases the
        /// result, e.g. { 0x0A, 0xFF } gives "0AFF".
        /// </summary>
        private static string bytesToString(byte[] bytes)
        {
            StringBuilder stringBuilder = new StringBuilder(bytes.Length * 3);
            for (int i = 0; i < bytes.Length; i++)
            {
                byte b = bytes[i];
                stringBuilder.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
            }

            return stringBuilder.ToString().ToUpper();
        }

        /// <summary>
        /// Removes spaces, then parses two hex characters per byte, e.g. "0A FF" gives { 0x0A, 0xFF
        /// }; an odd length makes the last Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private static byte[] StringToBytes(string s)
        {
            s = s.Replace(" ", "");
            byte[] buffer = new byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = (byte)Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }
    }
}
