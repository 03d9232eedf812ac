/*
 * State of a floating number effect tied to playerId, including its scale, stage, timers and
 * display objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class BloodFlyData 
{
    public int playerId;
    public int num;
    public Vector3 worldPos;
    public GameObject obj;
    public List<BloodGamObj> bloodfly;
    public bool isAdd;
    public bool isMyBlood;

    public float nowScale;
    public int state;
    public float hidePercent;
    public float secondTime;
    public float thirdTime;
    public float randomx;

    public BloodFlyData()
    {
        bloodfly = new List<BloodGamObj>();
        nowScale = flyBloodDefine.startScale;
        state = flyBloodDefine.firstState;
        hidePercent = 1f;
        secondTime = 0;
        thirdTime = 0;
        randomx = 0f;
    }
    public bool SetWorldPos()
    {
        
        // playerId is tried as a character first, then as a tower. The position is the object's
        // position raised by its BoxCollider height, so the effect sits at the top of the
        // collider. Returns false when neither lookup yields a live object.
        BaseChara chara = CharaCtrs.GetInstance().GetChara(playerId);

        if(chara != null && chara.baseObj != null)
        {
            float colliderY = chara.baseObj.GetComponent<BoxCollider>().bounds.size.y;
            worldPos = chara.baseObj.transform.position;
            worldPos.y += colliderY;
            return true;
        }else{
            
            BaseTowerObj tower = TowerCtrs.GetInstance().GetTower(playerId);

            if(tower != null && tower.baseObj != null)
            {
                float colliderY = tower.baseObj.GetComponent<BoxCollider>().bounds.size.y;

                worldPos = tower.baseObj.transform.position;
                worldPos.y += colliderY;
                return true;
            }

        }
        return false;
    }

}

public class BloodGamObj
{
    public int numId;
    public GameObject bloodflyObj;

    public BloodGamObj(){

    }
}
