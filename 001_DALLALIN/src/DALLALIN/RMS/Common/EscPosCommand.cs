/*
 * Holds ESC/POS printer command sequences as comma-separated decimal byte strings and hands one
 * set out per printer brand. EscPosCommand gives every command a default value. The helper's
 * static constructor builds one instance per brand from CreateNormal and adjusts the RD entry, and
 * GetCommandByPrinterBrand picks an entry by brand name, falling back to Normal.
 */
using System;
using System.Collections.Generic;

namespace DALLALIN.RMS.Common;

/// <summary>
/// Lookup of command sets by brand; the map is filled once in the static constructor and only read
/// after that.
/// </summary>
public static class EscPosCommandHelper
{
    /// <summary>
    /// Holds one instance per brand. A caller that changes a returned instance changes it for every
    /// later lookup of that brand.
    /// </summary>
    private static Dictionary<PrintBrandType, EscPosCommand> commandMaps;

    static EscPosCommandHelper()
    {
        commandMaps = new Dictionary<PrintBrandType, EscPosCommand>();
        // Separate CreateNormal calls give each brand its own object, so the RD overrides below do
        // not reach the other brands.
        commandMaps.Add(PrintBrandType.APS, CreateNormal());
        commandMaps.Add(PrintBrandType.JB, CreateNormal());
        commandMaps.Add(PrintBrandType.Normal, CreateNormal());
        commandMaps.Add(PrintBrandType.RD, CreateNormal());
        commandMaps.Add(PrintBrandType.SPRT, CreateNormal());
        commandMaps.Add(PrintBrandType.XBY, CreateNormal());
        commandMaps.Add(PrintBrandType.XY, CreateNormal());

        //RD钱箱与普通打印机命令不同
        commandMaps[PrintBrandType.RD].CashboxCommand = "27,112,0,100,100";
        //RD速印不支持双宽
        commandMaps[PrintBrandType.RD].NormalCommand = "27,33,0,28,33,2";
    }

    /// <summary>
    /// 根据指定的品牌类型获取命令模型
    /// </summary>
    /// <returns>响应的命令模型</returns>
    public static EscPosCommand GetCommandByPrinterBrand(string brand)
    {
        // Null, empty or whitespace brands skip parsing and get the Normal set.
        if (!string.IsNullOrWhiteSpace(brand))
        {
            PrintBrandType printerBranderType;
            // Parsing ignores case, so "rd" and "RD" both select the RD set; a name that does not
            // parse falls through to Normal.
            if (Enum.TryParse(brand, true, out printerBranderType))
            {
                // The map holds APS, JB, Normal, RD, SPRT, XBY and XY; a parsed value without an
                // entry makes the indexer throw KeyNotFoundException.
                return commandMaps[printerBranderType];
            }
        }

        // Every unknown or blank brand gets the same Normal instance.
        return commandMaps[PrintBrandType.Normal];
    }

    /// <summary>
    /// The initializer runs after the EscPosCommand constructor, so only the listed properties
    /// change. CashboxCommand and BeepCommand differ from the constructor's values. The barcode, QR
    /// code, Chinese-mode and encoding commands keep the constructor defaults.
    /// </summary>
    private static EscPosCommand CreateNormal()
    {
        return new EscPosCommand
        {
            InitCommand = "27,64",
            CutPageCommand = "29,86,66", //xy为29,86,66
            DoubleWidthCommand = "27,33,32,28,33,4",
            DoubleHeightCommand = "27,33,16,28,33,8",
            NormalCommand = "27,33,2,28,33,2",
            DoubleWidthHeightCommand = "27,33,48,28,33,12",
            CashboxCommand = "27,112,48,100,100",
            AlignLeftCommand = "27,97,48",
            AlignCenterCommand = "27,97,49",
            AlignRightCommand = "27,97,50",
            FeedBackCommand = "27,101,n",
            BeepCommand = "27,66,3,1",

            DeepenCommand = "27,33,8",
            BlackFontCommand = "27,114,0",
            RedFontCommand = "27,114,1",
            LineSpacingCommand = "27,50,d,27,51,0",
            ThreeHeightCommand = "29,33,2,29,33,0",
            ThreeWidthCommand = "29,33,32,29,33,0",
            ThreeHeightWidthCommand = "29,33,34,29,33,0",
            FourHeightWidthCommand = "29,33,51,29,33,0",
            LineHeightCommand = "27,74,n",
        };
    }
}

/// <summary>
/// Mutable set of printer command strings. Each property is a comma-separated list of decimal byte
/// values, and some carry letters such as n, m or d where other lists have a number.
/// </summary>
public class EscPosCommand
{
    /// <summary>
    /// The constructor body runs after this initializer and assigns the same value again.
    /// </summary>
    public string BeepCommand { get; set; } = "27,66";

