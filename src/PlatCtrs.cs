/*
 * Keeps the platform registry for a scene: turns config data or server messages into PlatData
 * (server coordinates divided by GmDefine.posRate), drops born-position and tower types, and hands
 * the rest to SceneMgr to build BasePlatObj instances. It keeps mostPlatPosX, the largest x among
 * added platforms, which RefreshTeamInfo halves to split the level into two sides for colouring in
 * team battles. Server commands for movement, open state and effects find their platform through
 * SceneMgr by key and are ignored when it is missing. A separate index by type, filled through
 * AddPlatByType, serves GetPlatByType and GetSearchPlat until ClearAll.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

/// <summary>
/// 平台控制器
/// </summary>
public class PlatCtrs : Singleton<PlatCtrs>
{
    /// <summary>
    /// 最远平台位置
    /// </summary>
    public float mostPlatPosX = 60;

	/// <summary>
	/// Maps platform type to a dictionary of platform key to object; a later entry with the same
	/// type and key replaces the earlier one.
	/// </summary>
	Dictionary<int, Dictionary<int, BasePlatObj>> _platTypeList;
    /// <summary>
    /// Starts at 60 and only grows until ClearAll resets it. RefreshTeamInfo uses half of it as the
    /// dividing line between the two sides.
    /// </summary>
    public PlatCtrs()
    {
        _platTypeList = new Dictionary<int, Dictionary<int, BasePlatObj>>();
    }

    public void AddPlatInfo(PlatData plat_data)
    {
        // Copies into a new PlatData so the scene object never shares the caller's instance.
        PlatData data = GetPlatinfoByCS(plat_data);
        AddPlatToScene(data);
    }


    /// <summary>
    /// 从策划数据中初始化平台数据
    /// </summary>
    /// <returns>The platinfo by C.</returns>
    /// <param name="plat_data">Plat_data.</param>
    public PlatData GetPlatinfoByCS(PlatData plat_data)
    {
        // Only the fields set below are copied; rotation is forced to 0 and the parent is always
        // the scene root.
        PlatData addData = new PlatData(plat_data.platId);
        addData.key = plat_data.key;
        addData.keyType = SceneObjDefine.platDefine;
        addData.typeName = SceneObjDefine.platName;
        addData.worldPosx = plat_data.worldPosx;
        addData.worldPosy = plat_data.worldPosy;
        addData.worldPosz = plat_data.worldPosz;
        addData.worldRotateY = 0;
        addData.birthPos = plat_data.birthPos;
        addData.destinaPos = plat_data.destinaPos;
        addData.partolId = plat_data.partolId;

        addData.parentObj = SceneCtrs.gameObj;

        return addData;
    }

    /// <summary>
    /// 添加平台
    /// </summary>
    /// <param name="plat_data">Plat data.</param>
    public void AddPlatBySc(p_init_plat plat_data)
    {
		PlatData data = GetPlatInfoBySc(plat_data);
		AddPlatToScene(data);
	}


	public PlatData GetPlatInfoBySc(p_init_plat plat_data)
	{
		PlatData addData = new PlatData(plat_data.plat_id);
		addData.key = plat_data.key;
		addData.keyType = SceneObjDefine.platDefine;
		addData.typeName = SceneObjDefine.platName;
		// The start point (x1, y1) becomes both the world position and birthPos; destinaPos takes
		// (x2, y2). Both share the same z.
		addData.worldPosx = plat_data.x1 / GmDefine.posRate;
		addData.worldPosy = plat_data.y1 / GmDefine.posRate;
		addData.worldPosz = plat_data.z / GmDefine.posRate;
		addData.worldRotateY = 0;
		addData.birthPos = new Vector3(plat_data.x1 / GmDefine.posRate, plat_data.y1 / GmDefine.posRate, plat_data.z / GmDefine.posRate);
		addData.destinaPos = new Vector3(plat_data.x2 / GmDefine.posRate, plat_data.y2 / GmDefine.posRate, plat_data.z / GmDefine.posRate);

		addData.parentObj = SceneCtrs.gameObj;

		return addData;
	}

    /// <summary>
    /// 增加平台到场景
    /// </summary>
    /// <param name="plat_data">Plat data.</param>
    public void AddPlatToScene(PlatData platData)
    {
		//刷新对象
		if (isCanotCreate(platData.platVo.type))
		{
			return;
		}
		RefreshMostPlatPos(platData);
        // keyType is platDefine for both construction paths above.
        Singleton<SceneMgr>.GetInstance().AddObj(platData.keyType, platData);
    }

	public void AddPlatByType(PlatData platData, BasePlatObj platObj)
	{
		if (_platTypeList.ContainsKey(platData.platVo.type) == false)
		{
            _platTypeList[platData.platVo.type] = new Dictionary<int, BasePlatObj>();
		}
		_platTypeList[platData.platVo.type][platData.key] = platObj;
	}

	private void RefreshMostPlatPos(PlatData platData)
	{
		// Only increases, so the value never drops below its starting 60 until ClearAll.
		if (platData.worldPosx > mostPlatPosX)
		{
			mostPlatPosX = platData.worldPosx;
		}
	}

	/// <summary>
	/// 获取平台通过key
	/// </summary>
	/// <returns>The plat.</returns>
	/// <param name="key">Key.</param>
	public BasePlatObj GetPlat(int key)
	{
		// The as cast also yields null when the stored object is of another type.
		BasePlatObj plat = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.platDefine, key) as BasePlatObj;
		if (plat == null)
		{
			return null;
		}

		return plat;
	}

    /// <summary>
    /// 设置移动平台
    /// </summary>
    /// <param name="platData">Plat data.</param>
    public void SetPlatMoveBySc(p_plat platData)
    {
		
        BasePlatObj plat = GetPlat(platData.key);
		if (plat == null)
		{
			return;
		}

        float getX = platData.x_now / GmDefine.posRate;
        float getY = platData.y_now / GmDefine.posRate;
        // The server's current position becomes the start of the leg and dir picks its target; see
        // BasePlatObj.SetPlatMoveBySc.
        plat.SetPlatMoveBySc(getX, getY, platData.dir);
    }

    /// <summary>
    /// 跷跷板
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="open">If set to <c>true</c> open.</param>
    public void CliderBtn(int key, bool open)
    {
		BasePlatObj plat = GetPlat(key);
		if (plat == null)
		{
			return;
		}
		plat.SetPlatOpen(open);
    }

    public void SetPlatEffect(m__scene__plat_effect__s2c platData)
    {
		BasePlatObj plat = GetPlat(platData.key);
		if (plat == null)
		{
			return;
		}
		// A missing platform drops the whole message, including effects that act on characters.
		if (platData.effect_type == PlatDefine.cliderMove)
        {
            Singleton<CharaCtrs>.GetInstance().CliderMove(platData.role_id, platData.param1,platData.param2);
        }
        else if (platData.effect_type == PlatDefine.cliderpartol)
        {
            // Unlike the move effect, this passes the platform key along with the role.
            Singleton<CharaCtrs>.GetInstance().CliderPartol(platData.param1, platData.param2, plat.platData.key, platData.role_id);
        }
        else if (platData.effect_type == PlatDefine.cliderBtn)
        {
            bool isOpen = false;
            // Only a param1 of exactly 1 opens; any other value closes.
            if (platData.param1 == 1)
            {
                isOpen = true;
            }
			Singleton<PlatCtrs>.GetInstance().CliderBtn(plat.platData.key, isOpen);


        }
    }

	/// <summary>
	/// 是否是不能加载的类型
	/// </summary>
	/// <returns><c>true</c>, if canot create was ised, <c>false</c> otherwise.</returns>
	/// <param name="type">Type.</param>
	public bool isCanotCreate(int type)
	{
		if (type == PlatDefine.bornPos ||
		    type == PlatDefine.blueTowerType ||
		    type == PlatDefine.redTowerType)
		{
			return true;
		}
		return false;
	}

	public Dictionary<int, BasePlatObj> GetPlatByType(int type)
	{
		if (_platTypeList.ContainsKey(type) == false)
		{
			return null;
		}

		// Returns the stored dictionary itself, so changes by the caller affect the index.
		return _platTypeList[type];
	}

	/// <summary>
	/// Returns a new list, empty when nothing matches, holding red-type matches first and then blue
	/// ones, each with platVo.parm1 equal to the argument.
	/// </summary>
	public List<BasePlatObj> GetSearchPlat(int parm1)
	{
		List<BasePlatObj> _list = new List<BasePlatObj>();
		Dictionary<int, BasePlatObj> redDict = GetPlatByType(PlatDefine.redSearchType);
		Dictionary<int, BasePlatObj> blueDict = GetPlatByType(PlatDefine.blueSearchType);

		if (redDict != null)
		{
			foreach (BasePlatObj plat in redDict.Values)
			{
				if (plat.platData == null || 
				    plat.platData.platVo.parm1 != parm1 ||
				    (plat.platData.platVo.type != PlatDefine.redSearchType &&
				 plat.platData.platVo.type != PlatDefine.blueSearchType))
				{
					continue;
				}

				_list.Add(plat);
			}
		}

		if (blueDict != null)
		{
			foreach (BasePlatObj plat in blueDict.Values)
			{
				if (plat.platData == null || 
				    plat.platData.platVo.parm1 != parm1 ||
				    (plat.platData.platVo.type != PlatDefine.redSearchType &&
				 plat.platData.platVo.type != PlatDefine.blueSearchType))
				{
					continue;
				}

				_list.Add(plat);
			}
		}



		return _list;
	}

	/// <summary>
	/// 刷新地板信息
	/// </summary>
	public void RefreshTeamInfo()
	{
		if (!Singleton<GameController>.GetInstance().IsTeamBattle())
		{
			return;
		}
		// A zhenying that is neither blue nor red leaves isBlue true, so it is treated as blue.
		bool isBlue = true;
		if (Singleton<SelfModel>.GetInstance().PlayerData.zhenying == ZhenyingDefine.blue)
		{
			isBlue = true;
		}
		else if (Singleton<SelfModel>.GetInstance().PlayerData.zhenying == ZhenyingDefine.red)
		{
			isBlue = false;
		}




		// Uses SceneMgr's live list, not the type index, so every loaded platform is checked.
		Dictionary<int,BaseObj> _list = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.platDefine);
		if (_list == null)
		{
			return;
		}
		foreach (BasePlatObj plat in _list.Values)
		{
			if (plat.platData == null || plat.baseObj == null)
			{
				continue;
			}



			if (IsNeedChangeColor(plat))
			{
				// Blue owns the half at or below mostPlatPosX / 2, red the half at or above it.
				// With 80 the line is 40: for blue, x 30 is own colour and x 50 enemy; x exactly
				// 40 counts as own for both sides.
				if (plat.baseObj.transform.position.x <= mostPlatPosX / 2 && isBlue)
				{
					plat.SetPlatColor(DiffColor.myPlatColor);

				}
				else if (plat.baseObj.transform.position.x >= mostPlatPosX / 2 && !isBlue)
				{
					plat.SetPlatColor(DiffColor.myPlatColor);

				}
				else
				{
					plat.SetPlatColor(DiffColor.direnPlatColor);
				}
			}

			else if (IsArrowplatColor(plat))
			{

				// Same split as above, but only the arrow children are recoloured.
				if (plat.baseObj.transform.position.x <= mostPlatPosX / 2 && isBlue)
				{
					plat.SetArrowPlatColor(DiffColor.myArrow);

				}
				else if (plat.baseObj.transform.position.x >= mostPlatPosX / 2 && !isBlue)
				{
					plat.SetArrowPlatColor(DiffColor.myArrow);

				}
				else
				{
					plat.SetArrowPlatColor(DiffColor.direnArrow);
				}
			}


		}
	}

	/// <summary>
	/// 是否是需要局部替换颜色的obj
	/// </summary>
	/// <returns><c>true</c>, if need change color was ised, <c>false</c> otherwise.</returns>
	/// <param name="plat">Plat.</param>
	private bool IsNeedChangeColor(BasePlatObj plat)
	{
		if (plat == null || plat.platData == null)
		{
			return false;
		}
		// Only the three normal types get a full sprite recolour.
		if ( plat.platData.platVo.type == PlatDefine.normalLeft || 
		     plat.platData.platVo.type == PlatDefine.normalCenter ||
		     plat.platData.platVo.type == PlatDefine.normalRight)
		{
			return true;
		}

		return false;
	}


	/// <summary>
	/// 是否是箭头平台
	/// </summary>
	/// <returns><c>true</c>, if arrowplat color was ised, <c>false</c> otherwise.</returns>
	/// <param name="plat">Plat.</param>
	private bool IsArrowplatColor(BasePlatObj plat)
	{
		if (plat == null || plat.platData == null)
		{
			return false;
		}
		// Arrow types are handled separately so that only their arrow sprite changes.
		if (plat.platData.platVo.type == PlatDefine.arrowLeft ||
			plat.platData.platVo.type == PlatDefine.arrowRight)
		{
			return true;
		}

		return false;
	}

    public void ClearAll()
	{
		// Clears the type index and resets mostPlatPosX to its starting value.
		_platTypeList.Clear();
		// Scene objects held by SceneMgr are not touched here.
		mostPlatPosX = 60;
	}

}
