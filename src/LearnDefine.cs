/*
 * Script data for the tutorial. Each step has a numeric id from 1 to 24, equal to its suffix.
 * Where a step needs them, it also has the text shown, a target position, a hint label, finger
 * start and end points, and an amount of 100 granted at the end. After the steps come timing
 * values, two floating weapon ids with their positions, a portal id and position, and the length
 * of the tutorial battle.
 */
using UnityEngine;

public class LearnDefine {
    public static int guid1 = 1;
    public static string guid1Str = "欢迎来到萌射击世界!";
    public static float guid1Time = 1;

    public static int guid2 = 2;
    public static string guid2Str = "现在，向右移动试试看？";
    /// <summary>
    /// guid2TargetPos and guid19TargetPos hold the same point, (16, 0.25, 0).
    /// </summary>
    public static Vector3 guid2TargetPos = new Vector3(16f, 0.25f, 0);
    public static string guid2StrTips = "移动至此";
    /// <summary>
    /// The finger 2 points share y 200 and differ only in x, from 20 to 200, so the motion is
    /// horizontal.
    /// </summary>
    public static Vector3 finger2StartPos = new Vector3(20, 200, 0);
    public static Vector3 finger2EndPos = new Vector3(200, 200, 0);
    public static int guid3 = 3;
    public static string guid3End = "真棒";
    /// <summary>
    /// guid3EndGet, guid5EndGet, guid9EndGet, guid11EndGet, guid16EndGet and guid21EndGet are each
    /// 100.
    /// </summary>
    public static int guid3EndGet = 100;

    public static int guid4 = 4;
    public static string guid4Str = "来试试跳跃怎么样？";
    public static Vector3 guid4TargetPos = new Vector3(8f, 3, 0);
    public static string guid4StrTips = "移动至此";
    public static int no4HideIdx = 1;
    public static int guid5 = 5;
    public static string guid5End = "非常好！";
    public static int guid5EndGet = 100;

    public static int guid6 = 6;
    public static string guid6Str = "糟糕，发现敌人！";
    public static float guid6Time = 1;

    public static int guid7 = 7;
    public static string guid7Str = "来试试攻击她";
    public static int no7HideIdx = 2;
    public static string guid7StrTips = "攻击目标";

    public static int guid8 = 8;
    public static string guid8Str = "敌人攻击了，快躲避~";
    /// <summary>
    /// The finger 8 points keep x at 200 and go from y 200 down to 10, so the motion is vertical
    /// and downward.
    /// </summary>
    public static Vector3 finger8StartPos = new Vector3(200, 200, 0);
    public static Vector3 finger8EndPos = new Vector3(200, 10, 0);

    public static int guid9 = 9;
    public static string guid9End = "真棒！";
    public static int guid9EndGet = 100;

    public static int guid10 = 10;
    public static string guid10Str = "嘿嘿嘿~可以用手雷炸死她哦~";
    public static Vector3 guid10TargetPos = new Vector3(13.5f, 3f, 0);

    public static int guid11 = 11;
    public static string guid11End = "手雷好厉害！";
    public static int guid11EndGet = 100;

    public static int guid12 = 12;
    public static string guid12Str = "咦~一把枪，捡起来试试~";
    public static string guid12StrTips = "可以捡起哦";

    public static int guid13 = 13;
    //qi条id
    public static int flyGunId1 = 1401;
    public static Vector3 fly13GunPos=new Vector3(10,3,0);
    /// <summary>
    /// flyGunRote is a byte holding 4, the same number FlyRotate.right holds.
    /// </summary>
    public static byte flyGunRote = 4;
    
    public static int guid14 = 14;
    public static string guid14Str = "飘过来的是啥！快打下它！";
    public static string guid14StrTips = "可以打掉哦";

    public static int guid15 = 15;
    public static string guid15Str = "哟~另一把枪，快去试试看~";
    public static string guid15StrTips = "捡起来试试";
    public static int guid16 = 16;
    public static string guid16End = "武器只可拿一把哦~";
    public static int guid16EndGet = 100;

    public static int guid17 = 17;
    public static string guid17Str = "武器也可以直接从气球上捡取哦~";
    //qi条id
    public static int flyGunId2 = 1301;
    public static Vector3 fly17GunPos=new Vector3(5,3,0);
    public static string guid17StrTips = "快来吃我呀";

    /// <summary>
    /// guid18 has only an id, with no text, target or amount.
    /// </summary>
    public static int guid18 = 18;

    public static int guid19 = 19;
    public static string guid19Str = "用狙享受偷袭的乐趣吧！";
    public static Vector3 guid19TargetPos = new Vector3(16f, 0.25f, 0);
    public static string guid19StrTips = "移动至此";

    public static int guid20 = 20;
    public static string guid20StrTips = "长按蓄力";

    public static int guid21 = 21;
    public static string guid21End = "恭喜你，欢迎进入萌射击世界！";
    public static int guid21EndGet = 100;

    public static int guid22 = 22;
    public static string guid22End = "从下面传送门到达战斗场景！";
    public static Vector3 guid22TargetPos = new Vector3(20f, 0.25f, 0);
    public static string guid22StrTips = "移动至此";
    public static int platPortalId = 10007;
    /// <summary>
    /// The portal lies at x 54, far to the right of the step targets, which stay between x 8 and
    /// 20.
    /// </summary>
    public static Vector3 guidPortalPos=new Vector3(54,8.7f,0);

    public static int guid23 = 23;
    public static string guid23End = "右上角设置可以切换操作方式哦~";
    public static string guid23StrTips = "点击切换摇杆";
    public static int guid24 = 24;
    public static string guid24End = "去战斗吧！";


    public static float getCdTime = 1;
    public static float overTime = 2;

    public static float changeBtnTime = 5;

    public static float targetMin = 0.5f;
    /// <summary>
    /// learnPosMaxId holds the count 4 as a float.
    /// </summary>
    public static float learnPosMaxId = 4;

    public static int learnBattleTime = 90;
}
