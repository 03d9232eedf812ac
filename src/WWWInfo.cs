/*
 * LoaderInfo describes one load request: its adjusted path, the WWW set when the download
 * finishes, caller data and callbacks. Loader fills www and invokes _loadComplete or _loadError.
 * LoaderListInfo groups requests for ResMgr.LoadList.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoaderInfo
{
    public delegate void OnLoadComplete(LoaderInfo LoaderInfo = null);
    public delegate void OnLoadError(LoaderInfo LoaderInfo);
    public delegate void OnPerAssetComplete(LoaderInfo LoaderInfo);
    public delegate void OnProgress(float process);
    public string path;
    public WWW www;
    public object data;
    public OnLoadComplete _loadComplete;
    public OnLoadError _loadError;
    public OnPerAssetComplete _perAssetComplete;
    public OnProgress completeProgress;


    public LoaderInfo(string path, OnLoadComplete complateCall, object data = null,bool endAb=true, OnLoadError errorCall = null, OnProgress completeProgress = null)
    {
        // The stored path is the one used as the cache key in Loader.
        this.path = Global.getTrueURL(path, endAb);
        _loadComplete = complateCall;
        this.data = data;
        _loadError = errorCall;
        this.completeProgress = completeProgress;
    }

    public UnityEngine.Object asset
    {
        get
        {
            AssetBundle bundle = www.assetBundle;
            // Needs www set and at least one asset in the bundle; it returns the first name from
            // GetAllAssetNames.
            return bundle.LoadAsset(bundle.GetAllAssetNames()[0]);
        }
    }

    public T LoadAsset<T>() where T : UnityEngine.Object
    {
        AssetBundle bundle = www.assetBundle;
        return bundle.LoadAsset<T>(bundle.GetAllAssetNames()[0]);
    }
}

public class LoaderListInfo
{
    /// <summary>
    /// Becomes true once the list's combined callback has run.
    /// </summary>
    public bool cb = false;
    public List<LoaderInfo> infoList;
}
