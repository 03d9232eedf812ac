/*
 * Base class for UI panels, plus a static registry that loads and reuses panels by name. showPanel
 * stores the LoadPanelVo in panelInstanceDic under Class_name, loads the prefab through ResMgr and
 * instantiates it under the parent. It then adds the component whose type is named by class_name
 * and runs panelInit, SetPanelActive and loadComplete in that order. Showing a panel that is
 * already loaded reparents it and repeats those three calls. destoryPanel unhooks the timer
 * callbacks, then removes the panel from the registry and destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BasePanel : MonoBehaviour {
	
	public  const float PanelPos_Z = -400;
	public static Vector3 PanelPos = new Vector3 (0, 0, PanelPos_Z);
	
	public LoadPanelVo loadVo;
	public LoaderInfo loaderInfo;
	public static List<WillOpenPanelArgument> willOpenPanelArgumentList = new List<WillOpenPanelArgument> ();
	public static int countDependencies = 0;
	public static Dictionary<string,LoadPanelVo> panelInstanceDic = new Dictionary<string, LoadPanelVo> ();
	public static bool isInloading = false;
	
	private bool initFlag;
	
	private static LoadPanelVo loadPanelVo;
	private static LoaderInfo.OnLoadComplete callB;
	private static bool isDoingLoadingPrefab = false;

	/** 打开界面的方法 */
	public  void panelInit()
	{
		//设置初始化方法或其它方法
		if (!initFlag) {
			//设置一次,设置之后不再设置
			//加载配置成功，初始化这个界面的UI
			initFlag = true;
			// The flag is set first so later panelInit calls, such as those from re-showing a
			// loaded panel, never rerun initUI.
			initUI();
		}

	}

	/* 设置UI信息 */

	public virtual void initUI(){

		// Overrides that skip base.initUI never receive OnUpdate ticks; destoryPanel removes these
		// same handlers.
		GlobalTimer.GetInstance().update += OnUpdate;
		GlobalTimer.GetInstance().lateUpdate += OnLaterUpdate;

	}

	private void OnLaterUpdate(float dt)
	{

	}
	
	public virtual void OnUpdate(float dt){
		
	}

	/// <summary>
	/// 关闭按钮点击方法
	/// </summary>
	public virtual void closeBtnClick(GameObject go){

		SetPanelActive (false);
	}

public virtual void SetPanelActive(bool value){
		if (this != null) {
			if (this.gameObject != null) {
				this.gameObject.SetActive (value);
				// activeInHierarchy decides, not the argument: showing a panel under an inactive
				// parent still calls HideView.
				if (this.gameObject.activeInHierarchy) {
					Refresh ();
				} else {
					HideView ();
				}
			}
		}
	}

	public virtual void destoryPanel(){
		
		GlobalTimer.GetInstance().update -= OnUpdate;
		GlobalTimer.GetInstance().lateUpdate -= OnLaterUpdate;
		
		removePanel (loadVo);
	}

	public bool isVisible(){
		return this.gameObject.activeInHierarchy;
	}
	
	public virtual void show(bool bo,Transform parent=null){

		this.gameObject.SetActive (bo);
		this.gameObject.transform.parent = parent;
		this.gameObject.transform.localScale = Vector3.one;
		this.gameObject.transform.localPosition = Vector3.zero;
	}

	public virtual void Refresh() {
	}

	public virtual void HideView() {
	}

	public static LoadPanelVo makeLoadPanelVo(string className,bool changePos=false, string url ="")
	{

		// An empty url defaults to the class name, so makeLoadPanelVo("EndView") loads the prefab
		// derived from "EndView", at the origin, as a singleton.
		if (url == string.Empty) {
			url = className;		
		}
		LoadPanelVo vo = new LoadPanelVo (url, className, new Vector3 (0, 0, 0),false,true,changePos);
		return vo;
	}	
	
	/// <summary>
	/// 调用这个方法显示出这个界面
	/// </summary>
	/// <param name="vo"> 这个界面的基本信息</param>
	/// <param name="parent"> 这个界面要放到那个父级中 </param>
	/// <param name="is_visibel"> 这个界面是否立刻显示.默认是true</param>
	public static void showPanel(LoadPanelVo vo,GameObject parent=null,bool is_visibel=true,ArrayList list=null)
	{
		
		loadPanelVo = vo;
		vo.isVisibel=is_visibel;
		vo.parent=parent;
		if (parent == null) {
			vo.parent=UIMgr.UI.gameObject;
		}

		// The entry is stored before loading starts, so a second call for the same key while
		// loading finds basePanel null and does nothing.
		if (!panelInstanceDic.ContainsKey (vo.Class_name)) {
			panelInstanceDic [vo.Class_name] = vo;
			if(!vo.isLoadFromLocal){
				isInloading=true;
				//?没有这个Panel(还没有加载这个界面)
				callB = delegate (LoaderInfo info) {
				
					isInloading=false;
					isDoingLoadingPrefab=false;
					// If removePanel ran before the load finished, the entry is gone and the asset
					// is not instantiated.
					if (!panelInstanceDic.ContainsKey(vo.Class_name)) {
						//已经释放了
						return ;
					}
				
					GameObject go = GameObject.Instantiate (info.asset) as GameObject;

					go.transform.SetParent(vo.parent==null?null:vo.parent.transform);
					go.transform.localPosition=vo.local_position;
					go.transform.localScale=Vector3.one;

					// The component type comes from class_name alone, while the registry key also
					// appends class_nameType.
					BasePanel bpl=  (BasePanel)go.AddComponent (System.Type.GetType(vo.class_name));

					bpl.loadVo=vo;
					bpl.loaderInfo=info;
					
					panelInstanceDic[vo.Class_name].basePanel=bpl;
					bpl.panelInit();
					panelInstanceDic[vo.Class_name].basePanel.SetPanelActive(vo.isVisibel);
					panelInstanceDic[vo.Class_name].basePanel.loadComplete(list);
					// Non-singleton panels leave the registry after loading, so each showPanel
					// loads a fresh copy and a later removePanel finds no entry.
					if(!vo.isSinglton){
						panelInstanceDic.Remove(vo.Class_name);
					}




				};
				LoaderInfo infoloadPanel=new LoaderInfo (vo.prefabUrl,callB);


				ResMgr.Load (infoloadPanel);
			}else{
				
				
			}
		} else if(panelInstanceDic [vo.Class_name].basePanel!=null){
			//改位置
			GameObject go=panelInstanceDic [vo.Class_name].basePanel.gameObject;

			if(parent==null){
				vo.parent=UIMgr.UI.gameObject;
			}else{
				vo.parent=parent;
			}
				go.transform.parent=vo.parent.transform;
			//?已经加载过这个界面
			go.transform.localPosition=vo.local_position;
			go.transform.localScale=Vector3.one;
			panelInstanceDic[vo.Class_name].basePanel.panelInit();
			panelInstanceDic[vo.Class_name].basePanel.SetPanelActive(vo.isVisibel);
			panelInstanceDic[vo.Class_name].basePanel.loadComplete(list);
		}
		
	}
	
	
	public virtual  void loadComplete(ArrayList list=null){


	}
	
	
	public static void removePanel(LoadPanelVo vo)
	{
		// Removing a missing key does nothing; the object is destroyed only when a panel instance
		// was attached.
		panelInstanceDic.Remove (vo.Class_name);
		//移除掉实例
		if (vo.basePanel != null) {
			Destroy (vo.basePanel.gameObject);
		}
		
	}
	
	
}
