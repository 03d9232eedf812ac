/*
 * Switches scenes: the choose scene is first fetched through ResMgr and opened in the doEnter
 * callback, while any other name opens the login scene directly. Either way, the scene name is
 * stored on SelfInfoModel right after the switch is requested.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public  class EnterScene : Singleton<EnterScene>
    {
    public EnterScene()
    {

    }

    /// <summary>
    /// 进入场景，登录还是选择
    /// </summary>
    /// <param name="name"></param>
    public void enter( string  name )
    {
        //determine to build loading or loginScene.
        if (name == SceneCtrs.chooseScene)
        {
            ResMgr.Load(new LoaderInfo(UrlConst.getSceneUrl(name), doEnter, name, true));
            Singleton<SelfInfoModel>.GetInstance().sceneStr = SceneCtrs.chooseScene;
        }
        else
        {
            SceneManager.LoadScene(SceneDefine.login);
            Singleton<SelfInfoModel>.GetInstance().sceneStr = SceneDefine.login;
        }
    }

    /// <summary>
    /// 加载场景去处理
    /// </summary>
    /// <param name="LoaderInfo"></param>
    private void doEnter(LoaderInfo LoaderInfo  = null )
    {
        // Expects the scene name as a string in data; setPanelActive gets true as its first
        // argument only when that scene is the login scene.
        string name = LoaderInfo.data as string;

        AssetBundle ab = LoaderInfo.www.assetBundle;
        SceneManager.LoadScene(name);    //进入场景
        if (!name.Equals(SceneDefine.login))
        {       
            UIMgr.UI.setPanelActive(false,false);
        }
        else
        {
            UIMgr.UI.setPanelActive(true, false);
        }
    }

}
