using System;

namespace DALLALIN.RMS.Common
{
    /// <summary>
    /// Const members are copied into each assembly that uses them when that assembly compiles, so a
    /// changed const value only takes effect after those callers are rebuilt. Static and static
    /// readonly members are read at run time. Most patterns here use {0,N} and so also match the
    /// empty string; a required field needs its own check.
    /// </summary>
    public static class Consts
    {
        #region 基础常量定义（DALLALIN）

        #region 业务常量定义（仅用于业务操作校验）
        public const string DALLALIN_SCAN_BOX_NAME = "dallalin_scan_box";//扫描箱号

        //本机PC标识,
        public const string CONSUMPTION_SYNC_FLAG = "CONSUMPTION_SYNC_FLAG";

        #region 消费
        /// <summary>
        /// 金额加密盐数
        /// </summary>
        public const string MONEY_ENCRYPT_SALT = "MONEY_ENCRYPT_SALT_PLACEHOLDER";
        /// <summary>
        /// 默认零值
        /// </summary>
        public const int DEFAULT_ZERO = 0;
        #endregion

        #region 密码验证规则
        /// <summary>
        /// 加密密钥（MD5加密密文白骑士+账号+密码）
        /// </summary>
        public const string ENCRYPT_SALT = "ENCRYPT_SALT_PLACEHOLDER";
        #endregion

        #region TextBox输入验证规则
        /// <summary>
        /// 登录名
        /// </summary>
        public const string LOGINNAME_PATTERN = "^[0-9a-zA-Z_]{0,12}$";

        /// <summary>
        /// 24个字符验证
        /// </summary>
        public const string TXTINPUT_PATTERN_24 = "^.{0,24}$";

        /// <summary>
        /// 数字验证
        /// </summary>
        public const string TXTNUMBER_PATTERN_9 = @"^[1-9][0-9]{0,8}$";
        /// <summary>
        /// Whole numbers 1 to 999 with no leading zero; "0" and "" fail. This is the same range as
        /// BANQUET_MIN_NUM to BANQUET_MAX_NUM.
        /// </summary>
        public const string TXTNUMBER_PATTERN_3 = @"^[1-9][0-9]{0,2}$";
        /// <summary>
        /// Accepts 0 to 100 and the empty string, with no leading zeros: "5", "99" and "100" pass,
        /// while "05" and "101" fail. Each alternative has its own anchors, so no alternative can
        /// match only part of the text.
        /// </summary>
        public const string TXTNUMBER_PATTERN_2 = @"^[1-9][0-9]{0,1}$|^100$|^0$|^$";
        /// <summary>
        /// Either empty or 1 to 9 digits with no leading zero. Unlike TXTNUMBER_PATTERN_9, ""
        /// passes, but "0" still fails.
        /// </summary>
        public const string TXTNUMBER_PATTERN_9_ISNULL = @"^([1-9][0-9]{0,8}){0,1}$";

        /// <summary>
        /// TXT控件验证 32
        /// </summary>
        public const string TXTINPUT_PATTERN_32 = "^.{0,32}$";

        /// <summary>
        /// TXT控件验证 48
        /// </summary>
        public const string TXTINPUT_PATTERN_48 = "^.{0,48}$";

        /// <summary>
        /// '重置密码设置新密码
        /// </summary>
        public const string TXTINPUT_PATTERN_50 = "^.{0,50}$";

        /// <summary>
        /// 中式文化菜谱名称
        /// </summary>
        public const string TXTINPUT_PATTERN1_50 = "^.{0,50}$";

        /// <summary>
        /// TXT控件验证 -64
        /// </summary>
        public const string TXTINPUT_PATTERN_64 = "^.{0,64}$";

        /// <summary>
        /// TXT控件验证 -16
        /// </summary>
        public const string TXTINPUT_PATTERN_16 = "^.{0,16}$";
        /// <summary>
        /// TXT控件验证 -200
        /// </summary>
        public const string TXTINPUT_PATTERN_200 = "^.{0,200}$";
        /// <summary>
        /// TXT控件验证 -100
        /// </summary>
        public const string TXTINPUT_PATTERN_100 = "^.{0,100}$";
        /// <summary>
        /// TXT控件验证 -20
        /// </summary>
        public const string TXTINPUT_PATTERN_20 = "^.{0,20}$";
        /// <summary>
        /// TXT控件验证 18个字符 中文、英文
        /// </summary>
        public const string TXTNAME_PATTERN_18 = "^[a-zA-Z\\u4e00-\\u9fa5_]{0,18}$";

