namespace ConfigDef
{
    /// <summary>
    /// Channel ids run consecutively from 1000 to 1030, so the next free value is 1031; changing an
    /// existing number changes which member an integer id maps to.
    /// </summary>
    public enum ChanelId
    {
        WanDouJia = 1000,
        KuaiYong = 1001,
        TongRen = 1002,
        XiaoMi = 1003,
        JiFeng = 1004,
        PP = 1005,
        DuoKu = 1006,
        UC = 1007,
        QiHoo = 1008,
        Muzhiwan = 1009,
        Lenovo = 1010,
        AiBei = 1011,
        JiYouWang = 1012,
        YouKu = 1013,
        MoJiChina = 1014,
        NDuo = 1015,
        JinLi = 1016,
        YingYongHui = 1017,
        AnZhi = 1018,
        NineOneIOS = 1019,
        NineOneAndroid = 1020,
        Itools = 1021,
        KooHoo = 1022,
        Tongbutui = 1023,
        Haima = 1024,
        AppleOfficial = 1025,
        HuaWei = 1026,
        Vivo = 1027,
        MeiZu = 1028,
        Mt17173 = 1029,
        SolsaVo = 1030,
	}

}
