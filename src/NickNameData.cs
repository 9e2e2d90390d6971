/*
 * Builds a fixed lookup table once, in a static constructor. It holds 525 integer ids, 0 through
 * 524, and maps each id to an inner dictionary with the three string keys "xing", "ming1" and
 * "ming2". AddEntry creates each inner dictionary and inserts it into a local table, which is
 * published to the static field only after every row has been added. GetData hands out that outer
 * dictionary itself, and GetValueByKey reads one cell, turning any failed lookup into null. The
 * three columns end at different ids and hold empty strings past that point, and row 0 holds, as
 * strings, the highest id at which each column is still non-empty.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All members are static, so callers reach the table through the type name and need no asset
/// instance.
/// </summary>
public class NickNameData : ScriptableObject {
    /// <summary>
    /// Outer table keyed by boxed int ids, where each value is a Dictionary&lt;object, object&gt;
    /// built by AddEntry. It is null until the static constructor finishes, but C# runs that
    /// constructor before any static member is used, so GetData and GetValueByKey never see it
    /// unset.
    /// </summary>
    private static Dictionary<object, object> data;
    /// <summary>
    /// Runs once, before the first access to any static member. Dictionary.Add throws on a repeated
    /// key, so every id passed below must be distinct. An exception here would surface as a
    /// TypeInitializationException on every later use of the class.
    /// </summary>
    static NickNameData() {
        // Filled as a local and assigned to the field only at the end, so the field goes straight
        // from null to the complete 525-row table.
        Dictionary<object, object> table = new Dictionary<object, object>();
        // Row 0 is not like the others. Its three strings "142", "352" and "524" equal the highest
        // id whose xing, ming1 and ming2 value is non-empty in the rows below. They are stored as
        // strings like every other cell, so a reader must parse them before comparing them with
        // ids.
        AddEntry(table, 0, "142", "352", "524");
        // Ids 1 to 142 are the only rows after row 0 in which all three columns are non-empty.
        AddEntry(table, 1, "艾伯", "阿尔娃", "阿道夫");
        AddEntry(table, 2, "艾伦", "阿芙拉", "阿尔杰");
        AddEntry(table, 3, "安", "阿曼达", "阿尔瓦");
        AddEntry(table, 4, "巴克", "蜜莉雅", "阿尔文");
        // Values may repeat across ids, as this xing equals the one for id 4. Only the id has to
        // be unique, because it alone is used as a dictionary key.
        AddEntry(table, 5, "巴克", "艾比", "阿杰尔");
        AddEntry(table, 6, "柏", "艾达", "阿诺");
        AddEntry(table, 7, "鲍", "艾达", "阿诺德");
        AddEntry(table, 8, "鲍尔", "艾文娜", "阿普顿");
        AddEntry(table, 9, "贝克", "艾尔玛", "阿柏德");
        AddEntry(table, 10, "彼得", "艾尔玛", "阿奇尔");
        AddEntry(table, 11, "伯德", "艾拉", "阿瑟");
        AddEntry(table, 12, "伯格", "艾丽卡", "埃布尔");
        AddEntry(table, 13, "布尔", "艾琳", "埃德加");
        AddEntry(table, 14, "布拉", "艾琳", "埃德蒙");
        AddEntry(table, 15, "布朗", "艾琳娜", "埃尔顿");
        AddEntry(table, 16, "布雷", "艾琳诺", "埃罗伊");
        AddEntry(table, 17, "布鲁", "艾玛", "埃维斯");
        AddEntry(table, 18, "布克", "艾咪", "埃利奥");
        AddEntry(table, 19, "布什", "艾蜜莉", "埃利斯");
        AddEntry(table, 20, "大卫", "艾娜", "艾伯纳");
        AddEntry(table, 21, "戴维", "艾谱莉", "艾伯特");
        AddEntry(table, 22, "德里", "艾瑟儿", "艾布特");
        AddEntry(table, 23, "迪克", "艾丝翠", "艾德");
        AddEntry(table, 24, "杜邦", "艾丝特", "艾德蒙");
        AddEntry(table, 25, "杜布", "艾娃", "艾狄生");
        AddEntry(table, 26, "芳格", "艾薇", "艾凡");
        AddEntry(table, 27, "菲德", "艾薇拉", "艾富里");
        AddEntry(table, 28, "费", "艾西", "艾勒");
        AddEntry(table, 29, "费什", "爱得拉", "艾理斯");
        AddEntry(table, 30, "芬格", "爱莱德", "艾利克");
        AddEntry(table, 31, "佛罗", "爱尔柏", "艾伦");
        AddEntry(table, 32, "福斯", "爱尔莎", "艾曼纽");
        AddEntry(table, 33, "福雷", "葛妮丝", "艾萨克");
        AddEntry(table, 34, "福特", "爱葛莎", "艾维斯");
        AddEntry(table, 35, "富特", "爱丽丝", "艾文");
        AddEntry(table, 36, "高", "爱琳", "爱德格");
        AddEntry(table, 37, "格林", "爱玛", "爱德华");
        AddEntry(table, 38, "格林", "安莉亚", "爱德温");
        AddEntry(table, 39, "古德", "安妮儿", "爱迪生");
        AddEntry(table, 40, "哈代", "安娜", "爱尔顿");
        AddEntry(table, 41, "哈里", "安贝儿", "爱尔玛");
        AddEntry(table, 42, "海尔", "安妮", "爱伯特");
        AddEntry(table, 43, "汉德", "安琪拉", "爱罗伊");
        AddEntry(table, 44, "黑德", "奥德莉", "爱曼纽");
        AddEntry(table, 45, "亨利", "奥莉亚", "安得烈");
        AddEntry(table, 46, "亨特", "奥列特", "安德鲁");
        AddEntry(table, 47, "怀特", "奥菲亚", "安迪");
        AddEntry(table, 48, "霍尔", "奥丽芙", "安东尼");
        AddEntry(table, 49, "霍克", "奥丽薇", "安尼奥");
        AddEntry(table, 50, "吉", "奥萝拉", "安格斯");
        AddEntry(table, 51, "贾", "芭芭拉", "安其罗");
        AddEntry(table, 52, "简", "百丽儿", "安艾尔");
        AddEntry(table, 53, "居里", "柏妮丝", "安托万");
        AddEntry(table, 54, "卡什", "柏莎", "安西尔");
        AddEntry(table, 55, "卡特", "邦妮", "奥布里");
        AddEntry(table, 56, "凯莉", "贝蒂", "德里奇");
        AddEntry(table, 57, "坎普", "贝芙丽", "奥狄斯");
        AddEntry(table, 58, "克顿", "贝拉", "奥格斯");
        AddEntry(table, 59, "克里", "贝拉", "古斯汀");
        AddEntry(table, 60, "肯", "贝琳达", "奥利尔");
        AddEntry(table, 61, "肯特", "贝琪", "奥利佛");
        AddEntry(table, 62, "库克", "贝丝", "奥玛");
        AddEntry(table, 63, "库兹", "蓓姬", "奥斯本");
        AddEntry(table, 64, "酷客", "碧翠丝", "奥斯顿");
        AddEntry(table, 65, "奎恩", "波比", "奥斯卡");
        AddEntry(table, 66, "拉", "布莱兹", "奥斯蒙");
        AddEntry(table, 67, "拉姆", "布兰琪", "奥斯维");
        AddEntry(table, 68, "莱昂", "布丽姬", "奥特");
        AddEntry(table, 69, "莱克", "翠丝特", "巴德");
        AddEntry(table, 70, "赖斯", "翠西", "巴顿");
        AddEntry(table, 71, "赖特", "达莲娜", "巴尔克");
        AddEntry(table, 72, "朗", "黛安娜", "巴克");
        AddEntry(table, 73, "朗曼", "黛碧", "巴里");
        AddEntry(table, 74, "雷德", "黛博拉", "巴里特");
        AddEntry(table, 75, "雷恩", "黛儿", "巴伦");
        AddEntry(table, 76, "雷克", "黛芙妮", "巴罗");
        AddEntry(table, 77, "李", "黛娜", "巴洛");
        AddEntry(table, 78, "里德", "黛西", "巴奈特");
        AddEntry(table, 79, "里格", "丹尼丝", "巴萨罗");
        AddEntry(table, 80, "理查", "迪得莉", "巴特");
        AddEntry(table, 81, "卢", "迪丽雅", "巴特");
        AddEntry(table, 82, "罗宾", "蒂芙妮", "巴特莱");
        AddEntry(table, 83, "洛弗", "蒂娜", "巴泽尔");
        AddEntry(table, 84, "骆", "杜达", "柏得温");
        AddEntry(table, 85, "马丁", "多拉", "柏格");
        AddEntry(table, 86, "米尔", "多莉丝", "柏特莱");
        AddEntry(table, 87, "米勒", "多琳", "柏宜斯");
        AddEntry(table, 88, "摩尔", "多洛丝", "拜尔德");
        AddEntry(table, 89, "摩根", "明尼卡", "拜伦");
        AddEntry(table, 90, "尼克", "尔莎", "班");
        AddEntry(table, 91, "牛顿", "耳舒拉", "班杰明");
        AddEntry(table, 92, "帕克", "法兰斯", "克罗夫");
        AddEntry(table, 93, "庞德", "范伦娜", "班奈特");
        AddEntry(table, 94, "佩里", "梵妮", "班尼迪");
        AddEntry(table, 95, "普霖", "菲碧", "班森");
        AddEntry(table, 96, "乔", "菲丽丝", "宝儿");
        AddEntry(table, 97, "乔丹", "妮克丝", "保罗");
        AddEntry(table, 98, "乔治", "费怡", "鲍伯");
        AddEntry(table, 99, "吉尔", "费滋", "鲍里斯");
        AddEntry(table, 100, "珊达", "弗莉达", "贝克");
        AddEntry(table, 101, "史", "弗罗拉", "比尔");
        AddEntry(table, 102, "史密", "弗罗伦", "比其尔");
        AddEntry(table, 103, "斯莫", "盖尔", "彼得");
        AddEntry(table, 104, "斯诺", "葛蒂丝", "毕维斯");
        AddEntry(table, 105, "斯特", "葛瑞亚", "毕夏普");
        AddEntry(table, 106, "斯林", "葛瑞丝", "宾");
        AddEntry(table, 107, "斯托", "关德琳", "波顿");
        AddEntry(table, 108, "泰勒", "哈莉特", "波特");
        AddEntry(table, 109, "汤", "海伦", "波文");
        AddEntry(table, 110, "唐", "海洛伊", "伯顿");
        AddEntry(table, 111, "特里", "海柔尔", "伯里斯");
        AddEntry(table, 112, "特纳", "汉娜", "伯纳");
        AddEntry(table, 113, "威尔", "汉妮", "伯尼");
        AddEntry(table, 114, "微伯", "何蒙莎", "伯骑士");
        AddEntry(table, 115, "韦尔", "赫达", "伯特");
        AddEntry(table, 116, "沃克", "赫蒂", "伯特莱");
        AddEntry(table, 117, "沃特", "胡达", "博格");
        AddEntry(table, 118, "伍德", "华莉丝", "布德");
        AddEntry(table, 119, "西蒙", "姬儿", "布拉德");
        AddEntry(table, 120, "希尔", "姬玛", "布莱迪");
        AddEntry(table, 121, "夏普", "吉蒂", "布莱恩");
        AddEntry(table, 122, "肖特", "嘉里拉", "布莱尔");
        AddEntry(table, 123, "辛", "贾桂琳", "布莱克");
        AddEntry(table, 124, "辛格", "贾思琳", "布莱兹");
        AddEntry(table, 125, "亚当", "娇拉汀", "布兰利");
        AddEntry(table, 126, "扬", "杰西嘉", "布兰登");
        AddEntry(table, 127, "伊万", "婕西", "布雷迪");
        AddEntry(table, 128, "约翰", "金百莉", "布雷尔");
        AddEntry(table, 129, "卓", "卡拉", "布鲁克");
        AddEntry(table, 130, "扎巴", "卡萝", "布鲁诺");
        AddEntry(table, 131, "斯蒂夫", "卡洛儿", "布鲁斯");
        AddEntry(table, 132, "巴基", "卡洛琳", "布尼尔");
        AddEntry(table, 133, "马修", "卡玛", "布兹");
        AddEntry(table, 134, "柏比", "卡蜜拉", "查德");
        AddEntry(table, 135, "汤姆", "凯莉", "查理斯");
        AddEntry(table, 136, "亨托", "凯伦", "达尔西");
        AddEntry(table, 137, "贾维斯", "凯瑟琳", "达伦");
        AddEntry(table, 138, "杰", "凯丝", "达内尔");
        AddEntry(table, 139, "杰克", "凯伊", "达尼尔");
        AddEntry(table, 140, "米高", "坎蒂丝", "大卫");
        AddEntry(table, 141, "墨菲斯", "康斯坦", "戴里克");
        // Id 142 is the last row with a non-empty xing, which matches the "142" stored in row 0.
        AddEntry(table, 142, "佐顿", "柯拉", "戴纳");
        // From here on xing is the empty string rather than a missing key, so GetValueByKey(143,
        // "xing") returns "" and not null. A caller that needs a non-empty xing has to use an id
        // from 1 to 142.
        AddEntry(table, 143, "", "妮莉雅", "戴维");
        AddEntry(table, 144, "", "克莱儿", "丹尼尔");
        AddEntry(table, 145, "", "克莱拉", "丹尼斯");
        AddEntry(table, 146, "", "克莉丝", "格拉斯");
        AddEntry(table, 147, "", "克洛怡", "得文");
        AddEntry(table, 148, "", "昆蒂娜", "德维特");
        AddEntry(table, 149, "", "昆娜", "邓肯");
        AddEntry(table, 150, "", "雷思丽", "邓普斯");
        AddEntry(table, 151, "", "蕾佳娜", "堤姆");
        AddEntry(table, 152, "", "蕾娜塔", "狄克");
        AddEntry(table, 153, "", "蕾妮", "狄伦");
        AddEntry(table, 154, "", "李奥娜", "迪恩");
        AddEntry(table, 155, "", "丽蓓卡", "迪夫");
        AddEntry(table, 156, "", "丽莲", "迪伦");
        AddEntry(table, 157, "", "丽诺比", "帝福尼");
        AddEntry(table, 158, "", "丽莎", "帝摩斯");
        AddEntry(table, 159, "", "莉达", "杜克");
        AddEntry(table, 160, "", "莉西雅", "杜鲁");
        AddEntry(table, 161, "", "莉蒂亚", "杜鲁门");
        AddEntry(table, 162, "", "莉拉", "明尼克");
        AddEntry(table, 163, "", "莉莉斯", "俄尔");
        AddEntry(table, 164, "", "莉娜", "额尔");
        AddEntry(table, 165, "", "莉斯", "尔德");
        AddEntry(table, 166, "", "莉娃", "尔文");
        AddEntry(table, 167, "", "琳", "法兰克");
        AddEntry(table, 168, "", "琳达", "法克林");
        AddEntry(table, 169, "", "琳赛", "兰西斯");
        AddEntry(table, 170, "", "璐易丝", "范伦丁");
        AddEntry(table, 171, "", "露比", "范伦恩");
        AddEntry(table, 172, "", "露丝", "菲尔");
        AddEntry(table, 173, "", "露玛丽", "菲力克");
        AddEntry(table, 174, "", "露西", "菲力浦");
        AddEntry(table, 175, "", "罗莎琳", "斐迪南");
        AddEntry(table, 176, "", "罗丝", "斐瑞");
        AddEntry(table, 177, "", "萝勃塔", "费迪南");
        AddEntry(table, 178, "", "萝拉", "费利克");
        AddEntry(table, 179, "", "萝伦", "费奇");
        AddEntry(table, 180, "", "萝瑞尔", "费兹捷");
        AddEntry(table, 181, "", "洛仙妮", "佛能");
        AddEntry(table, 182, "", "洛伦", "弗朗斯");
        AddEntry(table, 183, "", "马丽娜", "福特");
        AddEntry(table, 184, "", "玛德琳", "富宾恩");
        AddEntry(table, 185, "", "玛蒂娜", "盖");
        AddEntry(table, 186, "", "玛格丽", "盖理");
        AddEntry(table, 187, "", "玛姬", "盖文");
        AddEntry(table, 188, "", "玛可欣", "德佛里");
        AddEntry(table, 189, "", "玛拉", "戈登");
        AddEntry(table, 190, "", "玛丽", "哥达");
        AddEntry(table, 191, "", "玛丽安", "格吉尔");
        AddEntry(table, 192, "", "玛丽亚", "格雷戈");
        AddEntry(table, 193, "", "玛佩尔", "格雷格");
        AddEntry(table, 194, "", "玛琪", "格罗佛");
        AddEntry(table, 195, "", "玛乔丽", "格纳");
        AddEntry(table, 196, "", "玛莎", "葛兰");
        AddEntry(table, 197, "", "玛西亚", "葛里兹");
        AddEntry(table, 198, "", "玛希", "葛列格");
        AddEntry(table, 199, "", "麦格", "列格里");
        AddEntry(table, 200, "", "曼蒂", "古斯塔");
        AddEntry(table, 201, "", "梅", "哈帝");
        AddEntry(table, 202, "", "梅根", "哈里");
        AddEntry(table, 203, "", "梅莉", "丽雅特");
        AddEntry(table, 204, "", "梅蜜", "哈利");
        AddEntry(table, 205, "", "梅薇思", "哈伦");
        AddEntry(table, 206, "", "蒙丽莎", "哈罗德");
        AddEntry(table, 207, "", "梦娜", "哈瑞斯");
        AddEntry(table, 208, "", "米兰达", "哈维");
        AddEntry(table, 209, "", "蜜尔娜", "海登");
        AddEntry(table, 210, "", "蜜拉贝", "海勒");
        AddEntry(table, 211, "", "蜜莉恩", "海曼");
        AddEntry(table, 212, "", "蜜妮安", "海拾兹");
        AddEntry(table, 213, "", "蜜雪儿", "汉弗莱");
        AddEntry(table, 214, "", "蜜雪莉", "汉米敦");
        AddEntry(table, 215, "", "摩黛丝提", "汉特");
        AddEntry(table, 216, "", "茉莉", "赫伯特");
        AddEntry(table, 217, "", "茉伊拉", "赫尔曼");
        AddEntry(table, 218, "", "莫妮卡", "华德");
        AddEntry(table, 219, "", "穆得", "华纳");
        AddEntry(table, 220, "", "穆得莉", "霍伯特");
        AddEntry(table, 221, "", "穆丽儿", "霍尔");
        AddEntry(table, 222, "", "穆琳", "霍根");
        AddEntry(table, 223, "", "娜特莉", "基思");
        AddEntry(table, 224, "", "南茜", "吉艾斯");
        AddEntry(table, 225, "", "内丽", "吉伯特");
        AddEntry(table, 226, "", "妮蒂亚", "吉恩");
        AddEntry(table, 227, "", "妮可", "吉尔伯");
        AddEntry(table, 228, "", "妮可拉", "吉罗德");
        AddEntry(table, 229, "", "妮娜", "吉姆");
        AddEntry(table, 230, "", "诺拉", "纪伯伦");
        AddEntry(table, 231, "", "诺玛", "加布力");
        AddEntry(table, 232, "", "诺维雅", "加尔");
        AddEntry(table, 233, "", "欧尔佳", "贾艾斯");
        AddEntry(table, 234, "", "派翠亚", "贾里德");
        AddEntry(table, 235, "", "潘朵拉", "贾斯丁");
        AddEntry(table, 236, "", "潘蜜拉", "贾斯特");
        AddEntry(table, 237, "", "潘娜普", "杰");
        AddEntry(table, 238, "", "潘妮", "杰佛理");
        AddEntry(table, 239, "", "佩儿", "杰夫");
        AddEntry(table, 240, "", "佩格", "杰弗里");
        AddEntry(table, 241, "", "珀莉", "杰克");
        AddEntry(table, 242, "", "普莉玛", "杰拉尔");
        AddEntry(table, 243, "", "绮丽儿", "杰勒米");
        AddEntry(table, 244, "", "绮莉", "杰理");
        AddEntry(table, 245, "", "乔", "杰森");
        AddEntry(table, 246, "", "乔安娜", "杰西");
        AddEntry(table, 247, "", "乔蒂", "金");
        AddEntry(table, 248, "", "乔伊", "金姆");
        AddEntry(table, 249, "", "乔伊丝", "卡尔");
        AddEntry(table, 250, "", "琴", "卡尔文");
        AddEntry(table, 251, "", "琼", "卡特");
        AddEntry(table, 252, "", "瑞琪儿", "凯尔");
        AddEntry(table, 253, "", "瑞伊", "凯里");
        AddEntry(table, 254, "", "若拉", "凯利");
        AddEntry(table, 255, "", "若娜", "凯撒");
        AddEntry(table, 256, "", "若伊", "凯文");
        AddEntry(table, 257, "", "萨琳娜", "凯希");
        AddEntry(table, 258, "", "塞莉亚", "康拉德");
        AddEntry(table, 259, "", "赛拉", "康里");
        AddEntry(table, 260, "", "赛拉儿", "康奈尔");
        AddEntry(table, 261, "", "赛薇拉", "考伯特");
        AddEntry(table, 262, "", "桑席", "考尔比");
        AddEntry(table, 263, "", "莎琳娜", "柯帝士");
        AddEntry(table, 264, "", "莎碧娜", "柯蒂斯");
        AddEntry(table, 265, "", "莎拉", "柯利弗");
        AddEntry(table, 266, "", "莎莉", "柯利福");
        AddEntry(table, 267, "", "莎莉丝", "科尔");
        AddEntry(table, 268, "", "莎洛姆", "科尔温");
        AddEntry(table, 269, "", "莎曼撤", "科克");
        AddEntry(table, 270, "", "珊朵拉", "科里");
        AddEntry(table, 271, "", "史黛丝", "科林");
        AddEntry(table, 272, "", "丝柏凌", "克拉尔");
        AddEntry(table, 273, "", "丝特芬", "克拉克");
        AddEntry(table, 274, "", "丝特勒", "克拉伦");
        AddEntry(table, 275, "", "苏菲亚", "克莱得");
        AddEntry(table, 276, "", "苏珊", "克莱尔");
        AddEntry(table, 277, "", "苏珊娜", "克莱斯");
        AddEntry(table, 278, "", "苏西", "克劳德");
        AddEntry(table, 279, "", "泰贝莎", "克孟特");
        AddEntry(table, 280, "", "泰丽莎", "克斯汀");
        AddEntry(table, 281, "", "泰蜜", "克夫兰");
        AddEntry(table, 282, "", "泰瑞莎", "肯恩");
        AddEntry(table, 283, "", "泰丝", "肯艾恩");
        AddEntry(table, 284, "", "唐娜", "肯尼迪");
        AddEntry(table, 285, "", "桃乐斯", "肯尼思");
        AddEntry(table, 286, "", "潼恩", "肯特");
        AddEntry(table, 287, "", "托比", "昆");
        AddEntry(table, 288, "", "瓦勒莉", "昆顿");
        AddEntry(table, 289, "", "瓦妮莎", "昆尼尔");
        AddEntry(table, 290, "", "旺妲", "昆特");
        AddEntry(table, 291, "", "维达", "昆西");
        AddEntry(table, 292, "", "维利亚", "莱安");
        AddEntry(table, 293, "", "维尔拉", "莱特");
        AddEntry(table, 294, "", "维莉特", "赖昂尔");
        AddEntry(table, 295, "", "吉妮亚", "赖尔");
        AddEntry(table, 296, "", "维拉", "蓝伯特");
        AddEntry(table, 297, "", "维拉妮", "蓝道夫");
        AddEntry(table, 298, "", "维隆卡", "蓝侬");
        AddEntry(table, 299, "", "维纳斯", "蓝斯");
        AddEntry(table, 300, "", "维娜", "劳伦斯");
        AddEntry(table, 301, "", "维琪", "劳瑞");
        AddEntry(table, 302, "", "维文", "勒斯");
        AddEntry(table, 303, "", "温蒂", "雷尔夫");
        AddEntry(table, 304, "", "温妮", "雷根");
        AddEntry(table, 305, "", "温妮德", "雷诺德");
        AddEntry(table, 306, "", "西维亚", "雷克斯");
        AddEntry(table, 307, "", "希贝儿", "雷蒙德");
        AddEntry(table, 308, "", "希伯来", "雷契尔");
        AddEntry(table, 309, "", "希尔达", "雷哲");
        AddEntry(table, 310, "", "希拉", "李维");
        AddEntry(table, 311, "", "希瑞莉", "里斯特");
        AddEntry(table, 312, "", "席拉", "理查");
        AddEntry(table, 313, "", "席梦娜", "利奥");
        AddEntry(table, 314, "", "夏洛特", "利奥波");
        AddEntry(table, 315, "", "仙蒂", "列夫");
        AddEntry(table, 316, "", "辛西亚", "林顿");
        AddEntry(table, 317, "", "雪丽", "林恩");
        AddEntry(table, 318, "", "雪莉", "鲁宾");
        AddEntry(table, 319, "", "雪伦", "鲁伯特");
        AddEntry(table, 320, "", "雅典娜", "鲁道夫");
        AddEntry(table, 321, "", "耶达", "陆斯恩");
        AddEntry(table, 322, "", "伊蒂丝", "路");
        AddEntry(table, 323, "", "伊甸", "路德");
        AddEntry(table, 324, "", "伊芳", "莱易士");
        AddEntry(table, 325, "", "伊芙", "莱易斯");
        AddEntry(table, 326, "", "伊芙琳", "伦恩");
        AddEntry(table, 327, "", "伊莉莎", "伦纳德");
        AddEntry(table, 328, "", "伊莲恩", "罗宾");
        AddEntry(table, 329, "", "伊妮德", "罗伯特");
        AddEntry(table, 330, "", "伊蓓尔", "罗得里");
        AddEntry(table, 331, "", "伊文", "罗德");
        AddEntry(table, 332, "", "依耶芙", "罗德尼");
        AddEntry(table, 333, "", "依耶塔", "罗恩");
        AddEntry(table, 334, "", "英格丽", "罗里");
        AddEntry(table, 335, "", "优拉", "罗奈尔");
        AddEntry(table, 336, "", "优娜", "罗伊");
        AddEntry(table, 337, "", "尤朵拉", "洛克");
        AddEntry(table, 338, "", "尤妮丝", "洛克");
        AddEntry(table, 339, "", "约瑟芬", "马丁");
        AddEntry(table, 340, "", "珍", "马卡斯");
        AddEntry(table, 341, "", "珍妮", "马克");
        AddEntry(table, 342, "", "珍妮芙", "马克斯");
        AddEntry(table, 343, "", "珍妮特", "马勒兹");
        AddEntry(table, 344, "", "珍尼佛", "马里奥");
        AddEntry(table, 345, "", "珍尼丝", "马伦");
        AddEntry(table, 346, "", "芝妮雅", "马特");
        AddEntry(table, 347, "", "朱蒂", "马文");
        AddEntry(table, 348, "", "朱蒂斯", "马歇尔");
        AddEntry(table, 349, "", "朱恩", "马休");
        AddEntry(table, 350, "", "朱丽亚", "玛希");
        AddEntry(table, 351, "", "朱丽叶", "迈克尔");
        // Id 352 is the last row with a non-empty ming1, which matches the "352" stored in row 0.
        AddEntry(table, 352, "", "朱莉", "麦尔肯");
        // From id 353 both xing and ming1 are empty strings, and only ming2 carries a value
        // through id 524.
        AddEntry(table, 353, "", "", "麦尔斯");
        AddEntry(table, 354, "", "", "麦基");
        AddEntry(table, 355, "", "", "麦克");
        AddEntry(table, 356, "", "", "麦伦");
        AddEntry(table, 357, "", "", "麦斯尔");
        AddEntry(table, 358, "", "", "曼德尔");
        AddEntry(table, 359, "", "", "曼特裘");
        AddEntry(table, 360, "", "", "门罗");
        AddEntry(table, 361, "", "", "米路");
        AddEntry(table, 362, "", "", "米契尔");
        AddEntry(table, 363, "", "", "密克");
        AddEntry(table, 364, "", "", "摩帝马");
        AddEntry(table, 365, "", "", "摩顿");
        AddEntry(table, 366, "", "", "摩尔根");
        AddEntry(table, 367, "", "", "摩菲");
        AddEntry(table, 368, "", "", "摩里斯");
        AddEntry(table, 369, "", "", "摩西");
        AddEntry(table, 370, "", "", "莫尔");
        AddEntry(table, 371, "", "", "莫雷");
        AddEntry(table, 372, "", "", "莫林");
        AddEntry(table, 373, "", "", "莫林");
        AddEntry(table, 374, "", "", "纳生");
        AddEntry(table, 375, "", "", "纳特");
        AddEntry(table, 376, "", "", "奈宝尼");
        AddEntry(table, 377, "", "", "奈登");
        AddEntry(table, 378, "", "", "奈哲尔");
        AddEntry(table, 379, "", "", "尼尔");
        AddEntry(table, 380, "", "", "尼尔森");
        AddEntry(table, 381, "", "", "尼克");
        AddEntry(table, 382, "", "", "尼克勒");
        AddEntry(table, 383, "", "", "宁");
        AddEntry(table, 384, "", "", "纽曼");
        AddEntry(table, 385, "", "", "诺顿");
        AddEntry(table, 386, "", "", "诺尔");
        AddEntry(table, 387, "", "", "诺曼");
        AddEntry(table, 388, "", "", "诺亚");
        AddEntry(table, 389, "", "", "欧恩");
        AddEntry(table, 390, "", "", "欧格登");
        AddEntry(table, 391, "", "", "欧尼斯");
        AddEntry(table, 392, "", "", "派翠克");
        AddEntry(table, 393, "", "", "派恩");
        AddEntry(table, 394, "", "", "派克");
        AddEntry(table, 395, "", "", "培迪");
        AddEntry(table, 396, "", "", "裴吉");
        AddEntry(table, 397, "", "", "皮特");
        AddEntry(table, 398, "", "", "普利莫");
        AddEntry(table, 399, "", "", "契布曼");
        AddEntry(table, 400, "", "", "强尼");
        AddEntry(table, 401, "", "", "乔");
        AddEntry(table, 402, "", "", "乔休尔");
        AddEntry(table, 403, "", "", "乔伊斯");
        AddEntry(table, 404, "", "", "乔治");
        AddEntry(table, 405, "", "", "切斯特");
        AddEntry(table, 406, "", "", "琼纳斯");
        AddEntry(table, 407, "", "", "日杰夫");
        AddEntry(table, 408, "", "", "撒克逊");
        AddEntry(table, 409, "", "", "撒姆尔");
        AddEntry(table, 410, "", "", "塞西尔");
        AddEntry(table, 411, "", "", "赛得里");
        AddEntry(table, 412, "", "", "赛门");
        AddEntry(table, 413, "", "", "赛维尔");
        AddEntry(table, 414, "", "", "山迪");
        AddEntry(table, 415, "", "", "山姆");
        AddEntry(table, 416, "", "", "史宾杜");
        AddEntry(table, 417, "", "", "史丹");
        AddEntry(table, 418, "", "", "史丹佛");
        AddEntry(table, 419, "", "", "史丹尼");
        AddEntry(table, 420, "", "", "史帝夫");
        AddEntry(table, 421, "", "", "史帝文");
        AddEntry(table, 422, "", "", "史都华");
        AddEntry(table, 423, "", "", "史考特");
        AddEntry(table, 424, "", "", "所罗门");
        AddEntry(table, 425, "", "", "塔伯");
        AddEntry(table, 426, "", "", "泰德");
        AddEntry(table, 427, "", "", "泰勒");
        AddEntry(table, 428, "", "", "泰伦");
        AddEntry(table, 429, "", "", "泰伦斯");
        AddEntry(table, 430, "", "", "汤姆");
        AddEntry(table, 431, "", "", "汤尼");
        AddEntry(table, 432, "", "", "唐");
        AddEntry(table, 433, "", "", "唐恩");
        AddEntry(table, 434, "", "", "唐纳德");
        AddEntry(table, 435, "", "", "唐纳修");
        AddEntry(table, 436, "", "", "陶德");
        AddEntry(table, 437, "", "", "特洛伊");
        AddEntry(table, 438, "", "", "特瑞西");
        AddEntry(table, 439, "", "", "托拜西");
        AddEntry(table, 440, "", "", "托比");
        AddEntry(table, 441, "", "", "托玛士");
        AddEntry(table, 442, "", "", "瓦尔克");
        AddEntry(table, 443, "", "", "瓦尔特");
        AddEntry(table, 444, "", "", "威尔");
        AddEntry(table, 445, "", "", "威弗列");
        AddEntry(table, 446, "", "", "威利");
        AddEntry(table, 447, "", "", "威廉");
        AddEntry(table, 448, "", "", "韦伯斯");
        AddEntry(table, 449, "", "", "韦勃");
        AddEntry(table, 450, "", "", "韦恩");
        AddEntry(table, 451, "", "", "韦尔伯");
        AddEntry(table, 452, "", "", "韦纳尔");
        AddEntry(table, 453, "", "", "维德");
        AddEntry(table, 454, "", "", "维吉尔");
        AddEntry(table, 455, "", "", "维克多");
        AddEntry(table, 456, "", "", "维托");
        AddEntry(table, 457, "", "", "伟兹");
        AddEntry(table, 458, "", "", "卫维恩");
        AddEntry(table, 459, "", "", "温德尔");
        AddEntry(table, 460, "", "", "温士顿");
        AddEntry(table, 461, "", "", "文森");
        AddEntry(table, 462, "", "", "渥华斯");
        AddEntry(table, 463, "", "", "伍德洛");
        AddEntry(table, 464, "", "", "巴斯汀");
        AddEntry(table, 465, "", "", "西里尔");
        AddEntry(table, 466, "", "", "西瑞尔");
        AddEntry(table, 467, "", "", "西泽");
        AddEntry(table, 468, "", "", "希尔保");
        AddEntry(table, 469, "", "", "希拉里");
        AddEntry(table, 470, "", "", "希欧多");
        AddEntry(table, 471, "", "", "锡得尼");
        AddEntry(table, 472, "", "", "锡德");
        AddEntry(table, 473, "", "", "锡德里");
        AddEntry(table, 474, "", "", "维斯特");
        AddEntry(table, 475, "", "", "夏佐");
        AddEntry(table, 476, "", "", "享利");
        AddEntry(table, 477, "", "", "肖恩");
        AddEntry(table, 478, "", "", "辛普森");
        AddEntry(table, 479, "", "", "休伯特");
        AddEntry(table, 480, "", "", "修");
        AddEntry(table, 481, "", "", "雅各布");
        AddEntry(table, 482, "", "", "亚伯");
        AddEntry(table, 483, "", "", "亚伯拉");
        AddEntry(table, 484, "", "", "亚岱尔");
        AddEntry(table, 485, "", "", "亚当");
        AddEntry(table, 486, "", "", "亚德里");
        AddEntry(table, 487, "", "", "亚度尼");
        AddEntry(table, 488, "", "", "亚尔林");
        AddEntry(table, 489, "", "", "亚尔曼");
        AddEntry(table, 490, "", "", "亚尔维");
        AddEntry(table, 491, "", "", "亚恒");
        AddEntry(table, 492, "", "", "亚力士");
        AddEntry(table, 493, "", "", "亚历山");
        AddEntry(table, 494, "", "", "亚摩斯");
        AddEntry(table, 495, "", "", "亚撒");
        AddEntry(table, 496, "", "", "亚瑟");
        AddEntry(table, 497, "", "", "亚特伍");
        AddEntry(table, 498, "", "", "亚希伯");
        AddEntry(table, 499, "", "", "耶呼弟");
        AddEntry(table, 500, "", "", "耶鲁");
        AddEntry(table, 501, "", "", "伊登");
        AddEntry(table, 502, "", "", "伊甸");
        AddEntry(table, 503, "", "", "伊恩");
        AddEntry(table, 504, "", "", "伊夫力");
        AddEntry(table, 505, "", "", "伊莱");
        AddEntry(table, 506, "", "", "伊里亚");
        AddEntry(table, 507, "", "", "伊诺克");
        AddEntry(table, 508, "", "", "伊西多");
        AddEntry(table, 509, "", "", "依夫");
        AddEntry(table, 510, "", "", "易莱哲");
        AddEntry(table, 511, "", "", "英格兰");
        AddEntry(table, 512, "", "", "英格马");
        AddEntry(table, 513, "", "", "尤金");
        AddEntry(table, 514, "", "", "尤莱亚");
        AddEntry(table, 515, "", "", "尤里斯");
        AddEntry(table, 516, "", "", "雨果");
        AddEntry(table, 517, "", "", "约翰");
        AddEntry(table, 518, "", "", "约克");
        AddEntry(table, 519, "", "", "约瑟夫");
        AddEntry(table, 520, "", "", "扎克利");
        AddEntry(table, 521, "", "", "詹姆士");
        AddEntry(table, 522, "", "", "哲罗姆");
        AddEntry(table, 523, "", "", "朱利安");
        // Last row. Ids run without gaps from 0 to 524, 525 rows in all, and 524 is also the value
        // row 0 gives for ming2.
        AddEntry(table, 524, "", "", "朱利尔");
        // Publishes the finished table, and from this point GetData and GetValueByKey read this
        // instance.
        NickNameData.data = table;
    }
    /// <summary>
    /// Builds one row as a new inner dictionary with exactly three keys, each mapped to the
    /// matching argument, then stores it under the id. An id already present makes table.Add throw
    /// ArgumentException. For example, AddEntry(table, 3, ...) leaves table[3]["ming1"] equal to
    /// the fourth argument.
    /// </summary>
    private static void AddEntry(Dictionary<object, object> table, int id, string xing, string ming1, string ming2) {
        // A fresh dictionary for each row, so no two ids share an inner dictionary and changing
        // one row's cell leaves the others untouched.
        Dictionary<object, object> v = new Dictionary<object, object>();
        // Keys are strings stored as object and are matched by string equality, so GetValueByKey
        // needs the exact spelling used here, for example "ming2" and not "Ming2".
        v.Add("xing", xing);
        v.Add("ming1", ming1);
        v.Add("ming2", ming2);
        // The int id is boxed into an object key, and boxed ints compare by value, so any boxed
        // int 7 finds this row later. A boxed long 7 or the string "7" does not, because Equals
        // between different boxed types returns false.
        table.Add(id, v);
    }
    /// <summary>
    /// Returns the very dictionary held in the static field, not a copy. Adding, removing or
    /// replacing entries through it changes what GetValueByKey returns for every caller. Rows come
    /// back typed as object and must be cast to Dictionary&lt;object, object&gt; before a column
    /// can be read.
    /// </summary>
    public static Dictionary<object, object> GetData() {
        return NickNameData.data;
    }
    /// <summary>
    /// Reads one cell in two steps. The outer lookup by id yields the row, which is cast to
    /// Dictionary&lt;object, object&gt;, and the inner lookup by key then yields the string. For
    /// example, GetValueByKey(1, "ming2") goes through data[1] and returns the value stored under
    /// "ming2" by AddEntry(table, 1, ...), typed as object.
    /// </summary>
    public static object GetValueByKey(object id, object key) {
        // Any failure along the way returns null instead of throwing. That covers a null id or key
        // (ArgumentNullException), an id or key that is not present (KeyNotFoundException), and a
        // row that is not a Dictionary<object, object> (InvalidCastException).
        try {
            // Because the ids were stored as boxed ints, passing an int works. GetValueByKey(1L,
            // "xing") or GetValueByKey("1", "xing") misses the row and falls into the catch.
            return ((Dictionary<object, object>)NickNameData.data[id])[key];
        }
        catch (Exception) {
            // Null is distinct from the empty string here. Null means the lookup failed, while ""
            // means the row exists but that column is empty, as with xing for ids 143 and above.
            return null;
        }
    }
}
