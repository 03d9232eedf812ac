/*
 * Builds lower-case asset paths under the "abres" root and defines one lazily created singleton
 * model per config table, each loading its rows through BaseModel.InitData from a WWW download.
 * Callers reach a table through its static instance(), read rows by key with GetVo, or use helper
 * methods that scan every row of getDic() and match on a column. The first instance() call fixes
 * which WWW the table is built from; later arguments are ignored. DivisionData sits on top of
 * DivisionModel and derives star counts from it, so it reads that singleton as already built.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Every path builder here joins the root folder, a slash and a lower-cased category folder plus
/// name; only the part after the root is lower-cased.
/// </summary>
public class UrlConst {
	public const string AB_URL = "abres";
	public const string URL_Models="models/";
	public const string URL_PRE="prefab/";
	public const string URL_SOUND="sound/";
	public const string URL_UI="ui/";
	public const string URL_UI_PRE="ui/prefab/";
	public const string URL_CONFIG="configs/";
	public const string URL_TEXTURE="textures/";
	public const string URL_PACKUI="packui/";
	public const string URL_EFFECT="effects/";
	public const string URL_SCENE="scenes/";
	public const string URL_FONT="font/";
	public const string URL_Materials="Materials/";
	public const string URL_Astar = "astar/";


	/// <summary>
	/// With the default empty argument this returns "abres/", which is the prefix every builder
	/// below uses.
	/// </summary>
	public static string getPath(string path="") {
		return AB_URL + "/" + path;
		
	}
	
	public static string getConfigUrl(string voName) {
		
		// Example: getConfigUrl("Gun") gives "abres/" + "configs/gun", that is
		// "abres/configs/gun"; a name differing only in case maps to the same path.
		string url = getPath() + (URL_CONFIG + voName).ToLower();
		return url;
	}
	public static string getUIUrl(string voName) {
		
		string url = getPath() + (URL_UI + voName).ToLower();
		return url;
	}
	public static string getSoundUrl(string voName) {
		
		string url = getPath() + (URL_SOUND + voName).ToLower();
		return url;
	}
	public static string getUIPrefabUrl(string voName) {
		
		string url = getPath() + (URL_UI_PRE + voName).ToLower();
		return url;
	}
	public static string getPrefabUrl(string voName) {
		
		string url = getPath() + (URL_PRE + voName).ToLower();
		return url;
	}
	public static string getModelsUrl(string voName) {
		
		string url = getPath() + (URL_Models + voName).ToLower();
		return url;
	}
	public static string getTexturesUrl(string voName) {
		string url = getPath() + (URL_TEXTURE + voName).ToLower();
		return url;
	}
	public static string getpackuiUrl(string voName) {
		string url = getPath() + (URL_PACKUI + voName).ToLower();
		return url;
	}
	public static string getEffectsUrl(string voName) {
		string url = getPath() + (URL_EFFECT + voName).ToLower();
		return url;
	}
	public static string getSceneUrl(string voName) {
		string url = getPath() + (URL_SCENE + voName).ToLower();
		return url;
	}
	public static string getFontUrl(string voName) {
		string url = getPath() + (URL_FONT + voName).ToLower();
		return url;
	}
	public static string getMaterialsUrl(string voName) {
		// URL_Materials is mixed case, but ToLower runs after concatenation, so the folder still
		// comes out as "materials/".
		string url = getPath() + (URL_Materials + voName).ToLower();
		return url;
	}
	public static string getMainUrl(string voName) {
		// No category folder is added, so the name is taken relative to the root directly.
		string url = getPath() + voName.ToLower();
		return url;
	}
	public static string GetAstarUrl(string voName) {
		// The literal equals URL_CONFIG + URL_Astar, placing A* data under the configs folder,
		// e.g. "abres/configs/astar/map1".
		string url = getPath() + ("configs/astar/" + voName).ToLower();
		return url;
	}

	
}

// Actiondef
[Serializable]
public class ActiondefVo:IConfig<string>
{
    /// <summary>
    /// Row identifier returned by GetKey; the other fields are the table's columns.
    /// </summary>
    public string key; 
	public int num; //编号
	public int weapon_id; //武器id
	public int action_type; //动作类型
	public string action_id; //动作div
	public int is_cycle; //是否循环
	public int time_scale; //速率
	public ActiondefVo () {
	}
	
	/// <summary>
	/// Satisfies IConfig&lt;string&gt; by handing back the key field unchanged.
	/// </summary>
	public string GetKey		()
	{
		return key;
	}
}
/// <summary>
/// Every model below follows this shape: a static _instance, a constructor that loads rows of its
/// Vo type, instance() to fetch it, and GetVo for lookup by key.
/// </summary>
public class ActiondefModel:BaseModel {


	static ActiondefModel _instance;
	public ActiondefModel (WWW www = null) {
		InitData <ActiondefVo>(www);
	}
	/// <summary>
	/// Lazy singleton: the www argument matters only on the first call, when the instance is
	/// created; afterwards the stored instance is returned whatever is passed.
	/// </summary>
	public static ActiondefModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new ActiondefModel (www);
		}
		return _instance;
	}
		
	
	public ActiondefVo GetVo (string key) {
		return __GetVo <ActiondefVo> (key);
	}

    public ActiondefVo GetNormalAction(int type,int gunId)
    {
        // Keys are copied to an array and each row is cast from the table's value by key; the
        // first row whose action_type and weapon_id both match is returned, so order decides among
        // duplicates, and null means no match.
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        for(int i=0;i<keys.Length;i++)
        {
            int actionType = ((ActiondefVo)getDic()[keys[i]]).action_type;
            int weaponId = ((ActiondefVo)getDic()[keys[i]]).weapon_id;
            if(actionType==type&&weaponId==gunId)
            {
                return (ActiondefVo)getDic()[keys[i]];
            }
        }
        return null;
    }


}

// Aicontrol
public class AicontrolModel:BaseModel {


	static AicontrolModel _instance;
	public AicontrolModel (WWW www = null) {
		InitData <AicontrolVo>(www);
	}
	public static AicontrolModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new AicontrolModel (www);
		}
		return _instance;
	}
		
	
	public AicontrolVo GetVo (string key) {
		return __GetVo <AicontrolVo> (key);
	}
}

// AIgenerate
public class AigenerateModel:BaseModel {


	static AigenerateModel _instance;
	public AigenerateModel (WWW www = null) {
		InitData <AigenerateVo>(www);
	}
	public static AigenerateModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new AigenerateModel (www);
		}
		return _instance;
	}
		
	
	public AigenerateVo GetVo (string key) {
		return __GetVo <AigenerateVo> (key);
	}

    /// <summary>
    /// Picks the row with the highest lv_player that does not exceed the given level, independent
    /// of row order.
    /// </summary>
    public AigenerateVo GetlimitVo(int lv_player)
    {
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        int lvLast = 0;
        AigenerateVo vo = null;
        for (int i = 0; i < keys.Length; i++)
        {
            int lv = ((AigenerateVo)getDic()[keys[i]]).lv_player;
            // Trace with rows at lv 1, 10 and 20 and lv_player 15: 1 is taken (lvLast 1), 10 is
            // taken (lvLast 10), 20 fails the first test, so the lv 10 row is returned; with equal
            // lv values the later row wins, and null comes back if every lv exceeds the input.
            if (lv_player >= lv && lvLast <= lv)
            {
                lvLast = lv;
                vo = (AigenerateVo)getDic()[keys[i]];
            }
        }
        return vo;
    }

}


// Airoute
public class AirouteModel:BaseModel {


	static AirouteModel _instance;
	public AirouteModel (WWW www = null) {
		InitData <AirouteVo>(www);
	}
	public static AirouteModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new AirouteModel (www);
		}
		return _instance;
	}
		
	
	public AirouteVo GetVo (string key) {
		return __GetVo <AirouteVo> (key);
	}
}

// Buff
public class BuffModel:BaseModel {


	static BuffModel _instance;
	public BuffModel (WWW www = null) {
		InitData <BuffVo>(www);
	}
	public static BuffModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new BuffModel (www);
		}
		return _instance;
	}
		
	
	public BuffVo GetVo (string key) {
		return __GetVo <BuffVo> (key);
	}
}

// Bulletlv
public class BulletLvModel:BaseModel {


	static BulletLvModel _instance;
	public BulletLvModel (WWW www = null) {
		InitData <BulletlvVo>(www);
	}
	public static BulletLvModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new BulletLvModel (www);
		}
		return _instance;
	}
		
	
	/// <summary>
	/// Ignores the table key and searches values for a row matching both level and gun id.
	/// </summary>
	public BulletlvVo GetVo (int lv,int gunId) {
        BulletlvVo vo = null;
        foreach (var item in getDic().Values)
        {
            vo = (BulletlvVo)item;
            if(vo.lv == lv&&vo.gun_id==gunId)
            {
                return vo;
            }
        }
        return vo;
	}
}


// Bullet
public class BulletModel:BaseModel {


	static BulletModel _instance;
	public BulletModel (WWW www = null) {
		InitData <BulletVo>(www);
	}
	public static BulletModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new BulletModel (www);
		}
		return _instance;
	}
		
	
	public BulletVo GetVo (string key) {
		return __GetVo <BulletVo> (key);
	}

    public BulletVo GetVoByLv(int lv)
    {
        // Assumes this table is keyed by level, so level 3 is looked up as key "3".
        return GetVo(lv+"");
    }

}


// Bulleteffect
public class BulleteffectModel:BaseModel {


	static BulleteffectModel _instance;
	public BulleteffectModel (WWW www = null) {
		InitData <BulleteffectVo>(www);
	}
	public static BulleteffectModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new BulleteffectModel (www);
		}
		return _instance;
	}
		
	
	public BulleteffectVo GetVo (string key) {
		return __GetVo <BulleteffectVo> (key);
	}
    /// <summary>
    /// Matches on the bullet_id column compared as text rather than on the table key, returning the
    /// first hit or null.
    /// </summary>
    public BulleteffectVo GetVoOrNull(string key)
    {
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        for (int i = 0; i < keys.Length; i++)
        {
            string bullet_Id = ((BulleteffectVo)getDic()[keys[i]]).bullet_id+"";
            if(bullet_Id.Equals(key))
            {
                return (BulleteffectVo)getDic()[keys[i]];
            }
        }
        return null;
    }
}
public class CreatenameModel : BaseModel
{


    static CreatenameModel _instance;
    public CreatenameModel(WWW www = null)
    {
        InitData<CreatenameVo>(www);
    }
    public static CreatenameModel instance(WWW www = null)
    {
        if (_instance == null)
        {
            _instance = new CreatenameModel(www);
        }
        return _instance;
    }


    public CreatenameVo GetVo(string key)
    {
        return __GetVo<CreatenameVo>(key);
    }

    /// <summary>
    /// Builds a name from a prename taken from one random key and a given name from another random
    /// key, with a coin flip choosing the male_name or female_name column; keys are expected to be
    /// consecutive numbers starting at "1".
    /// </summary>
    public string getName(int sex = 0)
    {
        int i = UnityEngine.Random.Range(1, getDic().Count);
        string name = GetVo(i + "").prename;
        i = UnityEngine.Random.Range(1, getDic().Count);
            name += UnityEngine.Random.Range(0,2) > 0 ? GetVo(i + "").male_name : GetVo(i + "").female_name;
        return name;
    }

}



public class DivisionModel:BaseModel {

	/// <summary>
	/// Highest id among loaded rows, filled once in the constructor; stays 0 for an empty table.
	/// </summary>
	public int maxId=0;

	static DivisionModel _instance;
	public DivisionModel (WWW www = null) {
		InitData <DivisionVo>(www);
		// Must run after InitData so the scan sees the loaded rows.
		foreach(var item in getDic().Values){
			DivisionVo vo=(DivisionVo)item;
			maxId=Mathf.Max(maxId,vo.id);
			
		}
	}
	public static DivisionModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new DivisionModel (www);
		}
		return _instance;
	}
		
	
	/// <summary>
	/// Clamps the key into the table: with maxId 30, "35" becomes "30" and "0" becomes "1";
	/// int.Parse throws on non-numeric text.
	/// </summary>
	public DivisionVo GetVo (string key) {
		if(int.Parse(key)>maxId){
			key=maxId.ToString();
		}
		if(key=="0"){
			key="1";
		}
		return __GetVo <DivisionVo> (key);
	}

	/// <summary>
	/// Largest star value among rows of the given lv, or 0 when no row has that lv.
	/// </summary>
	public int GetAllStar(int lv){
		int allstar=0;
		foreach(var item in getDic().Values){
			DivisionVo vo=(DivisionVo)item;
			if(vo.lv==lv){
				allstar=Mathf.Max(allstar,vo.star);
			}
			
		}
		return allstar;
	}

	//明星数量
	public int getOverStar(int id){
		// Ids at or below maxId give 0; above it, the excess over maxId is added to
		// GetAllStar(maxId), e.g. maxId 30 and id 33 give 3 plus that value.
		if((id-maxId)<=0){
			return 0;
		}else{
			return (id-maxId)+GetAllStar(maxId);
		}
		
	}

	//最强榜
	public bool isover(int id){
		// True only for ids past the last configured row.
		return (id>maxId);
	}

}
/// <summary>
/// Per-id snapshot of division values computed once at construction from DivisionModel; the fields
/// do not follow later table changes.
/// </summary>
public class DivisionData {
	
	public DivisionVo vo;
	public int id;
	public int num;
	public int star;
	public int allStar;
	public int lv;

	public DivisionData (int id) {

		this.id = id;
		// GetVo clamps, so an id above maxId still gets the last row's vo while id keeps the
		// unclamped value.
		vo=DivisionModel.instance().GetVo(id.ToString());
		lv=vo.lv;
		// Past the table, star and allStar are both fixed at 1 and num carries the overflow count;
		// otherwise star comes from the row and allStar is the highest star within the row's lv,
		// leaving num at 0.
		if(isOver){
			star=allStar=1;
			num=DivisionModel.instance().getOverStar(id);
		}else{
			star=vo.star;
			allStar=DivisionModel.instance().GetAllStar(vo.lv);
		}

	}

	/// <summary>
	/// Recomputed on every read by comparing id with the model's maxId.
	/// </summary>
	public bool isOver{
		get{
			return DivisionModel.instance().isover(id);
		}
	}
	
}
// Floor
public class FloorModel:BaseModel {


	static FloorModel _instance;
	public FloorModel (WWW www = null) {
		InitData <FloorVo>(www);
	}
	public static FloorModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new FloorModel (www);
		}
		return _instance;
	}
		
	
	public FloorVo GetVo (string key) {
		return __GetVo <FloorVo> (key);
	}
    /// <summary>
    /// Returns the first floor whose range contains posy, or null.
    /// </summary>
    public FloorVo GetFloorVoByPosy(float posy)
    {

        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        for (int i = 0; i < keys.Length; i++)
        {
            FloorVo vo = (FloorVo)getDic()[keys[i]];
            // Bounds are stored in thousandths, so down 2500 and up 5000 cover 2.5 to 5.0; both
            // ends are inclusive, so a shared boundary matches whichever row is reached first.
            float down = vo.down/1000.0f;
            float up = vo.up / 1000.0f;
            if (down <= posy&&up>=posy)
            {
                return vo;
            }
            
        }
        return null;
    }
}


// Gun
public class GunModel:BaseModel {


	static GunModel _instance;
	public GunModel (WWW www = null) {
		InitData <GunVo>(www);
	}
	public static GunModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new GunModel (www);
		}
		return _instance;
	}
		
	
	public GunVo GetVo (string key) {
		return __GetVo <GunVo> (key);
	}

	/// <summary>
	/// Returns a new list of every gun row whose type equals the argument; empty when none match.
	/// </summary>
	public List<GunVo> GetGunList(int type)
	{
		List<GunVo> list = new List<GunVo>();
		string[] keys = new string[getDic().Count];  
		getDic().Keys.CopyTo(keys, 0);
		for (int i = 0; i < keys.Length; i++)
		{
			GunVo vo = (GunVo)getDic()[keys[i]];
			if(vo.type == type)
			{
				list.Add((GunVo)getDic()[keys[i]]);
			}
		}
		return list;
	}

}


// Item
public class ItemModel:BaseModel {


	static ItemModel _instance;
	public ItemModel (WWW www = null) {
		InitData <ItemVo>(www);
	}
	public static ItemModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new ItemModel (www);
		}
		return _instance;
	}
		
	
	public ItemVo GetVo (string key) {
		return __GetVo <ItemVo> (key);
	}

	/// <summary>
	/// Copies all rows into a new list, so callers can alter the list without touching the table.
	/// </summary>
	public List<ItemVo> GetList()
	{
		List<ItemVo> list = new List<ItemVo>();
		string[] keys = new string[getDic().Count];  
		getDic().Keys.CopyTo(keys, 0);
		for (int i = 0; i < keys.Length; i++)
		{
			ItemVo vo = (ItemVo)getDic()[keys[i]];
			list.Add(vo);
			
		}
		return list;
	}
}


// Killscore
public class KillscoreModel:BaseModel {


	static KillscoreModel _instance;
	public KillscoreModel (WWW www = null) {
		InitData <KillscoreVo>(www);
	}
	public static KillscoreModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new KillscoreModel (www);
		}
		return _instance;
	}
		
	
	public KillscoreVo GetVo (string key) {
		return __GetVo <KillscoreVo> (key);
	}
}


// Lv
public class LvModel:BaseModel {


	static LvModel _instance;
	public LvModel (WWW www = null) {
		InitData <LvVo>(www);
	}
	public static LvModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new LvModel (www);
		}
		return _instance;
	}
		
	
	public LvVo GetVo (string key) {
		return __GetVo <LvVo> (key);
	}
}


// Monsterdef
public class MonsterdefModel:BaseModel {


	static MonsterdefModel _instance;
	public MonsterdefModel (WWW www = null) {
		InitData <MonsterdefVo>(www);
	}
	public static MonsterdefModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new MonsterdefModel (www);
		}
		return _instance;
	}
		
	
	public MonsterdefVo GetVo (string key) {
		return __GetVo <MonsterdefVo> (key);
	}
}


// Plat
public class PlatModel:BaseModel {


	static PlatModel _instance;
	public PlatModel (WWW www = null) {
		InitData <PlatVo>(www);
	}
	public static PlatModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new PlatModel (www);
		}
		return _instance;
	}
		
	
	public PlatVo GetVo (string key) {
		return __GetVo <PlatVo> (key);
	}
}
// Role
public class RoleModel:BaseModel {


	static RoleModel _instance;
	public RoleModel (WWW www = null) {
		InitData <RoleVo>(www);
	}
	public static RoleModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new RoleModel (www);
		}
		return _instance;
	}
		
	
	public RoleVo GetVo (string key) {
		return __GetVo <RoleVo> (key);
	}
}


// Rounddef
public class RounddefModel:BaseModel {


	static RounddefModel _instance;
	public RounddefModel (WWW www = null) {
		InitData <RounddefVo>(www);
	}
	public static RounddefModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new RounddefModel (www);
		}
		return _instance;
	}
		
	
	public RounddefVo GetVo (string key) {
		return __GetVo <RounddefVo> (key);
	}

	/// <summary>
	/// Largest fresh_amount across rows; 0 for an empty table or when no value is positive.
	/// </summary>
	public int GetMaxNum()
	{
		int maxNum = 0;
		string[] keys = new string[getDic().Count];  
		getDic().Keys.CopyTo(keys, 0);
		for (int i = 0; i < keys.Length; i++)
		{
			int num = ((RounddefVo)getDic()[keys[i]]).fresh_amount;
			if(num>maxNum)
			{
				maxNum = num;
			}
		}
		return maxNum;
	}

	public List<int> GetListBySceneId(int id)
	{
		string[] keys = new string[getDic().Count];  
		getDic().Keys.CopyTo(keys, 0);
		for (int i = 0; i < keys.Length; i++)
		{
			int sceneId = ((RounddefVo)getDic()[keys[i]]).fresh_amount;
			if(sceneId == id)
			{
				return ((RounddefVo)getDic()[keys[i]]).gun_list;
			}
		}
		return null;
	}
}


// Scene
public class SceneModel:BaseModel {


	static SceneModel _instance;
	public SceneModel (WWW www = null) {
		InitData <SceneVo>(www);
	}
	public static SceneModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new SceneModel (www);
		}
		return _instance;
	}
		
	
	public SceneVo GetVo (string key) {
		return __GetVo <SceneVo> (key);
	}

	/// <summary>
	/// Both sides are compared as text: scene_id against name and map_id against sceneId, so name
	/// "3" with sceneId 2 collects rows with scene_id 3 and map_id 2.
	/// </summary>
	public List<SceneVo> GetListByScene(string name,int sceneId)
	{
		List<SceneVo> list = new List<SceneVo>();
		string[] keys = new string[getDic().Count];  
		getDic().Keys.CopyTo(keys, 0);
        string sid = sceneId + "";
        for (int i = 0; i < keys.Length; i++)
		{
			string scene_id = ((SceneVo)getDic()[keys[i]]).scene_id+"";
			string mapId = ((SceneVo)getDic()[keys[i]]).map_id+"";
			if(scene_id.Equals(name)&&sid.Equals(mapId))
			{
				list.Add((SceneVo)getDic()[keys[i]]);
			}
		}
		return list;
	}

    /// <summary>
    /// Highest map_id among rows whose scene_id text equals name; 0 when none match.
    /// </summary>
    public int GetMaxId(string name)
    {
        int maxId = 0;
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        for (int i = 0; i < keys.Length; i++)
        {
            string scene_id = ((SceneVo)getDic()[keys[i]]).scene_id + "";
            int mapId = ((SceneVo)getDic()[keys[i]]).map_id;
            if (scene_id.Equals(name) && mapId>maxId)
            {
                maxId = mapId;
            }
        }
        return maxId;
    }
}


// Scrol
public class ScrolModel:BaseModel {


	static ScrolModel _instance;
	public ScrolModel (WWW www = null) {
		InitData <ScrolVo>(www);
	}
	public static ScrolModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new ScrolModel (www);
		}
		return _instance;
	}
		
	
	public ScrolVo GetVo (string key) {
		return __GetVo <ScrolVo> (key);
	}
}


// Shield
public class ShieldModel:BaseModel {


	static ShieldModel _instance;
	public ShieldModel (WWW www = null) {
		InitData <ShieldVo>(www);
	}
	public static ShieldModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new ShieldModel (www);
		}
		return _instance;
	}
		
	
	public ShieldVo GetVo (string key) {
		return __GetVo <ShieldVo> (key);
	}
    /// <summary>
    /// First row whose lv equals the argument, or null; this ignores the table key.
    /// </summary>
    public ShieldVo GetVoByLv(int lv)
    {
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        for (int i = 0; i < keys.Length; i++)
        {
            ShieldVo vo = (ShieldVo)getDic()[keys[i]];
            if (vo.lv == lv)
            {
                return vo;
            }

        }
        return null;
    }

    /// <summary>
    /// The start value of 1 is the floor of the result, so an empty table still reports level 1.
    /// </summary>
    public int GetMaxLv()
    {
        int lvmax = 1;
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        for (int i = 0; i < keys.Length; i++)
        {
            ShieldVo vo = (ShieldVo)getDic()[keys[i]];
            if (vo.lv >lvmax)
            {
                lvmax=vo.lv;
            }
        }
        return lvmax;
    }
}


// Skill
public class SkillModel:BaseModel {


	static SkillModel _instance;
	public SkillModel (WWW www = null) {
		InitData <SkillVo>(www);
	}
	public static SkillModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new SkillModel (www);
		}
		return _instance;
	}
		
	
	public SkillVo GetVo (string key) {
		return __GetVo <SkillVo> (key);
	}

    /// <summary>
    /// Collects every skill whose skill_id divided by ten, with integer division, equals bulletId.
    /// </summary>
    public List<SkillVo> GetSkillVoByBullet(int bulletId)
    {
        List<SkillVo> list = new List<SkillVo>();
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        for (int i = 0; i < keys.Length; i++)
        {
            int skillid = ((SkillVo)getDic()[keys[i]]).skill_id;
            // Example: skill_id 1053 gives 105, so it is listed for bulletId 105.
            if (bulletId == (skillid / 10))
            {
                list.Add((SkillVo)getDic()[keys[i]]);
            }
        }
        return list;
    }

    /// <summary>
    /// 通过skillId 获取技能的具体信息
    /// </summary>
    /// <param name="skillId"></param>
    /// <returns></returns>
    public SkillVo GetVoBySkillId(int skillId)
    {
        // Searches the skill_id column rather than the table key; first match or null.
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        for (int i = 0; i < keys.Length; i++)
        {
            int skillid = ((SkillVo)getDic()[keys[i]]).skill_id;
            if (skillId ==skillid)
            {
                return (SkillVo)getDic()[keys[i]];
            }
        }
        return null;
    }

}


// Sound
public class SoundModel:BaseModel {


	static SoundModel _instance;
	public SoundModel (WWW www = null) {
		InitData <SoundVo>(www);
	}
	public static SoundModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new SoundModel (www);
		}
		return _instance;
	}
		
	
	public SoundVo GetVo (string key) {
		return __GetVo <SoundVo> (key);
	}
}


// Weapon_charge
public class WeaponchargeModel:BaseModel {


	static WeaponchargeModel _instance;
	public WeaponchargeModel (WWW www = null) {
		InitData <WeaponchargeVo>(www);
	}
	public static WeaponchargeModel instance(WWW www = null) {
		if (_instance == null) {
			_instance = new WeaponchargeModel (www);
		}
		return _instance;
	}
		
	
	public WeaponchargeVo GetVo (string key) {
		return __GetVo <WeaponchargeVo> (key);
	}

    /// <summary>
    /// Same threshold rule as AigenerateModel.GetlimitVo with the id column as threshold: ids 0, 30
    /// and 60 with percent 45 select the row with id 30.
    /// </summary>
    public WeaponchargeVo GetlimitVo(int percent)
    {
        string[] keys = new string[getDic().Count];
        getDic().Keys.CopyTo(keys, 0);
        int lvLast = 0;
        WeaponchargeVo vo = null;
        for (int i = 0; i < keys.Length; i++)
        {
            int lv = ((WeaponchargeVo)getDic()[keys[i]]).id;
            if (percent >= lv && lvLast <= lv)
            {
                lvLast = lv;
                vo = (WeaponchargeVo)getDic()[keys[i]];
            }
        }
        return vo;
    }
}
