/*
 * Wraps a single shared reader handle from MifareCardUtils behind the AbstractCardDeviceApi
 * operations: test the connection, check a card, read a card once or keep polling, reset a card,
 * and write a card. Each operation opens the reader through OpenOpt, works on the handle, and
 * calls CloseOpt, which exits the handle and sets it back to 0. A polling read runs while _isUsing
 * is set and stops when TerminationCardRead raises _termination. Results come back as a success
 * flag plus either a card number or a message to show the user.
 */
using System;
using System.Threading;
using App.Crypto;
using DALLALIN.RMS.Common.API;
using DALLALIN.RMS.Common.Log;

namespace DALLALIN.RMS.Common.CardOperateApi
{
    public class MHCardOperateApi:AbstractCardDeviceApi
    {
        #region 必要变量

        /// <summary>
        /// 0 means no open reader; InitReader stores a positive value on success, and CloseOpt
        /// always resets it to 0.
        /// </summary>
        private int _mifare_handle = 0;       //读卡器操作句柄

        /// <summary>
        /// Milliseconds that ReadCardNoContinue sleeps between polls.
        /// </summary>
        private const int TIMER_INTERVAL = 1000;    //循环间隔

        private static MHCardOperateApi _instance = null;

        #endregion


        #region 参数

        /// <summary>
        /// Set by TerminationCardRead and checked before and after each poll. ReadCardNoContinue
        /// clears it when it starts and again in its finally block.
        /// </summary>
        private bool _termination = false;  //读卡循环标识变量

        /// <summary>
        /// True only while ReadCardNoContinue is running. IsEmptyCard and a second
        /// ReadCardNoContinue return a busy message while it is set.
        /// </summary>
        private bool _isUsing = false;   //读卡循环标识变量
        private int _baud = 9600;

        #endregion

        private short _port;

        /// <summary>
        /// The instance is created on the first call, but every call overwrites port and baud on
        /// that shared instance, so the next OpenOpt uses whatever the most recent caller passed.
        /// </summary>
        public static MHCardOperateApi Instance(short port = 0,int baud = 9600)
        {
            if (_instance == null)
            {
                _instance = new MHCardOperateApi();
            }
            _instance._port = port;
            _instance._baud = baud;
            return _instance;
        }

        public void TerminationCardRead()
        {
            // A stop request only takes effect while a polling read is running; a request made
            // earlier is dropped, because the loop clears the flag when it starts.
            if (_isUsing)//停止读卡循环操作
            {
                _termination = true;
            }
        }

        /// <summary>
        /// Uses the port and baud passed in, not the stored ones. If the handle is already nonzero,
        /// InitReader reports success without reopening. The finally block always closes the
        /// reader, even after success.
        /// </summary>
        public override Tuple<bool,string> TestConnect(short port,int baud)
        {
            var result = new Tuple<bool, string>(false,"");
            try
            {
                var openRes = InitReader(port,baud);
                if (openRes.Item1)
                {
                    MifareCardUtils.Beep(this._mifare_handle, 25);

                    var version=MifareCardUtils.GetVersion(this._mifare_handle);
                    result = new Tuple<bool, string>(true,version);
                }
                else
                {
                    result = new Tuple<bool, string>(false, openRes.Item2);
                }
            }
            catch (Exception exp)
            {
                LogUtil.Error(exp,"测试读卡器连接异常");
                result = new Tuple<bool, string>(false, "测试读卡器连接异常");
            }
            finally
            {
                CloseOpt();
            }
            return result;
        }

        private Tuple<bool,string> OpenOpt()
        {
            // InitReader skips opening whenever the handle is nonzero, so zeroing it here makes
            // every operation start from a fresh Init with the stored port and baud.
            _mifare_handle = 0;
            return InitReader(_port,_baud);
        }

        /// <summary>
        /// 初始化读卡器
        /// </summary>
        /// <returns>初始化结果</returns>
        public Tuple<bool, string> InitReader(short port,int baud)
        {
            if (_mifare_handle == 0)
            {
                _mifare_handle = MifareCardUtils.Init(port, baud);
                // Init returns the handle on success; 0 or a negative value means failure. The
                // code logs that value and stores 0 so the next call tries again.
                if (_mifare_handle > 0)
                {
                    return new Tuple<bool, string>(true, "读卡器初始化成功");
                }
                else
                {
                    LogUtil.Error($"读卡器初始化失败，返回结果：<{_mifare_handle}>");
                    _mifare_handle = 0;
                    return new Tuple<bool, string>(false, "读卡器初始化失败");
                }
            }
            return new Tuple<bool, string>(true, "读卡器已初始化成功");
        }

