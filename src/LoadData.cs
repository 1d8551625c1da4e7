/*
 * Loads the game's static tables in Awake from Resources. These cover unit stats for drills,
 * engines, fridges and lasers, tile durability per level, tile sprite names, in-app purchase
 * items, fonts and depth-to-gold-ratio pairs. XML rows are split from comma-separated node text,
 * and the ratio list comes from JSON. Other code reads the tables through the Get methods on the
 * singleton instance, so lookups rely on Awake having run. A missing asset, bad field or duplicate
 * key throws inside Awake and skips the loads after it.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using MiniJSON;

public class LoadData : MonoSingleton<LoadData>
{
    public bool isInit = false;     //是否初始化
    private List<DrillProperty> drillDatas = new List<DrillProperty>();          //钻头数据
    private List<EngineProperty> engineDatas = new List<EngineProperty>();       //引擎数据
    private List<FridgeProperty> fridgeDatas = new List<FridgeProperty>();       //冷却器数据
    private List<LaserProperty> laserDatas = new List<LaserProperty>();       //激光器数据
    /// <summary>
    /// Each tile name maps to its rows in file order, and index level-1 gives that level's data.
    /// </summary>
    private Dictionary<TileName, List<TileProperty>> tileDatas = new Dictionary<TileName, List<TileProperty>>();//地块数据
    private Dictionary<TileName, List<string>> tileSpriteName = new Dictionary<TileName, List<string>>();//地块精灵名
    /// <summary>
    /// Keyed by product identifier; Add makes a repeated identifier throw.
    /// </summary>
    private Dictionary<string, IAPItem> iapDatas = new Dictionary<string,IAPItem>(); //内购数据
    /// <summary>
    /// Keyed by each font's first family name.
    /// </summary>
    private Dictionary<string, Font> fontDic = new Dictionary<string, Font>();
    /// <summary>
    /// Depth-to-ratio pairs filled by LoadGoldRatio.
    /// </summary>
    private Dictionary<int, float> goldRatioDic = new Dictionary<int, float>();

    void Awake()
    {
        // Clear empties the unit, tile, sprite and IAP tables but not fontDic or goldRatioDic;
        // those two are filled with Add, which throws on a key already present.
        Clear();
        LoadFonts();
        LoadDrillData();
        LoadTileData();
        LoadTileSpriteNames();
        LoadIAPDatas();
        LoadGoldRatio();
    }

    void Clear()
    {
        drillDatas.Clear();
        engineDatas.Clear();
        fridgeDatas.Clear();
        laserDatas.Clear();
        tileDatas.Clear();
        tileSpriteName.Clear();
        iapDatas.Clear();
    }
    /// <summary>
    /// 加载钻头数据
    /// </summary>
    void LoadDrillData()
    {
        TextAsset ta = (TextAsset)Resources.Load("DataConfig/DrillData");//得到xml  
		
        XmlDocument xd = new XmlDocument();
        // A null XmlResolver stops the parser from fetching external DTDs or entities.
        xd.XmlResolver = null;
        xd.LoadXml(ta.text);
        
        XmlElement xe = xd.DocumentElement;
        //加载钻头数据
		XmlNodeList xnl = xe.SelectNodes("/Root/Drill/Data");
		// Each Drill row is code, level, damage, heat, price, spriteName, priceType. Too few
		// fields throw IndexOutOfRangeException, and bad numbers or unknown PriceType names also
		// throw.
		foreach (XmlNode node in xnl)
		{
			string text=node.InnerText;
			string[] strs=text.Split(new char[]{','});
            DrillProperty property = new DrillProperty();
            property.code = strs[0];
            property.level = int.Parse(strs[1]);
            property.damage = int.Parse(strs[2]);
            property.heat = int.Parse(strs[3]);
            property.price = int.Parse(strs[4]);
            property.spriteName = strs[5];
            property.priceType = (PriceType)System.Enum.Parse(typeof(PriceType), strs[6]); 
            // Rows keep file order, and GetUnitProperty picks by position, so the third row serves
            // level 3 whatever its level column says.
            drillDatas.Add(property);
		}

        //加载引擎数据
        XmlNodeList engineXnl = xe.SelectNodes("/Root/Engine/Data");
        // Engine rows use the same seven-field layout, with force in place of damage.
        foreach (XmlNode node in engineXnl)
        {
            string text = node.InnerText;
            string[] strs = text.Split(new char[] { ',' });
            EngineProperty property = new EngineProperty();
            property.code = strs[0];
            property.level = int.Parse(strs[1]);
            property.force = int.Parse(strs[2]);
            property.heat = int.Parse(strs[3]);
            property.price = int.Parse(strs[4]);
            property.spriteName = strs[5];
            property.priceType = (PriceType)System.Enum.Parse(typeof(PriceType), strs[6]); 
            engineDatas.Add(property);
        }

        //加载冷却器数据
        XmlNodeList fridgeXnl = xe.SelectNodes("/Root/Fridge/Data");
        // Fridge rows have six fields: code, level, cold, price, spriteName, priceType.
        foreach (XmlNode node in fridgeXnl)
        {
            string text = node.InnerText;
            string[] strs = text.Split(new char[] { ',' });
            FridgeProperty property = new FridgeProperty();
            property.code = strs[0];
            property.level = int.Parse(strs[1]);
            property.cold = int.Parse(strs[2]);
            property.price = int.Parse(strs[3]);
            property.spriteName = strs[4];
            property.priceType = (PriceType)System.Enum.Parse(typeof(PriceType), strs[5]); 
            fridgeDatas.Add(property);
        }

        //加载激光器数据
        XmlNodeList laserXnl = xe.SelectNodes("/Root/Laser/Data");
        // Laser rows match the Drill layout.
        foreach (XmlNode node in laserXnl)
        {
            string text = node.InnerText;
            string[] strs = text.Split(new char[] { ',' });
            LaserProperty property = new LaserProperty();
            property.code = strs[0];
            property.level = int.Parse(strs[1]);
            property.damage = int.Parse(strs[2]);
            property.heat = int.Parse(strs[3]);
            property.price = int.Parse(strs[4]);
            property.spriteName = strs[5];
            property.priceType = (PriceType)System.Enum.Parse(typeof(PriceType), strs[6]); 
            laserDatas.Add(property);
        }
    }
    /// <summary>
    /// 加载地块数据
    /// </summary>
    void LoadTileData()
    {
        TextAsset ta = (TextAsset)Resources.Load("DataConfig/TileData");//得到xml  
        
        XmlDocument xd = new XmlDocument();
        xd.XmlResolver = null;
        xd.LoadXml(ta.text);
        
        XmlElement xe = xd.DocumentElement;
        //加载地块数据
        XmlNodeList xnl = xe.SelectNodes("/Root/Tile/Data");
        foreach (XmlNode node in xnl)
        {
            string text = node.InnerText;
            string[] strs = text.Split(new char[] { ',' });
            // The first field must be a TileName enum name; level and durable follow, and durable
            // is parsed as int and stored as float.
            string tilename=strs[0];
            TileName tName = (TileName)System.Enum.Parse(typeof(TileName), tilename);
            
            TileProperty property = new TileProperty();
            property.tileName = tName;
            property.level = int.Parse(strs[1]);
            property.durable = int.Parse(strs[2]);
            
            // Rows sharing a tile name are appended in file order, so each name's list is indexed
            // by level-1.
            if (!tileDatas.ContainsKey(tName))
            {
                List<TileProperty> tilePs = new List<TileProperty>();
                tilePs.Add(property);
                tileDatas.Add(tName, tilePs);
            }
            else
            {
                tileDatas[tName].Add(property);
            }
        }
    }
    /// <summary>
    /// 加载地块精灵命名
    /// </summary>
    void LoadTileSpriteNames()
    {
        TextAsset ta = (TextAsset)Resources.Load("DataConfig/TileSpiteNames");//得到xml  
        
        XmlDocument xd = new XmlDocument();
        xd.XmlResolver = null;
        xd.LoadXml(ta.text);

        XmlElement xe = xd.DocumentElement;
        
        // Each child element's name must be a TileName, and its own children's texts become that
        // tile's sprite names; a repeated element name throws on Add.
        foreach (XmlNode node in xe.ChildNodes)
        {

            TileName tName = (TileName)System.Enum.Parse(typeof(TileName), node.Name);
            tileSpriteName.Add(tName, new List<string>());
            foreach (XmlNode node2 in node.ChildNodes)
            {
                tileSpriteName[tName].Add(node2.InnerText);
            }   
        }
    }
    /// <summary>
    /// 加载IAP道具
    /// </summary>
    void LoadIAPDatas(){
        TextAsset ta = (TextAsset)Resources.Load("DataConfig/IAPData");//得到xml  
        
        XmlDocument xd = new XmlDocument();
        xd.XmlResolver = null;
        xd.LoadXml(ta.text);
        
        XmlElement xe = xd.DocumentElement;
        // Items are the children of the root's first child. Each text is productIdentifier, alias,
        // amount, priceType, price (kept as text), iconName.
        foreach (XmlNode node in xe.FirstChild.ChildNodes)
        {
            string[] strs=node.InnerText.Split(new char[]{','});
            IAPItem property=new IAPItem();
            property.productIdentifier=strs[0];
            property.alias=strs[1];
            property.amount=int.Parse(strs[2]);
            property.priceType = (PriceType)System.Enum.Parse(typeof(PriceType), strs[3]); 
            property.price=strs[4];
            property.iconName=strs[5];
            iapDatas.Add(property.productIdentifier,property);
        }
    }
    /// <summary>
    /// 加载字体
    /// </summary>
    void LoadFonts()
    {
        Font[] fonts = Resources.LoadAll<Font>("Fonts");
        foreach (Font f in fonts)
        {
            // A font with no names throws here, and two fonts sharing a first name throw on Add.
            string fontName = f.fontNames[0];
            fontDic.Add(fontName, f);     

        }
    }

    void LoadGoldRatio()
    {
        TextAsset ta = (TextAsset)Resources.Load("DataConfig/GoldRatio");
        
        // The JSON must be an array of [depth, ratio] pairs; anything else leaves configList null
        // and the loop throws. Each value is turned to text before parsing.
        IList configList = MiniJSON.Json.Deserialize(ta.ToString()) as IList;
        foreach (var info in configList)
        {
            IList configInfo=(IList)info;
            int depth=int.Parse(configInfo[0].ToString());
            float ratio=float.Parse(configInfo[1].ToString());
            goldRatioDic.Add(depth,ratio);
        }
    }

    /// <summary>
    /// 获取援助金币比率
    /// </summary>
    /// <returns>The gold ratio.</returns>
    public float GetGoldRatio(int depth)
    {
        float ratio = 1;
        if (depth >= 400)
        {
            // Depth below 400 gives 1. Otherwise (depth-200)/200 is integer division, so the ratio
            // rises by 0.2 per full 200 past 200: 450 gives 1 + 1*0.2 = 1.2, and 600 gives 1.4.
            ratio = 1 + (depth - 200)/200*0.2f;
        }
        return ratio;
    }

    public Font GetFont(string name)
    {
        // Returns null for an unknown name.
        if (fontDic.ContainsKey(name))
        {
            return fontDic[name];
        }
        return null;
    }

    public string GetTileSpriteName(TileName tileName)
    {
        if (tileSpriteName.ContainsKey(tileName) && tileSpriteName[tileName].Count > 0)
        {
            // Unity's int Random.Range excludes its max, so every stored name is equally likely.
            return tileSpriteName[tileName][UnityEngine.Random.Range(0, tileSpriteName[tileName].Count)];
        }
        else
        {
            // Logs an error and returns null for a tile with no names.
            Debug.LogError("No Sprite Name!!");
            return null;
        }
    }
    /// <summary>
    /// 根据地块名字和等级获取地块属性
    /// </summary>
    /// <param name="tilename"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public TileProperty GetTileProperty(int level, TileName tilename)
    {
        // Throws for an unknown tile name or a level outside 1..row count.
        return tileDatas[tilename][level - 1];
    }
    /// <summary>
    /// 根据单位名字和等级获取单位属性
    /// </summary>
    /// <param name="name"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public UnitProperyBase GetUnitProperty(UnitNames unitName, int level)
    {
        // Returns null for any other UnitNames value; a level outside 1..list size throws.
        UnitProperyBase property = null;
        switch (unitName)
        {
            case UnitNames.DrillHead:
                property = drillDatas[level - 1];
                break;
            case UnitNames.Engine:
                property = engineDatas[level - 1];
                break;
            case UnitNames.Fridge:
                property = fridgeDatas[level - 1];
                break;
            case UnitNames.Laser:
                property = laserDatas[level - 1];
                break;
            default:
                break;
        }
        return property;
    }

    public IAPItem GetIAPItem(string productIdentifier)
    {
        // Throws KeyNotFoundException for an unknown identifier.
        return iapDatas[productIdentifier];
    }

    public override void Release()
    {
    }

    
}
