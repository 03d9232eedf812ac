using UnityEngine;

// Part of the stand-in for the Unity player and its scenes: what a battle scene holds (engine scenes are not written):
// the objects the battle code finds by name, the camera rig with the main camera, and last the root with SceneCtrs,
// whose Awake finds the others. Host.Boot hooks it on each scene load.
public static class BattleScene {
    public static void Build(string sceneName) {
        if (sceneName != SceneDefine.scene && sceneName != SceneDefine.guid2d) { return; }
        foreach (string name in new[] { "effects", "objParent", "tempObj", "SceneObject", "SceneObject 1",
            "BackGround", "BackGround1", "BackGround2", "BackGround3", "BackGround4", "BackGround5" }) {
            new GameObject(name);
        }
        new GameObject("leftStick").AddComponent<EasyJoystick>();
        GameObject rig = new GameObject("MultipurposeCameraRig");
        GameObject pivot = new GameObject("Pivot");
        pivot.transform.SetParent(rig.transform);
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.SetParent(pivot.transform);
        cam.transform.localPosition = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        rig.AddComponent<AutoCam>();
        if (sceneName == SceneDefine.guid2d) { Guide(); }
        new GameObject(sceneName).AddComponent<SceneCtrs>();
    }

    // The guide scene's level: under SceneObject the ground and `platform 1`/`platform 2` (shown by the guide at steps
    // 4 and 6; the jump marker (8,3), the grenade marker (13.5,3) and the monster stand on them), and the battle area
    // `SceneObject 1` behind the portal (54,8.7), whose `slider` walls bound the final battle.
    static void Guide() {
        Transform level = GameObject.Find("SceneObject").transform, area = GameObject.Find("SceneObject 1").transform;
        Block(level, "ground", TagDefine.ground, 12, 0, 30);
        Block(Block(level, "platform 1", null, 0, 0, 0), "board", TagDefine.ground, 8, 2.75f, 8);
        Block(Block(level, "platform 2", null, 0, 0, 0), "board", TagDefine.ground, 18, 2.75f, 12);
        Block(area, "ground", TagDefine.ground, 75, 8.45f, 70);
        Block(area, "slider left", TagDefine.slider, 50, 8.45f, 1);
        Block(area, "slider right", TagDefine.slider, 100, 8.45f, 1);
    }

    // A ground block (top at y + h/2) or, without a tag, an empty part.
    static Transform Block(Transform parent, string name, string tag, float x, float y, float w, float h = 0.5f) {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        if (tag != null) {
            go.tag = tag;
            go.layer = LayerMask.NameToLayer(LayerDefine.ground);
            go.AddComponent<BoxCollider>().size = new Vector3(w, h, 4);
        }
        return go.transform;
    }
}