        /// <summary>
        /// 判断是否为空卡
        /// </summary>
        /// <returns></returns>
        public override Tuple<bool,string> IsEmptyCard(out bool isDeviceOk)
        {
            // isDeviceOk becomes true only once the reader has opened, so callers can tell a
            // device problem from a card problem.
            isDeviceOk = false;
            if (_isUsing)
            {
                return new Tuple<bool, string>(false, "正在读卡，请稍后重试！");
            }

            var  result = new Tuple<bool, string>(false,"读卡失败");
            try
            {
                var initRes=OpenOpt();
                if (initRes.Item1)
                {
                    isDeviceOk = true;
                }
                else
                {
                    return new Tuple<bool, string>(false,initRes.Item2);
                }
                if (_mifare_handle > 0)
                {
                    // If a stop was requested, nothing is read and the default "读卡失败" result is
                    // returned after the finally block runs.
                    if (!_termination)
                    {
                        //步骤 1 - 寻卡
                        var card = MifareCardUtils.Card(this._mifare_handle);
                        // Item1 of 0 means a card was found; any other value returns the "place
                        // the card" message.
                        if (card.Item1 == 0)
                        {
                            //寻到会员卡  开始读卡
                            var block0 = MifareCardUtils.a(this._mifare_handle, 0, 0, 1);
                            var block1 = MifareCardUtils.a(this._mifare_handle, 0, 1, 0);
                            var block2 = MifareCardUtils.a(this._mifare_handle, 0, 1, 1);

                            // All three results must report 0. The card number joins the Item2 of
                            // the second and third results and removes NUL characters, so "AB\0" +
                            // "12\0" gives "AB12". The third result's data is not used.
                            if (block0.Item1 == 0 && block1.Item1 == 0 && block2.Item1 == 0)
                            {
                                var cardNo = block1.Item2 + block2.Item2;
                                MifareCardUtils.Beep(_mifare_handle, 25);
                                MifareCardUtils.Halt(this._mifare_handle);

                                // Returning here still runs the finally block, which closes the
                                // reader and clears both flags.
                                return new Tuple<bool, string>(true, cardNo.Replace("\0", ""));
                            }
                            else
                            {
                                MifareCardUtils.Halt(this._mifare_handle);
                                return new Tuple<bool, string>(false, "读卡失败,请移开后重试");
                            }
                        }
                        else
                        {
                            return new Tuple<bool, string>(false, "请将会员卡放置在读卡区");
                        }
                    }
                }
                else
                {
                    result = new Tuple<bool, string>(false, "读卡器打开失败！");
                }
            }
            catch (Exception exp)
            {
                LogUtil.Error(exp, "持续读卡发生异常");
                result = new Tuple<bool, string>(false, "读卡发生异常！");
            }
            finally
            {
                CloseOpt();

                _termination = false;
                _isUsing = false;
            }
            return result;
        }

        /// <summary>
        /// 一次性读卡
        /// </summary>
        /// <returns>卡号</returns>
        public override Tuple<bool,string> ReadCardNo(out bool isDeviceOk)
        {
            isDeviceOk = false;

            var initRes = OpenOpt();
            if (initRes.Item1)
            {
                isDeviceOk = true;
                // The bool overload closes the reader in its own finally block because autoClose
                // is true.
                return ReadCardNo(true);
            }
            else
            {
                return new Tuple<bool, string>(false, initRes.Item2);
            }
        }

        /// <summary>
        /// 持续读卡
        /// </summary>
        /// <returns>卡号</returns>
        public override Tuple<bool, string> ReadCardNoContinue()
        {
            // A call made while polling is already running gets the busy message at once instead
            // of starting a second loop.
            if (!_isUsing)
            {
                _isUsing = true;
                _termination = false;

                var  result = new Tuple<bool, string>(false, "读卡失败");
                try
                {
                    // The result of OpenOpt is ignored; the handle check below decides whether the
                    // reader opened.
                    OpenOpt();
                    if (_mifare_handle > 0)
                    {
                        // Polls until a read succeeds or a stop is requested. ReadCardNo(false)
                        // keeps the reader open between polls, and it catches its own exceptions
                        // and returns them as failures, so a missing card or a read error just
                        // leads to the next poll.
                        while (true)
                        {
                            if (_termination)
                            {
                                break;
                            }

                            var tr = ReadCardNo(false);
                            if (tr.Item1)
                            {
                                result = tr;
                                break;
                            }

                            // This second check lets a stop request made during the read end the
                            // loop without waiting through another sleep.
                            if (_termination)
                            {
                                break;
                            }

                            Thread.Sleep(TIMER_INTERVAL);
                        }
                    }
                    else
                    {
                        result = new Tuple<bool, string>(false, "读卡器打开失败！");
                    }
                }
                catch (Exception exp)
                {
                    LogUtil.Error(exp, "持续读卡发生异常");
                    result = new Tuple<bool, string>(false, "读卡发生异常！");
                }
                finally
                {
                    // Closing and clearing both flags here lets the next ReadCardNoContinue or
                    // IsEmptyCard start.
                    CloseOpt();

                    _termination = false;
                    _isUsing = false;
                }
                return result;
            }
            else
            {
                return new Tuple<bool, string>(false, "正在读卡，请稍后重试！");
            }
        }

