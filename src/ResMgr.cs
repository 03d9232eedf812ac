/*
 * Routes load requests so asset bundle dependencies are downloaded before the bundle that needs
 * them. When abM is set, Load asks it for all dependencies and, if there are any, sends them
 * through LoadList. Only when every dependency is in UIMgr.loader.loaded does it queue the
 * original request. Without a manifest, only paths ending in "abres" or naming the loading view
 * are loaded; everything else is parked in noDependList. LoadList builds one LoaderInfo per path
 * and shares a LoaderListInfo flag so its callback fires once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResMgr
{
    public delegate void listComplete(List<LoaderInfo> list);
    public static AssetBundleManifest abM;
    public static List<LoaderInfo> noDependList = new List<LoaderInfo>();
    public static void Load(LoaderInfo info)
    {
        if (abM != null)
        {
            // Keeps the text after the last occurrence of UrlConst.getPath(""), giving the bundle
            // name the manifest knows; without a match the whole path is used.
            string[] infos = info.path.Split(new[] { UrlConst.getPath("") }, System.StringSplitOptions.None);
            string path = infos[infos.Length - 1];
            string[] ds = abM.GetAllDependencies(path);
            if (ds.Length > 0)
            {
                List<string> list = new List<string>();
                for (int index = 0; index < ds.Length; index++)
                {
                    list.Add(UrlConst.getPath(ds[index]));
                }
                listComplete onListComplete = delegate(List<LoaderInfo> temp)
                {
                    foreach (LoaderInfo item in temp)
                    {
                        // Reads assetBundle on each dependency's WWW before the dependent bundle
                        // is queued.
                        AssetBundle ab = item.www.assetBundle;
                    }

                    UIMgr.loader.Load(info);
                };
                LoadList(list, onListComplete);
                return;
            }
        }
        else
        {
            if (info.path.EndsWith("abres") ||info.path.Contains(LoadingView.CLASS_NAME.ToLower()))
            {
                Debug.Log(info.path);
                UIMgr.loader.Load(info);
                return;
            }
            else 
            {
                noDependList.Add(info);
                return;
            }

        }
        // Reached when the manifest lists no dependencies, so the bundle is queued directly.
        UIMgr.loader.Load(info);
    }
    public static void LoadList(List<string> path, listComplete cb = null)
    {
        LoaderListInfo lList = new LoaderListInfo();
        lList.infoList = new List<LoaderInfo>();
        for (int i = 0; i < path.Count; i++)
        {
            // Each path passes through Global.getTrueURL in the constructor, so the completion
            // check looks up the adjusted paths.
            lList.infoList.Add(new LoaderInfo(path[i], null));
        }
        foreach (LoaderInfo info in lList.infoList)
        {
            LoaderInfo.OnLoadComplete loadComplete = null;
            if (cb != null)
            {
                // Runs after each member finishes and rescans the whole list; because Loader.Load
                // answers cached paths immediately, this can fire during the loop below.
                loadComplete = delegate(LoaderInfo data)
                {
                    if (lList.cb)
                    {
                        return;
                    }
                    bool isLoadComplete = true;
                    List<LoaderInfo> loaded = new List<LoaderInfo>();
                    foreach (LoaderInfo item in lList.infoList)
                    {
                        if (!UIMgr.loader.loaded.ContainsKey(item.path))
                        {
                            isLoadComplete = false;
                        }
                        else
                        {
                            // Takes the cache entry, which may be a later request's LoaderInfo for
                            // the same path, in infoList order.
                            loaded.Add(UIMgr.loader.loaded[item.path]);
                        }
                    }
                    if (isLoadComplete)
                    {
                        // Set before calling cb so later member completions return early and cb
                        // runs once.
                        lList.cb = true;
                        cb(loaded);
                    }
                };
                info._loadComplete = loadComplete;
            }
            UIMgr.loader.Load(info);
        }
    }
}
