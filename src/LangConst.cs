/*
 * Defines string constants that serve as lookup keys for localized text. UI label keys carry the
 * "UI." prefix, which LangUI uses to pick the Text components it translates through
 * MultipleLanguage.GetText. Message keys carry "Msg." and guide keys "Guide_". The numeric keys
 * come in groups, each pairing a bare number with the number repeated after an underscore. A value
 * here must stay equal to the key stored with its text, or the lookup misses.
 */
using UnityEngine;

public class LangConst
{
    /// <summary>
    /// Each UI value is "UI." followed by the part of the name after Lng_, so the name itself shows
    /// the key.
    /// </summary>
    public const string Lng_开始游戏 = "UI.开始游戏";
    public const string Lng_神秘生物 = "UI.神秘生物";
    public const string Lng_关于我们 = "UI.关于我们";
    public const string Lng_免费金币 = "UI.免费金币";
    public const string Lng_免费复活 = "UI.免费复活";
    public const string Lng_结算 = "UI.结算";
    public const string Lng_新记录 = "UI.新记录";
    public const string Lng_继续 = "UI.继续";
    public const string Lng_出发 = "UI.出发";
    public const string Lng_复活 = "UI.复活";
    public const string Lng_跳过 = "UI.跳过";
    public const string Lng_暂停 = "UI.暂停";
    public const string Lng_主菜单 = "UI.主菜单";
    public const string Lng_重新开始 = "UI.重新开始";
    public const string Lng_回到游戏 = "UI.回到游戏";
    public const string Lng_确定 = "UI.确定";
    public const string Lng_体力 = "UI.体力";
    public const string Lng_补充最大体力 = "UI.补充最大体力";
    public const string Lng_升级 = "UI.升级";
    public const string Lng_不要 = "UI.不要";
    public const string Lng_是的 = "UI.是的";
    public const string Lng_商店 = "UI.商店";
    public const string Lng_最高等级 = "UI.最高等级";
    public const string Lng_最高体力 = "UI.最高体力";
    public const string Lng_最好成绩 = "UI.最好成绩";
    public const string Lng_宠物生产周期 = "UI.宠物生产周期";
    public const string Lng_宠物可拥有数量 = "UI.宠物可拥有数量";
    public const string Lng_暂停退出提示 = "UI.暂停退出提示";
    public const string Lng_体力已满 = "UI.体力已满";
    public const string Lng_连接中 = "UI.连接中";
    public const string Lng_正在处理中 = "UI.正在处理中";
    public const string Lng_连接失败 = "UI.连接失败";

    /// <summary>
    /// These keys lack the "UI." prefix, so LangUI's Start leaves Text components holding them
    /// unchanged.
    /// </summary>
    public const string Lng_获得更多金币 = "Msg.获得更多金币";
    public const string Lng_购买金币询问 = "Msg.购买金币询问";
    public const string Lng_获得更多宝石 = "Msg.获得更多宝石";
    public const string Lng_购买宝石询问 = "Msg.购买宝石询问";

    //vipCard type
    public const string Lng_0 = "0";
    public const string Lng_1 = "1";
    public const string Lng_2 = "2";
    public const string Lng_3 = "3";
    public const string Lng_4 = "4";
    public const string Lng_5 = "5";
    public const string Lng_0_0 = "0_0";
    public const string Lng_1_1 = "1_1";
    public const string Lng_2_2 = "2_2";
    public const string Lng_3_3 = "3_3";
    public const string Lng_4_4 = "4_4";
    public const string Lng_5_5 = "5_5";

    //vipCard tips
    public const string Lng_10 = "10";
    public const string Lng_11 = "11";
    public const string Lng_12 = "12";
    public const string Lng_13 = "13";
    public const string Lng_14 = "14";
    public const string Lng_10_10 = "10_10";
    public const string Lng_11_11 = "11_11";
    public const string Lng_12_12 = "12_12";
    public const string Lng_13_13 = "13_13";
    public const string Lng_14_14 = "14_14";

    //skillType
    public const string Lng_100 = "100";
    public const string Lng_101 = "101";
    public const string Lng_102 = "102";
    public const string Lng_103 = "103";
    public const string Lng_104 = "104";
    public const string Lng_105 = "105";
    public const string Lng_100_100 = "100_100";
    public const string Lng_101_101 = "101_101";
    public const string Lng_102_102 = "102_102";
    public const string Lng_103_103 = "103_103";
    public const string Lng_104_104 = "104_104";
    public const string Lng_105_105 = "105_105";

    //skillName
    public const string Lng_1000 = "1000";
    public const string Lng_1001 = "1001";
    public const string Lng_1002 = "1002";
    public const string Lng_1003 = "1003";
    public const string Lng_1004 = "1004";
    public const string Lng_1005 = "1005";
    public const string Lng_1006 = "1006";
    public const string Lng_1007 = "1007";
    public const string Lng_1000_1000 = "1000_1000";
    public const string Lng_1001_1001 = "1001_1001";
    public const string Lng_1002_1002 = "1002_1002";
    public const string Lng_1003_1003 = "1003_1003";
    public const string Lng_1004_1004 = "1004_1004";
    public const string Lng_1005_1005 = "1005_1005";
    public const string Lng_1006_1006 = "1006_1006";
    public const string Lng_1007_1007 = "1007_1007";

    //brushType
    public const string Lng_红 = "红";
    public const string Lng_黄 = "黄";
    public const string Lng_蓝 = "蓝";
    public const string Lng_绿 = "绿";

    //Guide
    public const string Lng_Guide_开场白 = "Guide_开场白";
    public const string Lng_Guide_第0块点击不中 = "Guide_第0块点击不中";
    public const string Lng_Guide_第1块点击不中 = "Guide_第1块点击不中";
    public const string Lng_Guide_第2块点击不中 = "Guide_第2块点击不中";
    public const string Lng_Guide_第3块点击不碎 = "Guide_第3块点击不碎";
    public const string Lng_Guide_第3块点击快碎了 = "Guide_第3块点击快碎了";
    public const string Lng_Guide_第3块点击说氧气 = "Guide_第3块点击说氧气";
    public const string Lng_Guide_第3块点击不中 = "Guide_第3块点击不中";
    public const string Lng_Guide_第4块点击不中 = "Guide_第4块点击不中";
    public const string Lng_Guide_氧气点击不中 = "Guide_氧气点击不中";
    public const string Lng_Guide_教学总结 = "Guide_教学总结";
    public const string Lng_Guide_第一次死 = "Guide_第一次死";

    //Share
    public const string Lng_分享文字 = "分享文字";
}
