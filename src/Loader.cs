/*
 * Queues asset loads by path, runs one WWW download at a time, caches results and calls back. Load
 * either answers at once from the loaded cache or appends to list. Each Update, doLoad takes the
 * head of the queue and starts the LoadWWWAsync coroutine unless a download is running. On success
 * the result is stored in loaded under its path. On failure the item is put back at the front for
 * retry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Loader : MonoBehaviour
{
    [HideInInspector]
    public bool isLoading = false;
    private WWW currentWWW = null;
    public Dictionary<string, LoaderInfo> loaded = new Dictionary<string, LoaderInfo>();
    private List<LoaderInfo> list = new List<LoaderInfo>();

    private int frameCount = 5;

    /// <summary>
    /// Failure count per path, kept across requests and never cleared.
    /// </summary>
    private Dictionary<string, int> retry = new Dictionary<string, int>();

    public void Load(LoaderInfo info, bool useLoadedImm = true)
    {
        // Without a callback, a cached path is still queued, and doLoad drops it without
        // reloading.
        if (loaded.ContainsKey(info.path) && info._loadComplete != null && useLoadedImm)
        {
            callLoadedInfo(info);
        }
        else
        {
            list.Add(info);
        }
    }

    private void callLoadedInfo(LoaderInfo info)
    {
        info.www = loaded[info.path].www;
        loaded[info.path] = info;
        info._loadComplete(loaded[info.path]);
    }

    void Update()
    {
        doLoad();
    }

    void doLoad()
    {
        if (!isLoading && list != null && list.Count > 0)
        {
            LoaderInfo info = list[0];
            list.RemoveAt(0);

            if (loaded.ContainsKey(info.path))
            {
                if (info._loadComplete != null)
                {
                    callLoadedInfo(info);
                }
                // Cached items finish without a download, so the queue keeps draining in the same
                // frame until a real download starts or the queue empties.
                doLoad();
                return;
            }

            StartCoroutine(LoadWWWAsync(info));
        }
    }

    private IEnumerator LoadWWWAsync(LoaderInfo info)
    {

        string url = info.path.ToLower();

        currentWWW = new WWW(url);
        // StartCoroutine runs this far before returning, so doLoad sees isLoading true right away.
        isLoading = true;
        yield return currentWWW;
        isLoading = false;
        if (currentWWW.error == null)
        {
            info.www = currentWWW;
            loaded[info.path] = info;
            if (info._loadComplete != null)
            {
                info._loadComplete(info);
            }
        }
        else
        {
            if (!retry.ContainsKey(info.path))
            {
                retry[info.path] = 0;
            }
            // Counts 0, 1 and 2 requeue, so a path that keeps failing is tried four times in all.
            // The error callback and log still run on every failure.
            if (retry[info.path] < 3)
            {
                list.Insert(0, info);
            }

            retry[info.path]++;

            if (info._loadError != null)
            {
                info._loadError(info);
            }
            Debug.LogError(currentWWW.url + "加载失败！");
        }
    }

    public float process
    {
        get
        {
            if (currentWWW != null)
            {
                return currentWWW.progress;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Counts only queued items, not the download in flight.
    /// </summary>
    public int GetAllNum()
    {
        return list.Count;
    }

    public void Destory()
    {
        if (currentWWW != null)
        {
            if (currentWWW.assetBundle != null)
            {
                // Unload(true) also destroys objects already loaded from the current bundle.
                currentWWW.assetBundle.Unload(true);
            }
            currentWWW.Dispose();
            currentWWW = null;
        }
    }
}