        /// <summary>
        /// 指定文本框可输入字符串（password控件）50位
        /// </summary>
        public const string TXTSTR_PATTERN_50 = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.@ _]{0,50}$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳）
        /// </summary>
        public const string USERNAME_PATTERN = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,16}$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳，20个字符）
        /// </summary>
        public const string USERNAME_PATTERN_20 = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,20}$";
        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳，24个字符）
        /// </summary>
        public const string USERNAME_PATTERN_24 = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,24}$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳，10个字符）
        /// </summary>
        public const string Code_Pattren_10 = "^[0-9a-zA-Z]{0,10}$";
        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳，30个字符）
        /// </summary>
        public const string Code_Pattren_30 = "^[0-9a-zA-Z]{0,30}$";

        /// <summary>
        /// 不限制全部数字
        /// </summary>
        public const string Num_Pattren_20 = @"^\d{0,20}$";
        /// <summary>
        /// In .NET, \d also matches non-ASCII decimal digits such as full-width ones unless
        /// RegexOptions.ECMAScript is set, while the [0-9] patterns accept ASCII digits only. Empty
        /// input matches.
        /// </summary>
        public const string Num_Pattren_30 = @"^\d{0,30}$|^$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳，50个字符）
        /// </summary>
        public const string MaterialNAME_PATTERN_50 = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,50}$";

        /// <summary>
        /// 指定文本框可输入数字（只能输入3位整数和2位小数）
        /// </summary>
        public const string AMOUNT_PATTERN_3_2 = @"^[0-9]{0,3}\.[0-9]{0,2}$|^0\.[0-9]{0,2}$|^[0-9]{0,3}$";

        /// <summary>
        /// '.' matches any character except '\n', so this accepts up to 40 characters from a single
        /// line. Empty input matches.
        /// </summary>
        public const string USERNAME_PATTERN_40 = "^.{0,40}$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳）-0
        /// </summary>
        public const string USERNAME_PATTERN_SIMPLIFY = "^[0-9a-zA-Z\\u4e00-\\u9fa5]{0,16}$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳）-1
        /// </summary>
        public const string USERNAMEPOINTUNDERLINE_PATTERN_SIMPLIFY_16 = "^[._0-9a-zA-Z\\u4e00-\\u9fa5]{0,16}$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳）-2
        /// </summary>
        public const string NUM_ENGLISH_CHINESE = "^[._0-9a-zA-Z\\u4e00-\\u9fa5]*$";
        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳） -3
        /// </summary>
        public const string DISHNAME_PATTERN_SIMPLIFY = "^[0-9a-zA-Z\\u4e00-\\u9fa5]{0,28}$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳）13
        /// </summary>
        public const string USERNAME_PATTERN_SIMPLIFY_13 = "^[0-9a-zA-Z\\u4e00-\\u9fa5]{0,13}$";

        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳）8
        /// </summary>
        public const string USERNAME_PATTERN_SIMPLIFY_8 = "^[0-9a-zA-Z\\u4e00-\\u9fa5]{0,8}$";
        /// <summary>
        /// 指定文本框可输入字符串（8个字符）
        /// </summary>
        public const string USERNAME_PATTERN_8 = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,8}$";
        /// <summary>
        /// 指定文本框可输入字符串（不能输入#,时间戳）48
        /// </summary>
        public const string USERNAME_PATTERN_SIMPLIFY_48 = "^[0-9a-zA-Z\\u4e00-\\u9fa5]{0,48}$";

        /// <summary>
        /// 不限制位数 20位
        /// </summary>
        public const string ANY_CHARACTER_20 = @"^.{0,20}$";

        /// <summary>
        /// 不限制位数 8 位
        /// </summary>
        public const string ANY_CHARACTER_8 = @"^.{0,8}$";

        /// <summary>
        /// 不限制位数 50 位
        /// </summary>
        public const string ANY_CHARACTER_50 = @"^.{0,50}$";

        /// <summary>
        /// 不限制位数 100 位
        /// </summary>
        public const string ANY_CHARACTER_100 = @"^.{0,100}$";

        /// <summary>
        /// 由字母下划线数字组成,含0位
        /// </summary>
        public const string LetterDigitalUnderline = @"^[0-9a-zA-Z_]*$";

        /// <summary>
        /// 英文大小写，阿拉伯数字
        /// </summary>
        public const string LetterDigital = @"^[0-9a-zA-Z]*$";

        /// <summary>
        /// 输入密码验证
        /// </summary>
        public const string PASSWORD_PATTERN = @"^[0-9a-zA-Z]{0,16}$";

        /// <summary>
        /// 输入手机号验证
        /// </summary>
        public const string PHONE_PATTERN = @"^[0-9]{0,11}$";

        /// <summary>
        /// 输入电话号验证
        /// </summary>
        public const string TEL_PATTERN = @"^[0-9]{0,12}$";

        /// <summary>
        /// 只能输入数字或者小数,小数点前9位,小数点后两位  -0个字符
        /// </summary>
        public const string Price_PATTERN = "^[1-9][0-9]{0,8}\\.[0-9]{0,2}$|^0\\.[0-9]{0,2}$|^[1-9][0-9]{0,8}$";

        /// <summary>
        /// 只能输入数字或者小数,小数点前3位,小数点后两位  -1个字符
        /// </summary>
        public const string WEIGHT_PATTERN = "^[1-9][0-9]{0,2}\\.[0-9]{0,2}$|^0$|^$|^[1-9][0-9]{0,2}$|^0\\.[0-9]{0,2}$";

        /// <summary>
        /// 只能输入数字或者小数,小数点前4位,小数点后3位  -2个字符
        /// </summary>
        public const string DISHNUM_PATTERN = "^[1-9][0-9]{0,3}\\.[0-9]{0,3}$|^0$|^$|^[1-9][0-9]{0,3}$|^0\\.[0-9]{0,3}$";

        /// <summary>
        /// 只能输入数字或者小数,小数点前7位,小数点后两位  -3个字符
        /// </summary>
        public const string AMOUNT_PATTERN = "^[1-9][0-9]{0,6}\\.[0-9]{0,2}$|^0$|^$|^0\\.[0-9]{0,2}$|^[1-9][0-9]{0,6}$";
        /// <summary>
        /// 只能输入数字或者小数,小数点前8位,小数点后两位  -3个字符
        /// </summary>
        public const string AMOUNT_PATTERN1 = "^[1-9][0-9]{0,7}\\.[0-9]{0,2}$|^0$|^$|^0\\.[0-9]{0,2}$|^[1-9][0-9]{0,7}$|^\\-$|^\\-[1-9][0-9]{0,7}\\.[0-9]{0,2}$|^\\-0$|^\\-0\\.[0-9]{0,2}$|^\\-[1-9][0-9]{0,7}$";
        /// <summary>
        /// 只能输入数字或者小数,小数点前9位,小数点后两位  -3个字符
        /// </summary>
        public const string AMOUNT_PATTERN_9 = "^[1-9][0-9]{0,8}\\.[0-9]{0,2}$|^0\\.[0-9]{0,2}$|^[1-9][0-9]{0,8}$";

        /// <summary>
        /// 只能输入数字或者小数,小数点前8位,小数点后两位  -3个字符
        /// </summary>
        public const string AMOUNT_PATTERN_8 = "^[1-9][0-9]{0,7}\\.[0-9]{0,2}$|^0$|^$|^[1-9][0-9]{0,7}$";
        /// <summary>
        /// 只能输入数字或者小数,小数点前8位,小数点后两位  -3个字符
        /// </summary>
        public const string AMOUNT_PATTERN_8_1 = "^[1-9][0-9]{0,7}\\.[0-9]{0,2}$|^0$|^$|^0\\.[0-9]{0,2}$|^[1-9][0-9]{0,7}$";
        /// <summary>
        /// 只能输入数字或者小数,小数点前9位,小数点后两位  -3个字符
        /// </summary>
        public const string AMOUNT_PATTERN_9_2 = "^[1-9][0-9]{0,8}\\.[0-9]{0,2}$|^0$|^$|^0\\.[0-9]{0,2}$|^[1-9][0-9]{0,8}$";
        /// <summary>
        /// 只能输入数字或者小数,小数点前9位,小数点后四位  -3个字符
        /// </summary>
        public const string AMOUNT_PATTERN_9_4 = "^[1-9][0-9]{0,8}\\.[0-9]{0,4}$|^0$|^$|^0\\.[0-9]{0,4}$|^[1-9][0-9]{0,8}$";
        /// <summary>
        /// 只能输入数字或者小数,'小数点前4位,小数点后两位  -4个字符
        /// </summary>
        public const string AMOUNT_PATTERN_4 = @"^[1-9][0-9]{0,3}\.[0-9]{0,2}$|^0$|^$|^0\.[0-9]{0,2}$|^[1-9][0-9]{0,3}$";
        /// <summary>
        /// 输入最大4位数字
        /// </summary>
        public const string Number_4 = @"^\d{0,4}$";

        /// <summary>
        /// 只能输入数字或者小数,小数点前9位,小数点后两位  -4个字符
        /// </summary>
        public const string AMOUNT_PATTERN_9_1 = "^[1-9][0-9]{0,8}\\.[0]{0,2}$|^0\\.[0]{0,2}$|^[1-9][0-9]{0,8}$";
        /// <summary>
        /// 只能输入数字或者小数,小数点前6位,小数点后4位  -
        /// </summary>
        public const string AMOUNT_RATE_PATTERN_6 = "^[1-9][0-9]{0,5}\\.[0-9]{0,4}$|^0$|^$|^0\\.[0-9]{0,4}$|^[1-9][0-9]{0,5}$";

        /// <summary>
        /// 不登记原因
        /// </summary>
        public const string NOT_INCLUDE = "^[0-9,]{0,40}$";
        /// <summary>
        /// 输入全部数字验证
        /// </summary>
        public const string NUM_PATTERN = @"^[0-9]{0,20}$";
        /// <summary>
        /// Up to 12 hexadecimal characters in either case; empty input matches.
        /// </summary>
        public const string NUM_CARD_KEY = @"^[0-9a-fA-F]{0,12}$";

        /// <summary>
        /// 输入数字验证（允许输入负数）
        /// </summary>
        public const string NUMAndReduce_PATTERN = @"^[-]{0,1}[1-9][0-9]{0,8}$|^0$|^$|^[-]$";

        /// <summary>
        /// 输入数字验证1位
        /// </summary>
        public const string NUM_PATTERN_1 = @"^[0-9]{0,1}$";

        /// <summary>
        /// 输入数字验证2位
        /// </summary>
        public const string NUM_PATTERN_2 = @"^[0-9]{0,2}$";

        /// <summary>
        /// 输入数字验证3位
        /// </summary>
        public const string NUM_PATTERN_3 = @"^[0-9]{0,3}$";

        /// <summary>
        /// 输入数字验证4位
        /// </summary>
        public const string NUM_PATTERN_4 = @"^[0-9]{0,4}$";

        /// <summary>
        /// 输入数字验证6位
        /// </summary>
        public const string NUM_PATTERN_6 = @"^[0-9]{0,6}$";

        /// <summary>
        /// 输入数字验证5位
        /// </summary>
        public const string NUM_PATTERN_5 = @"^[0-9]{0,5}$";

        /// <summary>
        /// 输入数字验证7位
        /// </summary>
        public const string NUM_PATTERN_7 = @"^[0-9]{0,7}$";

        /// <summary>
        /// 输入数字验证8位
        /// </summary>
        public const string NUM_PATTERN_8 = @"^[0-9]{0,8}$";
        /// <summary>
        /// 输入数字验证9位
        /// </summary>
        public const string NUM_PATTERN_9 = @"^[0-9]{0,9}$";
        /// <summary>
        /// 输入数字验证10位
        /// </summary>
        public const string NUM_PATTERN_10 = @"^[0-9]{0,10}$";
        /// <summary>
        /// 输入数字验证11位
        /// </summary>
        public const string NUM_PATTERN_11 = @"^[0-9]{0,11}$";
        /// <summary>
        /// 数字验证30位
        /// </summary>
        public const string NUM_PATTERN_30 = "^[0-9]{0,30}$";

        /// <summary>
        /// 考勤掩码规则验证
        /// </summary>
        public const string MAGCARD_MASK_PATTERN = @"^[0-1]{0,60}$";

        /// <summary>
        /// 输入数字 0-100
        /// </summary>
        public const string NUM_PATTERN_BETWEEN_0_100 = @"^[1-9]\d$|^0$|^\d$|^100$|^$";

        /// <summary>
        /// 输入数字 保留小数 0-99.99
        /// </summary>
        public const string PUSHMONEY_PATTERN = @"^[1-9]\d\.[0-9]{0,2}$|^0\.[0-9]{0,2}$|^0$|^\d\.[0-9]{0,2}$|^100$|^[1-9][0-9]{0,1}$|^$";

        /// <summary>
        /// 输入合法身份证验证规则
        /// </summary>
        public const string IDCARD_PATTERN = "^[0-9a-zA-Z]{0,20}$";

        /// <summary>
        /// 会员码验证规则
        /// </summary>
        public const string NUMBER_CHAR_PATTERN28 = "^[0-9a-zA-Z]{0,28}$";

        /// <summary>
        /// 会员卡片内码验证规则
        /// </summary>
        public const string NUMBER_CHAR_PATTERN10 = "^[0-9a-zA-Z]{0,10}$";

        /// <summary>
        /// 会员卡验证规则
        /// </summary>
        public const string MEMBERCARD_PATTERN = "^[0-9]{0,20}$";
        /// <summary>
        /// 电子邮件验证规则(支持卡号)
        /// </summary>
        public const string EMAIL_PATTERN = "^[0-9a-zA-Z_.@-]{0,50}$";
        /// <summary>
        /// 输入备注
        /// </summary>
        public const string REMARKS_PATTERN = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,500}$";
        /// <summary>
        /// 输入备注 -1
        /// </summary>
        public const string REMARKS_PATTERN_100 = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,100}$";
        /// <summary>
        /// 输入备注 -2
        /// </summary>
        public const string REMARKS_PATTERN_200 = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,200}$";
        /// <summary>
        /// 输入多个号码 -2
        /// </summary>
        public const string MULTI_PHONE_200 = "^([0-9]{0,11},){0,4}[0-9]{0,11}$";
        /// <summary>
        /// 输入备注 -2
        /// </summary>
        public const string REMARKS_PATTERN_20 = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,20}$";
        /// <summary>
        /// 公司名称 -50个字符
        /// </summary>
        public const string COMPANY_NAME_PATTERN = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,50}$";
        /// <summary>
        /// 公司地址 -100个字符
        /// </summary>
        public const string COMPANY_ADDRESS_PATTERN = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,100}$";
        /// <summary>
        /// 电子邮件验证规则
        /// </summary>
        public const string EMAIL_FORMAT_PATTERN = "^[a-zA-Z0-9_-]+@[a-zA-Z0-9]+(\\.[a-zA-Z]{2,4}){1,2}$";
        /// <summary>
        /// 服务器存储序列号 -16个字符
        /// </summary>
        public const string SERIAL_FORMAT_PATTERN = @"^[0-9]{8}[0-1][0-9]{7}$";
        /// <summary>
        /// 会员卡 -20个字符
        /// </summary>
        public const string MEMBERNUMBER_PATTERN = "^[0-9a-zA-Z_.@-]{0,20}$";
        /// <summary>
        /// 会员查询 -20个字符
        /// </summary>
        public const string MEMBERSEARCH_PATTERN = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.]{0,20}$";

        /// <summary>
        /// 会员兴趣 -255个字符
        /// </summary>
        public const string INSTEREST_PATTERN = "^[0-9a-zA-Z\\u4e00-\\u9fa5_\\.\\，\\,\\、]{0,255}$";
        /// <summary>
        /// 横线 -
        /// </summary>
        public const string STRING_HORIZONTAL_LINE = "-";
        /// <summary>
        /// 序列号标识，用于区分客户端和服务器端PDW+服务器报文
        /// </summary>
        public const string DALLALIN_HEX_FLAG = "504457";

        #endregion

        #region 时间包含时分秒,到日期,指定日期年月日，日期年月日，时间时分秒
        /// <summary>
        /// DateTime格式化字符串
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// DateTime格式化字符串
        /// </summary>
        public const string DATE_LAST_TIME_FORMAT = "yyyy-MM-dd 23:59:59";
        /// <summary>
        /// DateTime格式化字符串
        /// </summary>
        public const string DATE_FIRST_TIME_FORMAT = "yyyy-MM-dd 00:00:00";
        /// <summary>
        /// Day格式化字符串
        /// </summary>
        public const string SHORTDATE_FORMAT = "yyyy-MM-dd";
        /// <summary>
        /// Day格式化未指定秒日期时间字符串
        /// </summary>
        public const string DATETIME_FORMAT_WITHOUT_SECOND = "yyyy-MM-dd HH:mm";
        /// <summary>
        /// 日期时间不含年秒
        /// </summary>
        public const string DATETIME_FORMAT_WITHOUT_YEAR_SECOND = "MM-dd HH:mm";
        /// <summary>
        /// 时间格式化模式
        /// </summary>
        public const string TIME_FORMAT = "HH:mm:ss";
        /// <summary>
        /// 时间格式化模式
        /// </summary>
        public const string TIME_NO_SECOND_FORMAT = "HH:mm";
        /// <summary>
        /// 顺序序列的时间格式化，不要有非数字的分割符
        /// </summary>
        public const string TIME_FORMAT_WITHOUT_FLAG = "yyyyMMddHHmmss";
        /// <summary>
        /// 正则验证 24小时制的时间格式
        /// </summary>
        public const string TIMESPAN_PATTERN = "^[2][0-3]:[0-5][0-9]:[0-5][0-9]$|^[0-1][0-9]:[0-5][0-9]:[0-5][0-9]$";
        /// <summary>
        /// 正则验证 24小时制的时间格式
        /// </summary>
        public const string TIMESPAN_PATTERN_MINUTE = "^[2][0-3]:[0-5][0-9]$|^[0-1][0-9]:[0-5][0-9]$";
        /// <summary>
        /// 正则验证 24小时制的日期+时间格式
        /// </summary>
        public const string TIMESPAN_PATTERN_MINUTE1 = @"^\d{1,4}-\d{1,2}-\d{1,2}\s{1}[2]{0,1}[0-3]{0,1}:[0-5]{0,1}[0-9]{0,1}$|^\d{1,4}-\d{1,2}-\d{1,2}\s{1}[0-1]{0,1}[0-9]{0,1}:[0-5]{0,1}[0-9]{0,1}$";

        #endregion

        #region 发送短信

        /// <summary>
        /// Inside the brackets | is a literal, so the pipe character is accepted along with digits,
        /// ASCII and full-width commas and the hyphen. Matches up to 255 such characters, empty
        /// included.
        /// </summary>
        public const string PAGERNUMBER_PATTERN = "^[0-9\\,|\\，|\\-]{0,255}$"; ///只能输入数字或者逗号或者"，"或者-
        /// <summary>
        /// 字符串验证，不能有空格问和逗号
        /// </summary>
        public const string STRING_PATTERN = "^[^ ^\\,\\，^\\|]*$";
        /// <summary>
        /// 中文14，英文28
        /// </summary>
        public const string INPUT_PATTERN_14CN_28EN = "^.{0,28}$";
        /// <summary>
        /// 中文300，英文600
        /// </summary>
        public const string INPUT_PATTERN_300CN_600EN = "^.{0,600}$";

        /// <summary>
        /// Rejects any whitespace (\s also covers tabs and line breaks), the comma and the pipe,
        /// which is a literal inside the brackets. Empty input matches.
        /// </summary>
        public const string STRING_PATTERN2 = "^[^\\s,|]*$";

        #endregion
        #endregion

        #region 消息常量定义
        public const int WM_CONTROL_CLICK = 0x0021;
        #endregion

        #region 上传文件常量定义
        /// <summary>
        /// 上传文件时所支持的最大文件长度
        /// </summary>
        public const long MAX_UPLOAD_IMAGE_LENGTH = 1024 * 1024 * 10;

        /// <summary>
        /// 菜品公共照片存储路径
        /// </summary>
        public const string DISH_PUBLIC_PICTURE_PATH = "DishImages";
        #endregion

        #region 临时配置
        /// <summary>
        /// 最大导入记录数,输入7万记录，防止过载（2019-04-12，确定修改为7万）
        /// </summary>
        public const int MAX_IMPORT_RECORDS = 70000;
        /// <summary>
        /// 批量操作最大导入记录数,输入1千记录（2020-12-12，确定修改为1千作为批量操作单次处理阈值）
        /// 统一修订为1千作为界限处理，防止直接操作卡死或者崩溃
        /// 包括 -菜品明厨亮灶抓拍处理
        /// </summary>
        public const int MAX_BATCH_COUNT = 1000;
        /// <summary>
        /// 属性ID最大异常
        /// </summary>
        public const int MAX_INT = 999999999;
        #endregion

        #region 格式化
        /// <summary>
        /// 定义 #,###0.00 的格式化字符串
        /// </summary>
        public const string DECIMAL_TWO_POINT = @"#,###0.00";

        /// <summary>
        /// "√"
        /// </summary>
        public const string AFFIRM = @"√";
        /// <summary>
        /// "×"
        /// </summary>
        public const string FORK = @"×";
        #endregion

        #region 前后端不替换字符定义
        /// <summary>
        /// 不替换基础常量定义 DALLALIN.RMS.Common, "*#."
        /// </summary>
        public const string UN_REPLACE_FLAG = "*#.";
        /// <summary>
        /// 分割符
        /// </summary>
        public const char SPLIT_CHAR_VERTICAL = '|';
        /// <summary>
        /// 分割符
        /// </summary>
        public const char SPLIT_CHAR_COMMA = ',';
        /// <summary>
        /// 分割符
        /// </summary>
        public const char SPLIT_CHAR_DOT = '.';
        /// <summary>
        /// 分割符
        /// </summary>
        public const string SPLIT_COMMA = ",";
        /// <summary>
        /// 分割符
        /// </summary>
        public const string SPLIT_DOT = ".";

        /// <summary>
        /// 冰炖清单分割符
        /// </summary>
        public const string LINE_HORIZONTAL = "-";
        #endregion
        #region 宴席消费账单订单菜品数量规定
        /// <summary>
        /// Upper bound for banquet dish quantity. As written it agrees with TXTNUMBER_PATTERN_3,
        /// which accepts exactly 1 to 999, so changing only one of them makes the two disagree.
        /// </summary>
        public const int BANQUET_MAX_NUM = 999;
        /// <summary>
        /// Lower bound paired with BANQUET_MAX_NUM.
        /// </summary>
        public const int BANQUET_MIN_NUM = 1;
        #endregion
        #region 会话键值定义
        /// <summary>
        /// Shares its value with LOGIN_USER_SESSION_KEY, so both constants address the same session
        /// entry.
        /// </summary>
        public const string LOGIN_INFO_SESSION_KEY = "login_info";
        public const string AUTHENTICATION_CODE = "validate_code";
        public const string GENERAL_VALIDATE_CODE = "GENERAL_VALIDATE_CODE_PLACEHOLDER";
        #endregion

        #region 字符串 时间格式 
        /// <summary>
        /// Same pattern as DATETIME_FORMAT. HH is the 24-hour clock. In .NET custom formats, ':' is
        /// replaced by the culture's time separator, so pass CultureInfo.InvariantCulture where a
        /// fixed ':' is required.
        /// </summary>
        public const string LONG_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// Same pattern as DATETIME_FORMAT_WITHOUT_SECOND. Formatting drops the seconds, so text
        /// parsed back with this pattern always has second 0.
        /// </summary>
        public const string LONG_TIME_FORMAT_NO_SECOND = "yyyy-MM-dd HH:mm";
        /// <summary>
        /// 格式化模式 仅时分
        /// </summary>
        public const string TIME_FORMAT_ONLY_HOURS_MINUTS = @"HH:mm";
        #endregion

        #region IPAD客户端上菜时间排序方式保存
        /// <summary>
        /// IPAD菜品排序方向
        /// </summary>
        public const string IPAD_DISH_SORT_DIRECTION = @"ipad_dish_sort_Direction";
        /// <summary>
        /// IPAD菜品根据字段排序
        /// </summary>
        public const string IPAD_DISH_SORT_BY = @"ipad_dish_sort_by";

        #endregion
        #region 界面扫描查询 char 字符
        /// <summary>
        /// Holds the same string as LOGIN_INFO_SESSION_KEY, so both names read and write one
        /// session entry; giving either a new value splits them into two entries.
        /// </summary>
        public const string LOGIN_USER_SESSION_KEY = "login_info";
        /// <summary>
        /// 登录账户Session
        /// </summary>
        public const string CLIENT_INFO_SESSION_KEY = "client_info";
        /// <summary>
        /// 店铺验证码session
        /// client_verify_session
        /// </summary>
        public const string CLIENT_VERIFY_SESSION_KEY = "client_verify_session";
        /// <summary>
        /// 验证操作
        /// </summary>
        public const string VERIFY_OPERATION = "verify_operation";
        #endregion
        #region 只读属性定义

        #region 数字
        /// <summary>
        /// Decimal的数据范围
        /// </summary>
        public readonly static decimal MAX_DECIAML = 999999999.99M;
        #endregion
        #region 菜品点菜菜品数量定义
        /// <summary>
        /// 菜品点菜所支持的最大菜品数量
        /// </summary>
        public readonly static decimal DISH_TAKING_ORDER_MAX_NUM = 9999.999m;
        /// <summary>
        /// 菜品点菜所支持的最小菜品数量
        /// </summary>
        public readonly static decimal DISH_TAKING_ORDER_MIN_NUM = 0.0001m;
        #endregion
        #region 使用高位代扣表示为充值受理
        /// <summary>
        /// 使用高位代扣表示为充值受理
        /// </summary>
        public const string CHANGE_MONEY_PAYMENT_TYPE_CODE = "01";
        #endregion
        #endregion

        #region 其他常量定义
        public const string NOT_IN_VISUAL_CARD = "NOT_IN_VISUAL_CARD";
        /// <summary>
        /// 日志上传目录
        /// </summary>
        public const string LogUploadDirectory = "upload_log_file";
        /// <summary>
        /// 接口服务地址
        /// </summary>
        public const string ApiHostUrl = "https://rmsx-posapi.example";
        /// <summary>
        /// MQTT服务地址
        /// </summary>
        public const string MqttHostUrl = "rmsx-iot.example";
        /// <summary>
        /// 快餐押金二维码前缀
        /// </summary>
        public const string SnackDepositQrCodePrefix = "008001";
        /// <summary>
        /// 选择图片请求码范围
        /// </summary>
        public const int MIN_SELECT_IMAGE_REQUEST_CODE = 20001;
        /// <summary>
        /// Together with MIN_SELECT_IMAGE_REQUEST_CODE this bounds the request codes. Counting both
        /// ends gives 20010 - 20001 + 1 = 10 codes.
        /// </summary>
        public const int MAX_SELECT_IMAGE_REQUEST_CODE = 20010;
        #endregion

        #region 日期时间
        /// <summary>
        /// 默认日期
        /// </summary>
        public readonly static DateTime NoExpriyDate = new DateTime(9998, 1, 1);
        /// <summary>
        /// RMS支持的合法开始时间
        /// </summary>
        public static DateTime RMS_MinDate = new DateTime(1900, 1, 1, 0, 0, 0);
        /// <summary>
        /// RMS支持的合法截止时间
        /// </summary>
        public static DateTime RMS_MaxDate = new DateTime(2999, 12, 31, 23, 59, 59);
        /// <summary>
        /// 判断数据是否被赋值
        /// </summary>
        public static DateTime NullDateTime = new DateTime(1900, 1, 1);

        #endregion

        #region TCP消息的标志，以字节形式定义与字符串形式定义
        /// <summary>
        /// static readonly protects only the field, not the array, so any caller can overwrite
        /// these bytes and change the end marker for all users. The region pairs this with
        /// TcpMsgEndFlagsString; change both together.
        /// </summary>
        public static readonly byte[] TcpMsgEndFlags = { 64, 35, 35, 64 };
        /// <summary>
        /// String form of TcpMsgEndFlags; keep the two in step.
        /// </summary>
        public static readonly string TcpMsgEndFlagsString = "@##@";
        #endregion
        #region  OEM开关颜色图片替换
        /// <summary>
        /// These are plain public static fields that any code can set at run time; the shown
        /// defaults apply until something assigns them.
        /// </summary>
        public static bool IsEnabledOem = false;
        public static bool IsGuestShow = true;
        #endregion
        #region 非消费,消费加密转换开关
        /// <summary>
        /// 在数据转换时启用编码处理，经理为true,否则默认false
        /// </summary>
        public static bool EncodeAmt { get; set; } = false;

        /// <summary>
        /// OEM启动后是否启用菜品管理权限控制
        /// </summary>
        public static bool AllowDishManager { get; set; } = false;
        #endregion

        #endregion
    }
}
