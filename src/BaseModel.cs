using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Base of the config models. A table is one TextAsset in its bundle: a JSON array of rows whose
/// names are the Vo's public fields. Rows are kept by GetKey() in file order.
/// </summary>
public class BaseModel {
    private Dictionary<string, object> dic = new Dictionary<string, object>();

    // A null www (the model asked for before its table loaded) leaves the table empty.
    protected void InitData<T>(WWW www) where T : IConfig<string> {
        if (www == null) {
            return;
        }
        AssetBundle ab = www.assetBundle;
        TextAsset txt = ab.LoadAsset<TextAsset>(ab.GetAllAssetNames()[0]);
        foreach (T row in JsonConvert.DeserializeObject<List<T>>(txt.text)) {
            dic[row.GetKey()] = row;
        }
    }

    public Dictionary<string, object> getDic() {
        return dic;
    }

    public T __GetVo<T>(string key) {
        object vo;
        return dic.TryGetValue(key, out vo) ? (T)vo : default(T);
    }
}
