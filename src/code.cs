/*
 * Loads game tables (shop products, stages and their prop schemes) from text where each line after
 * the first is split on '$' into an object keyed by its id; each manager then stores itself
 * through UtilityClass so that Init can read it back. Skin fragments are kept in a list saved with
 * BinaryFormatter and also through UtilityClass. Stages and prop schemes pick pets and props at
 * random, weighted by each entry's rarity. The remaining MonoBehaviours drive UI effects: a
 * tick-based state machine that bursts an icon and flies it to a resource counter, plus
 * iTween-based fades and slides.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;


// 商店数据管理
[Serializable]
public class DataManager_Shop
{
    /// <summary>
    /// The same name is used for the source text read by CreateBytesFile and for the stored copy
    /// that Init loads back.
    /// </summary>
    static string fileName = "shop_II";

    /// <summary>
    /// Products keyed by pId; stays null until CreateBytesFile or Init assigns it.
    /// </summary>
    Dictionary<int, SD_Production> _sd_Productions;

    public Dictionary<int, SD_Production> sd_Productions
    {
        get { return _sd_Productions; }
    }

    /// <summary>
    /// Trims the source, splits it on '\n', skips the first (header) line and parses each later
    /// line into a product. Dictionary.Add throws on a repeated pId. A blank line inside the text
    /// yields a product whose pId is 0, so two such lines collide. When parsing finishes, the whole
    /// manager is stored under fileName.
    /// </summary>
    public void CreateBytesFile()
    {
        string source = UtilityClass.GetSourceText(fileName);
        source = source.Trim();
        string[] allLines = source.Split('\n');

        // 说明：从某一行开始，到最后
        _sd_Productions = new Dictionary<int, SD_Production>();
        for (int i = 1; i < allLines.Length; i++)
        {
            SD_Production haibaobao = new SD_Production(allLines[i]);
            _sd_Productions.Add(haibaobao.pId, haibaobao);
        }
        UtilityClass.SaveToTempFile(this, fileName);
    }



    public void Init()
    {
        // Only the dictionary is taken from the loaded copy; no other state is carried over.
        DataManager_Shop other = UtilityClass.LoadFormStream<DataManager_Shop>(fileName);
        _sd_Productions = other.sd_Productions;
    }

}

[Serializable]
public class SD_Production
{
    public int pId;
    public string name;
    public string content;      // 内容描述
    public float price;
    public string key;


    /// <summary>
    /// Expects "pId$name$content$price$key". A blank or whitespace-only line leaves every field at
    /// its default. A line with fewer than five fields throws. The price uses the invariant
    /// culture, so "6.99" parses the same on any device locale.
    /// </summary>
    public SD_Production(string text)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim())) return;
        text = text.Trim();
        string[] splitText = text.Split('$');
        pId = int.Parse(splitText[0]);
        name = splitText[1];
        content = splitText[2];
        price = float.Parse(splitText[3], System.Globalization.CultureInfo.InvariantCulture);
        key = splitText[4];
    }

    /// <summary>
    /// content is a '|' list of kind:amount pairs. For example, "gold:100|gem:5" adds 100 gold and
    /// 5 diamonds. Kinds other than gold and gem are skipped. The save runs once, after every pair
    /// has been applied.
    /// </summary>
    public static void Recharge(SD_Production seed)
    {
        // 充值限购商品之类的事件在这里处理
        string[] strs = seed.content.Trim().Split('|');
        for (int j = 0; j < strs.Length; j++)
        {
            string[] strs2 = strs[j].Split(':');
            switch (strs2[0])
            {
                case "gold":
                    MainData.Instance.gameSave.gold += int.Parse(strs2[1]);
                    break;
                case "gem":
                    MainData.Instance.gameSave.diamond += (int)(int.Parse(strs2[1]));
                    break;
            }
        }
        MainData.Instance.gameSave.Save();
    }
}

[Serializable]
public class DataManager_SkinSeed
{
    /// <summary>
    /// Chooses the constructor's source: true reads the file at fileName with BinaryFormatter
    /// (Load); false goes through UtilityClass under "SkinSeed_II" (Init).
    /// </summary>
    public static bool IsEditting = false;

    /// <summary>
    /// Resolved once, when the type is first initialized.
    /// </summary>
    public static string fileName = PathKit.GetOSDataPath("SkinSeed_II");


    static DataManager_SkinSeed _instance;

    /// <summary>
    /// Every construction loads data right away. BinaryFormatter does not run constructors when it
    /// deserializes, so the copies it creates inside Load do not load again.
    /// </summary>
    public DataManager_SkinSeed()
    {
        if (IsEditting)
        {
            Load();
        }
        else
        {
            Init();
        }
    }

    /// <summary>
    /// Created on first access, and that first access triggers a load.
    /// </summary>
    public static DataManager_SkinSeed instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DataManager_SkinSeed();
            }
            return _instance;
        }
    }

    List<FragmentData> _sd_Skins;
    /// <summary>
    /// shop id ->Skin 皮肤
    /// </summary>
    public List<FragmentData> sd_Skins
    {
        // Never returns null: an empty list is created on first read, so a loaded copy whose list
        // was null still hands back an empty list.
        get
        {
            if (_sd_Skins == null)
                _sd_Skins = new List<FragmentData>();
            return _sd_Skins;
        }
    }

    public void CreateBytesFile()
    {
        UtilityClass.SaveToTempFile(this, "SkinSeed_II");
    }
    /// <summary>
    /// When the load yields null, the current list is kept as it is.
    /// </summary>
    public void Init()
    {
        DataManager_SkinSeed other = UtilityClass.LoadFormStream<DataManager_SkinSeed>("SkinSeed_II");
        if (other != null)
            _sd_Skins = other.sd_Skins;
    }
    /// <summary>
    /// Opens the file, deserializes a whole manager and takes only its list. Any exception, such as
    /// a missing file or unreadable data, is logged, the stream is closed, and the list is left
    /// unchanged.
    /// </summary>
    public void Load()
    {
        FileStream fs = null;
        try
        {
            fs = new FileStream(fileName, FileMode.Open);
            BinaryFormatter formatter = new BinaryFormatter();
            DataManager_SkinSeed other = (DataManager_SkinSeed)formatter.Deserialize(fs);
            fs.Close();
            _sd_Skins = other.sd_Skins;
            Debug.Log(fileName + "DataManager_SkinSeed read ok");
        }
        catch (System.Exception e)
        {
            if (fs != null) fs.Close();
            Debug.Log(fileName + "DataManager_SkinSeed 读取失败！！！\n" + e.ToString());
        }
    }


    /// <summary>
    /// FileMode.Create overwrites any earlier file. The second store is written afterwards through
    /// CreateBytesFile, so if the first write throws, the second is skipped as well.
    /// </summary>
    public void Save()
    {
        FileStream fs = null;
        try
        {
            fs = new FileStream(fileName, FileMode.Create); //创建一个stream
            BinaryFormatter formatter = new BinaryFormatter(); //创建序列化格式器
            formatter.Serialize(fs, this);
            fs.Close();

            CreateBytesFile();

            Debug.Log(fileName + "DataManager_SkinSeed save ok");
        }

        catch (System.Exception e)
        {
            if (fs != null) fs.Close();
            Debug.Log(fileName + "DataManager_SkinSeed 保存失败~~~~~~~~~~\n" + e.ToString());
        }

    }

    /// <summary>
    /// Returns one more than the highest id: ids 3, 7 and 5 give 8, and an empty list gives 1.
    /// Nothing is reserved, so two calls with no fragment added in between return the same value.
    /// </summary>
    public int GetNewID()
    {
        int idmax = 0;
        foreach (var item in sd_Skins)
        {
            if (item.id > idmax)
                idmax = item.id;
        }
        return idmax + 1;
    }
}


[Serializable]
public class FragmentData
{
    public int id;
    /// <summary>
    /// Grid of cell codes; Get变种 remaps the codes 1 to 4 and copies every other value as it is.
    /// </summary>
    public byte[,] data;
    public int level;
    public int stage;
    public int pos;

    public FragmentData(FragmentData source = null)
    {
        // Reading the singleton here can construct it and load from disk on the first fragment
        // made.
        id = DataManager_SkinSeed.instance.GetNewID();
        if (source != null)
        {
            // Arrays are reference types, so the copy shares the source's grid rather than
            // duplicating it.
            data = source.data;
            level = source.level;
            stage = source.stage;
            pos = source.pos;
        }
    }


    /// <summary>
    /// Returns a new grid; the fragment's own grid is not changed.
    /// </summary>
    public byte[,] Get变种()
    {
        List<byte> newList = new List<byte>();
        newList.Add(0x01);
        newList.Add(0x02);
        newList.Add(0x03);
        newList.Add(0x04);

        List<byte> changeList = new List<byte>();
        // Builds a random permutation of 1 to 4 by drawing without replacement; the int Range
        // excludes its upper bound, so every index is valid.
        for (int i = 0; i < 4; i++)
        {
            int idx = UnityEngine.Random.Range(0, newList.Count);
            changeList.Add(newList[idx]);
            newList.RemoveAt(idx);
        }

        byte[,] newData = new byte[data.GetLength(0), data.GetLength(1)];
        for (int i = 0; i < data.GetLength(0); i++)
            for (int j = 0; j < data.GetLength(1); j++)
            { 
                // A code v in 1 to 4 becomes changeList[v-1]. With changeList [3,1,4,2], the
                // mapping is 1→3, 2→1, 3→4 and 4→2.
                if(data[i, j]>0 && data[i, j]<= 4)
                     newData[i, j] =  changeList[data[i, j] -1];

                else
                    newData[i, j] = data[i, j];
            }

        return newData;
    }
}




// 关卡数据管理
[Serializable]
public class DataManager_StageSeed
{
    static string fileName = "level_II";


    Dictionary<int, SD_Stage> _sd_Stage;


    /// <summary>
    /// Not serialized; it is recomputed in Init as the sum of lines over the inclusive id range
    /// Start_关卡循环 to End_关卡循环.
    /// </summary>
    [NonSerialized]
    public int Lines97to101;

    public static int Start_关卡循环 = 97;
    public static int End_关卡循环 = 101;
    /// <summary>
    /// Multiplies Lines97to101 in Num行数总和. Changing the range bounds after Init has no effect until
    /// Init runs again.
    /// </summary>
    public static int Times_关卡循环;
    public Dictionary<int, SD_Stage> sd_Stage
    {
        get { return _sd_Stage; }
    }

    /// <summary>
    /// Same parsing as the shop manager: the header line is skipped, and a repeated level_Id makes
    /// Add throw.
    /// </summary>
    public void CreateBytesFile()
    {
        string source = UtilityClass.GetSourceText(fileName);
        source = source.Trim();
        string[] allLines = source.Split('\n');

        // 说明：从某一行开始，到最后
        _sd_Stage = new Dictionary<int, SD_Stage>();
        for (int i = 1; i < allLines.Length; i++)
        {
            SD_Stage haibaobao = new SD_Stage(allLines[i]);
            _sd_Stage.Add(haibaobao.level_Id, haibaobao);
        }
        UtilityClass.SaveToTempFile(this, fileName);
    }

    public void Init()
    {
        DataManager_StageSeed other = UtilityClass.LoadFormStream<DataManager_StageSeed>(fileName);
        _sd_Stage = other.sd_Stage;

        // With the default bounds, levels 97 to 101 inclusive are summed; a missing id simply
        // contributes nothing.
        Lines97to101 = _sd_Stage.Values.Where(s => s.level_Id >= Start_关卡循环 && s.level_Id <= End_关卡循环)
            .Sum(s => s.lines);
    }

    /// <summary>
    /// Returns null when the id is absent or nothing has been loaded yet.
    /// </summary>
    public SD_Stage GetStageSeed(int index)
    {
        if (_sd_Stage != null && _sd_Stage.ContainsKey(index))
            return _sd_Stage[index];
        return null;
    }


    /// <summary>
    /// Rebuilds one '$' line per stage in dictionary enumeration order, with '\n' after each line,
    /// including the last one.
    /// </summary>
    public string GetString()
    {
        string ss = string.Empty;
        if (_sd_Stage != null)
        {
            foreach (SD_Stage item in _sd_Stage.Values)
            {
                ss += item.GetString();
                ss += '\n';
            }
        }

        return ss;
    }


    public int Num行数总和(int stageIndex)
    {
        int sum = 0;

        foreach (SD_Stage o in sd_Stage.Values)
        {
            if (MainData.Instance.gameSave.guided1 && o.level_Id == 0)
                continue;
            if (o.level_Id < stageIndex)
            {
                sum += o.lines + MainData.Instance.dataManager_AllRules.linesStageToStage * 2;
            }
        }
        // 处理关卡数据
        sum += Lines97to101 * Times_关卡循环;
        return sum;
    }


}


[Serializable]
public class SD_Stage
{
    public int level_Id;
    public int blockNumMust;
    public int blockNumAroundProp;
    public SD_PropScheme sd_PropScheme;
    public List<int> pets;
    public int lines;
    public int difficultyLevel;
    /// <summary>
    /// Fields are id$must$aroundProp$propScheme$pets$lines$difficulty. The prop scheme uses '|',
    /// ':' and ',' internally, so it never clashes with '$'. An empty pets field leaves pets null.
    /// </summary>
    public SD_Stage(string text)
    {
        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim())) return;
        text = text.Trim();
        string[] splitText = text.Split('$');
        level_Id = int.Parse(splitText[0]);
        blockNumMust = int.Parse(splitText[1]);
        blockNumAroundProp = int.Parse(splitText[2]);
        sd_PropScheme = new SD_PropScheme(splitText[3]);
        if (!string.IsNullOrEmpty(splitText[4]) && !string.IsNullOrEmpty(splitText[4].Trim()))
        {
            pets = new List<int>();
            string[] splitPets = splitText[4].Split(',');
            for (int i = 0; i < splitPets.Length; i++)
            {
                pets.Add(int.Parse(splitPets[i]));
            }
        }
        lines = int.Parse(splitText[5]);
        difficultyLevel = int.Parse(splitText[6]);
    }


    public string GetString()
    {
        string splitPets = string.Empty;
        // A null pets list writes an empty field, which the constructor reads back as null, so the
        // text round-trips.
        if (pets != null)
        {
            for (int i = 0; i < pets.Count; i++)
            {
                splitPets += pets[i];
                if (i < pets.Count - 1) splitPets += ',';
            }
        }
        return level_Id + "$" + blockNumMust + "$" + blockNumAroundProp + "$"
             + sd_PropScheme.GetString() + "$" + splitPets + "$" + lines + "$"
             + difficultyLevel;
    }


    /// <summary>
    /// 得到当前关的宠物的稀有度范围
    /// </summary>
    public int GetPetRarRange()
    {
        // Total of the rarity weights of this stage's pets, with each weight looked up in the
        // creature table by pet id; 0 when pets is null.
        int farRange = 0;
        if (pets != null)
        {
            for (int i = 0; i < pets.Count; i++)
            {
                farRange += MainData.Instance.dataManager_CreatureSeed.sd_Creatures[pets[i]].rarity;
            }
        }
        return farRange;
    }


    /// <summary>
    /// Weighted pick: ring is uniform over [0, total) and is matched against cumulative ranges.
    /// With rarities 5, 3 and 2, values 0–4 pick the first pet, 5–7 the second and 8–9 the third.
    /// Returns -1 when pets is null or every rarity is 0, because then every range is empty.
    /// </summary>
    public int GetPetId()
    {
        if (pets != null)
        {
            int rangeAll = GetPetRarRange();
            int ring = UnityEngine.Random.Range(0, rangeAll);
            int baseRing = 0;
            for (int i = 0; i < pets.Count; i++)
            {
                int range = baseRing + MainData.Instance.dataManager_CreatureSeed.sd_Creatures[pets[i]].rarity;
                if (ring >= baseRing && ring < range)
                {
                    return pets[i];
                }
                baseRing = range;
            }
        }
        return -1;
    }
}


[Serializable]
public class SD_PropScheme
{
    public int fullCount;
    public List<int> propIds;
    public int oxyNum;
    public int lockOxyNum;
    public int defenceNum;
    public int diggerNum;
    public int gemNum;
    public int goldNum;

    /// <summary>
    /// Format: the first field is "0" or "fullCount:id,id,…", followed by six '|' counts for oxy,
    /// lockOxy, defence, digger, gem and gold. For example, "2:5,6|1|0|0|0|3|4". Only an exact "0"
    /// leaves propIds null. Every parse logs the raw text.
    /// </summary>
    public SD_PropScheme(string text)
    {
        Debug.Log("propscheme:" + text);

        if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(text.Trim())) return;
        text = text.Trim();
        string[] splitText = text.Split('|');

        if (splitText[0].Equals("0"))
        {
            fullCount = 0;
        }
        else
        {
            string[] splitText2 = splitText[0].Split(':');
            fullCount = int.Parse(splitText2[0]);
            string[] splitProps = splitText2[1].Split(',');
            propIds = new List<int>();
            for (int i = 0; i < splitProps.Length; i++)
            {
                propIds.Add(int.Parse(splitProps[i]));
            }
        }

        oxyNum = int.Parse(splitText[1]);
        lockOxyNum = int.Parse(splitText[2]);
        defenceNum = int.Parse(splitText[3]);
        diggerNum = int.Parse(splitText[4]);
        gemNum = int.Parse(splitText[5]);
        goldNum = int.Parse(splitText[6]);
    }

    public string GetString()
    {
        string splitProps = string.Empty;
        if (propIds != null)
        {
            for (int i = 0; i < propIds.Count; i++)
            {
                splitProps += propIds[i];
                if (i < propIds.Count - 1) splitProps += ',';
            }
        }
        // Without extra props the first field is "0", as the constructor reads it.
        return (propIds == null ? "0" : fullCount + ":" + splitProps) + '|' + oxyNum + '|'
            + lockOxyNum + '|' + defenceNum + '|' + diggerNum + '|' + gemNum + '|' + goldNum;
    }

    /// <summary>
    /// 得到当前关的道具的稀有度范围
    /// </summary>
    public int GetPropRarRange()
    {
        // Same rarity sum as the pet version, taken over the prop table.
        int protRange = 0;
        if (propIds != null)
        {
            for (int i = 0; i < propIds.Count; i++)
            {
                protRange += MainData.Instance.dataManager_PropSeed.sd_propSeeds[propIds[i]].rarity;
            }
        }
        return protRange;
    }


    /// <summary>
    /// Makes luck plus fullCount draws. Returns null when propIds is null or that total is 0 or
    /// less. Each draw adds at most one id, so with all rarities 0 the list comes back empty rather
    /// than null.
    /// </summary>
    public List<int> GetExtProp()
    {
        if (propIds != null)
        {
            DataManager_Player player = MainData.Instance.player;

            int count = player.curCharacter.幸运值;
            count += fullCount;

            if (count > 0)
            {
                List<int> propIds2 = new List<int>();
                int rangeAll = GetPropRarRange();


                // Example: luck 1 and fullCount 2 give three independent weighted draws, and
                // repeats of the same id are allowed.
                for (int j = 0; j < count; j++)
                {
                    int ring = UnityEngine.Random.Range(0, rangeAll);
                    int baseRing = 0;
                    for (int i = 0; i < propIds.Count; i++)
                    {
                        int range = baseRing + MainData.Instance.dataManager_PropSeed.sd_propSeeds[propIds[i]].rarity;
                        if (ring >= baseRing && ring < range)
                        {
                            propIds2.Add(propIds[i]);
                        }
                        baseRing = range;
                    }
                }

                return propIds2;
            }
        }
        return null;
    }

    /// <summary>
    /// Always returns a new, non-null list: the random extras first, then each fixed count added as
    /// its BlockType value, in the order oxy, lock, defence, digger, gem, gold.
    /// </summary>
    public List<int> GetAllPropIds()
    {
        List<int> propIds = GetExtProp();
        if (propIds == null)
            propIds = new List<int>();
        for (int i = 0; i < oxyNum; i++)
        {
            propIds.Add((int)BlockType.氧气);
        }
        for (int i = 0; i < lockOxyNum; i++)
        {
            propIds.Add((int)BlockType.氧气Lock);
        }
        for (int i = 0; i < defenceNum; i++)
        {
            propIds.Add((int)BlockType.狗粮);
        }
        for (int i = 0; i < diggerNum; i++)
        {
            propIds.Add((int)BlockType.增速);
        }
        for (int i = 0; i < gemNum; i++)
        {
            propIds.Add((int)BlockType.钻石);
        }
        for (int i = 0; i < goldNum; i++)
        {
            propIds.Add((int)BlockType.金币);
        }

        return propIds;
    }


}

public class BengbengEvent : MonoBehaviour
{
    /// <summary>
    /// Holds a reference to a burst effect and nothing else.
    /// </summary>
    public Effect_Bengbeng effect;
}

public class Effect_Bengbeng : MonoBehaviour
{
    /// <summary>
    /// Counts FixedUpdate ticks, not seconds, and resets to 0 on every state change.
    /// </summary>
    int timer = 0;
    int time等待开始;

    public Animator ani;
    public Sprite[] iconGroup;
    public Image imgGroup;

    public const int Beng_ID_钱 = 0;
    public const int Beng_ID_货 = 1;
    public const int Beng_ID_经验 = 2;
    public const int Beng_ID_钱钱 = 3;
    public const int Beng_ID_荣誉 = 4;
    public const int Beng_ID_魔晶 = 5;
    public const int Beng_ID_体力 = 6;
    public const int Beng_ID_钻石 = 7;

    public const int Effect_STATE_等等 = 0;
    public const int Effect_STATE_爆炸过程 = 1;
    public const int Effect_STATE_变白 = 2;
    public const int Effect_STATE_消失过程 = 3;
    int curState;
    /// <summary>
    /// -1 means no transition is pending. The default is 0, so the first tick enters 等等.
    /// </summary>
    int nextState;

    Vector3 startPos;
    int type;
    int direct;// 左右方向
    /// <summary>
    /// Raised by 5 per tick while in 变白. Starting from 128, after 15 ticks it reaches 203, is
    /// clamped to 200, and the next tick destroys the object.
    /// </summary>
    int colorValue = 128;
    void Start()
    {
        startPos = base.transform.position;
        startPos.z = -1;
    }

    public void To消失()
    {
        nextState = Effect_STATE_消失过程;
    }

    /// <summary>
    /// Pending transitions run their entry action once, then the per-state code for the current
    /// state runs on the same tick.
    /// </summary>
    void FixedUpdate()
    {
        if (nextState != -1)
        {
            // 执行状态转换前的一些代码
            curState = nextState;
            nextState = -1;
            timer = 0;

            // 执行状态转换后的一些代码
            switch (curState)
            {
                case Effect_STATE_等等:
                    break;
                case Effect_STATE_爆炸过程:
                    // The entry action replays the animation at a random speed. It then tweens
                    // sideways by 10 to 79 units (the int Range excludes 80): direct 1 moves left
                    // and -1 moves right. When the tween completes, iTween calls BengbengEnd by
                    // name.
                    ani.Play(0);
                    ani.speed = UnityEngine.Random.Range(0.6f, 1.6f);
                    Hashtable ht = new Hashtable();
                    ht.Add("position", startPos + Vector3.left * UnityEngine.Random.Range(10, 80) * direct);
                    ht.Add("time", 1f);
                    ht.Add("oncomplete", "BengbengEnd");
                    iTween.MoveTo(this.gameObject, ht);
                    break;
            }
        }

        // 执行当前状态的代码
        switch (curState)
        {
            case Effect_STATE_等等:
                // Waits time等待开始 ticks. MakeBengbeng hands out 0, 3, 6 and so on, so the bursts
                // are staggered.
                if (timer >= time等待开始)
                {
                    nextState = Effect_STATE_爆炸过程;
                }
                break;
            case Effect_STATE_爆炸过程:
                break;
            case Effect_STATE_变白:
                colorValue += 5;
                if (colorValue > 200)
                {
                    colorValue = 200;
                    nextState = Effect_STATE_消失过程;
                }
                imgGroup.color = new Color32((byte)colorValue, (byte)colorValue, (byte)colorValue, 128);
                break;
            case Effect_STATE_消失过程:
                // To消失 can force this state at any time; destruction happens on the next tick.
                GameObject.Destroy(base.gameObject);
                break;
        }
        timer++;
    }

    /// <summary>
    /// Keeps the animator's first child (the particle) alive by reparenting it before the animator
    /// object is destroyed, then flies the icon to the counter. Arriving calls GoHomeWhite, which
    /// starts the whitening fade.
    /// </summary>
    void BengbengEnd()
    {
        Transform particle = ani.transform.GetChild(0);
        particle.SetParent(ani.transform.parent);
        particle.localPosition = Vector3.zero;
        GameObject.Destroy(ani.gameObject);
        ani = null;

        // Type 0 goes to the gold icon and every other type goes to the gem icon.
        Transform curResTrans = GameObject.Find(type == 0 ? "ResView/Gold/Icon" : "ResView/Gem/Icon").transform;

        Hashtable ht = new Hashtable();
        ht.Add("position", curResTrans.position);
        ht.Add("time", UnityEngine.Random.Range(0.6f, 0.8f));
        ht.Add("oncomplete", "GoHomeWhite");
        ht.Add("easeType", iTween.EaseType.easeInSine);
        iTween.MoveTo(this.gameObject, ht);
    }

    void GoHomeWhite()
    {
        nextState = Effect_STATE_变白;
    }

    public void Setting(int type, int time等待开始, int direct)
    {
        this.type = type;
        this.direct = direct;
        this.time等待开始 = time等待开始;
        // type indexes iconGroup directly, so it must lie within that array.
        imgGroup.sprite = iconGroup[type];
        imgGroup.SetNativeSize();
        transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 种类 0钱，1货 etc.
    /// </summary>
    public static void MakeBengbeng(int type, GameObject objBuilding, int value = 0)
    {
        // One effect per decimal digit of value: 0 gives 1, 1234 gives 4, and -5 gives 2 because
        // the minus sign is counted. The first direction is random, and each later effect
        // alternates it.
        int direct = UnityEngine.Random.Range(0, 10);
        direct = (direct < 5) ? 1 : -1;

        // Every effect is parented under the root of the UIEffectManager on FormCanvas.
        UIEffectManager listenner = GameObject.Find("FormCanvas").GetComponent<UIEffectManager>();
        GameObject prefab = Resources.Load<GameObject>("UI/Bengbeng/Bengbeng");

        int count = value.ToString().Length;
        Debug.Log("count = " + count);
        for (int i = 0; i < count; i++)
        {
            int timeDelay = i * 3;
            GameObject cc = GameObject.Instantiate(prefab);
            cc.transform.SetParent(listenner.root);
            cc.SetActive(true);
            Vector3 startPos = objBuilding.transform.position;
            startPos.z = -1;

            cc.transform.position = startPos;
            Effect_Bengbeng effect = cc.GetComponent<Effect_Bengbeng>();
            effect.Setting(type, timeDelay, direct);
            direct = -direct;
        }
    }
}
public class Effect : MonoBehaviour
{
    /// <summary>
    /// Empty hooks; subclasses declare their own private Start and Update, which Unity calls by
    /// name.
    /// </summary>
    void Start() { }


    void Update() { }
}

public class UIEffectManager : MonoBehaviour
{
    public Transform root;

    public void Add(UIEffect uiEffect)
    {
        // Setting transform.parent keeps the world position, so the effect stays where it was
        // while joining root.
        uiEffect.transform.parent = root;
    }
}

public class Effect_BengbengSimple : MonoBehaviour
{
    int timer = 0;

    public Animator ani;
    public Sprite[] iconGroup;
    public Image imgGroup;

    public const int Beng_ID_钱 = 0;
    public const int Beng_ID_货 = 1;
    public const int Beng_ID_经验 = 2;
    public const int Beng_ID_钱钱 = 3;
    public const int Beng_ID_荣誉 = 4;
    public const int Beng_ID_魔晶 = 5;
    public const int Beng_ID_体力 = 6;
    public const int Beng_ID_钻石 = 7;

    public const int Effect_STATE_等等 = 0;
    public const int Effect_STATE_爆炸过程 = 1;
    public const int Effect_STATE_消失过程 = 2;
    int curState;
    int nextState;

    Vector3 startPos;

    void Start()
    {
        startPos = base.transform.position;
        startPos.z = -1;
    }

    public void To消失()
    {
        GameObject.Destroy(base.gameObject);
    }

    /// <summary>
    /// No state machine here: the icon starts flying to the gold or gem counter at once, and To消失
    /// destroys the object on arrival.
    /// </summary>
    public void Setting(int type, int time等待开始, int direct)
    {
        imgGroup.sprite = iconGroup[type];
        imgGroup.SetNativeSize();
        transform.localScale = Vector3.one;




        Transform curResTrans = GameObject.Find(type == 0 ? "ResView/Gold/Icon" : "ResView/Gem/Icon").transform;

        Hashtable ht = new Hashtable();
        ht.Add("position", curResTrans.position);
        ht.Add("time", UnityEngine.Random.Range(0.6f, 1f));
        ht.Add("oncomplete", "To消失");
        iTween.MoveTo(this.gameObject, ht);
    }
    /// <summary>
    /// 种类 0钱，1货 etc.
    /// </summary>
    public static void MakeBengbeng(int type, GameObject objBuilding, int value = 0)
    {
        int direct = UnityEngine.Random.Range(0, 10);
        direct = (direct < 5) ? 1 : -1;

        // Uses the BengbengII prefab and parents each copy under Canvas/Effect instead of a
        // manager root.
        GameObject prefab = Resources.Load<GameObject>("UI/Bengbeng/BengbengII");

        int count = value.ToString().Length;
        Debug.Log("count = " + count);
        for (int i = 0; i < count; i++)
        {
            int timeDelay = i * 3;
            GameObject cc = GameObject.Instantiate(prefab);
            cc.transform.SetParent(GameObject.Find("Canvas/Effect").transform);
            cc.SetActive(true);
            Vector3 startPos = objBuilding.transform.position;
            startPos.z = -1;

            cc.transform.position = startPos;
            Effect_BengbengSimple effect = cc.GetComponent<Effect_BengbengSimple>();
            effect.Setting(type, timeDelay, direct);
            direct = -direct;
        }
    }
}
public class Effect_FadeLoop : Effect
{
    CanvasGroup cg;
    int curState = 0;

    /// <summary>
    /// Reuses an existing CanvasGroup or adds one, and starts fully transparent.
    /// </summary>
    void Start()
    {
        cg = base.gameObject.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = base.gameObject.AddComponent<CanvasGroup>();
        }
        cg.alpha = 0f;
    }
    /// <summary>
    /// Alpha moves by 1 per second, so it takes about one second to fade in and one to fade out,
    /// repeating forever.
    /// </summary>
    void Update()
    {
        switch (curState)
        {
            case 0:
                cg.alpha += 1f * Time.deltaTime;
                if (cg.alpha >= 1f)
                {
                    curState = 1;
                }
                break;
            case 1:
                cg.alpha -= 1f * Time.deltaTime;
                if (cg.alpha <= 0f)
                {
                    curState = 0;
                }
                break;
        }
    }

}

public class Effect_FadeOut : Effect
{
    CanvasGroup cg;
    void Start()
    {
        cg = base.gameObject.GetComponent<CanvasGroup>();
        if (cg == null)
        {
            cg = base.gameObject.AddComponent<CanvasGroup>();
        }

        // Drifts up 100 units over 0.25 s while alpha drops by 5 per second. The object is
        // destroyed once alpha reaches zero (CanvasGroup keeps it within 0 to 1).
        Vector3 pianyi = new Vector3(0, 100, 0);

        Hashtable ht = new Hashtable();
        ht.Add("time", 0.25f);
        ht.Add("position", base.transform.position + pianyi);
        ht.Add("oncomplete", "Callback_Out_Complete");
        ht.Add("oncompletetarget", this.gameObject);
        ht.Add("onupdate", "Callback_Out_Update");
        ht.Add("onupdatetarget", this.gameObject);
        iTween.MoveTo(this.gameObject, ht);
    }

    void Callback_Complete()
    {
        GameObject.Destroy(base.gameObject);
    }

    void Update()
    {
        // From full alpha, zero is reached after about 0.2 s, so the object is destroyed before
        // the 0.25 s move finishes.
        cg.alpha -= 5f * Time.deltaTime;
        if (cg.alpha <= 0)
            Callback_Complete();
    }


}

public class Effect_MoveFromLeft : Effect
{
    void Start()
    {
        Transform endTrans = GameObject.Find("Canvas/RectLeft").transform;

        Hashtable ht = new Hashtable();
        ht.Add("position", endTrans.position);
        ht.Add("time", 0.25f);
        ht.Add("oncomplete", "Callback_Complete");
        // MoveFrom starts at RectLeft and returns to the object's current position over 0.25 s.
        iTween.MoveFrom(this.gameObject, ht);
    }

    void Callback_Complete()
    {
        // Only this component is destroyed; the GameObject remains.
        GameObject.Destroy(this);
    }


    void Update()
    {

    }
}
public class Effect_MoveFromRight : Effect
{
    void Start()
    {
        Transform endTrans = GameObject.Find("Canvas/RectRight").transform;

        Hashtable ht = new Hashtable();
        ht.Add("position", endTrans.position);
        ht.Add("time", 0.25f);
        ht.Add("oncomplete", "Callback_Complete");
        // Mirror of the left version: it starts at RectRight and returns to the original position.
        iTween.MoveFrom(this.gameObject, ht);
    }

    void Callback_Complete()
    {
        // Removes only the component, leaving the object in place.
        GameObject.Destroy(this);
    }


    void Update()
    {

    }
}

public class Effect_MoveToLeft : Effect
{
    UnityAction Callback;
    void Start()
    {
        Transform endTrans = GameObject.Find("Canvas/RectLeft").transform;

        Hashtable ht = new Hashtable();
        ht.Add("position", endTrans.position);
        ht.Add("time", 0.25f);
        ht.Add("oncomplete", "Callback_Complete");
        // Slides to RectLeft in 0.25 s; on arrival it invokes the callback, if one is set, and
        // destroys the whole object.
        iTween.MoveTo(this.gameObject, ht);
    }

    void Callback_Complete()
    {
        if (Callback != null)
        {
            Callback();
        }
        GameObject.Destroy(this.gameObject);
    }


    void Update()
    {

    }


    /// <summary>
    /// The callback can be set any time before the tween completes.
    /// </summary>
    public void Setting(UnityAction callback)
    {
        Callback = callback;
    }
}
public class Effect_MoveToRight : Effect
{
    UnityAction Callback;
    void Start()
    {
        Transform endTrans = GameObject.Find("Canvas/RectRight").transform;

        Hashtable ht = new Hashtable();
        ht.Add("position", endTrans.position);
        ht.Add("time", 0.25f);
        ht.Add("oncomplete", "Callback_Complete");
        // Mirror of the left slide, aimed at RectRight.
        iTween.MoveTo(this.gameObject, ht);
    }

    void Callback_Complete()
    {
        if (Callback != null)
        {
            Callback();
        }
        GameObject.Destroy(this.gameObject);
    }


    void Update()
    {

    }


    /// <summary>
    /// The callback is stored and is invoked once the slide completes, just before the object is
    /// destroyed.
    /// </summary>
    public void Setting(UnityAction callback)
    {
        Callback = callback;
    }
}