        /// <summary>
        /// Needs a reader that is already open and does not open one itself. autoClose decides
        /// whether the finally block closes it; the polling loop and WriteCard pass false so they
        /// keep using the same handle.
        /// </summary>
        public Tuple<bool, string> ReadCardNo(bool autoClose)
        {
            try
            {
                if (_mifare_handle > 0)
                {
                    LogUtil.Info("读卡器连接成功! 开始寻找会员卡!");
                    //步骤 1 - 寻卡
                    var card = MifareCardUtils.Card(this._mifare_handle);
                    LogUtil.Error($"读卡器还原结果：[{card.Item1}][{card.Item2}]");
                    if (card.Item1 == 0)
                    {
                        LogUtil.Info("检测到会员卡");

                        // Each call reads with the same three argument sets; all three status
                        // codes must be 0, but only the data from the second and third reads makes
                        // up the card number.
                        var block0 = MifareCardUtils.Read(this._mifare_handle, 0, 0, 1);
                        var block1 = MifareCardUtils.Read(this._mifare_handle, 0, 1, 0);
                        var block2 = MifareCardUtils.Read(this._mifare_handle, 0, 1, 1);

                        if (block0.Item1 == 0 && block1.Item1 == 0 && block2.Item1 == 0)
                        {
                            var cardNo = block1.Item2 + block2.Item2;
                            LogUtil.Info("读卡成功！卡号为[" + cardNo + "]");
                            MifareCardUtils.Beep(_mifare_handle, 25);
                            MifareCardUtils.Halt(this._mifare_handle);

                            return new Tuple<bool, string>(true, cardNo.Replace("\0", ""));
                        }
                        else
                        {
                            MifareCardUtils.Halt(this._mifare_handle);
                            return new Tuple<bool, string>(false, "读卡失败,请移开后重试");
                        }
                    }
                    else
                    {
                        return new Tuple<bool, string>(false, "请将会员卡放置在读卡区");
                    }
                }
                else
                {
                    return new Tuple<bool, string>(false, "读卡器连接失败！");
                }
            }
            catch (Exception exp)
            {
                LogUtil.Error(exp, "读卡发生异常");
                return new Tuple<bool, string>(false, "读卡发生异常");
            }
            finally
            {
                if (autoClose)
                {
                    CloseOpt();
                }
            }
        }

        /// <summary>
        /// 还原卡
        /// </summary>
        /// <param name="merchantCode"></param>
        /// <returns></returns>
        public override Tuple<bool, string> ResetToEmptyCard(string merchantCode)
        {
            try
            {
                // Both key fields must be non-null. Returning here still runs the finally block,
                // where CloseOpt finds handle 0 and only logs "没有连接读卡器".
                if (F.card_key_a == null || F.card_key_b == null)
                {
                    return new Tuple<bool, string>(false, "卡密码不能为空，请在总部后台设置");
                }
                OpenOpt();

                if (_mifare_handle > 0)
                {
                    // Item1 of 0 counts as a successful reset; any other code is reported as
                    // "还原失败".
                    var rt = MifareCardUtils.ResetToEmptyCard(_mifare_handle, merchantCode);
                    LogUtil.Error($"读卡器还原结果：[{rt.Item1}][{rt.Item2}]");

                    if (rt.Item1 == 0)
                    {
                        return new Tuple<bool, string>(true, "还原成功");
                    }
                    else
                    {
                        return new Tuple<bool, string>(false, "还原失败");
                    }
                }
                else
                {
                    LogUtil.Error("连接读卡器失败");
                    return new Tuple<bool, string>(false, "连接读卡器失败");
                }
            }
            catch (Exception exp)
            {
                LogUtil.Error(exp, "还原卡发生异常");
                return new Tuple<bool, string>(false, "还原卡发生异常");
            }
            finally
            {
                CloseOpt();
            }
        }