    /// <summary>
    /// 初始化命令
    /// </summary>
    public EscPosCommand()
    {
        // Every property gets a value here, so an instance created with new is a complete generic
        // set; the brand sets from CreateNormal then override some of these values.
        InitCommand = "27,64";
        NormalCommand = "27,33,2,28,33,2";
        DoubleWidthCommand = "27,33,32,28,33,4";
        DoubleHeightCommand = "27,33,16,28,33,8";
        DoubleWidthHeightCommand = "27,33,48,28,33,12";
        CutPageCommand = "29,86,66";
        // This differs from both the CreateNormal value and the RD value, so only instances
        // created directly with new keep it.
        CashboxCommand = "27,112,0,48,192";
        AlignLeftCommand = "27,97,48";
        AlignCenterCommand = "27,97,49";
        AlignRightCommand = "27,97,50";
        FeedBackCommand = "27,101,n";
        LineHeightCommand = "27,74,n";
        BeepCommand = "27,66";
        BarcodeCommand = "29,107,m,n";
        BarcodeHeightCommand = "29,104,n";
        BarcodeLabelLocation = "29,72,n";
        QrcodeStoreData = "29,40,107,n,0,49,80,48"; //length:nl nh，data:k
        QrcodeSize = "29,40,107,3,0,49,67,n";
        QrcodeErrorCorrectionLevel = "29,40,107,3,0,49,69,n";
        QrcodePrint = "29,40,107,3,0,49,81,48";
        SettingCHCommand = "31,27,31,253,15";
        EncodeingTypeCommand = "28,0,48";

        DeepenCommand = "27,33,8";
        BlackFontCommand = "27,114,0";
        RedFontCommand = "27,114,1";
        LineSpacingCommand = "27,50,d,27,51,0";
        ThreeHeightCommand = "29,33,2,29,33,0";
        ThreeWidthCommand = "29,33,32,29,33,0";
        ThreeHeightWidthCommand = "29,33,34,29,33,0";
        FourHeightWidthCommand = "29,33,51,29,33,0";
    }

    /// <summary>
    /// 打印二维码
    /// </summary>
    public string QrcodePrint { get; set; }

    /// <summary>
    /// 选择二维码纠错等级
    /// </summary>
    public string QrcodeErrorCorrectionLevel { get; set; }

    /// <summary>
    /// 选择二维码元素尺寸(3-8)
    /// </summary>
    public string QrcodeSize { get; set; }

    /// <summary>
    /// 二维码存储（001-7089）
    /// </summary>
    public string QrcodeStoreData { get; set; }

    /// <summary>
    /// 选择条形码标签位置
    /// </summary>
    public string BarcodeLabelLocation { get; set; }

    /// <summary>
    /// 选择条形码(无空格)
    /// </summary>
    public string BarcodeCommand { get; set; }

    /// <summary>
    /// 选择条码高度(最大255)
    /// </summary>
    public string BarcodeHeightCommand { get; set; }

    /// <summary>
    /// 走纸2行
    /// </summary>
    public string FeedBackCommand { get; set; }

    /// <summary>
    /// 对齐方式
    /// 左对齐
    /// </summary>
    public string AlignLeftCommand { get; set; }

    /// <summary>
    /// 对齐方式
    /// 中对齐
    /// </summary>
    public string AlignCenterCommand { get; set; }

    /// <summary>
    /// 对齐方式
    /// 右对齐
    /// </summary>
    public string AlignRightCommand { get; set; }

    /// <summary>
    /// 初始化命令
    /// </summary>
    public string InitCommand { get; set; }

    /// <summary>
    /// 编码方式
    /// </summary>
    public string EncodeingTypeCommand { get; set; }

    /// <summary>
    /// 默认设置中文命令
    /// </summary>
    public string SettingCHCommand { get; set; }

    /// <summary>
    /// 双宽
    /// </summary>
    public string DoubleWidthCommand { get; set; }

    /// <summary>
    /// 切纸
    /// </summary>
    public string CutPageCommand { get; set; }

    /// <summary>
    /// 双高命令
    /// </summary>
    public string DoubleHeightCommand { get; set; }

    /// <summary>
    /// 正常
    /// </summary>
    public string NormalCommand { get; set; }

    /// <summary>
    /// 双宽双高命令
    /// </summary>
    public string DoubleWidthHeightCommand { get; set; }

    /// <summary>
    /// 钱箱打开命令
    /// </summary>
    public string CashboxCommand { get; set; }

    /// <summary>
    /// 加深命令
    /// </summary>
    public string DeepenCommand { get; set; }

    /// <summary>
    /// 正常字体
    /// </summary>
    public string BlackFontCommand { get; set; }

    /// <summary>
    /// 设置红色字体打印
    /// </summary>
    public string RedFontCommand { get; set; }

    /// <summary>
    /// 设置行间距
    /// </summary>
    public string LineSpacingCommand { get; set; }

    /// <summary>
    /// 字体放大三倍高
    /// </summary>
    public string ThreeHeightCommand { get; set; }

    /// <summary>
    /// 字体放大三倍宽
    /// </summary>
    public string ThreeWidthCommand { get; set; }

    /// <summary>
    /// 字体放大三倍宽三倍高
    /// </summary>
    public string ThreeHeightWidthCommand { get; set; }

    /// <summary>
    /// 字体放大四倍宽四倍高
    /// </summary>
    public string FourHeightWidthCommand { get; set; }

    /// <summary>
    /// 设置行高
    /// </summary>
    public string LineHeightCommand { get; set; }
}
