namespace VelviNix;

public enum PayWay
{
    /// <summary>
    /// Explicit values start at 1, so the default 0 matches neither way.
    /// </summary>
    WXZF = 1, //微信支付

    ZFBZF = 2 //支付宝支付
}

/// <summary>
/// No explicit values; members take 0 to 3 in declaration order.
/// </summary>
public enum PayFlag
{
    /// <summary>
    /// 二维码支付
    /// </summary>
    QRCode,

    /// <summary>
    /// Native支付
    /// </summary>
    Native,

    /// <summary>
    /// 非Native支付
    /// </summary>
    NotNative,

    /// <summary>
    /// 小程序支付
    /// </summary>
    MiniProgram
}