        /// <summary>
        /// 写卡
        /// </summary>
        /// <param name="cardNo">待写入卡号</param>
        /// <param name="merchantCode">商家代码</param>
        /// <returns>写卡是否成功</returns>
        public override Tuple<bool, string> WriteCard(string cardNo, string merchantCode)
        {
            try
            {
                // The merchant code is put in front of the card number before writing and
                // checking. For example, merchant "M01" with card "0001" gives "M010001". The
                // exception log also shows this joined value.
                cardNo = merchantCode + cardNo;
                if (F.card_key_a == null || F.card_key_b == null)
                {
                    return new Tuple<bool, string>(false, "卡密码不能为空，请在总部后台设置");
                }
                // time1, time2 and time3 are used only for the timing log after a successful
                // read-back.
                var time1 = DateTime.Now;
                OpenOpt();

                if (_mifare_handle > 0)
                {
                    var rt = MifareCardUtils.InitEmptyCard(_mifare_handle, cardNo.Trim(), merchantCode);
                    var time2 = DateTime.Now;
                    if (rt.Item1 == 0)
                    {
                        // Reads the card back without closing, because the finally block here
                        // closes the reader. The value read back has its NUL characters removed
                        // before the comparison.
                        var rr = ReadCardNo(false);
                        if (rr.Item1)
                        {
                            var readCardNo = rr.Item2;
                            var time3 = DateTime.Now;

                            LogUtil.Info($"卡号[{readCardNo}],耗时统计，写卡[{(int)(time2 - time1).TotalMilliseconds}],重复读卡确认[{(int)(time3 - time2).TotalMilliseconds}],总耗时[{(int)(time3 - time1).TotalMilliseconds}]");

                            // The write is reported as successful only if the value read back
                            // exactly equals the joined number that was written.
                            if (cardNo == readCardNo)
                            {
                                return new Tuple<bool, string>(true, "写卡成功");
                            }
                            else
                            {
                                LogUtil.Error($"写入卡号[{cardNo}]与重读卡号[{readCardNo}]不一致，请检查!!!!!!");
                                return new Tuple<bool, string>(false, "写卡失败");
                            }
                        }
                        else
                        {
                            LogUtil.Error($"写卡[{cardNo}]成功，读卡失败");
                            return new Tuple<bool, string>(false, "写卡失败");
                        }
                    }
                    else
                    {
                        LogUtil.Error($"写卡[{cardNo}]失败");
                        return new Tuple<bool, string>(false, "写卡失败");
                    }
                }
                else
                {
                    LogUtil.Error("连接读卡器失败");
                    return new Tuple<bool, string>(false, "连接读卡器失败");
                }
            }
            catch (Exception exp)
            {
                LogUtil.Error(exp, "写卡[" + cardNo + "]发生异常");
                return new Tuple<bool, string>(false, "写卡发生异常");
            }
            finally
            {
                CloseOpt();
            }
        }

        /// <summary>
        /// Calls Exit only for a positive handle. It catches and logs any exception so the callers'
        /// finally blocks cannot throw, and it always resets the handle to 0, even when Exit fails.
        /// </summary>
        private void CloseOpt()
        {
            try
            {
                LogUtil.Info("关闭读卡器!");
                if (_mifare_handle > 0)
                {
                    int result = MifareCardUtils.Exit(_mifare_handle);
                    if (result == 0)
                    {
                        LogUtil.Info("断开读卡器连接!");
                    }
                    else
                    {
                        LogUtil.Info($"读卡器连接断开失败:{result}");
                    }
                }
                else
                {
                    LogUtil.Info("没有连接读卡器");
                }
            }
            catch (Exception exp)
            {
                LogUtil.Error(exp, "关闭读卡器发生异常！");
            }
            finally
            {
                _mifare_handle = 0;
            }
        }

        /// <summary>
        /// "COMn" maps to n - 1 (for example, "COM3" gives 2) and "USB" maps to 100. Any other
        /// string, including null, falls through to 0, the same as COM1.
        /// </summary>
        public static short TransPort2MH(string port)
        {
            short r;
            switch (port)
            {
                case "USB":
                    r = 100;
                    break;
                case "COM2":
                    r = 1;
                    break;
                case "COM3":
                    r = 2;
                    break;
                case "COM4":
                    r = 3;
                    break;
                case "COM1":
                default:
                    r = 0;
                    break;
            }
            return r;
        }
    }
}
