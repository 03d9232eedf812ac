/*
 * Data passed to BasePanel.showPanel: LoadPanelVo describes one panel load and tracks its
 * instance, and WillOpenPanelArgument groups showPanel's arguments.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// 加载界面时的对象
/// </summary>
public class LoadPanelVo
{
	public string class_nameType=string.Empty;
	
	public string url;
	
	public bool isVisibel=true;
	
	public BasePanel basePanel;
	
	public string prefabUrl;
	
	public string class_name;
	
	public GameObject parent;
	
	public Vector3 local_position;

	public bool isLoadFromLocal;

	public bool isSinglton; 

	public bool isNeedChangeLocalPosition;


	/// <summary>
	/// The getter appends class_nameType, empty by default, but the setter writes only class_name;
	/// the combined value is the registry key.
	/// </summary>
	public string Class_name{
		
		get{ 
			return class_name+class_nameType;
		}
		
		set{
			class_name=value;
		}
	}

	public LoadPanelVo(string url,string className,Vector3 localPosition,bool isLocalLoad=false, bool is_Singlton=true,bool is_needChangeLocalPosition=true){
	
		this.url=url;
		// prefabUrl is derived once here, so changing url later does not change what gets loaded.
		prefabUrl = UrlConst.getUIPrefabUrl (url);
		class_name=className;
		local_position=localPosition;
		isSinglton=is_Singlton;
		isNeedChangeLocalPosition =is_needChangeLocalPosition;
		isLoadFromLocal = isLocalLoad;



	}


}



/// <summary>
/// 参数上下文
/// </summary>
public class WillOpenPanelArgument
{
	public LoadPanelVo vo;
	public GameObject parent;
	public System.Collections.ArrayList list;
	public bool is_visibel=true;
}
