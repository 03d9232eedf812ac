/*
 * Global gameplay tuning: move and jump speeds, gravity-like values, item bobbing, match and hide
 * timers, scrolling background speeds, camera limits and input timings. Each limit set has right
 * and left X bounds and upper and lower Y bounds. Sets 1 to 4 all hold 1000. Set 5 is narrow, and
 * its lower Y bound is negative. Every field is static and writable.
 */
using UnityEngine;

public class GmDefine {
    public static float speed = 4;
    public static float jumpSpeed = 13.8f;
    /// <summary>
    /// jumpSpeed_2 starts at 0.
    /// </summary>
    public static float jumpSpeed_2 = 0;
    public static float jumpGri = 28;
    public static float maxSpeed = 15;
    public static float rigorGri = 30;
    public static float posTime = 10;
    public static float posDistance = 2;
    public static float posRate = 1000;
    //扶正间距
    public static float posDistanceX = 2;
    public static float posDistanceY = 2;
    //item速度
    public static float itemSpeed = 2;
    //item简谐上下浮动速度
    public static float itemSinUpSpeed = 2;

    public static float itemSinUpGri = 2;

    public static float itemSinT = 4;

    //所有配置百分比
    public static float configPercent = 1000;
    //fps刷新间隔
    public static float fpsCd = 0.5f;
    //游戏时间
    public static int nowTime = 600;
    public static int lastHideTime = 30;
    public static float circleTime = 0.04f;

    //循环背景
    public static float backSpeed1 = -1;
    public static float backSpeed2 = 0.5f;
    public static float backSpeed3 = 0.5f;
    public static float backSpeed4 = 0.5f;
    public static float backSpeed5 = 0.5f;

    public static float limitUpPosy = 4.5f;
    public static float limitDownPosy = 1.5f;
    public static float limitRX = 10;
    public static float limitLX = 100;
    public static float limitRx1 = 1000;
    public static float limitLx1 = 1000;

    public static float limitUpPosy1 = 1000;
    public static float limitDownPosy1 = 1000;
	
	public static float cameraScale = 1;

    public static float limitRx2 = 1000;
    public static float limitLx2 = 1000;

    public static float limitUpPosy2 = 1000;
    public static float limitDownPosy2 = 1000;

    public static float limitRx3 = 1000;
    public static float limitLx3 = 1000;

    public static float limitUpPosy3 = 1000;
    public static float limitDownPosy3 = 1000;

    public static float limitRx4 = 1000;
    public static float limitLx4 = 1000;

    public static float limitUpPosy4 = 1000;
    public static float limitDownPosy4 = 1000;

    /// <summary>
    /// Set 5 is the only narrow set: 0.1 on each side in X, and 2.5 up to -2.5 down in Y.
    /// </summary>
    public static float limitRx5 = 0.1f;
    public static float limitLx5 = 0.1f;

    public static float limitUpPosy5 = 2.5f;
    public static float limitDownPosy5 = -2.5f;

    public static int matchMaxTime = 10;
	
	/// <summary>
	/// myWidth is an int, while myHighWidth below is a float.
	/// </summary>
	public static int myWidth = 1;
	
    
    public static float myHighWidth = 3;

    public static int sceneMaxId = 5;

    public static float camX = 10.7f;
    public static float camY = 6f;

    /// <summary>
    /// Five timings share one declaration; seatSkill1Cd and clickTwoTime are both 0.5.
    /// </summary>
    public static float seatSkill1Cd = 0.5f, songshouAddSpeedCd = 0.3f, songshouCd= 0.15f, clickTwoTime = 0.5f, sendSkillCd= 0.2f;

    public static float energySpeed = 10f;

    /// <summary>
    /// Starts at the origin. Vector3 is a struct, so a reader gets a copy, and only assigning the
    /// field itself changes it for everyone.
    /// </summary>
    public static Vector3 arrowPos = new Vector3(0, 0, 0);

    public static float arrowSelectScale = 0.7f;

    public static float refreshMiniCd = 10;
}
